/*
 * Wraps the Win32 open and save file dialogs so callers receive plain file paths.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using Quizgenerator.Interfaces;

namespace Quizgenerator.Services
{
    public class IoServicesImpl : IOServices
    {
        public IEnumerable<string> OpenMultipleFiles(string defaultPath, bool multipleFiles = true, string filter = "")
        {
            var openFileDialog = new OpenFileDialog
            {
                Multiselect = multipleFiles,
                Filter = filter,
                InitialDirectory = defaultPath
            };

            // The dialog result is ignored; on cancel FileNames is empty, so callers get an empty
            // sequence rather than null.
            openFileDialog.ShowDialog();
            return openFileDialog.FileNames;
        }

        public string SaveFile(string defaultPath, string filter)
        {
            // The default path, such as the file of the last save, is the suggested file.
            var saveFileDialog = new SaveFileDialog
            {
                Filter = filter,
                FileName = defaultPath
            };

            // ShowDialog returns a nullable bool; null counts as cancel, and cancel yields an
            // empty string.
            if (saveFileDialog.ShowDialog() ?? false)
            {
                return saveFileDialog.FileName;
            }
            return "";
        }
    }
}
