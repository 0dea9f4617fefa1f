/*
 * Models a free-text question that keeps its settings as display labels and converts them to and
 * from Moodle XML keys. The XML constructor maps each stored key to a label through the two static
 * maps. GetXmlQuestion maps labels back by searching the maps for a matching value, fills the
 * shared XmlQuestion and then hands off to the base class. Property setters skip equal values and
 * otherwise raise change notifications before and after the write. The penalty is fixed at zero on
 * creation, import and export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quizgenerator.Attributes;
using Quizgenerator.Models.MoodleXml;

namespace Quizgenerator.Models.Question
{
    [QuestionType("essay", "/Quizgenerator;component/Resources/Images/essay.png")]
    public sealed class Essay : Question
    {
        private const string Type = "essay";

        /// <summary>
        /// Written into the XML on export, so exported essays always carry a zero penalty, whatever
        /// Penalty holds.
        /// </summary>
        private const decimal PENALTY = 0.0m;

        private const int RESPONSE_FIELD_LINES = 5;

        /// <summary>
        /// Hides rather than overrides the base member, so this label is seen only through a
        /// reference typed as Essay.
        /// </summary>
        public new string DisplayType
        {
            get { return "Freitext"; }
        }

        public const string ResponseFormatPropertyName = "ResponseFormat";
        private string _responseFormat = string.Empty;
        public string ResponseFormat
        {
            get { return _responseFormat; }
            set
            {
                if (_responseFormat == value) return;
                RaisePropertyChanging(ResponseFormatPropertyName);
                _responseFormat = value;
                RaisePropertyChanged(ResponseFormatPropertyName);
            }
        }

        public const string ResponseFieldLinesPropertyName = "ResponseFieldLines";
        private int _responseFieldLines = RESPONSE_FIELD_LINES;
        public int ResponseFieldLines
        {
            get { return _responseFieldLines; }
            set
            {
                if (_responseFieldLines == value) return;
                RaisePropertyChanging(ResponseFieldLinesPropertyName);
                _responseFieldLines = value;
                RaisePropertyChanged(ResponseFieldLinesPropertyName);
            }
        }

        /// <summary>
        /// Maps Moodle response format keys to the labels stored in ResponseFormat; the export
        /// looks up the key by label, so labels must stay unique.
        /// </summary>
        private static readonly Dictionary<string, string> ResponseFormatMap = new Dictionary<string, string>
        {
            { "editor", "HTML Editor" },
            { "editorfilepicker", "HTML Editor mit Dateiauswahl" },
            { "plain", "Unformatierter Text" },
            { "monospaced", "Unformatierter Text, Schrifttyp mit fester Laufweite" }
        };

        /// <summary>
        /// Maps attachment counts to labels, with -1 as the unlimited case; a label absent from
        /// this map exports as 0, the same as "Nein".
        /// </summary>
        private static readonly Dictionary<int, string> AttachmentsMap = new Dictionary<int, string> {{ 0, "Nein" }, { 1, "1" }, { 2, "2" }, { 3, "3" },{ -1, "Unendlich" }};

        public const string AttachmentsPropertyName = "Attachments";
        private string _attachments = string.Empty;
        public string Attachments
        {
            get { return _attachments; }
            set
            {
                if (_attachments == value) return;
                RaisePropertyChanging(AttachmentsPropertyName);
                _attachments = value;
                RaisePropertyChanged(AttachmentsPropertyName);
            }
        }

        public const string GraderInfoPropertyName = "GraderInfo";
        private string _graderInfo = string.Empty;
        public string GraderInfo
        {
            get { return _graderInfo; }
            set
            {
                if (_graderInfo == value) return;
                RaisePropertyChanging(GraderInfoPropertyName);
                _graderInfo = value;
                RaisePropertyChanged(GraderInfoPropertyName);
            }
        }

        public Essay()
        {
            ResponseFormat = ResponseFormatMap["editor"];
            ResponseFieldLines = RESPONSE_FIELD_LINES;
            // Writes the field directly, so unlike the other defaults this one raises no change
            // notification.
            _attachments = AttachmentsMap[0];
            Penalty = PENALTY;
        }

        public Essay(XmlQuestion q)
            : base(q)
        {
            // An unknown or missing XML key gives an empty label instead of throwing.
            ResponseFormat = GetResponseFormatDisplayText(q.responseformat);
            ResponseFieldLines = q.responsefieldlines;
            Attachments = GetAttachmentsDisplayText(q.attachments);
            GraderInfo = FormattedTextToString(q.graderinfo);
            Penalty = PENALTY;
        }

        public override XmlQuestion GetXmlQuestion()
        {
            XmlQuestion.type = Type;
            // A label not in the map, such as the empty label from an unknown import key, exports
            // as null.
            XmlQuestion.responseformat = GetResponseFormatXmlText(_responseFormat);
            XmlQuestion.responseformatSpecified = true;
            XmlQuestion.responsefieldlines = _responseFieldLines;
            XmlQuestion.responsefieldlinesSpecified = true;
            // An unknown label yields the int default 0 from FirstOrDefault, so "Unendlich"
            // exports as -1 but "" exports as 0.
            XmlQuestion.attachments = GetAttachmentsXmlText(_attachments);
            XmlQuestion.attachmentsSpecified = true;
            XmlQuestion.Penalty = PENALTY;
            XmlQuestion.PenaltySpecified = true;

            XmlQuestion.graderinfo = StringToFormattedText(_graderInfo);
            return base.GetXmlQuestion();
        }

        private string GetResponseFormatDisplayText(string key)
        {
            return key != null && ResponseFormatMap.ContainsKey(key) ? ResponseFormatMap[key] : "";
        }

        private string GetResponseFormatXmlText(string value)
        {
            return (from kv in ResponseFormatMap where kv.Value == value select kv.Key).FirstOrDefault();
        }

        /// <summary>
        /// Returns a new list of the labels, which are the only ResponseFormat values that export
        /// to a key.
        /// </summary>
        public static List<string> GetResponseFormatValues()
        {
            return ResponseFormatMap.Values.ToList();
        }

        private string GetAttachmentsDisplayText(int key)
        {
            return AttachmentsMap.ContainsKey(key) ? AttachmentsMap[key] : "";
        }

        private int GetAttachmentsXmlText(string value)
        {
            return (from kv in AttachmentsMap where kv.Value == value select kv.Key).FirstOrDefault();
        }

        public static List<string> GetAttachmentsValues()
        {
            return AttachmentsMap.Values.ToList();
        }

    }
}
