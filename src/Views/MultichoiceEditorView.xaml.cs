using System.Windows.Controls;

namespace Quizgenerator.Views
{
    /// <summary>
    /// Interaction logic for MultichoiceEditorView.xaml
    /// </summary>
    public partial class MultichoiceEditorView : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML layout; named controls are null before it.
        /// </summary>
        public MultichoiceEditorView()
        {
            InitializeComponent();
        }
    }
}
