using System;
using System.Diagnostics;
using System.Windows.Navigation;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Quizgenerator.ViewModels
{
    /// <summary>
    /// This class contains properties that the main View can data bind to.
    /// <para>
    /// Use the <strong>mvvminpc</strong> snippet to add bindable properties to this ViewModel.
    /// </para>
    /// <para>
    /// You can also use Blend to data bind with the tool's support.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class HelpViewModel : ViewModelBase
    {
        /// <summary>
        /// The <see cref="Url" /> property's name.
        /// </summary>
        public const string UrlPropertyName = "Url";

        /// <summary>
        /// Private Field for Url Property. Contains a page which should be presented to the user.
        /// </summary>
        private string url;

        #region Commands

        private RelayCommand closingCommand;

        /// <summary>
        /// Gets the ClosingCommand.
        /// </summary>
        public RelayCommand ClosingCommand
        {
            get
            {
                return this.closingCommand
                    ?? (this.closingCommand = new RelayCommand(
                    () =>
                    {
                        // Points the view at an empty page when closing, so the help page is not
                        // kept loaded.
                        this.Url = "about:blank";
                    }));
            }
        }

        private RelayCommand<NavigatingCancelEventArgs> navigatingCommand;

        /// <summary>
        /// Gets the NavigatingCommand.
        /// </summary>
        public RelayCommand<NavigatingCancelEventArgs> NavigatingCommand
        {
            get
            {
                return this.navigatingCommand
                    ?? (this.navigatingCommand = new RelayCommand<NavigatingCancelEventArgs>(
                    (NavigatingCancelEventArgs e) => 
                        { 
                            // Damit nicht doppelt geladen wird.
                            try
                            {
                                // A null URI is let through without cancelling, so that navigation
                                // goes ahead inside the view.
                                if (e.Uri == null)
                                {
                                    return;
                                }

                                // Every navigation with a URI is cancelled and handed to the shell
                                // instead, so links open in the system browser and the help view
                                // itself never leaves its page.
                                e.Cancel = true;
                                var psi = new ProcessStartInfo();
                                // Process.Start with the URI as file name lets the operating
                                // system choose the handler for the link.
                                psi.FileName = e.Uri.ToString();
                                Process.Start(psi);
                            }
                            catch (Exception ex)
                            {
                                // Failures to start the browser are only written to debug output,
                                // so the help window stays open.
                                Debug.WriteLine(ex.Message);
                            }
                        }));
            }
        }
        #endregion


        /// <summary>
        /// Sets and gets the Url property.
        /// </summary>
        public string Url
        {
            get
            {
                return this.url;
            }

            set
            {
                if (url == value)
                {
                    return;
                }

                RaisePropertyChanging(UrlPropertyName);
                url = value;
                RaisePropertyChanged(UrlPropertyName);
            }
        }

        /// <summary>
        /// Initializes a new instance of the HelpViewModel class.
        /// </summary>
        public HelpViewModel()
        {
            // Relative path to the help start page, shown when the view model is created.
            this.Url = "Resources/Help/Index.html";
        }
    }
}
