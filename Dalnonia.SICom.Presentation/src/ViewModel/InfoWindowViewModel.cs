using System;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// View Model Info Window
    /// </summary>
    public class InfoWindowViewModel : ViewModelBase
    {
        #region Create

        /// <summary>
        /// View Model Default Construction
        /// </summary>
        /// <param name="title">Title Window</param>
        /// <param name="info">Information</param>
        public InfoWindowViewModel(String title, String info)
        {
            // Values are stored as given; null title or text is accepted.
            this.Title = title;
            this.Info = info;
        }

        /// <summary>
        /// Title Window
        /// </summary>
        public String Title { get; set; }

        /// <summary>
        /// Information
        /// </summary>
        public String Info { get; set; }

        #endregion
    }
}
