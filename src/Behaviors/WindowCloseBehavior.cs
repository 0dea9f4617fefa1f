/*
 * Closes a window when its attached Close value becomes true, so XAML can bind it to a flag. The
 * value may sit on the window itself or on any element inside it, and a false value does nothing.
 */
using System.Windows;

namespace Quizgenerator.Behaviors
{

    public static class WindowCloseBehavior
    {
        public static readonly DependencyProperty CloseProperty =
            DependencyProperty.RegisterAttached("Close", typeof(bool),
            typeof(WindowCloseBehavior),
            new UIPropertyMetadata(false, OnClose));

        public static void SetClose(DependencyObject target, bool value)
        {
            target.SetValue(CloseProperty, value);
        }

        private static void OnClose(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The callback runs only on a change, so the value must go from false to true to close
            // the window.
            if ((e.NewValue is bool) && (bool)e.NewValue)
            {
                Window window = GetWindow(sender);
                if (window != null)
                    window.Close();
            }
        }

        private static Window GetWindow(DependencyObject sender)
        {
            // An element that is in no window gives null, and then nothing is closed.
            return sender as Window ?? Window.GetWindow(sender);
        }
    }
}
