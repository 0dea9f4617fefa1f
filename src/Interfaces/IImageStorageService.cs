/*
 * Contract for storing images as XmlFile entries, either given directly or loaded from a path, and
 * fetching them by filename.
 */
using Quizgenerator.Models.MoodleXml;

namespace Quizgenerator.Interfaces
{
  public  interface IImageStorageService
    {
        void AddImage(XmlFile file);
        XmlFile AddImage(string path);
        string GetImageBase64(string filename);
        XmlFile GetImage(string filename);
    }
}
