/*
 * Code-behind for the true/false question editor view; its constructor only loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Quizgenerator.Views
{
    /// <summary>
    /// Interaction logic for TrueFalseEditorView.xaml
    /// </summary>
    public partial class TrueFalseEditorView : UserControl
    {
        public TrueFalseEditorView()
        {
            InitializeComponent();
        }
    }
}
