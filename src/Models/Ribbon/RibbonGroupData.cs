using System.Collections.ObjectModel;

using GalaSoft.MvvmLight;

namespace Quizgenerator.Models.Ribbon
{
    /// <summary>
    /// Used for setting the values of a RibbonGroup.
    /// </summary>
    public class RibbonGroupData : ObservableObject
    {
        /// <summary>
        /// The <see cref="Header" /> property's name.
        /// </summary>
        public const string HeaderPropertyName = "Header";

        /// <summary>
        /// The <see cref="Icon" /> property's name.
        /// </summary>
        public const string IconPropertyName = "Icon";

        private string header = string.Empty;

        /// <summary>
        /// Same default as RibbonButtonInfo: DoNothing leaves a bound icon target untouched until
        /// an icon is assigned.
        /// </summary>
        private object icon = System.Windows.Data.Binding.DoNothing;

        /// <summary>
        /// Sets and gets the Header property.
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

                RaisePropertyChanging(HeaderPropertyName);
                header = value;
                RaisePropertyChanged(HeaderPropertyName);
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
                if (icon == value)
                {
                    return;
                }

                RaisePropertyChanging(IconPropertyName);
                icon = value;
                RaisePropertyChanged(IconPropertyName);
            }
        }
        
        private ObservableCollection<RibbonButtonInfo> items;

        /// <summary>
        /// Sets and gets the Items property.
        /// </summary>
        public ObservableCollection<RibbonButtonInfo> Items
        {
            get
            {
                return items;
            }

            // Unlike the other properties this setter raises no change notification, so replacing
            // the collection is not seen by bindings; add to or remove from the existing
            // collection instead.
            set
            {
                items = value;
            }
        }
        
        /// <summary>
        /// Initializes a new instance of the RibbonGroupData class.
        /// </summary>
        public RibbonGroupData()
        {
            // Created in the constructor so Items is never null unless it is replaced with null.
            Items = new ObservableCollection<RibbonButtonInfo>();
        }
    }
}
