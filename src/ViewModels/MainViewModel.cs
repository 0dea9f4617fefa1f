using System.ComponentModel;
using System.Windows;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Quizgenerator.Interfaces;
using Quizgenerator.Models;

namespace Quizgenerator.ViewModels
{
    /// <summary>
    /// Main Viewmodel. Contains application wide properties.
    /// This class contains properties that the main View can data bind to.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        #region Commands
        private RelayCommand<CancelEventArgs> closingCommand;

        /// <summary>
        /// Gets the ClosingCommand.
        /// </summary>
        public RelayCommand<CancelEventArgs> ClosingCommand
        {
            get
            {
                // The closing handler is empty, so it never sets Cancel and the window always
                // closes.
                return this.closingCommand
                    ?? (this.closingCommand = new RelayCommand<CancelEventArgs>(
                    (e) =>
                    {
                    }));
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the MainViewModel class.
        /// </summary>
        public MainViewModel(IMessageBoxService messageBoxService)
        {
            // Injected service kept for showing message boxes; the closing command does not use it
            // yet.
            this.messageBoxService = messageBoxService;
        }

        private readonly IMessageBoxService messageBoxService;
    }
}
