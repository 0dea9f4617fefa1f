using System.Windows;

namespace Quizgenerator.Views
{
    /// <summary>
    /// Interaction logic for ExportView.xaml
    /// </summary>
    public partial class ExportView : Window
    {
        /// <summary>
        /// InitializeComponent loads the XAML layout; named controls are null before it.
        /// </summary>
        public ExportView()
        {
            InitializeComponent();
        }
    }
}
