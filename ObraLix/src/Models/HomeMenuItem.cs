using ObraLix.Models.Enums;
using System;

namespace ObraLix.Models
{
    /// <summary>
    /// One entry of the side menu and the view model it opens.
    /// </summary>
    public class HomeMenuItem
    {
        public MenuItemType MenuItemType { get; set; }
        public string Title { get; set; }
        public Type ViewModelType { get; set; }
    }
}
