/*
 * Puts four square handles on the corners of an element in its adorner layer and resizes the
 * element while one is dragged. CreateHandle wires each drag and adds each Thumb to the
 * VisualCollection. VisualChildrenCount and GetVisualChild expose that collection to WPF.
 * ArrangeOverride places the handles at the element's current corners on each layout pass.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Quizgenerator.Controls
{
    /// <summary>
    /// Puts a handle on each corner of the adorned element; dragging one sets the element's Width
    /// and Height.
    /// </summary>
    public class ResizingAdorner : Adorner
    {
        private const double HandleSize = 8;
        private readonly VisualCollection visualChildren;
        private readonly Thumb topLeft, topRight, bottomLeft, bottomRight;

        public ResizingAdorner(UIElement adornedElement) : base(adornedElement)
        {
            // Created before the handles, since CreateHandle adds each one to it.
            visualChildren = new VisualCollection(this);
            topLeft = CreateHandle(Cursors.SizeNWSE, -1, -1);
            topRight = CreateHandle(Cursors.SizeNESW, 1, -1);
            bottomLeft = CreateHandle(Cursors.SizeNESW, -1, 1);
            bottomRight = CreateHandle(Cursors.SizeNWSE, 1, 1);
        }

        /// <summary>
        /// horizontal and vertical are signs: -1 on the left or top makes a leftward or upward drag
        /// grow the element.
        /// </summary>
        private Thumb CreateHandle(Cursor cursor, int horizontal, int vertical)
        {
            var thumb = new Thumb { Cursor = cursor, Width = HandleSize, Height = HandleSize, Background = Brushes.White };
            thumb.DragDelta += (sender, e) =>
            {
                var element = AdornedElement as FrameworkElement;
                if (element == null) return;
                // Starts from ActualWidth, so it works while Width is unset, and never goes below
                // 8; a 20-pixel drag right on a 100-wide element gives 120.
                element.Width = Math.Max(element.ActualWidth + horizontal * e.HorizontalChange, HandleSize);
                element.Height = Math.Max(element.ActualHeight + vertical * e.VerticalChange, HandleSize);
            };
            visualChildren.Add(thumb);
            return thumb;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var width = AdornedElement.RenderSize.Width;
            var height = AdornedElement.RenderSize.Height;
            // Each 8-pixel handle is shifted by 4 to centre it on its corner; for a 100 by 50
            // element the bottom-right one sits at 96, 46.
            topLeft.Arrange(new Rect(-HandleSize / 2, -HandleSize / 2, HandleSize, HandleSize));
            topRight.Arrange(new Rect(width - HandleSize / 2, -HandleSize / 2, HandleSize, HandleSize));
            bottomLeft.Arrange(new Rect(-HandleSize / 2, height - HandleSize / 2, HandleSize, HandleSize));
            bottomRight.Arrange(new Rect(width - HandleSize / 2, height - HandleSize / 2, HandleSize, HandleSize));
            return finalSize;
        }

        protected override int VisualChildrenCount
        {
            get { return visualChildren.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return visualChildren[index];
        }
    }
}
