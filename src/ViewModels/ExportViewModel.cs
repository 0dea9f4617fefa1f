/*
 * Backs the export dialog. It lists the questions of the current set with a checkbox each, lets
 * the user pick a target file and a category, and hands the checked questions to the injected
 * IQuestionExporter. On construction it registers for AllQuestions and then sends
 * RequestQuestions, so the reply fills Entries. The select, browse, save and cancel commands all
 * work on Entries and Path. Save and Cancel end by setting CloseSignal to true, which the dialog
 * can observe to close.
 */
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Quizgenerator.Interfaces;
using Quizgenerator.Messages;
using Quizgenerator.Models;
using System.Windows;
using Quizgenerator.Models.Question;
using System.Collections.ObjectModel;

namespace Quizgenerator.ViewModels
{
    public sealed class ExportViewModel : ViewModelBase
    {

        /// <summary>
        /// Handed to SaveFile as the initial location of the save dialog.
        /// </summary>
        private const string DefaultSavePath = @"";
        /// <summary>
        /// Every listed question starts checked.
        /// </summary>
        private const bool DefaultSelection = true;

        #region Path
        /// <summary>
        /// The <see cref="Path" /> property's name.
        /// </summary>
        public const string PathPropertyName = "Path";

        /// <summary>
        /// Starts empty, which keeps SaveCommand disabled until a path has been chosen.
        /// </summary>
        private string path = string.Empty;

        /// <summary>
        /// Sets and gets the Path property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Path
        {
            get
            {
                return path;
            }

            set
            {
                if (path == value)
                {
                    return;
                }

                RaisePropertyChanging(PathPropertyName);
                path = value;
                RaisePropertyChanged(PathPropertyName);
            }
        }

        #endregion

        #region CategoryName

        /// <summary>
        /// The <see cref="CategoryName" /> property's name.
        /// </summary>
        public const string CategoryNamePropertyName = "CategoryName";

        private string categoryName;

        /// <summary>
        /// Sets and gets the CategoryName property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string CategoryName
        {
            get
            {
                return categoryName;
            }

            set
            {
                if (categoryName == value)
                {
                    return;
                }

                RaisePropertyChanging(CategoryNamePropertyName);
                categoryName = value;
                RaisePropertyChanged(CategoryNamePropertyName);
            }
        }

        #endregion

        #region Entries

        /// <summary>
        /// The <see cref="Entries" /> property's name.
        /// </summary>
        public const string EntriesPropertyName = "Entries";

        /// <summary>
        /// Replaced as a whole by each AllQuestions message rather than filled item by item.
        /// </summary>
        private ObservableCollection<ExportListItemModel> entries = new ObservableCollection<ExportListItemModel>();

        /// <summary>
        /// Gets the Entries property.
        /// </summary>
        public ObservableCollection<ExportListItemModel> Entries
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
        /// Null until Save or Cancel sets it to true; because the setter ignores equal values, a
        /// second true raises no further notification.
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

        #region SelectAllCommand

        private RelayCommand selectAllCommand;
        /// <summary>
        /// Enabled only while at least one entry is unchecked. For example, with three entries of
        /// which one is unchecked it can run, and after it has run it cannot.
        /// </summary>
        public RelayCommand SelectAllCommand =>
            selectAllCommand
            ?? (selectAllCommand = new RelayCommand((() =>
                                                     {
                                                         foreach (var item in Entries)
                                                         {
                                                             item.Selected = true;
                                                         }
                                                     }), (() => entries.Where(e => e.Selected == false).Select(e => e.Question).Any())));

        #endregion

        #region DeselectAllCommand

        private RelayCommand deselectAllCommand;
        /// <summary>
        /// Mirror of SelectAllCommand: enabled only while at least one entry is checked.
        /// </summary>
        public RelayCommand DeselectAllCommand =>
            deselectAllCommand
            ?? (deselectAllCommand = new RelayCommand((() =>
                                                       {
                                                           foreach (var item in Entries)
                                                           {
                                                               item.Selected = false;
                                                           }
                                                       }), (() => entries.Where(e => e.Selected).Select(e => e.Question).Any())));

        #endregion

        #region BrowseCommand

        private RelayCommand browseCommand;
        /// <summary>
        /// Whatever SaveFile returns becomes Path; SaveCommand only runs once that value is not
        /// null, empty or whitespace.
        /// </summary>
        public RelayCommand BrowseCommand =>
            browseCommand
            ?? (browseCommand = new RelayCommand(() => { Path = ioServices.SaveFile(DefaultSavePath, "Moodle XML(*.xml)|*.xml"); }));

        #endregion

        #region SaveCommand

        private RelayCommand saveCommand;
        /// <summary>
        /// Exports the checked questions to Path under CategoryName and closes the dialog; enabled
        /// only with a non-blank Path and at least one checked entry.
        /// </summary>
        public RelayCommand SaveCommand => saveCommand
                                           ?? (saveCommand = new RelayCommand(() =>
                                                                              {
                                                                                  // No is the starting value, so the export goes ahead
                                                                                  // when no prompt is shown.
                                                                                  var decision = MessageBoxResult.No;
                                                                                  // Only an exactly empty name triggers the default
                                                                                  // and the prompt; a null or whitespace-only name is
                                                                                  // passed on to the exporter as it is.
                                                                                  if (CategoryName == "")
                                                                                  {
                                                                                      CategoryName = "Kategorie";
                                                                                      decision = MessageBox.Show($"Da keine Kategorie angegeben wurde, wird der Standardwert \"Kategorie\" gesetzt. Wollen Sie die Kategorie ändern?", "Export-Kategorie", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                                                                                  }
                                                                                  
                                                                                  // Yes cancels this export and leaves the default
                                                                                  // category in the field for the user to edit; No
                                                                                  // goes on to save with it.
                                                                                  if(decision == MessageBoxResult.Yes)
                                                                                      return;

                                                                                  // Deferred LINQ query: the selection is read when
                                                                                  // the exporter enumerates it, not here.
                                                                                  var questions = Entries.Where(e => e.Selected).Select(e => e.Question);
                                                                                  questionExporter.Save(questions, Path, CategoryName);
                                                                                  // Only reached after Save returns; if Save throws,
                                                                                  // the dialog is not signalled to close.
                                                                                  CloseSignal = true;
                                                                              },()=>!string.IsNullOrWhiteSpace(Path) && entries.Where(e=>e.Selected).Select(e=>e.Question).Any()));

        #endregion

        #region CancelCommand

        private RelayCommand cancelCommand;
        /// <summary>
        /// Closes without exporting; nothing in Entries or Path is saved.
        /// </summary>
        public RelayCommand CancelCommand => cancelCommand
                                            ?? (cancelCommand = new RelayCommand(() => { CloseSignal = true; }));

        #endregion

        /// <summary>
        /// Both services come from the constructor and are not replaced afterwards.
        /// </summary>
        readonly IQuestionExporter questionExporter;
        readonly IOServices ioServices;

        public ExportViewModel(IQuestionExporter questionExporter
                              ,IOServices ioServices)
        {
            this.questionExporter = questionExporter;
            this.ioServices = ioServices;
            // Preset so that the empty-category prompt in SaveCommand only appears when the user
            // clears the field.
            CategoryName = "Kategorie";

            // Registration must come before the request below; otherwise the AllQuestions reply
            // has no handler here and Entries stays empty.
            RegisterMessages();

            Messenger.Default.Send(new RequestQuestions());

        }

        void RegisterMessages()
        {
            // Each question in the reply becomes one ExportListItemModel, checked by default.
            // Building a new collection detaches Entries from the sender's collection, so later
            // changes there are not mirrored.
            Messenger.Default.Register<AllQuestions>(this,x =>
                                                             {
                                                                 Entries = new ObservableCollection<ExportListItemModel>(x.Questions.Select(p=> new ExportListItemModel
                                                                                                                                                 {
                                                                                                                                                     Question = p
                                                                                                                                                   , Selected = DefaultSelection
                                                                                                                                                 }));
                                                             }); 
        }

    }
}
