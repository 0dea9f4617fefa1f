/*
 * Shows one cloze gap inside a rich text editor. The ClozeData string is parsed into a ClozeHtml
 * object that becomes the DataContext, and edits to that object are written back into ClozeData.
 * On load a ClozeMarkerAdorner is drawn over the content. Clicking it passes this control to the
 * enclosing RichTextEditor, which can then call Highlight or UnHighlight.
 */
using Quizgenerator.Services;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Quizgenerator.Models.ClozeHtml;
using Quizgenerator.ViewModels;

namespace Quizgenerator.Controls
{
    public partial class ClozeControl : UserControl
    {
        public const string ClozeDataPropertyName = "ClozeData";

        public string ClozeData
        {
            get { return (string)GetValue(ClozeDataProperty); }
            set
            {
                this.SetValue(ClozeDataProperty, value);
            }
        }

        public static readonly DependencyProperty ClozeDataProperty =
            DependencyProperty.Register(ClozeDataPropertyName,
                                        typeof(string), typeof(ClozeControl),
                                        new UIPropertyMetadata(string.Empty, OnClozeDataChanged));

        private static void OnClozeDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var cloze = (ClozeControl)d;

            // Returns when the new string is what the current object already produces, as happens
            // after the write-backs below. Without this check each edit would rebuild the binding
            // object and discard the one being edited.
            if (cloze.ClozeBindingObject != null && cloze.ClozeBindingObject.ClozeHtml.HtmlString == cloze.ClozeData)
                return;

            cloze.ClozeBindingObject = new ClozeBindingObject
            {
                ClozeHtml = new ClozeParser().Parse(cloze.ClozeData)
            };

            cloze.DataContext = cloze.ClozeBindingObject;
            // Normalizes ClozeData to the parser's output. When that output differs from the
            // input, this callback runs again and stops at the check above.
            cloze.ClozeData = cloze.ClozeBindingObject.ClozeHtml.HtmlString;
            // Edits made inside the cloze flow back out through ClozeData, and the RichTextEditor
            // that holds this control writes its text back as on lost focus. A control in no
            // editor stops at ClozeData.
            cloze.ClozeBindingObject.ClozeHtml.PropertyChanged += (s, args) =>
            {
                if (args.PropertyName == "HtmlString")
                {
                    cloze.ClozeData = cloze.ClozeBindingObject.ClozeHtml.HtmlString;
                    cloze.FindParent<RichTextEditor>(cloze)?.RaiseLostFocusEvent();
                }
            };
        }

        /// <summary>
        /// Stays null until ClozeData first changes from its empty default.
        /// </summary>
        public ClozeBindingObject ClozeBindingObject;
        private ClozeMarkerAdorner adorner;

        public ClozeControl()
        {
            InitializeComponent();
        }

        private void ClozeControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            var layer = AdornerLayer.GetAdornerLayer(clozeContent);
            // A control that is loaded again drops the marker of its last load first.
            if (adorner != null)
                (VisualTreeHelper.GetParent(adorner) as AdornerLayer)?.Remove(adorner);

            adorner = new ClozeMarkerAdorner(this);
            adorner.MouseLeftButtonUp += (s, args) =>
            {
                var editor = FindParent<RichTextEditor>(this);
                editor?.ClozeClicked((ClozeControl)adorner.AdornedElement);
            };
            layer?.Add(adorner);
        }

        /// <summary>
        /// Before the first load there is no adorner, so this method and UnHighlight do nothing.
        /// </summary>
        public void Highlight()
        {
            if (adorner != null)
            {
                adorner.IsHighlighted = true;
                adorner.InvalidateVisual();
            }
        }

        public void UnHighlight()
        {
            if (adorner != null)
            {
                adorner.IsHighlighted = false;
                adorner.InvalidateVisual();
            }
        }

        /// <summary>
        /// Walks up the visual tree and returns the nearest ancestor of type T. It never returns
        /// the child itself, and returns null once the root is passed without a match.
        /// </summary>
        private T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parent = VisualTreeHelper.GetParent(child);
            if (parent == null)
                return default(T);

            return parent as T ?? FindParent<T>(parent);
        }
    }
}
