/*
 * The abstract, observable base of the question models, mirroring one question of the question XML
 * held in an XmlQuestion. Loading copies the common fields of a given XmlQuestion into bindable
 * properties and keeps that same object. Export writes the properties back into it and returns it,
 * so fields the model does not touch survive the round trip. Subclasses set their type and extra
 * fields on the protected XmlQuestion before calling the base export. Formatted texts carry
 * embedded files: reading hands them to the image storage service, and writing collects them back
 * through @@PLUGINFILE@@ references.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using GalaSoft.MvvmLight;
using Quizgenerator.Attributes;
using Quizgenerator.Models.MoodleXml;
using Quizgenerator.Services;
using Quizgenerator.ViewModels;
using XmlQuestion = Quizgenerator.Models.MoodleXml.XmlQuestion;

namespace Quizgenerator.Models.Question
{
    public abstract class Question : ObservableObject
    {

        /// <summary>
        /// Defaults for new questions only; imported questions take their grade and penalty from
        /// the XML.
        /// </summary>
        const decimal DEFAULT_GRADE = 6;
        const decimal PENALTY = 1.0m;

        public const string NamePropertyName = "Name";

        private string name = string.Empty;

        /// <summary>
        /// Sets and gets the Name property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                if (name == value)
                {
                    return;
                }

                RaisePropertyChanging(NamePropertyName);
                name = value;
                RaisePropertyChanged(NamePropertyName);
            }
        }

        public const string QuestionTextPropertyName = "QuestionText";

        private string questionText = string.Empty;

        /// <summary>
        /// Sets and gets the QuestionText property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string QuestionText
        {
            get
            {
                return questionText;
            }

            set
            {
                if (questionText == value)
                {
                    return;
                }

                RaisePropertyChanging(QuestionTextPropertyName);
                questionText = value;
                RaisePropertyChanged(QuestionTextPropertyName);
            }
        }

        public const string AnswersPropertyName = "Answers";

        private ObservableCollection<Answer> answers = new ObservableCollection<Answer>();

        /// <summary>
        /// Sets and gets the Answers property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public ObservableCollection<Answer> Answers
        {
            get
            {
                return answers;
            }

            set
            {
                if (answers == value)
                {
                    return;
                }

                RaisePropertyChanging(AnswersPropertyName);
                answers = value;
                RaisePropertyChanged(AnswersPropertyName);
            }
        }

        public const string GeneralFeedbackPropertyName = "GeneralFeedback";

        /// <summary>
        /// Starts as null, unlike the other texts. An imported question gets "" here when its XML
        /// has no feedback, because FormattedTextToString returns "" for null.
        /// </summary>
        private string _generalFeedback = null;

        /// <summary>
        /// Sets and gets the GeneralFeedback property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string GeneralFeedback
        {
            get
            {
                return _generalFeedback;
            }

            set
            {
                if (_generalFeedback == value)
                {
                    return;
                }

                RaisePropertyChanging(GeneralFeedbackPropertyName);
                _generalFeedback = value;
                RaisePropertyChanged(GeneralFeedbackPropertyName);
            }
        }

        public const string DefaultGradePropertyName = "DefaultGrade";

        private decimal _defaultGrade = DEFAULT_GRADE;

        /// <summary>
        /// Sets and gets the DefaultGrade property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal DefaultGrade
        {
            get
            {
                return _defaultGrade;
            }

            set
            {
                if (_defaultGrade == value)
                {
                    return;
                }

                RaisePropertyChanging(DefaultGradePropertyName);
                _defaultGrade = value;
                RaisePropertyChanged(DefaultGradePropertyName);
            }
        }

        public const string PenaltyPropertyName = "Penalty";

        private decimal _penalty = PENALTY;

        /// <summary>
        /// Sets and gets the Penalty property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal Penalty
        {
            get
            {
                return _penalty;
            }

            set
            {
                if (_penalty == value)
                {
                    return;
                }

                RaisePropertyChanging(PenaltyPropertyName);
                _penalty = value;
                RaisePropertyChanged(PenaltyPropertyName);
            }
        }

        

        /// <summary>
        /// Returns the empty string. Subclasses hide this property with new, so code reading
        /// DisplayType through a Question reference gets this value, not the subclass text.
        /// </summary>
        public string DisplayType
        {
            get
            {
                return string.Empty;
            }
        }



        private XmlQuestion _xmlQuestion;

        protected Question()
        {
            // A new question starts from an empty XmlQuestion, which export then fills in.
            XmlQuestion = new XmlQuestion();
        }


        protected Question(XmlQuestion q)
        {
            // The given object is kept and reused by GetXmlQuestion, so any of its fields this
            // model does not map are written back unchanged.
            XmlQuestion = q;
            // Reading these texts also registers their embedded files with the image storage
            // service, where export later looks them up.
            Name = FormattedTextToString(q.Name);
            QuestionText = FormattedTextToString(q.Questiontext);
            GeneralFeedback = FormattedTextToString(q.GeneralFeedback);

            DefaultGrade = q.Defaultgrade;
            Penalty = q.Penalty;

            if (q.Answer != null)
            {
                // Answer texts are taken as plain content, while answer feedback goes through
                // FormattedTextToString and so registers its files. If the XML has no answers, the
                // list stays empty.
                IEnumerable<Answer> questionAnswers = from a in q.Answer select new Answer {Text = a.Content, Feedback = FormattedTextToString(a.Feedback), Fraction = a.Fraction, Tolerance = a.Tolerance};
                Answers = new ObservableCollection<Answer>(questionAnswers);
            }
        }
        
        protected XmlQuestion XmlQuestion
        {
            get { return _xmlQuestion; }
            set { _xmlQuestion = value; }
        }


        /// <summary>
        /// Returns the same held object on every call, not a copy, so each export overwrites the
        /// previous one. Subclasses override it to set their type first and then call this.
        /// </summary>
        public virtual XmlQuestion GetXmlQuestion()
        {
            XmlQuestion.Name = StringToFormattedText(Name);
            XmlQuestion.Questiontext = StringToFormattedText(QuestionText);
            XmlQuestion.GeneralFeedback = StringToFormattedText(GeneralFeedback);

            XmlQuestion.Defaultgrade = DefaultGrade;
            XmlQuestion.DefaultgradeSpecified = true;
            XmlQuestion.Penalty = Penalty;
            XmlQuestion.PenaltySpecified = true;

            // The answer array is rebuilt from the model on every export. Tolerance is flagged as
            // specified only when it is nonzero, so a zero tolerance is left out.
            XmlQuestion.Answer =
                Answers.Select(
                    (p) =>
                        new Models.MoodleXml.Answer
                        {
                            Content = p.Text,
                            Feedback = StringToFormattedText(p.Feedback),
                            Fraction = p.Fraction,
                            Tolerance = p.Tolerance,
                            ToleranceSpecified = p.Tolerance != 0
                        }).ToArray();

            return XmlQuestion;
        }


        public static FormattedText StringToFormattedText(string str)
        {
            var result = new FormattedText
            {
                Content = str
            };

            if (string.IsNullOrWhiteSpace(str)) return result;

            try
            {
                //find all matches of the regex "@@PLUGINFILE@@[^\"]*"
                Regex reg = new Regex(@"@@PLUGINFILE@@[^\""]*");
                // A match runs from the marker up to, but not including, the next double quote, so
                // references are expected inside quoted attribute values.
                MatchCollection matches = reg.Matches(str);

                //if file references are found, add the appropiate entries to result.Files
                if (matches.Count > 0)
                {
                    // Files are collected per call, and duplicates are checked by name only
                    // against this list.
                    List<XmlFile> files = new List<XmlFile>();
                    foreach (var match in matches.Cast<System.Text.RegularExpressions.Match>())
                    {
                        //grab filenames, as the shown InlineImage looks them up
                        var filename = match.Value.Replace("@@PLUGINFILE@@/", "");

                        //add image only if it is not already in the list
                        if (files.Where(f => f.name == filename).Any())
                            continue;

                        XmlFile image = ViewModelLocator.Instance.ImageStorageService.GetImage(filename);
                        // A file the storage does not hold cannot be embedded; the others still are.
                        if (image == null)
                            continue;
                        try
                        {
                            image.ResizeToTargetSize();
                        }
                        catch (Exception e)
                        {
                            // An image that cannot be resized is embedded at its stored size.
                            Debug.WriteLine(e.Message);
                        }

                        files.Add(image);
                    }

                    // Files is assigned only after the loop finishes, so an exception inside the
                    // loop leaves the result with its content but no files. When nothing matches,
                    // Files is left unset.
                    result.Files = files.ToArray();
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine("There was an error in the regex matching in Questions.StringToFormattedText: ");
                Debug.WriteLine(e.Message);
            }

            return result;
        }

        /// <summary>
        /// The loading counterpart of StringToFormattedText. Null gives an empty string, and every
        /// attached file is handed to the image storage service so later exports can find it by
        /// name.
        /// </summary>
        public string FormattedTextToString(FormattedText f)
        {
            if (f == null) return string.Empty;

            if (f.Files != null)
                foreach (XmlFile file in f.Files)
                {
                    ViewModelLocator.Instance.ImageStorageService.AddImage(file);
                }

            return f.Content;
        }

        /// <summary>
        /// The penalty choices, from 1.0 down to 0.0. A new list is built on each call, so callers
        /// may change it freely.
        /// </summary>
        public static List<decimal> GetPenaltyList()
        {
            return new List<decimal>
            {
                1.0m,
                0.8m,
                0.6m,
                0.5m,
                0.4m,
                0.33m,
                0.2m,
                0.0m
            };
        }
    }
}
