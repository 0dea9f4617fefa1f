using GalaSoft.MvvmLight;
using Quizgenerator.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace Quizgenerator.Models.ClozeHtml
{
    /// <summary>
    /// One blank of a cloze question, kept as a grade, a type name and a list of answer entries.
    /// HtmlString is computed from these each time it is read, so every change must raise
    /// HtmlString as well as its own property.
    /// </summary>
    public class ClozeHtml : ObservableObject
    {
        #region Properties

        private int grade = 1;
        /// <summary>
        /// The <see cref="Grade" /> property's name.
        /// </summary>
        public const string GradePropertyName = "Grade";

        /// <summary>
        /// Sets and gets the Grade property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int Grade
        {
            get
            {
                return grade;
            }

            set
            {
                if (grade == value)
                {
                    return;
                }

                RaisePropertyChanging(GradePropertyName);
                grade = value;
                RaisePropertyChanged(GradePropertyName);
                // HtmlString has no backing field, so bindings to it are only refreshed if it is
                // raised here.
                RaisePropertyChanged(HtmlStringPropertyName);
            }
        }

        private string type = String.Empty;
        /// <summary>
        /// The <see cref="Type" /> property's name.
        /// </summary>
        public const string TypePropertyName = "Type";

        /// <summary>
        /// Sets and gets the Type property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Type
        {
            get
            {
                return type;
            }

            set
            {
                if (type == value)
                {
                    return;
                }

                RaisePropertyChanging(TypePropertyName);
                type = value;
                RaisePropertyChanged(TypePropertyName);
                // TypeAsEnum is derived from Type and has no field of its own, so it is raised on
                // every Type change.
                RaisePropertyChanged(TypeAsEnumPropertyName);
                RaisePropertyChanged(HtmlStringPropertyName);
            }
        }

        private ObservableCollection<ClozeHtmlEntry> entries;
        /// <summary>
        /// The setter raises nothing and attaches no CollectionChanged handler, so a collection
        /// assigned here no longer sets Parent on added entries or refreshes HtmlString. Set
        /// refills the constructor's collection instead.
        /// </summary>
        public ObservableCollection<ClozeHtmlEntry> Entries
        {
            get => entries;
            set => entries = value;
        }

        /// <summary>
        /// The <see cref="TypeAsEnum" /> property's name.
        /// </summary>
        public const string TypeAsEnumPropertyName = "TypeAsEnum";

        public ClozeHtmlType TypeAsEnum
        {
            get
            {
                // An unknown or empty type name maps to SHORTANSWER instead of throwing. Several
                // aliases map to the same value, so TypeAsEnum does not round-trip to the exact
                // name stored in Type.
                return ClozeTypes.ContainsKey(Type) ? ClozeTypes[Type] : ClozeHtmlType.SHORTANSWER;
            }
            set
            {
                // Writes the enum's full name, so an alias such as "SA" is replaced by its long
                // form.
                Type = value.ToString();
            }
        }

        public ClozeHtmlEntry FirstEntry
        {
            get
            {
                // Null when there are no entries.
                return Entries.FirstOrDefault();
            }
        }



        /// <summary>
        /// The <see cref="HtmlString" /> property's name.
        /// </summary>
        public const string HtmlStringPropertyName = "HtmlString";

        /// <summary>
        /// Sets and gets the HtmlString property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string HtmlString
        {
            get
            {
                // Rebuilt on every read. Example: grade 2, type "SA", entries (100, "cat") and (0,
                // "dog", feedback "no") give {2:SA:%100%cat~%0%dog#no}.
                return Write(this);
            }

            set
            {
                // Comparing against the written form avoids reparsing a value that would change
                // nothing. Text that differs only in formatting still goes through Parse.
                if (Write(this) == value)
                {
                    return;
                }

                RaisePropertyChanging(HtmlStringPropertyName);
                // Set copies the parsed values into this instance so that bindings keep the same
                // object.
                Set(Parse(value));
                RaisePropertyChanged(HtmlStringPropertyName);
            }
        }
        #endregion

        #region Constructor
        public ClozeHtml()
        {
            Entries = new ObservableCollection<ClozeHtmlEntry>();
            // Gives each added entry a back-reference so that its setters can tell this blank to
            // refresh HtmlString. Removed entries keep their Parent.
            Entries.CollectionChanged += delegate (object s, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                if (e.NewItems != null)
                    foreach (ClozeHtmlEntry ent in e.NewItems)
                        ent.Parent = this;
                RaisePropertyChanged(HtmlStringPropertyName);
            };
        }
        #endregion
        #region Methods

        public void EntryChanged()
        {
            RaisePropertyChanged(nameof(HtmlString));
        }

        /// <summary>
        /// Deep-copies the grade, type and entries. The copies go into the collection that has
        /// the constructor's handler, so they get this blank as Parent and later entry edits
        /// refresh HtmlString.
        /// </summary>
        public void Set(ClozeHtml cloze)
        {
            Grade = cloze.Grade;
            Type = cloze.Type;
            Entries.Clear();
            foreach (var entry in cloze.Entries)
            {
                var copy = new ClozeHtmlEntry();
                copy.Set(entry);
                Entries.Add(copy);
            }
        }

        public static ClozeHtml Parse(string cloze)
        {
            return new Services.ClozeParser().Parse(cloze);
        }

        private string Write(ClozeHtml clozehtml)
        {
            var sb = new StringBuilder();
            sb.Append('{');
            sb.Append(clozehtml.Grade);
            sb.Append(':');
            sb.Append(clozehtml.Type);
            sb.Append(':');
            // Entries are separated by '~', with none after the last. Tolerance and feedback are
            // written only when they are non-empty.
            for (var i = 0; i < clozehtml.Entries.Count; i++)
            {
                sb.Append('%');
                sb.Append(clozehtml.Entries[i].Fraction);
                sb.Append('%');
                sb.Append(Escape(clozehtml.Entries[i].Answer));
                if (!string.IsNullOrEmpty(clozehtml.Entries[i].Tolerance))
                {
                    sb.Append(':');
                    sb.Append(Escape(clozehtml.Entries[i].Tolerance));
                }
                if (!string.IsNullOrEmpty(clozehtml.Entries[i].Feedback))
                {
                    sb.Append('#');
                    sb.Append(Escape(clozehtml.Entries[i].Feedback));
                }
                if (i < clozehtml.Entries.Count - 1)
                    sb.Append('~');
            }

            sb.Append('}');
            return sb.ToString();
        }

        /// <summary>
        /// Replaces each raw character or sequence with its escaped form, using the parser's table
        /// in reverse (value to key). The backslash is escaped first, so the backslashes added for
        /// the other characters are not escaped again.
        /// </summary>
        private string Escape(string text)
        {
            foreach (var pair in Services.ClozeParser.Escaping.OrderBy(p => p.Value != @"\"))
                text = text.Replace(pair.Value, pair.Key);
            return text;
        }



        /// <summary>
        /// Every supported type currently uses the same control. An unmapped enum value throws.
        /// </summary>
        public string GetControlType()
        {
            switch (TypeAsEnum)
            {
                case ClozeHtmlType.SHORTANSWER:
                case ClozeHtmlType.SHORTANSWER_C:
                    return typeof(ClozeControl).Name;
                case ClozeHtmlType.MULTICHOICE:
                case ClozeHtmlType.MULTICHOICE_H:
                case ClozeHtmlType.MULTICHOICE_V:
                    return typeof(ClozeControl).Name;
                case ClozeHtmlType.NUMERICAL:
                    return typeof(ClozeControl).Name;
                default:
                    throw new Exception("Cloze Type Not implemented");
            }
        }


        /// <summary>
        /// Short aliases and long names both resolve to the enum. Lookups are case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, ClozeHtmlType> ClozeTypes = new Dictionary<string, ClozeHtmlType>()
        {
            { "SHORTANSWER", ClozeHtmlType.SHORTANSWER },
            { "SA", ClozeHtmlType.SHORTANSWER },
            { "MW" ,ClozeHtmlType.SHORTANSWER },
            { "SHORTANSWER_C", ClozeHtmlType.SHORTANSWER_C },
            { "SAC", ClozeHtmlType.SHORTANSWER_C },
            { "MWC", ClozeHtmlType.SHORTANSWER_C },
            { "NUMERICAL", ClozeHtmlType.NUMERICAL },
            { "NM", ClozeHtmlType.NUMERICAL },
            { "MULTICHOICE", ClozeHtmlType.MULTICHOICE },
            { "MC", ClozeHtmlType.MULTICHOICE },
            { "MULTICHOICE_V", ClozeHtmlType.MULTICHOICE_V },
            { "MCV", ClozeHtmlType.MULTICHOICE_V },
            { "MULTICHOICE_H" , ClozeHtmlType.MULTICHOICE_H },
            { "MCH" , ClozeHtmlType.MULTICHOICE_H },
        };

        #endregion
    }
}
