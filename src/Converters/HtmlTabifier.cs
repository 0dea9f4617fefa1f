/*
 * Pretty-prints a small HTML fragment with HtmlAgilityPack, one tag or text node per line,
 * indenting three spaces per nesting level. Convert passes only the parsed document's first
 * top-level node to the recursive Process, so later siblings are not printed.
 */
using System;
using System.Linq;
using System.Text;
using HtmlAgilityPack;

namespace Quizgenerator.Converters
{
    /// <summary>
    /// The node *MUST* be *SIMPLE* .. aka no table hell or such.    
    /// </summary>
    public class HtmlTabifier
    {
        /// <summary>
        /// Elements get an open tag, their children one level deeper and a close tag, even when
        /// empty. Text nodes print their InnerText, and other node types are dropped. PadLeft never
        /// shortens, so level 0 yields one space, level 1 three and level 2 six.
        /// </summary>
        private void Process(HtmlNode htmlNode, StringBuilder sb, int level = 0)
        {
            if (htmlNode.NodeType == HtmlNodeType.Element)
            {
                var attributeString = GetAttributeString(htmlNode);

                sb.AppendFormat("{0}<{1}{2}>\n", " ".PadLeft(level*3), htmlNode.Name, attributeString);
                foreach (var childNode in htmlNode.ChildNodes)
                {
                    Process(childNode, sb, level + 1);
                }
                sb.AppendFormat("{0}</{1}>\n", " ".PadLeft(level * 3), htmlNode.Name);

            }
            else if (htmlNode.NodeType == HtmlNodeType.Text)
            {    
                sb.AppendFormat("{0}{1}\n", " ".PadLeft(level * 3), htmlNode.InnerText);                
            }
        }

        /// <summary>
        /// Example: attributes class a and id b give ' class="a" id="b"'.
        /// </summary>
        private string GetAttributeString(HtmlNode htmlNode)
        {
            if (htmlNode.Attributes.Count == 0)
                return "";
            var attributeString = htmlNode.Attributes
                .Aggregate("",
                           (current, attribute) =>
                           string.Format("{0} {1}=\"{2}\"", current, attribute.Name, attribute.Value));
            return attributeString;
        }

        public string Convert(string value)
        {
            var htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(value);
            var sb = new StringBuilder();
            var htmlNode = htmlDocument.DocumentNode.FirstChild;

            if(htmlNode != null)
                Process(htmlNode, sb, 0);

            return sb.ToString();
        }
    }
}
