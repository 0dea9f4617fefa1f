/*
 * Keeps a rich-text Document and a string Text property in step through a pluggable
 * ITextFormatter, and inserts cloze controls and images at the caret. A change to Text is pushed
 * into the Document at once. Edits to the Document reach Text only when focus is lost, the
 * formatter changes or initialization ends. The flags preventDocumentUpdate and preventTextUpdate
 * stop each direction from re-triggering the other. InsertCloze places a ClozeControl through
 * InsertInline and then selects it through ClozeClicked, which highlights it and runs
 * ClozeClickedCommand with the cloze's binding object.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Quizgenerator.Models.ClozeHtml;
using Xceed.Wpf.Toolkit;

namespace Quizgenerator.Controls
{
    public class RichTextEditor : RichTextBox
    {
        /// <summary>
        /// Registration name of ClozeClickedCommandProperty; it matches the CLR wrapper's name.
        /// </summary>
        public const string ClozeClickedCommandPropertyName = "ClozeClickedCommand";
      
        #region Text Property
        /// <summary>
        /// Serialized form of the Document as produced by TextFormatter. It binds two-way by
        /// default, and because the metadata sets UpdateSourceTrigger.LostFocus, a binding source
        /// sees edits only after focus leaves the editor.
        /// </summary>
        public string Text
        {
            get { return (string) GetValue(TextProperty); }
            set { SetValue(TextProperty, value);  }
        }

        /// <summary>
        /// The default is the empty string, and the coerce callback maps null to the same value, so
        /// Text is never null when read. The true argument prohibits animating this property.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
          DependencyProperty.Register("Text", typeof(string), typeof(RichTextEditor),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
              OnTextPropertyChanged, CoerceTextProperty, true, UpdateSourceTrigger.LostFocus));

        /// <summary>
        /// Set while Text is being written from the Document, so the resulting Text change does not
        /// write the same content back into the Document.
        /// </summary>
        private bool preventDocumentUpdate;
        /// <summary>
        /// Set while the Document is being rebuilt from Text, so UpdateTextFromDocument does
        /// nothing until the rebuild is finished.
        /// </summary>
        private bool preventTextUpdate;
        private ClozeControl selectedCloze;

        /// <summary>
        /// Runs on every effective change of Text, including values set by a binding. The rebuild
        /// is skipped when the change came from UpdateTextFromDocument.
        /// </summary>
        private static void OnTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RichTextEditor)d).UpdateDocumentFromText();
        }

        private static object CoerceTextProperty(DependencyObject d, object value)
        {
            return value ?? "";
        }
        #endregion

        #region Text Formatter Property
        public ITextFormatter TextFormatter
        {
            get { return (ITextFormatter) GetValue(TextFormatterProperty); }
            set { SetValue(TextFormatterProperty, value); }
        }

        /// <summary>
        /// The default formatter instance lives in the metadata, so every editor that does not set
        /// its own shares that one object.
        /// </summary>
        public static readonly DependencyProperty TextFormatterProperty =
          DependencyProperty.Register("TextFormatter", typeof (ITextFormatter), typeof (RichTextEditor),
            new FrameworkPropertyMetadata(new HtmlXamlFormatter(), OnTextFormatterPropertyChanged));

        private static void OnTextFormatterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = d as RichTextEditor;

            if (editor != null)
                editor.OnTextFormatterPropertyChanged((ITextFormatter) e.OldValue, (ITextFormatter) e.NewValue);
        }

        /// <summary>
        /// Re-serializes the current Document with the new formatter so Text matches it; the old
        /// formatter is not consulted.
        /// </summary>
        protected virtual void OnTextFormatterPropertyChanged(ITextFormatter oldValue, ITextFormatter newValue)
        {
            UpdateTextFromDocument();
        }
        #endregion

        /// <summary>
        /// Plain CLR property with no change notification; ClozeClicked is what normally sets it.
        /// </summary>
        public ClozeControl SelectedCloze
        {
            get { return selectedCloze; }
            set { selectedCloze = value; }
        }

        /// <summary>
        /// Example: after the user types, Text is replaced by TextFormatter.GetText(Document). The
        /// resulting OnTextPropertyChanged call returns early because preventDocumentUpdate is set.
        /// </summary>
        public void UpdateTextFromDocument()
        {
            if (preventTextUpdate) return;
            preventDocumentUpdate = true;
            Text = TextFormatter.GetText(Document);
            preventDocumentUpdate = false;
        }

        /// <summary>
        /// Text is refreshed before the base handler raises LostFocus, so LostFocus handlers
        /// already see the new Text.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            UpdateTextFromDocument();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Runs the same path as a real focus loss, letting callers force the Document-to-Text sync
        /// while the editor keeps focus.
        /// </summary>
        public void RaiseLostFocusEvent()
        {
            OnLostFocus(new RoutedEventArgs(LostFocusEvent));
        }

        private void UpdateDocumentFromText()
        {
            if (preventDocumentUpdate) return;
            preventTextUpdate = true;
            TextFormatter.SetText(Document, Text);
            preventTextUpdate = false;
        }

        /// <summary>
        /// Both directions are blocked while properties are set in a batch, so Text and
        /// TextFormatter arriving in any order cause no early conversions.
        /// </summary>
        public override void BeginInit()
        {
            base.BeginInit();
            preventTextUpdate = true;
            preventDocumentUpdate = true;
        }

        /// <summary>
        /// After initialization one direction wins: a non-empty Text rebuilds the Document,
        /// otherwise the Document's initial content is serialized into Text.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();
            preventTextUpdate = false;
            preventDocumentUpdate = false;

            if (!string.IsNullOrEmpty(Text))
                UpdateDocumentFromText();
            else
                UpdateTextFromDocument();
        }

        #region ClozeClickedCommand

        public ICommand ClozeClickedCommand
        {
            get { return (ICommand) GetValue(ClozeClickedCommandProperty); }
            set { SetValue(ClozeClickedCommandProperty, value); }
        }

        /// <summary>
        /// Default is null, and while it is unset ClozeClicked does nothing at all, not even
        /// highlighting.
        /// </summary>
        public static readonly DependencyProperty ClozeClickedCommandProperty = DependencyProperty.Register(
            ClozeClickedCommandPropertyName, typeof (ICommand), typeof (RichTextEditor),
            new UIPropertyMetadata(null));

        /// <summary>
        /// cloze must not be null, since Highlight is called on it. The previously selected cloze
        /// loses its highlight before the new one gains it.
        /// </summary>
        public void ClozeClicked(ClozeControl cloze)
        {
            if (ClozeClickedCommand != null)
            {
                if (SelectedCloze != null)
                {
                    SelectedCloze.UnHighlight();
                }
                SelectedCloze = cloze;
                SelectedCloze.Highlight();
                
                if (ClozeClickedCommand != null)
                { 
                    ClozeClickedCommand.Execute(cloze.ClozeBindingObject);
                }
            }
        }
        #endregion

        /// <summary>
        /// Wraps the cloze's HtmlString in a ClozeControl hosted by an InlineUIContainer, so it can
        /// sit among a paragraph's inlines.
        /// </summary>
        public void InsertCloze(ClozeHtml cloze)
        {
            var inlineUiContainer = new InlineUIContainer();
            var clozeControl = new ClozeControl {ClozeData = cloze.HtmlString};
            inlineUiContainer.Child = clozeControl;

            InsertInline(this, inlineUiContainer);
            // A cloze that did not reach the document is neither selected nor reported.
            if (!Document.ContentStart.IsInSameDocument(inlineUiContainer.ContentStart)) return;
            // Invoke blocks until the dispatcher reaches ApplicationIdle priority. Higher-priority
            // work, such as layout of the new control, therefore runs before it is selected and
            // the command fires.
            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                                                  (Action) (() => ClozeClicked(clozeControl)));
        }

        /// <summary>
        /// Inserted at the caret the same way as a cloze, but not selected afterwards.
        /// </summary>
        public void AddImage(InlineImage img)
        {
            InsertInline(this, img);
        }


        /// <summary>
        /// Inserts an inline after the current caret position
        /// </summary>
        /// <param name="rtb">The RichtextBox to insert to</param>
        /// <param name="toInsert">The inline object to insert</param>
        private void InsertInline(RichTextBox rtb, Inline toInsert)
        {
            // BeginChange and the EndChange in finally group all edits below into one change
            // block, which is closed even when an exception is caught.
            rtb.BeginChange();
            try
            {
                var p = rtb.Selection.Start.Paragraph;
                if (p == null) // No Paragraph to append to
                {
                    // A caret directly inside the FlowDocument gets a new empty paragraph appended
                    // at the end of its blocks.
                    var flow = rtb.Selection.Start.Parent as FlowDocument;
                    if (flow != null)
                    {                
                        p = new Paragraph();
                        flow.Blocks.Add(p);
                    }
                    else
                    {
                        // If the parent is neither a FlowDocument nor a Section, the new paragraph
                        // is attached nowhere, so the inline lands outside the Document.
                        var section = rtb.Selection.Start.Parent as Section;
                        p = new Paragraph();
                        if (section != null)
                        {
                            section.Blocks.Add(p);
                        }
                    }
                }

                var inlines = p.Inlines;
                Inline previousInline = null;
                var caretPosition = rtb.Selection.Start;

                // Only direct children of the paragraph of exact type Run are checked, and the
                // caret must lie strictly inside one; a caret on a run boundary does not match.
                foreach (var item in inlines) {
                    if ((caretPosition.CompareTo(item.ContentStart) > 0) && (caretPosition.CompareTo(item.ContentEnd) < 0) && (item.GetType() == typeof(Run))) {
                        previousInline = item;
                        break;
                    }
                }

                if (previousInline == null) {
                    
                    Inline lastInline = null;
                    // Walking backwards and overwriting leaves lastInline as the first inline, in
                    // document order, that starts at or after the caret. Example: with inlines A,
                    // B, C and the caret between A and B, C and then B qualify, so the new inline
                    // goes before B.
                    foreach (var item in inlines.Reverse()) {
                        if (!(caretPosition.CompareTo(item.ContentStart) > 0)) {
                            lastInline = item;
                        }
                    }

                    // If none qualifies, including in an empty paragraph, the inline is appended
                    // at the end.
                    if (lastInline != null)
                        inlines.InsertBefore(lastInline, toInsert);
                    else
                        p.Inlines.Add(toInsert);
                    caretPosition = toInsert.ElementEnd;
                }
                else // Implies CaretPosition is IN this run.
                {
                    // The run is rebuilt as three pieces: text up to the caret, the new inline,
                    // and text from the selection end onward. Selected text inside the run is
                    // therefore dropped. The two halves are new Runs that carry only the text, not
                    // the original Run's own properties.
                    var firstRunText = new TextRange(previousInline.ContentStart, caretPosition);
                    var firstRun = new Run(firstRunText.Text);

                    var lastRunText = new TextRange(rtb.Selection.End, previousInline.ContentEnd);                    
                    var lastRun = new Run(lastRunText.Text);

                    inlines.InsertAfter(previousInline, firstRun);
                    inlines.InsertAfter(firstRun, toInsert);                    
                    inlines.InsertAfter(toInsert, lastRun);                    

                    // The original Run is removed only after the pieces are placed, since they are
                    // positioned relative to it.
                    inlines.Remove(previousInline);

                    caretPosition = toInsert.ElementEnd;
                }
                // In both branches the caret ends just after the inserted inline.
                rtb.CaretPosition = caretPosition;
            }
            catch (Exception e)
            {
                // Failures are only written to debug output; the caller is not told, and edits
                // made before the failure stay in place.
                Debug.WriteLine(e.Message);
                Debug.WriteLine(e.StackTrace);
            }
            finally
            {
                rtb.EndChange();
            }
        }  
    }
}
