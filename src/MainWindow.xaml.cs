using System.Windows.Controls.Ribbon;

namespace Quizgenerator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow
    {
        /// <summary>
        /// InitializeComponent loads the XAML layout; named controls are null before it.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
