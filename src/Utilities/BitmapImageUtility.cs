/*
 * Converts between raw image bytes and WPF BitmapImage objects.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace Quizgenerator.Utilities
{
    public class BitmapImageUtility
    {
        public static BitmapImage ImageFromBuffer(Byte[] bytes)
        {
            var stream = new MemoryStream(bytes);
            var image = new BitmapImage();

            // StreamSource must be set between BeginInit and EndInit, which starts decoding from
            // the stream.
            image.BeginInit();
            image.StreamSource = stream;
            image.EndInit();

            return image;
        }

        public static byte[] BufferFromImage(BitmapImage imageSource)
        {
            // The image is re-encoded as a single PNG frame, whatever format the bytes it was
            // loaded from had.
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(imageSource));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }
    }
}
