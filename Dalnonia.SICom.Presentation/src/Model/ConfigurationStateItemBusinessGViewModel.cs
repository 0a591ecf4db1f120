/*
 * Represents one named state entry at a fixed position with two bindable flags, FlagUp and
 * FlagDown. When IsReadingFromEquipment is false, setting either flag marks UserUpdate and raises
 * ConfigurationStateItemItemUserUpdated; no validation is done.
 */
using System;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// ViewModel of ConfigurationStateItemBusinessG class.
    /// </summary>
    public class ConfigurationStateItemBusinessGViewModel : Core.ViewModelBase
    {
        private bool _FlagUp;
        private bool _FlagDown;
        
        #region Constructor
        /// <summary>
        /// Instantiates a new instance of <see cref="ConfigurationStateItemBusinessGViewModel"/> class with prefilled properties. 
        /// </summary>
        /// <param name="name"></param>
        /// <param name="position"></param>
        /// <returns>a new instance of <see cref="ConfigurationStateItemBusinessGViewModel"/> class</returns>
        public ConfigurationStateItemBusinessGViewModel(string name, int position)
        {
            Name = name;
            Position = position;
        }
        #endregion

        #region Properties
        public string Name { get; private set; }
        /// <summary>
        /// Unlike the other view models, the constructor leaves this at true, so flag changes stay
        /// silent until a caller sets IsReadingFromEquipment to false.
        /// </summary>
        private bool _IsReadingFromEquipment = true;
        public bool FlagUp
        {
            get { return _FlagUp; }
            set
            {
                // The event is raised before _FlagUp is stored and even when the value is
                // unchanged, so handlers that read FlagUp see the previous value.
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                _FlagUp = value;
                RaisePropertyChanged("FlagUp");
            }
        }
        public bool FlagDown
        {
            get { return _FlagDown; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                _FlagDown = value;
                RaisePropertyChanged("FlagDown");
            }
        }
        public int Position { get; private set; }
        public bool IsReadingFromEquipment
        {
            get { return _IsReadingFromEquipment; }
            set { _IsReadingFromEquipment = value; }
        }
        /// <summary>
        /// Set only to true, by either flag setter; this class never resets it.
        /// </summary>
        public bool UserUpdate { get; private set; }
        #endregion

        public event EventHandler ConfigurationStateItemItemUserUpdated;
        /// <summary>
        /// Invoked by both flag setters with empty EventArgs, so listeners cannot tell from the
        /// event alone which flag changed.
        /// </summary>
        private void ChangeStatus()
        {
            EventHandler handler = ConfigurationStateItemItemUserUpdated;
            if (handler != null) handler(this, new EventArgs());
        }
    }
}
