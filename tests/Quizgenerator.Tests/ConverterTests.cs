/*
 * Tests the XAML-to-HTML and HTML-to-XAML converters, the image storage, and the MoveUp and
 * MoveDown collection helpers. Each converter test compares the whole output string, so any change
 * in attribute order, spacing or namespaces breaks it.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Threading;
using Quizgenerator.Services;
using Quizgenerator.Utilities;
using Xunit;

namespace Quizgenerator.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void XamlToHtmlTurnsTheFlowDocumentAndItsGapsIntoHtml()
        {
            const string xaml = "<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" "
                + "xmlns:qc=\"clr-namespace:Quizgenerator.Controls;assembly=Quizgenerator\">"
                + "<Paragraph TextAlignment=\"Center\" Foreground=\"#FF112233\"><Run>Die Stadt</Run>"
                + "<InlineUIContainer><qc:ClozeControl ClozeData=\"{}{1:SHORTANSWER:%100%Paris}\" /></InlineUIContainer>"
                + "<Bold>a&lt;b</Bold></Paragraph>"
                + "<List MarkerStyle=\"Decimal\"><ListItem><Paragraph>eins</Paragraph></ListItem></List>"
                + "<Paragraph Margin=\"0.5,2.5,0,10\"><qc:InlineImage Filename=\"@@PLUGINFILE@@/a.png\" Height=\"20\" /></Paragraph></FlowDocument>";
            var culture = Thread.CurrentThread.CurrentCulture;
            // German culture uses a comma as the decimal separator, so this checks that values
            // like 0.5 are read and written the same under any culture; the finally block restores
            // the culture for other tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Spaces inside a Run become &nbsp;, and the alpha byte of the colour is dropped.
                // The gap control becomes a span with its ClozeData. Margin "0.5,2.5,0,10" (left,
                // top, right, bottom) turns into CSS order top, right, bottom, left with halves
                // rounded up: 3px 0px 10px 1px.
                Assert.Equal("<p style=\"text-align:Center;color:#112233;\"><span>Die&nbsp;Stadt</span>"
                    + "<span>{1:SHORTANSWER:%100%Paris}</span><b>a&lt;b</b></p><ol><li><p>eins</p></li></ol>"
                    + "<p style=\"margin:3px 0px 10px 1px;\"><img src=\"@@PLUGINFILE@@/a.png\" height=\"20\"></p>",
                    new XamlToHtmlConverter().Convert(xaml));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void XamlToHtmlGivesNullForEmptyOrBrokenXaml()
        {
            // Both empty text and unclosed XAML give null rather than throwing.
            Assert.Null(new XamlToHtmlConverter().Convert(""));
            Assert.Null(new XamlToHtmlConverter().Convert("<FlowDocument>"));
        }

        [Fact]
        public void HtmlToXamlBuildsFlowElementsForHtmlWithoutGaps()
        {
            const string html = "<div><p style=\"font-weight:bold;text-decoration:underline\">Hallo <i>Welt</i> &amp; mehr</p>"
                + "<img src=\"@@PLUGINFILE@@/a.png\" width=\"40\" height=\"30\"><span></span>"
                + "<ol><li><p style=\"font-style: italic; font-size: 12px\">eins</p></li></ol></div>";

            // The div becomes an inner Section inside a preserving outer Section. Style entries
            // become attributes, with spaces trimmed and units like 12px kept. img becomes
            // InlineImage in the controls namespace, and the empty span becomes an empty Run.
            Assert.Equal("<Section xml:space=\"preserve\" xmlns:cloze=\"clr-namespace:Quizgenerator.Controls;assembly=Quizgenerator\" "
                + "xmlns:controls=\"clr-namespace:Quizgenerator.Controls;assembly=Quizgenerator\" "
                + "xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"><Section>"
                + "<Paragraph FontWeight=\"Bold\" TextDecorations=\"Underline\">Hallo <Italic>Welt</Italic> &amp; mehr</Paragraph>"
                + "<InlineImage Filename=\"@@PLUGINFILE@@/a.png\" Width=\"40\" Height=\"30\" "
                + "xmlns=\"clr-namespace:Quizgenerator.Controls;assembly=Quizgenerator\" /><Run />"
                + "<List MarkerStyle=\"Decimal\"><ListItem><Paragraph FontStyle=\"Italic\" FontSize=\"12px\">eins</Paragraph></ListItem></List>"
                + "</Section></Section>",
                new HtmlToXamlConverter().Convert(html));
            // Empty HTML gives null.
            Assert.Null(new HtmlToXamlConverter().Convert(""));
        }

        [Fact]
        public void ImageStorageKeepsImagesByFileName()
        {
            var path = Path.Combine(Path.GetTempPath(), "bild.png");
            // Bytes 1, 2, 3 give the base64 text AQID checked below.
            File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
            var storage = new ImageStorageService();

            var file = storage.AddImage(path);
            // An XmlFile added directly is stored with its base64 text as given.
            storage.AddImage(new Models.MoodleXml.XmlFile { name = "geladen.png", encoding = "base64", ValueBase64 = "BAU=" });

            Assert.Equal("bild.png", file.name);
            Assert.Same(file, storage.GetImage("bild.png"));
            Assert.Equal("AQID", storage.GetImageBase64("bild.png"));
            Assert.Equal("BAU=", storage.GetImageBase64("geladen.png"));
            Assert.Null(storage.GetImage("fehlt.png"));
            Assert.Null(storage.GetImageBase64("fehlt.png"));
        }

        [Fact]
        public void CollectionMovesStopAtTheEnds()
        {
            var items = new ObservableCollection<string> { "a", "b", "c" };

            // Moving the first item up, the last down, or an absent item leaves the order
            // unchanged.
            items.MoveUp("a");
            items.MoveDown("c");
            items.MoveUp("x");
            Assert.Equal("abc", string.Concat(items));
            Assert.False(items.CanMoveUp(null));

            // b up gives bac, then down gives abc, and down again gives acb.
            items.MoveUp("b");
            items.MoveDown("b");
            items.MoveDown("b");
            Assert.Equal("acb", string.Concat(items));
        }
    }
}
