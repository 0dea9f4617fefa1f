/*
 * Converts WPF flow-document XAML into an HTML string by walking the parsed XML tree and building
 * a matching HtmlAgilityPack tree. Convert loads the XAML, then Process recurses over child nodes,
 * sending elements to ProcessElement and text to ProcessText, each of which appends to the current
 * HTML parent. Element names, style attributes and plain attributes are translated through three
 * lookup tables filled once in the constructor. Text passes through an ordered list of string
 * functions. Elements with no mapping add no HTML node, so their children land in the nearest
 * mapped ancestor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Web;
using System.Windows;
using System.Windows.Markup;
using System.Xml;
using HtmlAgilityPack;
using Quizgenerator.Interfaces;

namespace Quizgenerator.Services
{
    public class XamlToHtmlConverter : IXamlToHtmlConverter
    {
        /// <summary>
        /// Keys are full XAML element names, prefix included. Each function receives the node, so a
        /// mapping such as List can choose its tag from the node's attributes.
        /// </summary>
        private readonly Dictionary<string, Func<XmlNode, string>> xamlToHtml = new Dictionary<string, Func<XmlNode, string>>();
        /// <summary>
        /// Each function returns one complete CSS declaration ending in a semicolon, so
        /// ApplyAttributes can simply concatenate them into one style value.
        /// </summary>
        private readonly Dictionary<string, Func<XmlAttribute, string>> cssXamlToHtmlAttributes = new Dictionary<string, Func<XmlAttribute, string>>();
        /// <summary>
        /// Attributes copied as plain HTML attributes under a new name, with the value unchanged.
        /// </summary>
        private readonly Dictionary<string, Func<XmlAttribute, KeyValuePair<string, string>>> xamlToHtmlAttributes = new Dictionary<string, Func<XmlAttribute, KeyValuePair<string, string>>>();
        /// <summary>
        /// Run in list order on every text node by ProcessText; the order matters, as explained
        /// where the steps are added.
        /// </summary>
        private readonly List<Func<string, string>> inlineTextPipeline = new List<Func<string, string>>();
        private const int NumberOfWhitespacesPerTab = 4;

        public bool SkipRootSectionStyle { get; set; }
        public bool ConvertTabToWhitespaces { get; set; }


        /// <summary>
        /// The tables are filled here before any Convert call. Both options default to true and may
        /// be changed afterwards, since they are read during each conversion.
        /// </summary>
        public XamlToHtmlConverter()
        {
            InitElementDictionary();
            InitCssAttributeDictionary();
            InitAttributesDictionary();
            InitInlineTextPipeline();

            SkipRootSectionStyle = true;
            ConvertTabToWhitespaces = true;
        }

        private void InitCssAttributeDictionary()
        {
            cssXamlToHtmlAttributes.Add("Background", x => "background-color:" + ParseXamlColor(x.Value) + ";");
            cssXamlToHtmlAttributes.Add("FontFamily", x => "font-family:" + x.Value + ";");
            cssXamlToHtmlAttributes.Add("FontStyle", x => "font-style:" + x.Value.ToLower() + ";");
            cssXamlToHtmlAttributes.Add("FontWeight", x => "font-weight:" + x.Value.ToLower() + ";");
            cssXamlToHtmlAttributes.Add("FontSize", x => "font-size:" + x.Value + "px;");
            cssXamlToHtmlAttributes.Add("Foreground", x => "color:" + ParseXamlColor(x.Value) + ";");
            // Commas are removed but spaces kept, so "Underline, Strikethrough" becomes
            // "text-decoration:underline line-through;".
            cssXamlToHtmlAttributes.Add("TextDecorations", x => "text-decoration:" + x.Value.ToLower().Replace("strikethrough", "line-through").Replace(",", "") + ";");
            cssXamlToHtmlAttributes.Add("Padding", x => "padding:" + ParseXamlThickness(x.Value) + ";");
            cssXamlToHtmlAttributes.Add("Margin", x => "margin:" + ParseXamlThickness(x.Value) + ";");
            cssXamlToHtmlAttributes.Add("BorderThickness", x => "border-width:" + ParseXamlThickness(x.Value) + ";");
            cssXamlToHtmlAttributes.Add("BorderBrush", x => "border-color:" + ParseXamlColor(x.Value) + ";");
            cssXamlToHtmlAttributes.Add("TextIndent", x => "text-indent:" + x.Value + "px;");
            cssXamlToHtmlAttributes.Add("TextAlignment", x => "text-align:" + x.Value + ";");
            cssXamlToHtmlAttributes.Add("Width", x => "width:" + x.Value + ";");
        }

        private void InitAttributesDictionary()
        {
            xamlToHtmlAttributes.Add("ColumnSpan", x => new KeyValuePair<string, string>("colspan", x.Value));
            xamlToHtmlAttributes.Add("RowSpan", x => new KeyValuePair<string, string>("rowspan", x.Value));
            xamlToHtmlAttributes.Add("Height", x => new KeyValuePair<string, string>("height", x.Value));
            xamlToHtmlAttributes.Add("Width", x => new KeyValuePair<string, string>("width", x.Value));
            // Filename becomes the src of the img produced for qc:InlineImage.
            xamlToHtmlAttributes.Add("Filename", x => new KeyValuePair<string, string>("src", x.Value));
        }

        private void InitElementDictionary()
        {
            xamlToHtml.Add("Section", node => "div");
            xamlToHtml.Add("BlockUIContainer", node => "div");
            xamlToHtml.Add("Paragraph", node => "p");
            xamlToHtml.Add("InlineUIContainer", node => "span");
            xamlToHtml.Add("Run", node => "span");
            xamlToHtml.Add("Span", node => "span");
            xamlToHtml.Add("LineBreak", node => "br");
            xamlToHtml.Add("Bold", node => "b");
            xamlToHtml.Add("Italic", node => "i");
            xamlToHtml.Add("Table", node => "table");
            xamlToHtml.Add("TableColumn", node => "col");
            xamlToHtml.Add("TableRowGroup", node => "tbody");
            xamlToHtml.Add("TableRow", node => "tr");
            xamlToHtml.Add("TableCell", node => "td");
            xamlToHtml.Add("List", node =>
            {
                if (node.Attributes == null) return "ol";

                var markerAttribute = node.Attributes["MarkerStyle"];
                string markerStyle = markerAttribute != null ? markerAttribute.Value : null;
                // A List without MarkerStyle gives ul, as do the bullet-like styles listed. Any
                // other value, such as Decimal, gives ol.
                if (markerStyle == null || markerStyle == "None" || markerStyle == "Disc" || markerStyle == "Circle" || markerStyle == "Square" || markerStyle == "Box")
                    return "ul";
                return "ol";
            });
            xamlToHtml.Add("ListItem", node => "li");
            // Matched by qualified name, so only an element written with the qc prefix becomes
            // img.
            xamlToHtml.Add("qc:InlineImage", node => "img");
        }

        private void InitInlineTextPipeline()
        {
            inlineTextPipeline.Add(HttpUtility.HtmlEncode);
            // The value is read on each call, so changing ConvertTabToWhitespaces after
            // construction takes effect. This runs after encoding and before the space step, so
            // "a\tb" ends as "a&nbsp;&nbsp;&nbsp;&nbsp;b".
            inlineTextPipeline.Add(s => ConvertTabToWhitespaces ? s.Replace("\t", "".PadLeft(NumberOfWhitespacesPerTab)) : s);
            // Must run after HtmlEncode, otherwise the ampersand of each &nbsp; would itself be
            // encoded.
            inlineTextPipeline.Add(s => s.Replace(" ", "&nbsp;"));
        }

        private void Process(XmlNode node, HtmlNode htmlNode, int level = 0)
        {
            foreach (XmlNode xmlNode in node.ChildNodes)
            {

                HtmlNode newHtmlNode = null;
                bool continueProcessing = false;

                switch (xmlNode.NodeType)
                {
                    case XmlNodeType.Element:
                        newHtmlNode = ProcessElement(xmlNode, htmlNode, out continueProcessing);
                        break;
                    case XmlNodeType.Text:
                    case XmlNodeType.SignificantWhitespace:
                        newHtmlNode = ProcessText(xmlNode, htmlNode);
                        break;
                    default:
                        // Any node that is neither an element nor text, such as a comment, becomes
                        // visible error text. Its contents are not visited, because
                        // continueProcessing stays false.
                        newHtmlNode = htmlNode.OwnerDocument.CreateTextNode("ERROR COULD NOT PROCESS XML NODETYPE: " + xmlNode.NodeType + " NAME: " + xmlNode.Name);
                        htmlNode.AppendChild(newHtmlNode);
                        break;
                }
                // Children are appended under newHtmlNode. For an unmapped element this is the
                // same parent passed in, so its children are flattened into that parent.
                if (continueProcessing) Process(xmlNode, newHtmlNode, level + 1);

            }
        }

        private HtmlNode ProcessElement(XmlNode xmlNode, HtmlNode htmlNode, out bool shouldContinue)
        {
            // A cloze control emits only its ClozeData text and none of its children.
            if (xmlNode.Name.Contains("ClozeControl"))
            {
                foreach (XmlAttribute attribute in xmlNode.Attributes)
                {
                    if (attribute.Name== "ClozeData")
                    {
                        Debug.WriteLine("converter: " + attribute.Value);
                        // Every "{}" is removed. The value does not pass through the inline text
                        // pipeline used by ProcessText.
                        var newHtmlNode = htmlNode.OwnerDocument.CreateTextNode(attribute.Value.Replace("{}",""));
                        
                        htmlNode.AppendChild(newHtmlNode);
                        shouldContinue = false;
                        return newHtmlNode;
                    }
                }
            }
            else if (xamlToHtml.ContainsKey(xmlNode.Name))
            {
                var newHtmlNode = htmlNode.OwnerDocument.CreateElement(xamlToHtml[xmlNode.Name](xmlNode));
                // With SkipRootSectionStyle set, a Section that is the document's top element gets
                // no attributes, because its parent is the XmlDocument named "#document".
                if (!SkipRootSectionStyle || xmlNode.Name != "Section" || xmlNode.ParentNode.Name != "#document")
                    ApplyAttributes(xmlNode, newHtmlNode);
                htmlNode.AppendChild(newHtmlNode);

                shouldContinue = true;
                return newHtmlNode;
            }

            // Reached by an unmapped element or by a cloze control without ClozeData. Returning
            // the parent lets Process append the element's children there.
            shouldContinue = true;
            return htmlNode;
        }

        private HtmlNode ProcessText(XmlNode xmlNode, HtmlNode htmlNode)
        {
            // For a text node InnerText is its own value, with XML entities already decoded by the
            // parser.
            string innerText = xmlNode.InnerText;

            foreach (var function in inlineTextPipeline)
            {
                innerText = function(innerText);
            }

            var newHtmlNode = htmlNode.OwnerDocument.CreateTextNode(innerText);
            htmlNode.AppendChild(newHtmlNode);

            return newHtmlNode;
        }

        private void ApplyAttributes(XmlNode xml, HtmlNode html)
        {
            string style = "";
            foreach (XmlAttribute attribute in xml.Attributes)
            {
                // The CSS table is checked first, so a name found in both tables, such as Width,
                // becomes a CSS declaration. Attributes found in neither table are dropped.
                if (cssXamlToHtmlAttributes.ContainsKey(attribute.Name))
                {
                    style += cssXamlToHtmlAttributes[attribute.Name](attribute);
                }
                else if (xamlToHtmlAttributes.ContainsKey(attribute.Name))
                {
                    var pair = xamlToHtmlAttributes[attribute.Name](attribute);
                    html.SetAttributeValue(pair.Key, pair.Value);
                }
            }

            if (!string.IsNullOrWhiteSpace(style))
            {
                // Declarations are concatenated in attribute order. For example,
                // BorderThickness="1" and BorderBrush="#FF000000" give
                // "border-width:1px;border-color:#000000;" plus the solid style, because CSS draws
                // no border without a border-style.
                if (style.Contains("border")) style += "border-style:solid;mso-element:para-border-div;";
                html.SetAttributeValue("style", style);
            }
        }

        private static string ParseXamlColor(string color)
        {
            // Expects #AARRGGBB, so "#FF336699" becomes "#336699". Named colors such as "Red" pass
            // through unchanged.
            if (color.StartsWith("#"))
            {
                //Remove Alpha Values since conflicting in wpf defaults and html
                color = "#" + color.Substring(3);
            }

            return color;
        }

        private string ParseXamlThickness(string thickness)
        {

            // Parts are separated by commas only; each part is converted separately before the
            // count decides the CSS order.
            var values = thickness.Split(',');
            for (int i = 0; i < values.Length; i++)
            {
                double d;
                // XAML writes lengths with a dot whatever the culture, in pixels.
                if (double.TryParse(values[i], NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    // Values are rounded up to whole numbers, so "0.5" gives "1px"; any part that
                    // does not parse becomes "1px".
                    values[i] = Math.Ceiling(d) + "px";
                }
                else
                {
                    values[i] = "1px";
                }
            }

            string ret;
            //Changes order
            switch (values.Length)
            {
                case 1:
                    ret = thickness + "px";
                    break;
                // Two XAML values are horizontal,vertical, so "2,5" becomes "5px 2px", CSS
                // vertical then horizontal.
                case 2:
                    ret = values[1] + " " + values[0];
                    break;
                // XAML order is left,top,right,bottom and CSS is top,right,bottom,left, so
                // "1,2,3,4" becomes "2px 3px 4px 1px". Any other count keeps only the first value.
                case 4:
                    ret = values[1] + " " + values[2] + " " + values[3] + " " + values[0];
                    break;
                default:
                    ret = values[0];
                    break;
            }
            return ret;
        }

        public string Convert(string xaml)
        {
            try
            {
                // Null or empty input returns null without parsing.
                if (string.IsNullOrEmpty(xaml)) return null;

                XmlDocument xamlDocument = new XmlDocument();
                xamlDocument.LoadXml(xaml);
                HtmlDocument htmlDocument = new HtmlDocument();

                // Processing starts at the XmlDocument itself, so the top XAML element is handled
                // like any other child and its parent name is "#document".
                Process(xamlDocument, htmlDocument.DocumentNode, 0);

                // The document node's OuterHtml serializes every node that was appended under it.
                return htmlDocument.DocumentNode.OuterHtml;
            }
            catch (Exception ex)
            {
                // Malformed XML or any other failure during conversion is written to debug output
                // and gives null, the same result as empty input.
                Debug.WriteLine(ex.Message);
                return null;
            }

        }
    }
}
