using System.Windows.Input;
using GalaSoft.MvvmLight;

namespace Quizgenerator.Models.Ribbon
{
    /// <summary>
    /// Used for setting the values of RibbonButtons.
    /// </summary>
    public class RibbonButtonInfo : ObservableObject
    {
        /// <summary>
        /// The <see cref="Header" /> property's name.
        /// </summary>
        public const string HeaderPropertyName = "Header";

        /// <summary>
        /// The <see cref="Icon" /> property's name.
        /// </summary>
        public const string IconPropertyName = "Icon";

        /// <summary>
        /// The <see cref="Tooltip" /> property's name.
        /// </summary>
        public const string TooltipPropertyName = "Tooltip";

        /// <summary>
        /// The <see cref="Command" /> property's name.
        /// </summary>
        public const string CommandPropertyName = "Command";

        /// <summary>
        /// Header and tooltip start as empty strings rather than null, so bound text never receives
        /// null by default.
        /// </summary>
        private string header = string.Empty;

        /// <summary>
        /// Binding.DoNothing as the default tells a binding to leave the target unchanged until a
        /// real icon is set.
        /// </summary>
        private object icon = System.Windows.Data.Binding.DoNothing;

        private string tooltip = string.Empty;

        private ICommand command;

        /// <summary>
        /// Sets and gets the Header property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Header
        {
            get
            {
                return header;
            }

            set
            {
                if (header == value)
                {
                    return;
                }

                this.RaisePropertyChanging(HeaderPropertyName);
                header = value;
                this.RaisePropertyChanged(HeaderPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the Icon property.
        /// </summary>
        public object Icon
        {
            get
            {
                return icon;
            }

            set
            {
                // Reference comparison on object; only assigning the very same instance is
                // skipped.
                if (icon == value)
                {
                    return;
                }

                this.RaisePropertyChanging(IconPropertyName);
                icon = value;
                this.RaisePropertyChanged(IconPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the Tooltip property.
        /// </summary>
        public string Tooltip
        {
            get
            {
                return this.tooltip;
            }

            set
            {
                if (this.tooltip == value)
                {
                    return;
                }

                this.RaisePropertyChanging(TooltipPropertyName);
                this.tooltip = value;
                this.RaisePropertyChanged(TooltipPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the Command property.
        /// </summary>
        public ICommand Command
        {
            get
            {
                return command;
            }

            set
            {
                // A command is compared by reference, so assigning a new command instance always
                // raises change notification.
                if (command == value)
                {
                    return;
                }

                this.RaisePropertyChanging(CommandPropertyName);
                command = value;
                this.RaisePropertyChanged(CommandPropertyName);
            }
        }
    }
}
