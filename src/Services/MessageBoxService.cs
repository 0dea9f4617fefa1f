/*
 * Wraps the WPF MessageBox so callers use the app's own button and result enums, translating them
 * each way.
 */
using System.Windows;
using Quizgenerator.Interfaces;

namespace Quizgenerator.Services
{
    public class MessageBoxService : IMessageBoxService
    {
        public GenericMessageBoxResult Show(string message, string caption, GenericMessageBoxButton buttons)
        {
            // Any value other than Ok gives the OK and Cancel pair.
            var button = buttons == GenericMessageBoxButton.Ok ? MessageBoxButton.OK : MessageBoxButton.OKCancel;
            var result = MessageBox.Show(message, caption, button);
            // Any result other than OK is reported as Cancel.
            return result == MessageBoxResult.OK ? GenericMessageBoxResult.Ok : GenericMessageBoxResult.Cancel;
        }

        public void Show(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButton.OK);
        }
    }

}
