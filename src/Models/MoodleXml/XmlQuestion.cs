/*
 * Maps one question element of a quiz file, with its nested answers, subquestions and hints, onto
 * classes for XmlSerializer. Text-bearing parts are FormattedText objects, and Answer, Subquestion
 * and Hint derive from it, so each inherits the text element, the format attribute and the file
 * elements. Optional scalar values come in pairs: a value property and a bool XxxSpecified
 * property marked XmlIgnore, which XmlSerializer checks before writing the element and sets when
 * it reads one. Members without an XmlElement attribute take their member name as the element
 * name.
 */
using System.Xml.Serialization;


namespace Quizgenerator.Models.MoodleXml
{
    /// <summary>
    /// The root settings apply only when a question is serialized on its own; inside XmlQuiz the
    /// element name comes from that class's question mapping.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class XmlQuestion

    {

        #region XmlProperties

        private FormattedText categoryField;

        private FormattedText nameField;

        private FormattedText questiontextField;

        private FormattedText generalFeedbackField;

        private decimal defaultgradeField;

        /// <summary>
        /// Each ...FieldSpecified field backs the matching Specified property and starts false, so
        /// a newly built question writes none of the paired elements until its flag is set.
        /// </summary>
        private bool defaultgradeFieldSpecified;

        private decimal penaltyField;

        private bool penaltyFieldSpecified;

        private int hiddenField;

        private bool hiddenFieldSpecified;

        private int isCaseSensitiveField;

        private bool isCaseSensitiveFieldSpecified;

        private bool singleField;

        private bool singleFieldSpecified;

        private string shuffleanswersField;

        private bool shuffleanswersFieldSpecified;

        private string answernumberingField;

        private bool answernumberingFieldSpecified;

        private FormattedText correctfeedbackField;

        private FormattedText partiallycorrectfeedbackField;

        private FormattedText incorrectfeedbackField;

        private string shownumcorrectField;

        private bool shownumcorrectFieldSpecified;

        /// <summary>
        /// Array fields start null, and XmlSerializer writes nothing for a null array.
        /// </summary>
        private Subquestion[] subquestionField;

        private Answer[] answerField;

        private XmlUnit[] unitField;

        private int unitgradingtypeField;

        private bool unitgradingtypeFieldSpecified;

        private decimal unitpenaltyField;

        private bool unitpenaltyFieldSpecified;

        private int showunitsField;

        private bool showunitsFieldSpecified;

        private int unitsleftField;

        private bool unitsleftFieldSpecified;

        private Hint[] hintField;

        private string responseformatField;

        private bool responseformatFieldSpecified;

        private int responsefieldlinesField;

        private bool responsefieldlinesFieldSpecified;

        private int attachmentsField;

        private bool attachmentsFieldSpecified;

        private FormattedText graderinfoField;

        private FormattedText[] tagsField;

        private string typeField;

        /// <summary>
        /// Category, Name and Questiontext hold FormattedText, so each is written as an element
        /// with a format attribute and a nested text element; a null value leaves the element out.
        /// </summary>
        [XmlElement("category")]
        public FormattedText Category
        {
            get
            {
                return this.categoryField;
            }
            set
            {
                this.categoryField = value;
            }
        }

        [XmlElement("name")]
        public FormattedText Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [XmlElement("questiontext")]
        public FormattedText Questiontext
        {
            get
            {
                return this.questiontextField;
            }
            set
            {
                this.questiontextField = value;
            }
        }

        /// <summary>
        /// Mapped to a lowercase generalfeedback element, not to the property name.
        /// </summary>
        [XmlElement("generalfeedback")]
        public FormattedText GeneralFeedback
        {
            get
            {
                return this.generalFeedbackField;
            }
            set
            {
                this.generalFeedbackField = value;
            }
        }

        /// <summary>
        /// Written only when DefaultgradeSpecified is true; for example, Defaultgrade = 1 with the
        /// flag left false produces no defaultgrade element, and a file without one reads back as 0
        /// with the flag false.
        /// </summary>
        [XmlElement("defaultgrade")]
        public decimal Defaultgrade
        {
            get
            {
                return this.defaultgradeField;
            }
            set
            {
                this.defaultgradeField = value;
            }
        }

        [XmlIgnore]
        public bool DefaultgradeSpecified
        {
            get
            {
                return this.defaultgradeFieldSpecified;
            }
            set
            {
                this.defaultgradeFieldSpecified = value;
            }
        }

        /// <summary>
        /// Follows the same rule with PenaltySpecified; a stored 0 and a missing element are told
        /// apart only by the flag.
        /// </summary>
        [XmlElement("penalty")]
        public decimal Penalty
        {
            get
            {
                return this.penaltyField;
            }
            set
            {
                this.penaltyField = value;
            }
        }

        [XmlIgnore]
        public bool PenaltySpecified
        {
            get
            {
                return this.penaltyFieldSpecified;
            }
            set
            {
                this.penaltyFieldSpecified = value;
            }
        }

        /// <summary>
        /// Stored as an int with no range check; any integer read from the file is kept as it is.
        /// </summary>
        [XmlElement("hidden")]
        public int Hidden
        {
            get
            {
                return this.hiddenField;
            }
            set
            {
                this.hiddenField = value;
            }
        }

        [XmlIgnore]
        public bool HiddenSpecified
        {
            get
            {
                return this.hiddenFieldSpecified;
            }
            set
            {
                this.hiddenFieldSpecified = value;
            }
        }

        /// <summary>
        /// The element name is usecase, not the property name.
        /// </summary>
        [XmlElement("usecase")]
        public int IsCaseSensitive
        {
            get
            {
                return this.isCaseSensitiveField;
            }
            set
            {
                this.isCaseSensitiveField = value;
            }
        }

        [XmlIgnore]
        public bool IsCaseSensitiveSpecified
        {
            get
            {
                return this.isCaseSensitiveFieldSpecified;
            }
            set
            {
                this.isCaseSensitiveFieldSpecified = value;
            }
        }

        /// <summary>
        /// With no XmlElement attribute the element is named single after the property;
        /// XmlSerializer writes the bool as true or false, and only when singleSpecified is true.
        /// </summary>
        public bool single
        {
            get
            {
                return this.singleField;
            }
            set
            {
                this.singleField = value;
            }
        }

        [XmlIgnore]
        public bool singleSpecified
        {
            get
            {
                return this.singleFieldSpecified;
            }
            set
            {
                this.singleFieldSpecified = value;
            }
        }

        /// <summary>
        /// Kept as a string, so any text in the shuffleanswers element is accepted unchanged; it is
        /// written only when shuffleanswersSpecified is true and the value is not null.
        /// </summary>
        public string shuffleanswers
        {
            get
            {
                return this.shuffleanswersField;
            }
            set
            {
                this.shuffleanswersField = value;
            }
        }

        [XmlIgnore]
        public bool shuffleanswersSpecified
        {
            get
            {
                return this.shuffleanswersFieldSpecified;
            }
            set
            {
                this.shuffleanswersFieldSpecified = value;
            }
        }

        /// <summary>
        /// Same string-plus-flag pattern as shuffleanswers, gated by answernumberingSpecified.
        /// </summary>
        public string answernumbering
        {
            get
            {
                return this.answernumberingField;
            }
            set
            {
                this.answernumberingField = value;
            }
        }

        [XmlIgnore]
        public bool answernumberingSpecified
        {
            get
            {
                return this.answernumberingFieldSpecified;
            }
            set
            {
                this.answernumberingFieldSpecified = value;
            }
        }

        /// <summary>
        /// The three combined-feedback elements have no Specified flag; a null FormattedText leaves
        /// the element out, and any other value writes it.
        /// </summary>
        public FormattedText correctfeedback
        {
            get
            {
                return this.correctfeedbackField;
            }
            set
            {
                this.correctfeedbackField = value;
            }
        }

        public FormattedText partiallycorrectfeedback
        {
            get
            {
                return this.partiallycorrectfeedbackField;
            }
            set
            {
                this.partiallycorrectfeedbackField = value;
            }
        }

        public FormattedText incorrectfeedback
        {
            get
            {
                return this.incorrectfeedbackField;
            }
            set
            {
                this.incorrectfeedbackField = value;
            }
        }

        /// <summary>
        /// A string value gated by shownumcorrectSpecified, like shuffleanswers.
        /// </summary>
        public string shownumcorrect
        {
            get
            {
                return this.shownumcorrectField;
            }
            set
            {
                this.shownumcorrectField = value;
            }
        }

        [XmlIgnore]
        public bool shownumcorrectSpecified
        {
            get
            {
                return this.shownumcorrectFieldSpecified;
            }
            set
            {
                this.shownumcorrectFieldSpecified = value;
            }
        }

        /// <summary>
        /// XmlElement on an array writes one subquestion element per item straight inside the
        /// question, with no wrapper, and collects repeated elements back into the array on read.
        /// </summary>
        [XmlElement("subquestion")]
        public Subquestion[] Subquestions
        {
            get
            {
                return this.subquestionField;
            }
            set
            {
                this.subquestionField = value;
            }
        }

        /// <summary>
        /// Same repeated-element mapping as Subquestions; each item is an Answer, so it also
        /// carries a fraction attribute, feedback and tolerance.
        /// </summary>
        [XmlElement("answer")]
        public Answer[] Answer
        {
            get
            {
                return this.answerField;
            }
            set
            {
                this.answerField = value;
            }
        }

        /// <summary>
        /// Unlike the repeated arrays, XmlArrayItem without XmlElement nests the items: a units
        /// wrapper element holds one unit element per item, and a null array omits the wrapper.
        /// </summary>
        [XmlArrayItem("unit", IsNullable = false)]
        public XmlUnit[] units
        {
            get
            {
                return this.unitField;
            }
            set
            {
                this.unitField = value;
            }
        }

        /// <summary>
        /// unitgradingtype, unitpenalty, showunits and unitsleft each follow the
        /// value-plus-Specified rule; a stored 0 is written only when its flag is true.
        /// </summary>
        public int unitgradingtype
        {
            get
            {
                return this.unitgradingtypeField;
            }
            set
            {
                this.unitgradingtypeField = value;
            }
        }

        [XmlIgnore]
        public bool unitgradingtypeSpecified
        {
            get
            {
                return this.unitgradingtypeFieldSpecified;
            }
            set
            {
                this.unitgradingtypeFieldSpecified = value;
            }
        }

        /// <summary>
        /// Decimal, so a fractional penalty such as 0.1 is written in XmlSerializer's
        /// culture-invariant number form.
        /// </summary>
        public decimal unitpenalty
        {
            get
            {
                return this.unitpenaltyField;
            }
            set
            {
                this.unitpenaltyField = value;
            }
        }

        [XmlIgnore]
        public bool unitpenaltySpecified
        {
            get
            {
                return this.unitpenaltyFieldSpecified;
            }
            set
            {
                this.unitpenaltyFieldSpecified = value;
            }
        }

        public int showunits
        {
            get
            {
                return this.showunitsField;
            }
            set
            {
                this.showunitsField = value;
            }
        }

        [XmlIgnore]
        public bool showunitsSpecified
        {
            get
            {
                return this.showunitsFieldSpecified;
            }
            set
            {
                this.showunitsFieldSpecified = value;
            }
        }

        public int unitsleft
        {
            get
            {
                return this.unitsleftField;
            }
            set
            {
                this.unitsleftField = value;
            }
        }

        [XmlIgnore]
        public bool unitsleftSpecified
        {
            get
            {
                return this.unitsleftFieldSpecified;
            }
            set
            {
                this.unitsleftFieldSpecified = value;
            }
        }

        /// <summary>
        /// Repeated hint elements without a wrapper, as with Answer.
        /// </summary>
        [XmlElement("hint")]
        public Hint[] Hint
        {
            get
            {
                return this.hintField;
            }
            set
            {
                this.hintField = value;
            }
        }

        /// <summary>
        /// responseformat, responsefieldlines and attachments are plain name-mapped elements, each
        /// gated by its own Specified flag.
        /// </summary>
        public string responseformat
        {
            get
            {
                return this.responseformatField;
            }
            set
            {
                this.responseformatField = value;
            }
        }

        [XmlIgnore]
        public bool responseformatSpecified
        {
            get
            {
                return this.responseformatFieldSpecified;
            }
            set
            {
                this.responseformatFieldSpecified = value;
            }
        }

        public int responsefieldlines
        {
            get
            {
                return this.responsefieldlinesField;
            }
            set
            {
                this.responsefieldlinesField = value;
            }
        }

        [XmlIgnore]
        public bool responsefieldlinesSpecified
        {
            get
            {
                return this.responsefieldlinesFieldSpecified;
            }
            set
            {
                this.responsefieldlinesFieldSpecified = value;
            }
        }

        public int attachments
        {
            get
            {
                return this.attachmentsField;
            }
            set
            {
                this.attachmentsField = value;
            }
        }

        [XmlIgnore]
        public bool attachmentsSpecified
        {
            get
            {
                return this.attachmentsFieldSpecified;
            }
            set
            {
                this.attachmentsFieldSpecified = value;
            }
        }

        /// <summary>
        /// graderinfo has no Specified flag; a null value leaves the element out.
        /// </summary>
        public FormattedText graderinfo
        {
            get
            {
                return this.graderinfoField;
            }
            set
            {
                this.graderinfoField = value;
            }
        }

        /// <summary>
        /// Written as a tags wrapper with one tag element per item; each tag is a FormattedText, so
        /// it has its own text element.
        /// </summary>
        [XmlArrayItem("tag")]
        public FormattedText[] tags
        {
            get
            {
                return this.tagsField;
            }
            set
            {
                this.tagsField = value;
            }
        }

        /// <summary>
        /// The only attribute on the question element; XmlAttribute with no name uses the member
        /// name type, and a null value writes no attribute.
        /// </summary>
        [XmlAttribute()]
        public string type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// An answer element that inherits the text, format and file mappings from FormattedText, so
    /// reading Text during serialization can switch Format to html, as it does for any
    /// FormattedText.
    /// </summary>
    public class Answer : FormattedText
    {

        #region XmlProperties
        /// <summary>
        /// Decimal, so a fraction such as 33.33333 keeps its digits when read and written.
        /// </summary>
        private decimal fractionField;

        private FormattedText feedbackField;

        private decimal toleranceField;

        private bool toleranceFieldSpecified;

        /// <summary>
        /// Has no Specified flag, so fraction is always written; a default Answer gets
        /// fraction="0".
        /// </summary>
        [XmlAttribute("fraction")]
        public decimal Fraction
        {
            get
            {
                return this.fractionField;
            }
            set
            {
                this.fractionField = value;
            }
        }

        /// <summary>
        /// Nested feedback element; a null value leaves it out.
        /// </summary>
        [XmlElement("feedback")]
        public FormattedText Feedback
        {
            get
            {
                return this.feedbackField;
            }
            set
            {
                this.feedbackField = value;
            }
        }

        /// <summary>
        /// Written only when ToleranceSpecified is true; otherwise no tolerance element appears for
        /// the answer.
        /// </summary>
        [XmlElement("tolerance")]
        public decimal Tolerance
        {
            get
            {
                return this.toleranceField;
            }
            set
            {
                this.toleranceField = value;
            }
        }

        [XmlIgnore]
        public bool ToleranceSpecified
        {
            get
            {
                return this.toleranceFieldSpecified;
            }
            set
            {
                this.toleranceFieldSpecified = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// A subquestion element whose own text comes from FormattedText; Answer adds one nested answer
    /// element that is a plain FormattedText, not an Answer, so it has no fraction.
    /// </summary>
    public class Subquestion : FormattedText
    {

        #region XmlProperties
        private FormattedText answerField;

        [XmlElement("answer")]
        public FormattedText Answer
        {
            get
            {
                return this.answerField;
            }
            set
            {
                this.answerField = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// A hint element made of FormattedText text plus two optional string elements, each gated by
    /// its Specified flag.
    /// </summary>
    public class Hint : FormattedText
    {

        #region XmlProperties
        private string shownumcorrectField;

        private bool shownumcorrectFieldSpecified;

        private string clearwrongField;

        private bool clearwrongFieldSpecified;

        /// <summary>
        /// Has the same element name as the question-level shownumcorrect, but this one sits inside
        /// the hint element.
        /// </summary>
        public string shownumcorrect
        {
            get
            {
                return this.shownumcorrectField;
            }
            set
            {
                this.shownumcorrectField = value;
            }
        }

        [XmlIgnore]
        public bool shownumcorrectSpecified
        {
            get
            {
                return this.shownumcorrectFieldSpecified;
            }
            set
            {
                this.shownumcorrectFieldSpecified = value;
            }
        }

        /// <summary>
        /// clearwrong follows the same string-plus-flag rule.
        /// </summary>
        public string clearwrong
        {
            get
            {
                return this.clearwrongField;
            }
            set
            {
                this.clearwrongField = value;
            }
        }

        [XmlIgnore]
        public bool clearwrongSpecified
        {
            get
            {
                return this.clearwrongFieldSpecified;
            }
            set
            {
                this.clearwrongFieldSpecified = value;
            }
        }
        #endregion
    }
}
