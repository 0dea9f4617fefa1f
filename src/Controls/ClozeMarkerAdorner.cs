/*
 * Draws a translucent rectangle with a solid outline over the whole adorned element. The colour is
 * coral when IsHighlighted is set and cornflower blue otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Quizgenerator.ViewModels;

namespace Quizgenerator.Controls
{
    public class ClozeMarkerAdorner : Adorner
    {
        /// <summary>
        /// Setting this does not redraw the marker by itself, so callers follow it with
        /// InvalidateVisual.
        /// </summary>
        public bool IsHighlighted { get; set; }

        public ClozeMarkerAdorner(UIElement adornedElement) : base(adornedElement)
        {
            MouseLeftButtonUp += OnMouseLeftButtonUp;
        }

        private void OnMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var color = IsHighlighted ? Colors.Coral : Colors.CornflowerBlue;

            // A fill at 0.2 opacity keeps the content beneath readable, while the 1.5 wide border
            // stays opaque.
            var fill = new SolidColorBrush { Color = color, Opacity = 0.2 };
            var pen = new Pen { Brush = new SolidColorBrush(color), Thickness = 1.5 };      
            var rectangle = new Rect(this.AdornedElement.RenderSize);
            drawingContext.DrawRectangle(fill, pen, rectangle);
        }
    }
}
