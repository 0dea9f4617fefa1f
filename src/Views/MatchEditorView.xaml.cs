using System.Windows.Controls;

namespace Quizgenerator.Views
{
    /// <summary>
    /// Interaction logic for MatchEditorView.xaml
    /// </summary>
    public partial class MatchEditorView : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML layout; named controls are null before it.
        /// </summary>
        public MatchEditorView()
        {
            InitializeComponent();
        }
    }
}
