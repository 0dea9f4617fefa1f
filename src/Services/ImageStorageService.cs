/*
 * Holds images in memory, keyed by file name. Both AddImage overloads end in the same dictionary
 * write. The path overload reads the whole file and keys it by its name without directories.
 * Lookups give null for a null or unknown name instead of throwing.
 */
using System.Collections.Generic;
using System.IO;
using Quizgenerator.Interfaces;
using Quizgenerator.Models.MoodleXml;

namespace Quizgenerator.Services
{
    /// <summary>
    /// Keeps the question images by file name, as base64 files the Moodle XML can embed.
    /// </summary>
    public class ImageStorageService : IImageStorageService
    {
        private readonly Dictionary<string, XmlFile> images = new Dictionary<string, XmlFile>();

        public void AddImage(XmlFile file)
        {
            // Indexer assignment rather than Add, so a second image with the same name replaces
            // the first instead of throwing.
            images[file.name] = file;
        }

        public XmlFile AddImage(string path)
        {
            var file = new XmlFile { name = Path.GetFileName(path), encoding = "base64", ValueBytes = File.ReadAllBytes(path) };
            AddImage(file);
            return file;
        }

        public string GetImageBase64(string filename)
        {
            var file = GetImage(filename);
            return file != null ? file.ValueBase64 : null;
        }

        public XmlFile GetImage(string filename)
        {
            XmlFile file;
            // The null check comes first because TryGetValue throws on a null key.
            return filename != null && images.TryGetValue(filename, out file) ? file : null;
        }
    }
}
