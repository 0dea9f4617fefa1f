/*
 * Provides a user control whose look comes from its XAML markup and which exposes two dependency
 * properties, Header and IsExpanded, for that markup and for callers to bind. Header defaults to
 * an empty string and IsExpanded to true, both through their registration metadata, and no
 * callbacks run when they change.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;

namespace Quizgenerator.Controls
{
    /// <summary>
    /// Interaction logic for SectionContainer.xaml
    /// </summary>
    public partial class SectionContainer : UserControl
    {        
        /// <summary>
        /// These names are passed to Register and must stay equal to the CLR wrapper names for XAML
        /// and bindings to resolve them.
        /// </summary>
        public const string HeaderPropertyName = "Header";
        public const string IsExpandedPropertyName = "IsExpanded";

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(HeaderPropertyName,
                                                                                               typeof (string),
                                                                                               typeof (SectionContainer),
                                                                                               new UIPropertyMetadata(
                                                                                                   string.Empty));

        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(IsExpandedPropertyName,
                                                                                               typeof(bool),
                                                                                               typeof(SectionContainer),
                                                                                               new UIPropertyMetadata(
                                                                                                   true));

        /// <summary>
        /// The wrappers only call GetValue and SetValue; XAML and bindings set the property
        /// directly, so logic added here would be skipped.
        /// </summary>
        public string Header
        {
            get { return (string) GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool) GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        public SectionContainer()
        {
          InitializeComponent();
        }

    }
}
