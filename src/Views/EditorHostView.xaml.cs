using System.Windows.Controls;

namespace Quizgenerator.Views
{
    /// <summary>
    /// Interaction logic for EditorHostView.xaml
    /// </summary>
    public partial class EditorHostView : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML layout; named controls are null before it.
        /// </summary>
        public EditorHostView()
        {
            InitializeComponent();
        }
    }
}
