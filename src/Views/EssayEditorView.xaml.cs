using System.Windows.Controls;

namespace Quizgenerator.Views
{
    /// <summary>
    /// Interaction logic for EssayEditorView.xaml
    /// </summary>
    public partial class EssayEditorView : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML layout; named controls are null before it.
        /// </summary>
        public EssayEditorView()
        {
            InitializeComponent();
        }
    }
}
