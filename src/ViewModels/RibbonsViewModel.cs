/*
 * Acts as the view model behind the main ribbon: the constructor builds six button groups, and the
 * lazily created commands are bound to those buttons. The question buttons create a new question
 * object and broadcast it in an AddNewQuestion message on the default Messenger. Other parts of
 * the program receive that message, so this class never touches the question list directly. Save
 * asks for the current questions with RequestQuestions and waits for a one-shot AllQuestions
 * reply. Open loads the chosen files through the importer and replaces the question list with
 * RemoveAllQuestions followed by AddLoadedQuestions. Other code can also add or remove ribbon
 * groups at run time through AddGroupToRibbon and RemoveGroupFromRibbon messages.
 */
using System;
using System.Collections.ObjectModel;
using Quizgenerator.Models.Ribbon;
using GalaSoft.MvvmLight;
using Quizgenerator.Models.Question;
using GalaSoft.MvvmLight.Command;
using Quizgenerator.Interfaces;
using GalaSoft.MvvmLight.Messaging;
using Quizgenerator.Messages;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Input;
using Quizgenerator.Utilities;

namespace Quizgenerator.ViewModels
{
    /// <summary>
    ///     The viewmodel for the main ribbons.
    /// </summary>
    public class RibbonsViewModel : ViewModelBase
    {
        #region ImportCommand

        /// <summary>
        /// Used only by OpenCommand, as the starting folder handed to the multiple-file open
        /// dialog.
        /// </summary>
        private const string DefaultRootSearchPath = "C:/";
        /// <summary>
        /// Stays null until ImportCommand is first read; from then on it holds the single cached
        /// command instance.
        /// </summary>
        private RelayCommand importCommand;

        /// <summary>
        ///     Gets the ImportCommand
        /// </summary>
        public RelayCommand ImportCommand
        {
            get
            {
                // The ?? with assignment creates the command on the first read and returns that
                // same instance on every later read, so all bindings share one command object.
                // Every command property in this class follows this pattern.
                return importCommand ?? (importCommand = new RelayCommand(
                    () =>
                    {
                        var dialog = new Views.ImportView();
                        // ShowDialog returns a nullable bool, so comparing with true treats both
                        // false and null as a cancelled dialog.
                        if (dialog.ShowDialog() == true)
                        {
                        }
                    }));
            }
        }

        #endregion

        #region ExportCommand

        /// <summary>
        /// Backing field for ExportCommand, filled on the first read of the property.
        /// </summary>
        private RelayCommand exportCommand;

        /// <summary>
        /// Gets the ExportCommand.
        /// </summary>
        public RelayCommand ExportCommand
        {
            get
            {
                return exportCommand ?? (exportCommand = new RelayCommand(
                    () =>
                    {
                        // A new ExportView window is created on each execution, so no dialog state
                        // carries over between runs.
                        var dialog = new Views.ExportView();
                        if (dialog.ShowDialog() == true)
                        {
                        }
                    }));
            }
        }

        #endregion

        #region NewClozeCommand

        /// <summary>
        /// Backing field for NewClozeCommand, filled on the first read.
        /// </summary>
        private RelayCommand newClozeCommand;

        /// <summary>
        ///     Gets the NewClozeCommand.
        /// </summary>
        public RelayCommand NewClozeCommand
        {
            get
            {
                return newClozeCommand ?? (newClozeCommand = new RelayCommand(
                                               () =>
                                               {
                                                   // A fresh Cloze is built on every click, so two
                                                   // clicks send two distinct question objects; Send
                                                   // delivers the message to every recipient registered
                                                   // for AddNewQuestion.
                                                   Messenger.Default.Send(new AddNewQuestion { Question = new Cloze() });
                                               }));
            }
        }

        #endregion

        #region NewTrueFalseCommand

        /// <summary>
        /// Backing field for NewTrueFalseCommand, filled on the first read.
        /// </summary>
        private RelayCommand newTrueFalseCommand;

        /// <summary>
        ///     Gets the NewTrueFalseCommand.
        /// </summary>
        public RelayCommand NewTrueFalseCommand
        {
            get
            {
                return newTrueFalseCommand ?? (newTrueFalseCommand = new RelayCommand(
                                                   () =>
                                                   {
                                                       // Each execution sends its own new TrueFalse
                                                       // instance in an AddNewQuestion message, following
                                                       // the same path as the other question types.
                                                       Messenger.Default.Send(new AddNewQuestion { Question = new TrueFalse() });
                                                   }));
            }
        }

        #endregion

        #region NewMultichoiceCommand

        /// <summary>
        /// Backing field for NewMultichoiceCommand, filled on the first read.
        /// </summary>
        private RelayCommand newMultichoiceCommand;

        /// <summary>
        ///     Gets the NewMultichoiceCommand.
        /// </summary>
        public RelayCommand NewMultichoiceCommand
        {
            get
            {
                return newMultichoiceCommand ?? (newMultichoiceCommand = new RelayCommand(
                                                     () =>
                                                     {
                                                         // A new Multichoice question is wrapped in
                                                         // AddNewQuestion; this command is bound to the first
                                                         // button of the question group.
                                                         Messenger.Default.Send(new AddNewQuestion { Question = new Multichoice() });
                                                     }));
            }
        }

        #endregion

        #region NewEssayCommand

        /// <summary>
        /// Backing field for NewEssayCommand, filled on the first read.
        /// </summary>
        private RelayCommand newEssayCommand;

        /// <summary>
        ///     Gets the NewEssayCommand.
        /// </summary>
        public RelayCommand NewEssayCommand
        {
            get
            {
                return newEssayCommand ?? (newEssayCommand = new RelayCommand(
                                               () =>
                                               {
                                                   // An Essay is sent the same way; the receiving side
                                                   // decides where the question is placed.
                                                   Messenger.Default.Send(new AddNewQuestion { Question = new Essay() });
                                               }));
            }
        }

        #endregion

        #region NewShortanswerCommand

        /// <summary>
        /// Backing field for NewShortanswerCommand, filled on the first read.
        /// </summary>
        private RelayCommand newShortanswerCommand;

        /// <summary>
        ///     Gets the NewShortanswerCommand.
        /// </summary>
        public RelayCommand NewShortanswerCommand
        {
            get
            {
                return newShortanswerCommand ?? (newShortanswerCommand = new RelayCommand(
                                                     () =>
                                                     {
                                                         // A new Shortanswer question is broadcast in an
                                                         // AddNewQuestion message.
                                                         Messenger.Default.Send(new AddNewQuestion { Question = new Shortanswer() });
                                                     }));
            }
        }

        #endregion

        #region NewNumericalCommand

        /// <summary>
        /// Backing field for NewNumericalCommand, filled on the first read.
        /// </summary>
        private RelayCommand newNumericalCommand;

        /// <summary>
        ///     Gets the NewNumerical Command.
        /// </summary>
        public RelayCommand NewNumericalCommand
        {
            get
            {
                return newNumericalCommand ?? (newNumericalCommand = new RelayCommand(
                                                   () =>
                                                   {
                                                       // A new Numerical question is broadcast in an
                                                       // AddNewQuestion message.
                                                       Messenger.Default.Send(new AddNewQuestion { Question = new Numerical() });
                                                   }));
            }
        }

        #endregion

        #region NewMatchCommand

        /// <summary>
        /// Backing field for NewMatchCommand, filled on the first read.
        /// </summary>
        private RelayCommand newMatchCommand;

        /// <summary>
        ///     Gets the NewMatchCommand.
        /// </summary>
        public RelayCommand NewMatchCommand
        {
            get
            {
                return newMatchCommand ?? (newMatchCommand = new RelayCommand(
                                               () =>
                                               {
                                                   // A new Match question is broadcast in an
                                                   // AddNewQuestion message.
                                                   Messenger.Default.Send(new AddNewQuestion { Question = new Match() });
                                               }));
            }
        }

        #endregion

        #region ExitCommand

        /// <summary>
        /// Backing field for ExitCommand, filled on the first read.
        /// </summary>
        private RelayCommand exitCommand;

        /// <summary>
        ///     Gets the ExitCommand.
        /// </summary>
        public RelayCommand ExitCommand
        {
            get
            {
                return exitCommand ?? (exitCommand = new RelayCommand(
                                           () =>
                                           {
                                               // Only the window at index 0 of the application's
                                               // window collection is checked and closed. Whether
                                               // the application then shuts down depends on its WPF
                                               // shutdown mode.
                                               if (System.Windows.Application.Current.Windows[0] != null)
                                               {
                                                   System.Windows.Application.Current.Windows[0].Close();
                                               }
                                           }
                                           ));
            }
        }

        #endregion

        #region SaveCommand

        /// <summary>
        /// Backing field for SaveCommand, filled on the first read.
        /// </summary>
        private RelayCommand saveCommand;

        /// <summary>
        ///     Gets the SaveCommand.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return saveCommand ?? (saveCommand = new RelayCommand(
                    () =>
                    {
                        // The delegate variable is declared as null first so the lambda assigned
                        // below can refer to itself when it unregisters.
                        Action<AllQuestions> handler = null;
                        handler = x =>
                        {
                            // The previous path is passed to the save dialog, and the dialog's
                            // result overwrites saveAsPath. If the dialog returns null or
                            // whitespace, nothing is written, and that value becomes the start
                            // path for the next save.
                            saveAsPath = ioServices.SaveFile(saveAsPath, "Quizgenerator quiz-Format(*.quiz)|*.quiz");
                            if (!string.IsNullOrWhiteSpace(saveAsPath))
                            {
                                // The question list comes from the AllQuestions reply, not from
                                // any state in this class; the literal "Kategorie" is passed as
                                // the third argument to the exporter.
                                questionExporter.Save(x.Questions, saveAsPath, "Kategorie");
                            }
                            // Removing just this delegate makes the handler one-shot. Later
                            // AllQuestions messages will not save again, and each click registers
                            // its own fresh handler.
                            Messenger.Default.Unregister(this, handler);
                        };

                        // Registration has to come before Send. The default Messenger calls
                        // recipients during Send, so a reply sent at that point would otherwise
                        // arrive before anyone is listening.
                        Messenger.Default.Register(this, handler);
                        // The recipient of RequestQuestions is expected to answer with an
                        // AllQuestions message, which then triggers the handler above.
                        Messenger.Default.Send(new RequestQuestions());
                    }));
            }
        }
        #endregion

        #region NewCommand

        /// <summary>
        /// Backing field for NewCommand, filled on the first read.
        /// </summary>
        private RelayCommand newCommand;

        /// <summary>
        ///     Gets the NewCommand.
        /// </summary>
        public RelayCommand NewCommand
        {
            get
            {
                return newCommand ?? (newCommand = new RelayCommand(
                    () =>
                    {
                        // An empty quiz: the question list removes all its questions.
                        Messenger.Default.Send(new RemoveAllQuestions());
                    }));
            }
        }

        #endregion

        #region OpenCommand

        /// <summary>
        /// Backing field for OpenCommand, filled on the first read.
        /// </summary>
        private RelayCommand openCommand;

        /// <summary>
        ///     Gets the OpenCommand.
        /// </summary>
        public RelayCommand OpenCommand
        {
            get
            {
                // RelayCommand takes a plain Action, so this async lambda runs as async void.
                // Execute returns at the first await while loading goes on, and the caller cannot
                // await the result.
                return openCommand ?? (openCommand = new RelayCommand(
                    async () =>
                    {
                        //1. Open the file dialog.
                        var files = ioServices.OpenMultipleFiles(DefaultRootSearchPath, false,
                            "Quiz Dateien (*.quiz)|*.quiz|Alle Dateien (*.*)|*.*");

                        //2.Load all files and add it to the model. 
                        var questions = new List<Question>();
                        // Files are loaded one at a time in the order the dialog returned them,
                        // and their questions are added in that order. For example, files with 3
                        // and 4 questions give a list of 7: first file's questions first.
                        foreach (var file in files)
                        {
                            // Each LoadAsync call is awaited before the next file starts, so no
                            // two loads overlap.
                            var q = await questionImporter.LoadAsync(file);
                            foreach (var x in q)
                            {
                                questions.Add(x);
                            }
                        }

                        //3. Remove all loaded Questiosn and add the new loaded ones
                        // When no file was chosen or no question was loaded, the current questions
                        // stay.
                        if (questions.Count == 0) return;
                        // The removal is sent before the addition so the loaded questions replace
                        // the current ones rather than being appended to them. For example, 5
                        // existing questions plus 7 loaded leave 7, not 12.
                        Messenger.Default.Send(new RemoveAllQuestions());
                        Messenger.Default.Send(new AddLoadedQuestions(questions));
                    }));
            }
        }

        #endregion

        #region OptionsCommand

        /// <summary>
        /// Backing field for OptionsCommand, filled on the first read; the command's action has an
        /// empty body.
        /// </summary>
        private RelayCommand optionsCommand;

        /// <summary>
        ///     Gets the OptionsCommand.
        /// </summary>
        public RelayCommand OptionsCommand
        {
            get
            {
                return optionsCommand ?? (optionsCommand = new RelayCommand(
                    () =>
                    {
                    }));
            }
        }

        #endregion

        #region HelpCommand

        /// <summary>
        /// Backing field for HelpCommand, filled on the first read.
        /// </summary>
        private RelayCommand helpCommand;

        /// <summary>
        ///     Gets the HelpCommand.
        /// </summary>
        public RelayCommand HelpCommand
        {
            get
            {
                return helpCommand ?? (helpCommand = new RelayCommand(
                                           () =>
                                           {
                                               // A new HelpView is created and shown modally on
                                               // every execution.
                                               var dialog = new Views.HelpView();
                                               if (dialog.ShowDialog() == true)
                                               {
                                               }
                                           }));
            }
        }

        #endregion
        
        #region Property Groups

        /// <summary>
        ///     The <see cref="Groups" /> property's name.
        /// </summary>
        public const string GroupsPropertyName = "Groups";

        /// <summary>
        /// The collection is created with the field, so the constructor can add groups to it before
        /// any setter runs.
        /// </summary>
        private ObservableCollection<RibbonGroupData> groups = new ObservableCollection<RibbonGroupData>();

        /// <summary>
        ///     Sets and gets the Groups property.
        ///     Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public ObservableCollection<RibbonGroupData> Groups
        {
            get
            {
                return groups;
            }

            set
            {
                // This is a reference comparison: assigning the same collection instance again
                // raises no notifications.
                if (groups == value)
                {
                    return;
                }

                // PropertyChanging is raised before the field changes and PropertyChanged after,
                // so listeners see the old value and then the new one.
                RaisePropertyChanging(GroupsPropertyName);
                groups = value;
                RaisePropertyChanged(GroupsPropertyName);
            }
        }

        #endregion

        /// <summary>
        /// These three services are supplied by the constructor and used only when the Save and
        /// Open commands run; ioServices serves both the save and open dialogs.
        /// </summary>
        private readonly IOServices ioServices;
        private readonly IQuestionExporter questionExporter;
        private readonly IQuestionImporter questionImporter;

        /// <summary>
        ///     Initializes a new instance of the <see cref="RibbonsViewModel"/> class.
        /// </summary>
        public RibbonsViewModel(IOServices ioServices, IQuestionExporter questionExporter, IQuestionImporter questionImporter)
        {
            // The services are stored before the groups are built. The group builders read the
            // command properties, which creates the commands now, but the services are only needed
            // later when a command runs.
            this.ioServices = ioServices;
            this.questionExporter = questionExporter;
            this.questionImporter = questionImporter;

            // The order of these Add calls sets the order of the groups in the collection: Moodle,
            // new question, clipboard, font, paragraph, insert.
            this.Groups.Add(this.CreateImportGroup());
            this.Groups.Add(this.CreateQuestionGroup());
            this.Groups.Add(this.CreateClipboardGroup());
            this.Groups.Add(CreateFontGroup());
            this.Groups.Add(CreateParagraphGroup());
            this.Groups.Add(CreateInsertGroup());

            // ObservableCollection.Remove removes the first item equal to each given group and
            // ignores groups that are not present. A group removed this way must be the same
            // object or compare equal to it.
            Messenger.Default.Register<RemoveGroupFromRibbon>(this,
                (m) =>
                {
                    foreach (var group in m.Groups)
                    {
                        this.Groups.Remove(group);
                    }
                });

            // Added groups go to the end of the collection, after the six built-in groups; nothing
            // prevents the same group from being added twice.
            Messenger.Default.Register<AddGroupToRibbon>(this,
                (m) =>
                {
                    foreach (var group in m.Groups)
                    {
                        this.Groups.Add(group);
                    }
                });

        }

        /// <summary>
        /// Builds the Moodle group with two buttons bound to ImportCommand and ExportCommand,
        /// reading those properties and so creating the commands here.
        /// </summary>
        private RibbonGroupData CreateImportGroup()
        {
            return
                new RibbonGroupData
                {
                    Header = "Moodle",
                    Items = new ObservableCollection<RibbonButtonInfo>
                    {
                          new RibbonButtonInfo
                                              {
                                                  Header = "Import",
                                                  Tooltip = "Import des Xml-Moodle Formats",
                                                  Icon = "/Quizgenerator;component/Resources/Images/Import.png",
                                                  Command = this.ImportCommand
                                              },
                          new RibbonButtonInfo
                                              {
                                                  Header = "Export",
                                                  Tooltip = "Export in das Xml-Moodle Format",
                                                  Icon = "/Quizgenerator;component/Resources/Images/OpenFile.png",
                                                  Command = this.ExportCommand
                                              },
                    }
                };
        }

        /// <summary>
        /// Builds the new-question group with seven buttons, one per question type. Their order
        /// here (multichoice, true/false, numerical, short answer, essay, match, cloze) is the
        /// display order and differs from the order of the command regions above.
        /// </summary>
        private RibbonGroupData CreateQuestionGroup()
        {
            return
                new RibbonGroupData
                    {
                        Header = "Neue Frage",
                        Items = new ObservableCollection<RibbonButtonInfo>
                            {
                                new RibbonButtonInfo
                                    {
                                        Header = "Multiple-Choice",
                                        Icon = "/Quizgenerator;component/Resources/Images/multichoice.gif",
                                        Command = NewMultichoiceCommand
                                    },
                                new RibbonButtonInfo
                                    {
                                        Header = "Wahr-Falsch",
                                        Icon = "/Quizgenerator;component/Resources/Images/truefalse.gif",
                                        Command = NewTrueFalseCommand
                                    },
                                new RibbonButtonInfo
                                    {
                                        Header = "Numerisch",
                                        Icon = "/Quizgenerator;component/Resources/Images/numeric.gif",
                                        Command = NewNumericalCommand
                                    },
                                new RibbonButtonInfo
                                    {
                                        Header = "Kurzantwort",
                                        Icon = "/Quizgenerator;component/Resources/Images/shortanswer.gif",
                                        Command =NewShortanswerCommand
                                    },
                                new RibbonButtonInfo
                                    {
                                        Header = "Freitext",
                                        Icon = "/Quizgenerator;component/Resources/Images/essay.png",
                                        Command =NewEssayCommand
                                    },
                                new RibbonButtonInfo
                                    {
                                        Header = "Zuordnung",
                                        Icon = "/Quizgenerator;component/Resources/Images/match.png",
                                        Command = this.NewMatchCommand
                                    },
                                new RibbonButtonInfo
                                    {
                                        Header = "Lückentext",
                                        Icon = "/Quizgenerator;component/Resources/Images/cloze.gif",
                                        Command = this.NewClozeCommand
                                    }
                            }
                    };                    
        }

        /// <summary>
        /// Builds the clipboard group. Its buttons use WPF's built-in routed ApplicationCommands,
        /// which act on the element that has focus rather than on this view model.
        /// </summary>
        private RibbonGroupData CreateClipboardGroup()
        {
            return
                new RibbonGroupData
                    {
                        Header = "Zwischenablage",
                        Items = new ObservableCollection<RibbonButtonInfo>
                            {
                                new RibbonButtonInfo
                                    {
                                        Header = "Einfügen",
                                        Icon = "/Quizgenerator;component/Resources/Images/RichTextEdit/editpaste.png",
                                        Tooltip = "Einfügen (Strg + V)",
                                        Command = ApplicationCommands.Paste
                                    },
                                new RibbonButtonInfo
                                    {
                                        Header = "Ausschneiden",
                                        Icon = "/Quizgenerator;component/Resources/Images/RichTextEdit/editcut.png",
                                        Tooltip = "Ausschneiden (Strg + X)",
                                        Command = ApplicationCommands.Cut
                                    },
                                new RibbonButtonInfo
                                    {
                                        Header = "Kopieren",
                                        Icon = "/Quizgenerator;component/Resources/Images/RichTextEdit/EditCopy.png",
                                        Tooltip = "Kopieren (Strg + C)",
                                        Command = ApplicationCommands.Copy
                                    }
                            }
                    };
        }

        /// <summary>
        /// Builds the font group. Its buttons have no header, only an icon and a tooltip, and they
        /// use WPF's routed EditingCommands, which apply to the focused rich text editor's
        /// selection.
        /// </summary>
        private RibbonGroupData CreateFontGroup()
        {
            return
                new RibbonGroupData
                {
                    Header = "Schriftart",
                    Items = new ObservableCollection<RibbonButtonInfo>
                        {
                            new RibbonButtonInfo
                                {
                                    Icon = "/Quizgenerator;component/Resources/Images/RichTextEdit/boldhs.png",
                                    Tooltip = "Fett",
                                    Command = EditingCommands.ToggleBold
                                },
                            new RibbonButtonInfo
                                {
                                    Icon = "/Quizgenerator;component/Resources/Images/RichTextEdit/ItalicHS.png",
                                    Tooltip = "Kursiv",
                                    Command = EditingCommands.ToggleItalic
                                },
                            new RibbonButtonInfo
                                {
                                    Icon = "/Quizgenerator;component/Resources/Images/RichTextEdit/underline.png",
                                    Tooltip = "Unterschrichen",
                                    Command = EditingCommands.ToggleUnderline
                                },
                            new RibbonButtonInfo
                                {
                                    Icon =
                                        "/Quizgenerator;component/Resources/Images/RichTextEdit/CharacterGrowFont.png",
                                    Tooltip = "Schriftart vergrößern",
                                    Command = EditingCommands.IncreaseFontSize
                                },
                            new RibbonButtonInfo
                                {
                                    Icon =
                                        "/Quizgenerator;component/Resources/Images/RichTextEdit/CharacterShrinkFont.png",
                                    Tooltip = "Schriftart verkleinern",
                                    Command = EditingCommands.DecreaseFontSize
                                }
                        }
                };
        }

        /// <summary>
        /// Builds the paragraph group from routed EditingCommands for lists and alignment; like the
        /// font buttons, these carry only an icon and a tooltip.
        /// </summary>
        private RibbonGroupData CreateParagraphGroup()
        {
            return
                new RibbonGroupData
                {
                    Header = "Absatz",
                    Items = new ObservableCollection<RibbonButtonInfo>
                        {
                            new RibbonButtonInfo
                                {
                                    Icon = "/Quizgenerator;component/Resources/Images/RichTextEdit/ListBullets.png",
                                    Tooltip = "Aufzählungszeichen",
                                    Command = EditingCommands.ToggleBullets
                                },
                            new RibbonButtonInfo
                                {
                                    Icon = "/Quizgenerator;component/Resources/Images/RichTextEdit/ListNumbering.png",
                                    Tooltip = "Nummerierung",
                                    Command = EditingCommands.ToggleNumbering
                                },
                            new RibbonButtonInfo
                                {
                                    Icon = "/Quizgenerator;component/Resources/Images/RichTextEdit/ParagraphLeftJustify.png",
                                    Tooltip = "Text linksbündig ausrichten",
                                    Command = EditingCommands.AlignLeft
                                },
                            new RibbonButtonInfo
                                {
                                    Icon = "/Quizgenerator;component/Resources/Images/RichTextEdit/ParagraphCenterJustify.png",
                                    Tooltip = "Zentrieren",
                                    Command = EditingCommands.AlignCenter
                                },
                            new RibbonButtonInfo
                                {
                                    Icon = "/Quizgenerator;component/Resources/Images/RichTextEdit/ParagraphRightJustify.png",
                                    Tooltip = "Text rechtsbündig ausrichten",
                                    Command = EditingCommands.AlignRight
                                },
                            new RibbonButtonInfo
                                {
                                    Icon = "/Quizgenerator;component/Resources/Images/RichTextEdit/ParagraphFullJustify.png",
                                    Tooltip = "Im Blocksatz ausrichten",
                                    Command = EditingCommands.AlignJustify
                                },
                        }
                };
        }

        /// <summary>
        /// Builds the insert group with one image button; its command comes from
        /// RichTextEditorHelper rather than from this view model.
        /// </summary>
        private RibbonGroupData CreateInsertGroup()
        {
            return
                new RibbonGroupData
                {
                    Header = "Einfügen",
                    Items = new ObservableCollection<RibbonButtonInfo>
                        {
                            new RibbonButtonInfo
                            {
                                Header = "Bild",
                                Icon = "/Quizgenerator;component/Resources/Images/RichTextEdit/base_picture_32.png",
                                Tooltip = "Bild einfügen",
                                Command = RichTextEditorHelper.AddImageCommand
                            },
                        }
                };
        }

        /// <summary>
        /// The path persists across Save executions for the lifetime of this view model, so each
        /// save dialog starts from the last returned path; it starts as an empty string.
        /// </summary>
        private string saveAsPath = string.Empty;
    }
}
