// Stand-in for the interface ITextFormatter of the Extended WPF Toolkit (Xceed.Wpf.Toolkit), which
// no package registry here serves. It holds only the two members the project calls:
// HtmlXamlFormatter implements it and RichTextEditor holds it.
using System.Windows.Documents;

namespace Xceed.Wpf.Toolkit
{
    public interface ITextFormatter
    {
        string GetText(FlowDocument document);
        void SetText(FlowDocument document, string text);
    }
}
