/*
 * Serializes a text element, a format attribute and optional file elements through XmlSerializer.
 * The Text property converts between the stored string and an XmlNode: on write it picks a text
 * node or a CDATA section, and on read it keeps only the node's inner text. Content reads and
 * writes the same string without touching Format.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Quizgenerator.Models.MoodleXml
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class FormattedText
    {
        private string text;

        private string format;
        [XmlElement("text")]
        public XmlNode Text
        {
            get
            {
                var doc = new XmlDocument();
                // Null or whitespace-only text becomes a single-space node, so the element is
                // always written with content.
                if (string.IsNullOrWhiteSpace(text))
                {
                    return doc.CreateTextNode(" ");
                }
                else if (Format != PlainTextFormat && Format != MarkdownFormat && ContainsHtml(text))
                {
                    // Reading Text changes Format as a side effect, so serialization can overwrite
                    // a format set earlier; plain text and markdown keep theirs and are written as
                    // escaped text.
                    Format = HtmlFormat;
                    return doc.CreateCDataSection(text);
                }
                else return doc.CreateTextNode(text);
            }
            set
            {
                if (value != null) text = value.InnerText;
                else text = string.Empty;
            }
        }
        [XmlAttribute("format")]
        public string Format { get => format; set => format = value; }
        [XmlIgnore]
        public string Content { get => text; set => text = value; }

        private XmlFile[] files;

        [XmlElement("file")]
        public XmlFile[] Files { get => files; set => files = value; }

        #region formats
        private const string HtmlFormat = "html";
        private const string PlainTextFormat = "plain_text";
        private const string MoodleAutoFormat = "moodle_auto_format";
        private const string MarkdownFormat = "markdown";
        #endregion


        #region Constructors
        public FormattedText() { }

        /// <summary>
        /// Text counts as markup when HTML encoding would change it; for example "a &lt; b" encodes
        /// to "a &amp;lt; b", so it takes the CDATA branch.
        /// </summary>
        private bool ContainsHtml(string str)
        {
            return str != System.Web.HttpUtility.HtmlEncode(str);

        }

        public FormattedText(string content, string format)
        {
            text = content;
            Format = format;
        }
        #endregion
    }
}
