using System.Windows;
using System.Windows.Controls;

namespace Quizgenerator.Views
{
    /// <summary>
    /// Interaction logic for HelpView.xaml
    /// </summary>
    public partial class HelpView : Window
    {
        /// <summary>
        /// InitializeComponent loads the XAML layout; named controls are null before it.
        /// </summary>
        public HelpView()
        {
            InitializeComponent();
        }
    }
}
