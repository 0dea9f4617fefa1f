using System.Windows;

namespace Quizgenerator.Views
{
    /// <summary>
    /// Interaction logic for ImportView.xaml
    /// </summary>
    public partial class ImportView : Window
    {
        /// <summary>
        /// InitializeComponent loads the XAML layout; named controls are null before it.
        /// </summary>
        public ImportView()
        {
            InitializeComponent();
        }
    }
}
