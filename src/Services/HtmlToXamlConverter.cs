/*
 * Turns an HTML fragment into a string of XAML flow-document markup with a Section as root.
 * Convert parses the HTML with HtmlAgilityPack, then Process walks the tree depth first. Elements
 * are translated through a table of tag builders, and their attributes and inline CSS are mapped
 * through two more tables. Text runs through a filter pipeline, and its gap markers are split out
 * into cloze control elements. The four lookup tables are filled once in the constructor and only
 * read afterwards, while each Convert call builds its own documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using Quizgenerator.Interfaces;
using Quizgenerator.Models.ClozeHtml;
using HtmlAgilityPack;

namespace Quizgenerator.Services
{
    public class HtmlToXamlConverter : IHtmlToXamlConverter
    {
        /// <summary>
        /// Default WPF presentation namespace; every flow element is created in it without a
        /// prefix.
        /// </summary>
        private const string XamlNamespace = @"http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        /// <summary>
        /// The cloze and controls prefixes both point to this same CLR namespace of the application
        /// assembly, and Convert declares both on the root.
        /// </summary>
        private const string ClozeNamespace = @"clr-namespace:Quizgenerator.Controls;assembly=Quizgenerator";
        private const string ControlsNamespace = @"clr-namespace:Quizgenerator.Controls;assembly=Quizgenerator";

        /// <summary>
        /// Maps an HTML tag name to a builder that creates the matching XAML element; tags without
        /// an entry are not emitted themselves.
        /// </summary>
        private readonly Dictionary<string, Func<HtmlNode, XmlDocument, XmlElement>> elementDictionary =
            new Dictionary<string, Func<HtmlNode, XmlDocument, XmlElement>>();

        /// <summary>
        /// Maps an HTML attribute name to the XAML attribute it becomes, with the value copied
        /// unchanged, so width="200" gives Width="200".
        /// </summary>
        private readonly Dictionary<string, Func<HtmlAttribute, Tuple<string, string>>> attributesDictionary =
            new Dictionary<string, Func<HtmlAttribute, Tuple<string, string>>>();

        /// <summary>
        /// Maps a CSS property name to a function that turns its value into a XAML property name
        /// and value.
        /// </summary>
        private readonly Dictionary<string, Func<string, KeyValuePair<string, string>>> cssStyleDictionary =
            new Dictionary<string, Func<string, KeyValuePair<string, string>>>();

        /// <summary>
        /// Filters applied to each text node in list order, each receiving the output of the
        /// previous one.
        /// </summary>
        private readonly List<Func<string, string>> inlineTextPipeline = new List<Func<string, string>>(); 

        /// <summary>
        /// The tables have to be filled before Convert is used; the order in which they are filled
        /// does not matter.
        /// </summary>
        public HtmlToXamlConverter()
        {
            this.InitElementDictionary();
            this.InitAttributesDictionary();
            this.InitCssStyleDictionary();
            this.InitInlineTextPipeline();
        }

        private void InitElementDictionary()
        {
            this.elementDictionary.Add("div", (node, doc) => doc.CreateElement(null, "Section", XamlNamespace));
            
            this.elementDictionary.Add("p", (node, doc) => doc.CreateElement(null, "Paragraph", XamlNamespace));

            // A span with any child node, such as its own text, becomes a Span container; only an
            // empty span becomes a Run.
            this.elementDictionary.Add(
                "span", (node, doc) => doc.CreateElement(null, node.HasChildNodes ? "Span" : "Run", XamlNamespace));

            this.elementDictionary.Add("br", (node, doc) => doc.CreateElement(null, "LineBreak", XamlNamespace));

            this.elementDictionary.Add("b", (node, doc) => doc.CreateElement(null, "Bold", XamlNamespace));

            this.elementDictionary.Add("i", (node, doc) => doc.CreateElement(null, "Italic", XamlNamespace));

            this.elementDictionary.Add("table", (node, doc) => doc.CreateElement(null, "Table", XamlNamespace));

            this.elementDictionary.Add("col", (node, doc) => doc.CreateElement(null, "TableColumn", XamlNamespace));

            this.elementDictionary.Add(
                "tbody", (node, doc) => doc.CreateElement(null, "TableRowGroup", XamlNamespace));

            this.elementDictionary.Add("tr", (node, doc) => doc.CreateElement(null, "TableRow", XamlNamespace));

            this.elementDictionary.Add("td", (node, doc) => doc.CreateElement(null, "TableCell", XamlNamespace));

            // A List shows bullets unless told otherwise, so an ordered list asks for numbers.
            this.elementDictionary.Add(
                "ol", (node, doc) =>
                    {
                        var list = doc.CreateElement(null, "List", XamlNamespace);
                        list.SetAttribute("MarkerStyle", "Decimal");
                        return list;
                    });

            this.elementDictionary.Add("ul", (node, doc) => doc.CreateElement(null, "List", XamlNamespace));

            this.elementDictionary.Add("li", (node, doc) => doc.CreateElement(null, "ListItem", XamlNamespace));

            // Images go to the application's InlineImage control in the controls namespace rather
            // than to a WPF element.
            this.elementDictionary.Add(
                "img", (node, doc) => doc.CreateElement(null, "InlineImage", ControlsNamespace));
        }

        private void InitAttributesDictionary()
        {
            this.attributesDictionary.Add("width", x => Tuple.Create("Width", x.Value));

            this.attributesDictionary.Add("height", x => new Tuple<string, string>("Height", x.Value));

            // The image path is passed on as the control's Filename property.
            this.attributesDictionary.Add("src", x => Tuple.Create("Filename", x.Value));
        }

        private void InitCssStyleDictionary()
        {
            // Capitalises the first letter so CSS keywords match WPF names, e.g. "bold" becomes
            // "Bold" and, for font-style below, "italic" becomes "Italic".
            this.cssStyleDictionary.Add(
                "font-weight",
                (value) => new KeyValuePair<string, string>(
                               "FontWeight", char.ToUpper(value[0]) + value.Substring(1)));

            this.cssStyleDictionary.Add("font-family", (value) => new KeyValuePair<string, string>("FontFamily", value));

            this.cssStyleDictionary.Add(
                "font-style",
                (value) => new KeyValuePair<string, string>(
                               "FontStyle", char.ToUpper(value[0]) + value.Substring(1)));

            // Size and family are copied as written, units included, e.g. "12px".
            this.cssStyleDictionary.Add("font-size", (value) => new KeyValuePair<string, string>("FontSize", value));

            this.cssStyleDictionary.Add(
                "text-decoration",
                (value) =>
                    {
                        var decoration = "";
                        // Only the three listed values are translated; any other value, such as
                        // "none", sets TextDecorations to an empty string.
                        switch (value)
                        {
                            case "overline":
                                decoration = "OverLine";
                                break;
                            case "underline":
                                decoration = "Underline";
                                break;
                            case "line-through":
                                decoration = "Strikethrough";
                                break;
                        }

                        return new KeyValuePair<string, string>("TextDecorations", decoration);
                    });
        }

        private void InitInlineTextPipeline()
        {
            // Decodes entities, e.g. "&amp;" becomes "&", so text and gap markers are plain
            // characters before the regex runs.
            this.inlineTextPipeline.Add(System.Net.WebUtility.HtmlDecode);
        }

        /// <summary>
        /// Adds the XAML for every child of htmlNode under xmlNode, then recurses into each child
        /// with the element created for it as the new parent.
        /// </summary>
        private void Process(HtmlNode htmlNode, XmlDocument xmlDoc, XmlElement xmlNode)
        {
            foreach (var htmlChildNode in htmlNode.ChildNodes)
            {
                // Text and other non-element nodes leave this null; ProcessText writes text
                // straight into xmlNode instead.
                XmlElement xmlChildNode = null;

                switch (htmlChildNode.NodeType)
                {
                    case HtmlNodeType.Element:
                        // For an unmapped tag this returns xmlNode itself, so the tag's children
                        // are flattened into the current parent; e.g. the text of <a>link</a>
                        // lands directly in the enclosing Paragraph.
                        xmlChildNode = this.ProcessElement(htmlChildNode, xmlDoc, xmlNode);
                        break;

                    case HtmlNodeType.Text:
                        this.ProcessText(htmlChildNode, xmlDoc, xmlNode);
                        break;
                }

                // The recursion runs after the child has been appended, so nested content keeps
                // the order it had in the HTML.
                this.Process(htmlChildNode, xmlDoc, xmlChildNode);
            }
        }

        private XmlElement ProcessElement(HtmlNode htmlChildNode, XmlDocument xmlDoc, XmlElement xmlNode)
        {
            // Unknown tags produce no element and their attributes are dropped; returning the
            // parent lets Process keep descending into their children.
            if (!this.elementDictionary.ContainsKey(htmlChildNode.Name))
            {
                return xmlNode;
            }

            var xmlChildNode = this.elementDictionary[htmlChildNode.Name].Invoke(htmlChildNode, xmlDoc);

            this.ProcessAttributes(htmlChildNode, xmlChildNode);

            xmlNode.AppendChild(xmlChildNode);

            return xmlChildNode;
        }

        private void ProcessText(HtmlNode htmlChildNode, XmlDocument xmlDoc, XmlElement xmlNode)
        {
            // Inline text is what the text will be after filters have been applied to it. Where as the raw text is the original text.
            string text = inlineTextPipeline.Aggregate(htmlChildNode.InnerText, (current, filter) => filter.Invoke(current));

            // Gap markers look like "{1:SHORTANSWER:answer}": the grade's digits, a colon, uppercase
            // letters and underscores, a colon, then everything up to the next closing brace.
            Regex regex = new Regex(@"\{([0-9]+:[A-Z_]+:[^\}]+)\}");

            // Matches are taken once from the decoded text; the loop then consumes text piece by
            // piece.
            var matches = regex.Matches(text);

            foreach (var match in matches.Cast<Match>())
            {
                // A marker that fails to parse is skipped and stays inside text, so it ends up as
                // plain text in a later text node.
                var parsedCloze = new ClozeParser().Parse(match.Value);
                if (parsedCloze == null)
                {
                    continue;
                }

                // The element's local name is the control type chosen by the parser, written with
                // the cloze prefix declared on the root.
                var clozeNode = xmlDoc.CreateElement(@"cloze", parsedCloze.GetControlType(), ClozeNamespace);

                // The leading "{}" is the XAML escape that keeps a value starting with a brace
                // from being read as a markup extension.
                clozeNode.SetAttribute("ClozeData", "{}" + match.Value);

                // extract text before the cloze deletion                
                string textBefore = text.Substring(0, text.IndexOf(match.Value));

                var textNode = xmlDoc.CreateTextNode(textBefore);

                xmlNode.AppendChild(textNode);
                xmlNode.AppendChild(clozeNode);

                // Drops everything up to and including the marker, so the next IndexOf only
                // searches what is left. Example: "A {1:SHORTANSWER:x} B" yields the text "A ", a
                // cloze element, and then " B" after the loop.
                text = text.Substring(text.IndexOf(match.Value) + match.Value.Length);
            }

            // Whatever follows the last marker, or the whole text when there is no marker, is
            // always appended, even when it is empty.
            var remainingTextNode = xmlDoc.CreateTextNode(text);
            xmlNode.AppendChild(remainingTextNode);
        }

        /// <summary>
        /// Copies mapped attributes from htmlNode onto xmlNode; the style attribute goes through
        /// the CSS table instead, and unmapped attributes are ignored.
        /// </summary>
        private void ProcessAttributes(HtmlNode htmlNode, XmlElement xmlNode)
        {
            foreach (var htmlAttribute in htmlNode.Attributes)
            {
                if (htmlAttribute.Name == "style")
                {
                    this.ProcessCssInlineStyles(xmlNode, htmlAttribute);
                    continue;
                }

                if (!this.attributesDictionary.ContainsKey(htmlAttribute.Name))
                {
                    continue;
                }

                var function = this.attributesDictionary[htmlAttribute.Name];

                var pair = function.Invoke(htmlAttribute);
                if (pair != null)
                {
                    // SetAttribute replaces any existing value, so a later mapping to the same
                    // XAML name wins.
                    xmlNode.SetAttribute(pair.Item1, pair.Item2);
                }
            }
        }

        /// <summary>
        /// Splits the style attribute on semicolons and sets one XAML attribute per recognised
        /// declaration, so "font-weight:bold; color:red" sets only FontWeight="Bold".
        /// </summary>
        private void ProcessCssInlineStyles(XmlElement xmlNode, HtmlAttribute htmlAttribute)
        {
            // break css into a css property list
            string[] styles = htmlAttribute.Value.Split(';');

            foreach (var style in styles)
            {
                // A trailing semicolon leaves an empty entry, which is skipped here.
                if (string.IsNullOrWhiteSpace(style))
                {
                    continue;
                }

                // A declaration without a colon has no second part and would throw. Names and
                // values are trimmed, so " font-size: 12px" matches font-size with "12px".
                var styleParts = style.Split(':').Select(part => part.Trim()).ToArray();
                if (!this.cssStyleDictionary.ContainsKey(styleParts[0]))
                {
                    continue;
                }

                var function = this.cssStyleDictionary[styleParts[0]];

                // Only the second part is used, so a value that contains a further colon is cut
                // off at it.
                var pair = function.Invoke(styleParts[1]);
                xmlNode.SetAttribute(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Returns null for null or empty input; otherwise returns the serialized XAML of the whole
        /// fragment.
        /// </summary>
        public string Convert(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return null;
            }

            var htmlDoc = new HtmlDocument();

            htmlDoc.LoadHtml(html);

            var xmlDoc = new XmlDocument();

            // add the root xml element
            var rootXmlNode = xmlDoc.CreateElement(null, "Section", XamlNamespace);

            // prevents blank space lines immediately preceeding tags from being removed.
            rootXmlNode.SetAttribute("xml:space", "preserve");

            // namespace for the cloze control
            rootXmlNode.SetAttribute("xmlns:cloze", ClozeNamespace);

            // namespace for the controls
            rootXmlNode.SetAttribute("xmlns:controls", ControlsNamespace);

            xmlDoc.AppendChild(rootXmlNode);

            // recusive process the html
            this.Process(htmlDoc.DocumentNode, xmlDoc, rootXmlNode);

            // OuterXml serializes the root with its namespace declarations, giving one Section
            // element as text.
            return xmlDoc.OuterXml;
        }
    }
}
