/*
 * Code-behind for the ribbon view: it loads its XAML and handles one event that triggers a rich
 * text editor's lost-focus handling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using Quizgenerator.Controls;

namespace Quizgenerator.Views
{
    /// <summary>
    /// Interaction logic for RibbonsView.xaml
    /// </summary>
    public partial class RibbonsView : UserControl
    {
        public RibbonsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raises the lost-focus event on the focused RichTextEditor; other focused elements are
        /// left alone.
        /// </summary>
        private void DropFocus(object sender, RoutedEventArgs e)
        {
            if (Keyboard.FocusedElement is RichTextEditor)
                ((RichTextEditor) Keyboard.FocusedElement).RaiseLostFocusEvent();
        }
    }
}
