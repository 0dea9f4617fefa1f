using System.Windows.Controls;

namespace Quizgenerator.Views
{
    /// <summary>
    /// Interaction logic for ShortanswerEditorView.xaml
    /// </summary>
    public partial class ShortanswerEditorView : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML layout; named controls are null before it.
        /// </summary>
        public ShortanswerEditorView()
        {
            InitializeComponent();
        }
    }
}
