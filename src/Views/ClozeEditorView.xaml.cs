/*
 * Code-behind for the cloze question editor view; its constructor only loads the view's XAML.
 */
using Quizgenerator.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Quizgenerator.Views
{
    /// <summary>
    /// Interaction logic for ClozeEditorView.xaml
    /// </summary>
    public partial class ClozeEditorView : UserControl
    {
        public ClozeEditorView()
        {
            InitializeComponent();
        }
    }
}
