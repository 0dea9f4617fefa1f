/*
 * Contract for picking files to open, optionally several, and a path to save to.
 */
using System.Collections.Generic;

namespace Quizgenerator.Interfaces
{
    public interface IOServices
    {
        IEnumerable<string> OpenMultipleFiles(string defaultPath, bool multipleFiles = true, string filter = "");
        string SaveFile(string defaultPath, string filter);
    }
}
