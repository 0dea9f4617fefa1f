using System.Windows.Controls;

namespace Quizgenerator.Views
{
    /// <summary>
    /// Interaction logic for NumericalEditorView.xaml
    /// </summary>
    public partial class NumericalEditorView : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML layout; named controls are null before it.
        /// </summary>
        public NumericalEditorView()
        {
            InitializeComponent();
        }
    }
}
