using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Windows.Documents;
using System.Windows.Markup;
using Quizgenerator.Interfaces;
using Quizgenerator.Models.MoodleXml;
using Quizgenerator.Services;
using Quizgenerator.ViewModels;
using Xceed.Wpf.Toolkit;

namespace Quizgenerator.Controls
{
    /// <summary>
    /// Exposes a FlowDocument as HTML, going through XAML in both directions.
    /// </summary>
    public class HtmlXamlFormatter : ITextFormatter
    {
        private readonly IXamlToHtmlConverter xamlToHtmlConverter;
        private readonly IHtmlToXamlConverter htmlToXamlConverter;

        /// <summary>
        /// Uses the concrete converters. The other overload accepts any converter pair.
        /// </summary>
        public HtmlXamlFormatter() : this(new XamlToHtmlConverter(), new HtmlToXamlConverter())
        {
        }

        public HtmlXamlFormatter(IXamlToHtmlConverter xamlToHtmlConverter, IHtmlToXamlConverter htmlToXamlConverter)
        {
            this.xamlToHtmlConverter = xamlToHtmlConverter;
            this.htmlToXamlConverter = htmlToXamlConverter;
        }

        /// <summary>
        /// Returns the text representation of the contents of the specified System.Windows.Documents.FlowDocument.
        /// </summary>
        /// <param name="document">The System.Windows.Documents.FlowDocument that will be converted to text.</param>
        /// <returns>A string that represents the contents of the specified System.Windows.Documents.FlowDocument.</returns>
        public string GetText(FlowDocument document)
        {
            // The whole FlowDocument element is serialised, so the converter receives XAML rooted
            // at FlowDocument.
            var xaml = FlowDocumentToXaml(document);
            return xamlToHtmlConverter.Convert(xaml);
        }

        /// <summary>
        /// Sets the contents of the specified System.Windows.Documents.FlowDocument using the supplied string.
        /// </summary>
        /// <param name="document">The System.Windows.Documents.FlowDocument whose contents will be updated.</param>
        /// <param name="html">The new contents of the specified System.Windows.Documents.FlowDocument.</param>
        public void SetText(FlowDocument document, string html)
        {
            var xaml = htmlToXamlConverter.Convert(html);
            SetFlowDocumentFromXaml(document, xaml);
        }

        private string FlowDocumentToXaml(FlowDocument document)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                XamlWriter.Save(document, stream);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private void SetFlowDocumentFromXaml(FlowDocument document, string text)
        {
            try
            {
                // A null or empty conversion result clears the document.
                if (string.IsNullOrEmpty(text))
                {
                    document.Blocks.Clear();
                }
                else
                {
                    using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
                    {
                        // A XamlReader failure leaves the existing blocks untouched.
                        object obj = XamlReader.Load(stream);
                        document.Blocks.Clear();
                        // The root must be a Block. Any other root fails the cast after Clear,
                        // leaving the document empty.
                        document.Blocks.Add((Block)obj);
                    }
                }
            }
            catch (Exception e)
            {
                // Failures only reach debug output. Callers get no exception and no other signal.
                Debug.WriteLine(e.Message);
            }
        }
    }
}
