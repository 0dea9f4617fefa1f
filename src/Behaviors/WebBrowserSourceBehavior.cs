using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Quizgenerator.Behaviors
{
    /// <summary>
    /// Bindable source for a WebBrowser, whose own Source takes no binding.
    /// </summary>
    public static class WebBrowserSourceBehavior
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.RegisterAttached("Source", typeof(string),
            typeof(WebBrowserSourceBehavior),
            new PropertyMetadata(null, OnSourceChanged));

        public static void SetSource(DependencyObject target, string value)
        {
            target.SetValue(SourceProperty, value);
        }

        private static void OnSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The page is loaded as a stream, which navigates with a null Uri and so is not sent to
            // the system browser. A value that names no file, such as about:blank, loads nothing.
            var browser = sender as WebBrowser;
            var path = e.NewValue as string;
            if (browser != null && File.Exists(path))
                browser.NavigateToStream(File.OpenRead(path));
        }
    }
}
