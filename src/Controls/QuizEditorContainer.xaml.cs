/*
 * An ItemsControl with no behaviour of its own beyond loading its markup in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Quizgenerator.Controls
{
    public partial class QuizEditorContainer : ItemsControl
    {
        #region Lifecycle

        public QuizEditorContainer()
        {
            InitializeComponent();
        }

        #endregion
    }
}
