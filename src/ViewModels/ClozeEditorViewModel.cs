/*
 * Backs the cloze question editor. It takes each QuestionToEditSelected message from the MVVM
 * Light Messenger, keeps the question when it is a Cloze and clears the selected gap. While a
 * cloze is being edited, it sends one AddGroupToRibbon message with gap-insertion buttons whose
 * commands live in RichTextEditorHelper, and it removes that group when another kind of question
 * is chosen. Clicking a gap makes it SelectedCloze, which the entry commands and
 * ToleranceColumnWidth read; a type change on that gap re-raises ToleranceColumnWidth so the view
 * can show or hide its tolerance column.
 */
using System.Collections.Generic;
using System.ComponentModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Quizgenerator.Controls;
using Quizgenerator.Messages;
using Quizgenerator.Models.ClozeHtml;
using Quizgenerator.Models.Question;
using Quizgenerator.Models.Ribbon;
using Quizgenerator.Utilities;

namespace Quizgenerator.ViewModels
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public sealed class ClozeEditorViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// The <see cref="Question" /> property's name.
        /// </summary>
        public const string QuestionPropertyName = "Question";

        private Cloze question = null;

        /// <summary>
        /// Sets and gets the Question property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Cloze Question
        {
            get
            {
                return question;
            }

            set
            {
                if (question == value)
                {
                    return;
                }

                RaisePropertyChanging(QuestionPropertyName);
                question = value;
                RaisePropertyChanged(QuestionPropertyName);
            }
        }

        private RelayCommand<ClozeBindingObject> clozeClickedCommand;

        /// <summary>
        /// Gets the ClozeClickedCommand.
        /// </summary>
        public RelayCommand<ClozeBindingObject> ClozeClickedCommand
        {
            get
            {
                return clozeClickedCommand
                    ?? (clozeClickedCommand = new RelayCommand<ClozeBindingObject>(s =>
                    {
                        // The handler moves from the last gap to the clicked one, so each gap has
                        // it at most once.
                        if (SelectedCloze != null && SelectedCloze.ClozeHtml != null)
                            SelectedCloze.ClozeHtml.PropertyChanged -= OnSelectedClozeChanged;
                        SelectedCloze = s;
                        SelectedCloze.ClozeHtml.PropertyChanged += OnSelectedClozeChanged;
                        // The new gap may differ in type from the previous one, so the width is
                        // re-read. Going from a SHORTANSWER gap to a NUMERICAL one moves it from 0
                        // to 120.
                        RaisePropertyChanged(ToleranceColumnWidthPropertyName);
                    }));
            }
        }

        /// <summary>
        /// Only a change of TypeAsEnum affects the column width, and other property changes on the
        /// selected gap are ignored. Switching the selected gap to NUMERICAL in the type list
        /// therefore shows the tolerance column at once.
        /// </summary>
        private void OnSelectedClozeChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "TypeAsEnum")
                RaisePropertyChanged(ToleranceColumnWidthPropertyName);
        }

        /// <summary>
        /// The <see cref="SelectedCloze" /> property's name.
        /// </summary>
        public const string SelectedClozePropertyName = "SelectedCloze";

        private ClozeBindingObject selectedCloze = null;

        /// <summary>
        /// Sets and gets the SelectedCloze property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public ClozeBindingObject SelectedCloze
        {
            get
            {
                return selectedCloze;
            }

            set
            {
                if (selectedCloze == value)
                {
                    return;
                }

                RaisePropertyChanging(SelectedClozePropertyName);
                selectedCloze = value;
                RaisePropertyChanged(SelectedClozePropertyName);
            }
        }

        private RelayCommand addClozeEntryCommand;

        /// <summary>
        /// Gets the AddClozeEntryCommand.
        /// </summary>
        public RelayCommand AddClozeEntryCommand
        {
            get
            {
                return addClozeEntryCommand
                    ?? (addClozeEntryCommand = new RelayCommand(
                    delegate
                    {
                        // With no gap selected the command does nothing. Otherwise a blank entry
                        // is appended to the selected gap's entries for the user to fill in.
                        if (SelectedCloze != null && SelectedCloze.ClozeHtml != null)
                        {
                            SelectedCloze.ClozeHtml.Entries.Add(new ClozeHtmlEntry());
                        }
                    }));
            }
        }

        private RelayCommand<ClozeHtmlEntry> deleteEntryCommand;

        /// <summary>
        /// Gets the DeleteEntryCommand.
        /// </summary>
        public RelayCommand<ClozeHtmlEntry> DeleteEntryCommand
        {
            get
            {
                return deleteEntryCommand
                    ?? (deleteEntryCommand = new RelayCommand<ClozeHtmlEntry>(
                    delegate(ClozeHtmlEntry entry)
                    {
                        // Removes from the selected gap only; with no gap or no entry list the
                        // command does nothing.
                        if (SelectedCloze == null || SelectedCloze.ClozeHtml == null || SelectedCloze.ClozeHtml.Entries == null) return;
                            SelectedCloze.ClozeHtml.Entries.Remove(entry);
                    }));
            }
        }

        /// <summary>
        /// The <see cref="ToleranceColumnWidth" /> property's name.
        /// </summary>
        public const string ToleranceColumnWidthPropertyName = "ToleranceColumnWidth";

        // toleranceColumnWidth
        private int toleranceColumnWidth = 120;
        /// <summary>
        /// The getter gives the stored width, 120 by default, when no gap is selected or the
        /// selected gap is NUMERICAL, and 0 for every other type, which collapses the column. The
        /// setter stores a new width without raising PropertyChanged.
        /// </summary>
        public int ToleranceColumnWidth
        {
            get
            {
                if (SelectedCloze == null || SelectedCloze.ClozeHtml == null) return toleranceColumnWidth;
                return SelectedCloze.ClozeHtml.TypeAsEnum == ClozeHtmlType.NUMERICAL ? toleranceColumnWidth : 0;
            }
            set { toleranceColumnWidth = value; }
        }

        /// <summary>
        /// Built anew on each read. It maps six gap types to the German labels shown in the type
        /// choice.
        /// </summary>
        public static Dictionary<ClozeHtmlType, string> ClozeTypes
        {
            get
            {
                return new Dictionary<ClozeHtmlType, string>()
                {
                    {ClozeHtmlType.SHORTANSWER, "Kurzantwort"},
                    {ClozeHtmlType.SHORTANSWER_C, "Kurzantwort mit Groß- / Kleinschreibung-unterscheidend"},
                    {ClozeHtmlType.NUMERICAL, "Numerisch"},
                    {ClozeHtmlType.MULTICHOICE, "Multiplechoice Dropdown"},
                    {ClozeHtmlType.MULTICHOICE_V, "Multiplechoice Vertical"},
                    {ClozeHtmlType.MULTICHOICE_H, "Multiplechoice Horizontal"},
                };
            }
        }

        /// <summary>
        /// Built anew on each read. Keys run from 100 down to 0 in steps of 10, and 100 matches the
        /// Fraction that RichTextEditorHelper gives new gaps; key 50 is labelled 50%.
        /// </summary>
        public static Dictionary<int, string> Fractions
        {
            get
            {
                return new Dictionary<int, string>()
                {
                    {100, "100%"},
                    {90, "90%"},
                    {80, "80%"},
                    {70, "70%"},
                    {60, "60%"},
                    {50, "50%"},
                    {40, "40%"},
                    {30, "30%"},
                    {20, "20%"},
                    {10, "10%"},
                    {0, "0%"}
                };
            }
        }

        #endregion

        /// <summary>
        /// One list instance, created in the constructor, is sent in both the add and the remove
        /// message, so the ribbon receives the same group object each time.
        /// </summary>
        private readonly List<RibbonGroupData> ribbonGroup;
        /// <summary>
        /// Records whether AddGroupToRibbon was sent, so moving from one cloze to another does not
        /// add the group a second time.
        /// </summary>
        private bool isRibbonGroupVisible = false;

        /// <summary>
        /// Initializes a new instance of the ClozeEditorViewModel class.
        /// </summary>
        public ClozeEditorViewModel()
        {
            // Reading the command properties in CreateInsertGroup is a first access to
            // RichTextEditorHelper's static members. That runs its static constructor and
            // registers the Window command bindings.
            ribbonGroup = new List<RibbonGroupData>() {CreateInsertGroup()};

            Messenger.Default.Register<QuestionToEditSelected>(
                this,
                (x) =>
                {
                    // Any question that is not a Cloze, or no question at all, gives null here.
                    Question = x.Question as Cloze;
                    // Cleared so that a gap of the previous question does not stay selected after
                    // the switch.
                    SelectedCloze = null;
                    if (Question != null)
                    {
                        if (!isRibbonGroupVisible)
                        {
                            Messenger.Default.Send(new AddGroupToRibbon() { Groups = ribbonGroup });
                            isRibbonGroupVisible = true;
                        }
                    }
                    else
                    {
                        isRibbonGroupVisible = false;
                        // Sent on every selection that is not a cloze, whether or not the group
                        // was shown before.
                        Messenger.Default.Send(new RemoveGroupFromRibbon() { Groups = ribbonGroup });
                    }
                });

          
            // Design-time sample data only; at run time the question arrives through the message
            // handler above.
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
                Question = new Cloze()
                {
                    QuestionText =
                        "Was ist eine Uhr{1:SHORTANSWER_C:%100%answer1#feedback1~%0%answer2#feedback2~%0%answer3#feedback3} {1:SHORTANSWER_C:%100%answer1#feedback1~%0%answer2#feedback2~%0%answer3#feedback3}"
                };
                SelectedCloze = new ClozeBindingObject();
            }
        }


        /// <summary>
        /// Builds the ribbon group of three buttons. Each button's command is handled by the Window
        /// class bindings in RichTextEditorHelper, so a button inserts a gap only when the
        /// command's original source is a RichTextEditor.
        /// </summary>
        private RibbonGroupData CreateInsertGroup()
        {
            return new RibbonGroupData()
            {
                Header = "Neue Lücke",
                Items = new System.Collections.ObjectModel.ObservableCollection<RibbonButtonInfo>()
                {
                    new RibbonButtonInfo()
                    {
                        Header = "Einfach",
                        Tooltip = "Fügt eine einfache Lücke an die markierte Textstelle hinzu.",
                        Command = RichTextEditorHelper.AddShortanswerClozeCommand
                    },
                    new RibbonButtonInfo()
                    {
                        Header = "Multiplechoice",
                        Tooltip = "Fügt eine Lücke mit mehreren Auswahlmöglichkeiten an die markierte Textstelle hinzu.",
                        Command = RichTextEditorHelper.AddMultiChoiceClozeCommand
                    },
                    new RibbonButtonInfo()
                    {
                        Header = "Numerisch",
                        Tooltip = "Fügt eine Lücke, bei der eine Antworttoleranz angegeben werden kann.",
                        Command = RichTextEditorHelper.AddNumericalClozeCommand
                    },
                }
            };
        }
    }
}
