/*
 * A numerical question whose unit settings are kept as display texts for the UI and converted to
 * and from the integer codes of the question XML through three static key-to-text maps. A separate
 * radio choice, UsingUnits, summarises those settings. On import it is derived from the grading
 * type and display, and on export its first two choices override them. Units are copied into and
 * out of XmlUnit arrays, and the base class handles the common fields and the answers.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Quizgenerator.Attributes;
using Quizgenerator.Models.MoodleXml;

namespace Quizgenerator.Models.Question
{
    [QuestionType(type: Type, image: "/Quizgenerator;component/Resources/Images/numeric.gif")]
    public sealed class Numerical : Question
    {
        private const string Type = "numerical";



        public new string DisplayType
        {
            get { return "Numerisch"; }
        }



        public const string UnitsPropertyName = "Units";

        /// <summary>
        /// Stays empty for an imported question whose XML has no units, because only the
        /// constructors fill it.
        /// </summary>
        private ObservableCollection<Unit> _units = new ObservableCollection<Unit>();

        /// <summary>
        /// Sets and gets the Units property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public ObservableCollection<Unit> Units
        {
            get
            {
                return _units;
            }

            set
            {
                if (_units == value)
                {
                    return;
                }

                RaisePropertyChanging(UnitsPropertyName);
                _units = value;
                RaisePropertyChanged(UnitsPropertyName);
            }
        }
        


        public const string UnitGradingTypePropertyName = "UnitGradingType";

        private string _unitGradingType = string.Empty;

        /// <summary>
        /// Sets and gets the UnitGradingType property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string UnitGradingType
        {
            get
            {
                return _unitGradingType;
            }

            set
            {
                if (_unitGradingType == value)
                {
                    return;
                }

                RaisePropertyChanging(UnitGradingTypePropertyName);
                _unitGradingType = value;
                RaisePropertyChanged(UnitGradingTypePropertyName);
            }
        }

        /// <summary>
        /// Used only for new questions; an imported question takes its penalty from the XML.
        /// </summary>
        private static readonly decimal UnitPenaltyDefaultValue = 0.1000000m;

        public const string UnitPenaltyPropertyName = "UnitPenalty";

        private decimal _unitPenalty;

        /// <summary>
        /// Sets and gets the UnitPenalty property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public decimal UnitPenalty
        {
            get
            {
                return _unitPenalty;
            }

            set
            {
                if (_unitPenalty == value)
                {
                    return;
                }

                RaisePropertyChanging(UnitPenaltyPropertyName);
                _unitPenalty = value;
                RaisePropertyChanged(UnitPenaltyPropertyName);
            }
        }

        /// <summary>
        /// Each key is the XML code and each value is the text shown. The reverse lookups search by
        /// text, so the texts within each map must stay distinct.
        /// </summary>
        private static readonly Dictionary<int, string> UnitsLeftMap = new Dictionary<int, string>
        {
            {0, "Rechts"},
            {1, "Links"}
        };

        /// <summary>
        /// Key 0, the empty text, is not offered to the user. Only SetUsingUnitsValues assigns it,
        /// when units are unused or optional.
        /// </summary>
        private static readonly Dictionary<int, string> UnitGradingTypeMap = new Dictionary<int, string>
        {
            {0, ""},
            {1, "als Dezimalbruch (0-1) der Antwortbewertung"},
            {2, "als Dezimalbruch (0-1) der Fragebewertung"}
        };

        /// <summary>
        /// Key 3, the empty text, means units are not shown. GetUsingUnitsValue reads it as the
        /// "not used" choice.
        /// </summary>
        private static readonly Dictionary<int, string> ShowUnitsMap = new Dictionary<int, string>
        {
            {0, "Texteingabe"},
            {1, "Mehrfachauswahl"},
            {2, "Drop-Down-Menü"},
            {3, ""}
        };



        public const string ShowUnitsPropertyName = "ShowUnits";

        private string _showUnits = string.Empty;

        /// <summary>
        /// Sets and gets the ShowUnits property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string ShowUnits
        {
            get
            {
                return _showUnits;
            }

            set
            {
                if (_showUnits == value)
                {
                    return;
                }

                RaisePropertyChanging(ShowUnitsPropertyName);
                _showUnits = value;
                RaisePropertyChanged(ShowUnitsPropertyName);
            }
        }



        public const string UnitsLeftPropertyName = "UnitsLeft";

        private string _unitsLeft = string.Empty;

        /// <summary>
        /// Sets and gets the UnitsLeft property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string UnitsLeft
        {
            get
            {
                return _unitsLeft;
            }

            set
            {
                if (_unitsLeft == value)
                {
                    return;
                }

                RaisePropertyChanging(UnitsLeftPropertyName);
                _unitsLeft = value;
                RaisePropertyChanged(UnitsLeftPropertyName);
            }
        }

        public const string UsingUnitsPropertyName = "UsingUnits";

        private string _usingUnits = string.Empty;

        /// <summary>
        /// Sets and gets the UsingUnits property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string UsingUnits
        {
            get
            {
                return _usingUnits;
            }

            set
            {
                if (_usingUnits == value)
                {
                    return;
                }

                RaisePropertyChanging(UsingUnitsPropertyName);
                _usingUnits = value;
                RaisePropertyChanged(UsingUnitsPropertyName);
            }
        }

        public const string UsingUnitsListPropertyName = "UsingUnitsList";

        /// <summary>
        /// Filled with the three choice texts by FillUsingUnitsList. Choices are compared by
        /// position: index 0 means not used, 1 means optional and 2 means used.
        /// </summary>
        private List<string> _usingUnitsList = new List<string>();

        /// <summary>
        /// Sets and gets the UsingUnitsList property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public List<string> UsingUnitsList
        {
            get
            {
                return _usingUnitsList;
            }

            set
            {
                if (_usingUnitsList == value)
                {
                    return;
                }

                RaisePropertyChanging(UsingUnitsListPropertyName);
                _usingUnitsList = value;
                RaisePropertyChanged(UsingUnitsListPropertyName);
            }
        }

        public Numerical()
        {
            // Must run before UsingUnits is set below, because that line reads index 0 of the
            // list.
            FillUsingUnitsList();
            

            Answers = new ObservableCollection<Answer> { new Answer { Fraction = 100 } };
            // These defaults only take effect if the user switches to the "used" choice. While
            // UsingUnits stays at index 0, export replaces the grading type and display with the
            // empty entries.
            UnitGradingType = UnitGradingTypeMap[1];
            UnitPenalty = UnitPenaltyDefaultValue;
            UnitsLeft = UnitsLeftMap[0];
            ShowUnits = ShowUnitsMap[0];
            UsingUnits = UsingUnitsList[0];
            // One blank unit gives the editor a starting row; it is exported with an empty name
            // and multiplier.
            Units = new ObservableCollection<Unit> { new Unit { Multiplier = "", UnitName = "" } };
        }
        public Numerical(XmlQuestion q) : base(q)
        {
            FillUsingUnitsList();

            // Unknown codes turn into "". For the grading type that equals key 0, and for the
            // display it equals key 3.
            UnitGradingType = GetUnitGradingTypeDisplayText(q.unitgradingtype);
            UnitPenalty = q.unitpenalty;
            UnitsLeft = GetUnitsLeftDisplayText(q.unitsleft);
            ShowUnits = GetShowUnitsDisplayText(q.showunits);
            // Must run after UnitGradingType and ShowUnits are set, because it reads both.
            UsingUnits = GetUsingUnitsValue();

            if (q.units != null)
            {
                IEnumerable<Unit> units = from a in q.units select new Unit { UnitName = a.UnitName, Multiplier = a.Multiplier }; 
                Units = new ObservableCollection<Unit>(units);
            }
        }



        public override XmlQuestion GetXmlQuestion()
        {
            XmlQuestion.type = Type;

            // The unit usage decides the grading type and display, so it is applied before they
            // are written.
            SetUsingUnitsValues();

            XmlQuestion.unitgradingtype = GetUnitGradingTypeXmlText(UnitGradingType);
            XmlQuestion.unitgradingtypeSpecified = true;
            XmlQuestion.unitpenalty = UnitPenalty;
            XmlQuestion.unitpenaltySpecified = true;
            XmlQuestion.unitsleft = GetUnitsLeftXmlText(UnitsLeft);
            XmlQuestion.unitsleftSpecified = true;
            XmlQuestion.showunits = GetShowUnitsXmlText(ShowUnits);
            XmlQuestion.showunitsSpecified = true;

            // Both Specified flags are set for every unit, so XmlSerializer is asked to write both
            // elements of each unit.
            XmlQuestion.units =
                Units.Select(
                    (p) => new XmlUnit
                    {
                        UnitName = p.UnitName,
                        UnitNameSpecified = true,
                        Multiplier = p.Multiplier,
                        MultiplierSpecified = true
                    })
                    .ToArray();

            return base.GetXmlQuestion();
        }

        #region Get XML Text

            private string GetUnitGradingTypeDisplayText(int key)
            {
                // An unknown key gives the empty text instead of throwing.
                return UnitGradingTypeMap.ContainsKey(key) ? UnitGradingTypeMap[key] : "";
            }

            private int GetUnitGradingTypeXmlText(string value)
            {
                // Returns the key whose text equals the value; for example, "als Dezimalbruch
                // (0-1) der Fragebewertung" gives 2. With no match, FirstOrDefault yields 0, the
                // same code as the empty grading text.
                return (from kv in UnitGradingTypeMap where kv.Value.Equals(value) select kv.Key).FirstOrDefault();
            }

            /// <summary>
            /// Supplies the grading choices. The key-0 text is left out because only
            /// SetUsingUnitsValues assigns it.
            /// </summary>
            public static List<string> GetUnitGradingTypeValues()
            {
                List<string> values = UnitGradingTypeMap.Values.ToList();

                //remove the first item ("")
                values.RemoveAt(0);

                return values;
            }


            private string GetUnitsLeftDisplayText(int key)
            {
                return UnitsLeftMap.ContainsKey(key) ? UnitsLeftMap[key] : "";
            }

            private int GetUnitsLeftXmlText(string value)
            {
                // With no match, this yields 0, the same code as the first entry.
                return (from kv in UnitsLeftMap where kv.Value.Equals(value) select kv.Key).FirstOrDefault();
            }

            public static List<string> GetUnitsLeftValues()
            {
                return UnitsLeftMap.Values.ToList();
            }

            private string GetShowUnitsDisplayText(int key)
            {
                return ShowUnitsMap.ContainsKey(key) ? ShowUnitsMap[key] : "";
            }

            private int GetShowUnitsXmlText(string value)
            {
                // With no match, this yields 0, which is the code of the first display entry, not
                // the "not shown" code 3.
                return (from kv in ShowUnitsMap where kv.Value.Equals(value) select kv.Key).FirstOrDefault();
            }

            /// <summary>
            /// The user therefore cannot pick "not shown" directly; that state comes only from the
            /// "not used" choice.
            /// </summary>
            public static List<string> GetShowUnitsValues()
            {
                List<string> values = ShowUnitsMap.Values.ToList();

                //remove the last item ("")
                values.RemoveAt(values.Count() - 1);

                return values;
            }

        #endregion /Get XML Text

        #region UsingUnitsRadioButtons

            /// <summary>
            /// Derives the radio choice from imported settings. For example, showunits 3 gives "not
            /// used", and grading type 0 with showunits 0 gives "optional". Any other pairing, such
            /// as grading type 1 with showunits 2, gives "used".
            /// </summary>
            private string GetUsingUnitsValue()
            {
                if (ShowUnits.Equals(ShowUnitsMap[3]))
                {
                    return UsingUnitsList[0];
                }

                if (UnitGradingType.Equals(UnitGradingTypeMap[0]) && ShowUnits.Equals(ShowUnitsMap[0]))
                {
                    return UsingUnitsList[1];
                }

                return UsingUnitsList[2];
            }

            /// <summary>
            /// Inverse of GetUsingUnitsValue for the first two choices. "Not used" forces grading
            /// type 0 and display 3, and "optional" forces grading type 0 and display 0. For
            /// "used", the user's grading type and display are kept; neither offered list contains
            /// the empty texts, so re-importing that export gives "used" again.
            /// </summary>
            private void SetUsingUnitsValues()
            {
                if (UsingUnits.Equals(UsingUnitsList[0]))
                {
                    UnitGradingType = UnitGradingTypeMap[0];
                    ShowUnits = ShowUnitsMap[3];
                }

                if (UsingUnits.Equals(UsingUnitsList[1]))
                {
                    UnitGradingType = UnitGradingTypeMap[0];
                    ShowUnits = ShowUnitsMap[0];
                }
            }

            /// <summary>
            /// Appends instead of replacing, so each constructor calls it exactly once, on the
            /// empty list the field initializer created.
            /// </summary>
            private void FillUsingUnitsList()
            {
                UsingUnitsList.Add("Die Einheiten werden nicht verwendet");
                UsingUnitsList.Add("Die Einheit ist optional");
                UsingUnitsList.Add("Die Einheit wird verwendet");
            }

        #endregion /UsingUnitsRadioButtons
    }
}
