/*
 * Holds the title and message text for a confirmation window, together with a checkbox state that
 * the window can bind to.
 */
using Dalnonia.SICom.Presentation.Core;
using System.Windows;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfirmWindowViewModel : ViewModelBase
    {
        public ConfirmWindowViewModel(string title, string info)
        {
            Title = title;
            Info = info;
        }

        public string Title { get; set; }

        public string Info { get; set; }

        private bool _IsChecked;
        public bool IsChecked
        {
            get
            {
                return _IsChecked;
            }
            set
            {
                // Raises the change notification on every set, even when the value is unchanged.
                _IsChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }
    }
}
