/*
 * Lets a view model close a dialog through binding. Setting the attached DialogResult on a Window
 * copies the value into that window's own DialogResult, which in WPF closes a window opened with
 * ShowDialog.
 */
using System.Windows;

namespace Quizgenerator.Behaviors
{
    public static class DialogCloserBehavior
    {
        public static readonly DependencyProperty DialogResultProperty =
                    DependencyProperty.RegisterAttached(
                            "DialogResult",
                            typeof(bool?),
                            typeof(DialogCloserBehavior),
                            new PropertyMetadata(DialogResultChanged));

        private static void DialogResultChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // Targets that are not a Window are ignored.
            var window = d as Window;
            if (window != null)
                window.DialogResult = e.NewValue as bool?;
        }
        public static void SetDialogResult(Window target, bool? value)
        {
            target.SetValue(DialogResultProperty, value);
        }
    }
}
