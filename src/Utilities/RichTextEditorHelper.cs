/*
 * Wires four routed UI commands, one that inserts an image and three that insert cloze gaps, into
 * every WPF Window through class command bindings registered once in the static constructor. Each
 * CanExecute and Executed handler acts only when the routed event's original source is exactly a
 * RichTextEditor, as checked by VerifyType. The image path takes a file from the IO service,
 * passes it to the image storage service and inserts an InlineImage that names the stored file.
 * The cloze paths build a one-entry ClozeHtml of the chosen type from the current selection and
 * insert it into the editor.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Quizgenerator.Controls;
using Quizgenerator.Models.ClozeHtml;
using Quizgenerator.Models.MoodleXml;
using Quizgenerator.ViewModels;

namespace Quizgenerator.Utilities
{
    public class RichTextEditorHelper
    {
        #region Custom Commands

        // Add Image
        private static readonly RoutedUICommand addImageCommand =
            new RoutedUICommand("AddImageCommand", "AddImageCommand", typeof (RichTextEditorHelper));
        public static RoutedUICommand AddImageCommand { get { return addImageCommand; } }

        // Add Shortanswer Cloze
        private static RoutedUICommand addShortanswerClozeCommand = new RoutedUICommand("AddShortanswerClozeCommand",
            "AddShortanswerClozeCommand", typeof (RichTextEditorHelper));

        // Add MultiChoice Cloze
        private static RoutedUICommand addMultiChoiceClozeCommand = new RoutedUICommand("AddMultiChoiceClozeCommand",
            "AddMultiChoiceClozeCommand", typeof (RichTextEditorHelper));

        // Add Numerical Cloze
        private static RoutedUICommand addNumericalClozeCommand = new RoutedUICommand("AddNumericalClozeCommand", "AddNumericalClozeCommand", typeof (RichTextEditorHelper));
        #endregion

        /// <summary>
        /// Bindings registered on typeof(Window) apply to every Window, so no window needs its own
        /// setup. The command fields' initializers run before this body, so the properties read
        /// here are already set. This constructor runs on the first access to any static member,
        /// such as a view model reading AddShortanswerClozeCommand.
        /// </summary>
        static RichTextEditorHelper()
        {
            // Register all Commands to the Window Class.
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(AddImageCommand, AddImage_Executed, AddImage_CanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(AddShortanswerClozeCommand, AddShortanswerCloze_Executed, AddShortanswerCloze_CanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(AddMultiChoiceClozeCommand, AddMultiChoiceCloze_Executed, AddMultiChoiceCloze_CanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(AddNumericalClozeCommand, AddNumericalCloze_Executed, AddNumericalCloze_CanExecute));
        }

        #region Methods

        #region Image
        internal static void AddImage_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A null source, or one of another type, makes the handler return without marking the
            // event handled, so routing goes on.
            if (!VerifyType<RichTextEditor>(e.OriginalSource)) return;
            e.Handled = true;
            var originalSource = e.OriginalSource as RichTextEditor;
            // Only the first returned file is used. When none comes back, FirstOrDefault yields
            // null and nothing is inserted.
            var imageFile = ViewModelLocator.Instance.IoServices.OpenMultipleFiles("", true, "").FirstOrDefault();
            if(imageFile == null) return;
            // The InlineImage is built from the XmlFile that the storage service returns, not from
            // the picked file.
            var newFile = ViewModelLocator.Instance.ImageStorageService.AddImage(imageFile);
            originalSource.AddImage(NewInlineImage(newFile));
        }

        private static InlineImage NewInlineImage(XmlFile file)
        {
            return new InlineImage() {Filename = "@@PLUGINFILE@@/" + file.name};
        }

        internal static void AddImage_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!VerifyType<RichTextEditor>(e.OriginalSource)) return;
            e.CanExecute = true;
        }

        #endregion // Image
        #region Cloze

        public static RoutedUICommand AddShortanswerClozeCommand { get { return addShortanswerClozeCommand; } }
        internal static void AddShortanswerCloze_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!VerifyType<RichTextEditor>(e.OriginalSource)) return;
            e.CanExecute = true;
        }

        internal static void AddShortanswerCloze_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (!VerifyType<RichTextEditor>(e.OriginalSource)) return;
            e.Handled = true;
            var originalSource = e.OriginalSource as RichTextEditor;
            var cloze = new ClozeHtml()
            {
                TypeAsEnum = ClozeHtmlType.SHORTANSWER
            };
            // The selected text becomes the gap's only answer at Fraction 100, and an empty
            // selection falls back to "Neue Lücke". Selecting Berlin therefore yields a
            // SHORTANSWER gap with one entry whose Answer is Berlin at 100.
            cloze.Entries.Add(new ClozeHtmlEntry()
            {
                Answer = String.IsNullOrEmpty(originalSource.Selection.Text) ? "Neue Lücke" : originalSource.Selection.Text,
                Fraction = 100
            });
            originalSource.InsertCloze(cloze);
        }

        public static RoutedUICommand AddMultiChoiceClozeCommand { get { return addMultiChoiceClozeCommand; } }
        internal static void AddMultiChoiceCloze_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!VerifyType<RichTextEditor>(e.OriginalSource)) return;
            e.CanExecute = true;
        }
        internal static void AddMultiChoiceCloze_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (!VerifyType<RichTextEditor>(e.OriginalSource)) return;
            e.Handled = true;
            var originalSource = e.OriginalSource as RichTextEditor;
            var cloze = new ClozeHtml()
            {
                TypeAsEnum = ClozeHtmlType.MULTICHOICE
            };
            // This works as the short-answer case does, except for the type and the
            // empty-selection placeholder "Richtig". The selected text becomes the one option at
            // Fraction 100.
            cloze.Entries.Add(new ClozeHtmlEntry()
            {
                Answer = String.IsNullOrEmpty(originalSource.Selection.Text) ? "Richtig" : originalSource.Selection.Text,
                Fraction = 100
            });
            originalSource.InsertCloze(cloze);
        }

        public static RoutedUICommand AddNumericalClozeCommand { get { return addNumericalClozeCommand; } }
        internal static void AddNumericalCloze_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!VerifyType<RichTextEditor>(e.OriginalSource)) return;
            e.CanExecute = true;
        }
        internal static void AddNumericalCloze_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (!VerifyType<RichTextEditor>(e.OriginalSource)) return;
            e.Handled = true;
            var originalSource = e.OriginalSource as RichTextEditor;
            var cloze = new ClozeHtml()
            {
                TypeAsEnum = ClozeHtmlType.NUMERICAL
            };
            // The selected text is stored unchanged as the answer string, and an empty selection
            // gives "Neue Lücke".
            cloze.Entries.Add(new ClozeHtmlEntry()
            {
                Answer = String.IsNullOrEmpty(originalSource.Selection.Text) ? "Neue Lücke" : originalSource.Selection.Text,
                Fraction = 100
            });
            originalSource.InsertCloze(cloze);

        }


        #endregion // Cloze

        /// <summary>
        /// Compares the runtime type with T exactly, so a subclass instance fails. Null returns
        /// false before GetType is reached.
        /// </summary>
        private static bool VerifyType<T>(object o)
        {
            if (o == null) return false;
            if (!o.GetType().Equals(typeof (T))) return false;
            return true;
        }

        #endregion
    }
}
