/*
 * Backs the import dialog. The user picks one or more files, each is loaded through the injected
 * IQuestionImporter, and its questions are listed with a checkbox and their source path. OK sends
 * the checked questions to the rest of the program as an AddLoadedQuestions message and sets
 * CloseSignal; Cancel only sets CloseSignal. Entries only grows while the dialog lives, so
 * browsing again appends to what is already listed.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Quizgenerator.Interfaces;
using Quizgenerator.Messages;
using Quizgenerator.Models;
using System.Linq;

namespace Quizgenerator.ViewModels
{
    public class ImportViewModel : ViewModelBase
    {
        /// <summary>
        /// Each loaded question starts checked, so OK becomes available as soon as any file yields
        /// a question.
        /// </summary>
        private const bool DefaultSelection = true;
        private const string DefaultRootSearchPath = "C:/";
        
        #region SelectAllCommand

        private RelayCommand selectAllCommand;
        /// <summary>
        /// Enabled only while at least one listed entry is unchecked.
        /// </summary>
        public RelayCommand SelectAllCommand =>
            selectAllCommand
            ?? (selectAllCommand = new RelayCommand((() =>
                                                     {
                                                        foreach (var item in Entries)
                                                        {
                                                            item.Selected = true;
                                                        }
                                                     }), (() => entries.Where(e => e.Selected == false)
                                                                   .Select(e => e.Question)
                                                                   .Any())));

        #endregion

        #region DeselectAllCommand

        private RelayCommand deselectAllCommand;
        /// <summary>
        /// Enabled only while at least one listed entry is checked.
        /// </summary>
        public RelayCommand DeselectAllCommand =>
            deselectAllCommand
            ?? (deselectAllCommand = new RelayCommand((() =>
                                                       {
                                                           foreach (var item in Entries)
                                                           {
                                                               item.Selected = false;
                                                           }
                                                       }), (() => entries.Where(e => e.Selected)
                                                                     .Select(e => e.Question)
                                                                     .Any())));

        #endregion

        #region BrowseCommand

        private RelayCommand browseCommand;
        /// <summary>
        /// Loads one file per chosen path. AddEntries is async void, so each call returns at its
        /// first await and the loop starts the next file without waiting. As a result, entries can
        /// arrive in completion order rather than selection order.
        /// </summary>
        public RelayCommand BrowseCommand =>
            browseCommand
            ?? (browseCommand = new RelayCommand(() =>
                                                 {
                                                     // The filter offers XML files first and all files as
                                                     // a second choice.
                                                     var filePaths = ioService.OpenMultipleFiles(DefaultRootSearchPath, true, "Moodle-XML (*.xml)|*.xml|Alle Dateien (*.*)|*.*");

                                                     foreach(var path in filePaths)
                                                     {
                                                         AddEntries(path);
                                                     }
                                                 }));

        #endregion

        #region OkCommand

        private RelayCommand okCommand;
        /// <summary>
        /// Enabled only while some entry is checked; AddEntries re-queries this after each file
        /// because new entries change the answer.
        /// </summary>
        public RelayCommand OkCommand =>
            okCommand
            ?? (okCommand = new RelayCommand(() =>
                                             {
                                                 // Deferred query over entries; the recipient of
                                                 // AddLoadedQuestions enumerates it while handling
                                                 // the message.
                                                 var questions =
                                                     entries.Where(e => e.Selected)
                                                            .Select(e => e.Question);
                                                 Messenger.Default.Send(new AddLoadedQuestions(questions));
                                                 // Set after the send, so recipients have taken the
                                                 // questions before the dialog is signalled to close.
                                                 CloseSignal = true;
                                             }, () => entries.Where(e => e.Selected)
                                                             .Select(e => e.Question)
                                                             .Any()));

        #endregion

        #region CancelCommand

        private RelayCommand cancelCommand;
        public RelayCommand CancelCommand =>
            cancelCommand
            ?? (cancelCommand = new RelayCommand(() => { CloseSignal = true; }));

        #endregion

        #region Entries

        /// <summary>
        /// The <see cref="Entries" /> property's name.
        /// </summary>
        public const string EntriesPropertyName = "Entries";

        private ObservableCollection<ImportListItemModel> entries = new ObservableCollection<ImportListItemModel>();

        /// <summary>
        /// Gets the Entries property.
        /// </summary>
        public ObservableCollection<ImportListItemModel> Entries
        {
            get
            {
                return entries;
            }

            set
            {
                if (entries == value)
                {
                    return;
                }

                RaisePropertyChanging(EntriesPropertyName);
                entries = value;
                RaisePropertyChanged(EntriesPropertyName);
            }
        }

        #endregion

        #region CloseSignal

        /// <summary>
        /// The <see cref="CloseSignal" /> property's name.
        /// </summary>
        public const string CloseSignalPropertyName = "CloseSignal";

        /// <summary>
        /// Null until OK or Cancel sets it to true.
        /// </summary>
        private bool? closeSignal;

        /// <summary>
        /// Sets and gets the CloseSignal property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool? CloseSignal
        {
            get
            {
                return closeSignal;
            }

            set
            {
                if (closeSignal == value)
                {
                    return;
                }

                RaisePropertyChanging(CloseSignalPropertyName);
                closeSignal = value;
                RaisePropertyChanged(CloseSignalPropertyName);
            }
        }

        #endregion






        private readonly IQuestionImporter questionImporter;
        private readonly IOServices ioService;

        /// <summary>
        /// No messenger registration here: this view model only sends messages and never receives
        /// them.
        /// </summary>
        public ImportViewModel(IQuestionImporter questionImporter
                               , IOServices ioService)
        {
            this.questionImporter = questionImporter;
            this.ioService = ioService;
        }

        /// <summary>
        /// Loads one file and appends one entry per question, tagged with the file it came from.
        /// </summary>
        private async void AddEntries(string path)
        {
            // Nothing is added until the whole file has loaded; a file with no questions adds no
            // entries.
            var questions = await questionImporter.LoadAsync(path);

            foreach (var q in questions)
            {
                Entries.Add(new ImportListItemModel { Selected = DefaultSelection, Question = q, Path = path });
            }

            // Changes to Entries do not refresh command state by themselves, so OK is told to
            // re-check whether it can run.
            okCommand.RaiseCanExecuteChanged();
        }
    }
}
