/*
 * Root of a quiz document: XmlSerializer maps it to a quiz element and writes each XmlQuestion in
 * Questions as a question element directly inside it, with no wrapper; a null array writes none.
 */
using System.Xml.Serialization;

namespace Quizgenerator.Models.MoodleXml
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "quiz", Namespace = "", IsNullable = false)]
    public class XmlQuiz
    {

        #region XmlProperties
        private XmlQuestion[] questionField;



        [XmlElement("question")]
        public XmlQuestion[] Questions
        {
            get
            {
                return this.questionField;
            }
            set
            {
                this.questionField = value;
            }
        }
        #endregion
    }
}
