using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    /// <summary>
    /// Item of the scroller: a group, operation, unit, constant or option
    /// </summary>
    public class ListBoxScrollerItem
    {
        public ListBoxScrollerItem(string id, string name, bool hasCheckBox, bool isIcon, ScrollerItemTypes type, object data, bool isTrial)
        {
            Id = id;
            Name = name;
            HasCheckBox = hasCheckBox;
            IsIcon = isIcon;
            Type = type;
            Data = data;
            IsTrial = isTrial;
        }

        /// <summary>
        /// For option items this holds the AvailableElementOptions value as an integer string;
        /// IconSource turns it back into the member's name.
        /// </summary>
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Shows a check box (Watch demo)
        /// </summary>
        public bool HasCheckBox { get; set; }

        /// <summary>
        /// Recomputed from HasCheckBox on each read; no change notification is raised.
        /// </summary>
        public Visibility CheckBoxVisibility
        {
            get { return HasCheckBox ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Shows an icon instead of the name
        /// </summary>
        public bool IsIcon { get; set; }

        /// <summary>
        /// The icon of an icon item, named by what it is: the option, the parent group (ToGoBack) or the unit's delete (ToDelete)
        /// </summary>
        public ImageSource IconSource
        {
            get
            {
                if (!IsIcon)
                {
                    return null;
                }

                var settings = Data as OperationUnitItemSettings;
                // Id must parse as an integer for option items, or Convert.ToInt32 throws. Any
                // icon item that is neither an option nor a delete item gets GoBack.
                string icon = Type == ScrollerItemTypes.ElementOption ? ((AvailableElementOptions)Convert.ToInt32(Id)).ToString()
                    : settings != null && settings.ToDelete ? "RemoveUnit" : "GoBack";

                // The icon name is the file name, e.g. ../Images/GoBack.png; a new BitmapImage is
                // made on each read.
                return new BitmapImage(new Uri("../Images/" + icon + ".png", UriKind.Relative));
            }
        }

        public ScrollerItemTypes Type { get; set; }

        /// <summary>
        /// OperationUnitItemSettings for groups, operations, units and constants; the option's data for options
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Whether the item may be used (Settings.IsTrial)
        /// </summary>
        public bool IsTrial { get; set; }
    }
}
