/*
 * Holds one state item's up and down flags for binding. Once IsReadingFromEquipment is cleared, it
 * reports each flag assignment through ConfigurationStateItemItemUserUpdated, which the owning
 * state view model subscribes to.
 */
using System;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationStateItemBusinessFViewModel : ViewModelBase
    {
        private bool _FlagUp;
        private bool _FlagDown;
        /// <summary>
        /// Starts true and this class never clears it, so the setters raise no event until it is
        /// set false from outside.
        /// </summary>
        private bool _IsReadingFromEquipment = true;

        public ConfigurationStateItemBusinessFViewModel(string name, int position)
        {
            this.Name = name;
            this.Position = position;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The event fires before the new value is stored, so a handler reading FlagUp still sees
        /// the old value; it fires even when the value is unchanged.
        /// </summary>
        public bool FlagUp 
        {
            get { return _FlagUp; }
            set 
            {
                if (!IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    this.ChangeStatus();
                }
                _FlagUp = value;
                this.RaisePropertyChanged("FlagUp");
            }
        }

        public bool FlagDown 
        {
            get { return _FlagDown; }
            set 
            {
                if (!IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    this.ChangeStatus();
                }
                _FlagDown = value;
                this.RaisePropertyChanged("FlagDown");
            }
        }

        public int Position { get; private set; }

        public bool IsReadingFromEquipment
        {
            get
            {
                return _IsReadingFromEquipment;
            }
            set
            {
                _IsReadingFromEquipment = value;
            }
        }

        public bool UserUpdate { get; private set; }

        private void ChangeStatus()
        {
            if (this.ConfigurationStateItemItemUserUpdated != null)
            {
                this.ConfigurationStateItemItemUserUpdated(this, new EventArgs());
            }
        }

        #region events
        public event EventHandler ConfigurationStateItemItemUserUpdated;
        #endregion
    }
}
