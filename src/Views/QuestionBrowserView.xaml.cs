/*
 * Code-behind for the question browser view, which only loads its XAML layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace Quizgenerator.Views
{
    /// <summary>
    /// Interaction logic for QuestionBrowserView.xaml
    /// </summary>
    public partial class QuestionBrowserView : UserControl
    {
        public QuestionBrowserView()
        {
            InitializeComponent();
        }
    }
}
