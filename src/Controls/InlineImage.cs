/*
 * An inline document element that shows an image from the application's image store. Setting
 * Filename looks up the stored image's base64 text by name and puts it in Base64Source. That in
 * turn decodes a bitmap and installs a new Image as Child. Width and Height size that image, and
 * each load attaches a ResizingAdorner. Whenever the image's size changes, the new size is written
 * to the stored image entry as its target size.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using Quizgenerator.Interfaces;
using Quizgenerator.Models.MoodleXml;
using Quizgenerator.Services;
using Quizgenerator.ViewModels;

namespace Quizgenerator.Controls
{
    public class InlineImage : InlineUIContainer
    {
        public const string FilenamePropertyName = "Filename";

        public static readonly DependencyProperty FilenameProperty =
            DependencyProperty.Register(FilenamePropertyName,
                typeof(string),
                typeof(InlineImage),
                new FrameworkPropertyMetadata(string.Empty, OnFilenameChanged));

        public static readonly DependencyProperty StretchProperty =
            DependencyProperty.Register("Stretch", typeof(Stretch),
                typeof(InlineImage), new FrameworkPropertyMetadata(Stretch.Uniform));

        public static readonly DependencyProperty StretchDirectionProperty =
            DependencyProperty.Register("StretchDirection", typeof(StretchDirection),
                typeof(InlineImage), new FrameworkPropertyMetadata(StretchDirection.Both));

        public static readonly DependencyProperty Base64SourceProperty =
            DependencyProperty.Register("Base64Source",
                typeof(string),
                typeof(InlineImage),
                new FrameworkPropertyMetadata(null, OnBase64SourceChanged));

        public InlineImage()
        {
            Loaded += OnLoaded;
        }

        public string Filename
        {
            get { return (string)GetValue(FilenameProperty); }
            set { SetValue(FilenameProperty, value); }
        }

        public Stretch Stretch
        {
            get { return (Stretch)GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }

        public StretchDirection StretchDirection
        {
            get { return (StretchDirection)GetValue(StretchDirectionProperty); }
            set { SetValue(StretchDirectionProperty, value); }
        }

        public string Base64Source
        {
            get { return (string)GetValue(Base64SourceProperty); }
            set { SetValue(Base64SourceProperty, value); }
        }

        /// <summary>
        /// Holds the requested size while no Image child exists. NaN means no size was requested,
        /// and SizeImage applies any set value once the image is built.
        /// </summary>
        private double width = double.NaN, height = double.NaN;

        /// <summary>
        /// The img's width and height: they size the shown image, now or once it is built, and
        /// read its size, so a resize reaches the exported img.
        /// </summary>
        [DefaultValue(double.NaN)]
        public double Width
        {
            get { return Child is Image ? ((Image)Child).Width : width; }
            set { width = value; SizeImage(); }
        }

        [DefaultValue(double.NaN)]
        public double Height
        {
            get { return Child is Image ? ((Image)Child).Height : height; }
            set { height = value; SizeImage(); }
        }

        /// <summary>
        /// NaN fields are skipped, so a dimension that was never set keeps the bitmap's own size
        /// assigned in SetBase64Image.
        /// </summary>
        private void SizeImage()
        {
            var im = Child as Image;
            if (im == null) return;
            if (!double.IsNaN(width)) im.Width = width;
            if (!double.IsNaN(height)) im.Height = height;
        }

        private ResizingAdorner adorner;

        /// <summary>
        /// The adorner needs a layer, which exists only after load, and it is attached to the
        /// current Child. It runs on every load of this element or of a new Child, and the
        /// adorner of the last one is removed first.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            if (adorner != null)
                (VisualTreeHelper.GetParent(adorner) as AdornerLayer)?.Remove(adorner);
            // The layer is null when Child has no adorner layer above it, and then no adorner is
            // added.
            var layer = AdornerLayer.GetAdornerLayer(Child);
            if (layer != null)
            {
                layer.Add(adorner = new ResizingAdorner(Child));
            }            
        }

        private static void OnFilenameChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var image = (InlineImage)sender;
            // Only the name after the @@PLUGINFILE@@/ prefix is used as the store key. Assigning
            // Base64Source here triggers the decode in SetBase64Image.
            image.Base64Source = ViewModelLocator.Instance.ImageStorageService.GetImageBase64(image.Filename.Replace("@@PLUGINFILE@@/", ""));
        }

        private static void OnBase64SourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var image = (InlineImage)sender;
            image.SetBase64Image(image.Base64Source);
        }

        private void SetBase64Image(string base64Image)
        {
            var bmpImage = new BitmapImage();

            // CacheOption OnLoad reads the whole stream during EndInit, so the bitmap stays usable
            // after the using block disposes the stream.
            using (var stream = new MemoryStream(Convert.FromBase64String(base64Image)))
            {
                bmpImage.BeginInit();
                bmpImage.CacheOption = BitmapCacheOption.OnLoad;
                bmpImage.StreamSource = stream;
                bmpImage.EndInit();
            }

            // These sizes are in device-independent units, so a 192 pixel wide image saved at 192
            // dpi gives a width of 96.
            var width = bmpImage.Width;
            var height = bmpImage.Height;

            // Stretch.Fill fills both dimensions, so a Width and Height applied later by SizeImage
            // can change the aspect ratio.
            var im = new Image { Source = bmpImage, Stretch = Stretch.Fill };

            if (!double.IsNaN(width))
            {
                im.Width = width;
            }
            if (!double.IsNaN(height))
            {
                im.Height = height;
            }

            this.Child = im;
            // Hooking Loaded on the new Image moves the adorner to it, because this element's own
            // Loaded may already have fired.
            im.Loaded += OnLoaded;
            // This runs after the bitmap size is set, so a size requested before the image existed
            // overrides the bitmap's size.
            SizeImage();

            im.SizeChanged += (sender, args) =>
            {
                // The same lookup as OnFilenameChanged: "@@PLUGINFILE@@/a.png" gives "a.png".
                var xmlFile = ViewModelLocator.Instance.ImageStorageService.GetImage(Filename.Replace("@@PLUGINFILE@@/", ""));
                xmlFile.TargetHeight = args.NewSize.Height;
                xmlFile.TargetWidth = args.NewSize.Width;
            };

        }
    }
}
