/*
 * Holds a file as an XML element with name and encoding attributes and base64 text content, and
 * can shrink an image file in place. ResizeToTargetSize decodes the base64 data as an image at
 * TargetWidth by TargetHeight. It then stores the re-encoded bytes through ValueBytes, which
 * rewrites ValueBase64.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;

using Convert = System.Convert;

namespace Quizgenerator.Models.MoodleXml
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class XmlFile
    {        
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string encoding { get; set; }
        [XmlText]
        public string ValueBase64 { get; set; }

        /// <summary>
        /// Decodes on every read; a null or malformed ValueBase64 makes the getter throw.
        /// </summary>
        [XmlIgnore]
        public byte[] ValueBytes
        {
            get { return Convert.FromBase64String(ValueBase64); }
            set { ValueBase64 = Convert.ToBase64String(value, System.Base64FormattingOptions.None); }
        }

        [XmlIgnore]
        public double TargetHeight { get; set; }

        [XmlIgnore]
        public double TargetWidth { get; set; }

        public void ResizeToTargetSize()
        {

            var image = new BitmapImage();
            var stream = new MemoryStream(Convert.FromBase64String(ValueBase64));
 
            image.BeginInit();
            // With CacheOption None, decoding may be deferred and still need the stream, so
            // it is deliberately left open.
            image.CacheOption = BitmapCacheOption.None;
            image.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;            
            image.StreamSource = stream;
            // The casts truncate, so 99.7 becomes 99, and a zero target leaves that side to follow
            // the image's aspect ratio.
            image.DecodePixelWidth = (int)TargetWidth;
            image.DecodePixelHeight = (int)TargetHeight;
            image.Rotation = Rotation.Rotate0;

            image.EndInit();
            
            ValueBytes = Utilities.BitmapImageUtility.BufferFromImage(image);
        }

    }
}
