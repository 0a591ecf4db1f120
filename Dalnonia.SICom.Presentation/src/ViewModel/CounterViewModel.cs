using System;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// One counter of the counters window. It shows the value read from the equipment and keeps
    /// the value the user types, parsed by the counter's kind (plain, big or float); a value that
    /// does not parse raises ErrorSignal and blocks the write.
    /// </summary>
    public class CounterViewModel : ViewModelBase
    {
        #region Fields

        private string _Counter;
        private bool _ValueError;
        private Visibility _VisibilityImageStatus = Visibility.Hidden;

        #endregion

        #region Events

        public event EventHandler ErrorSignal;

        #endregion

        #region Constructor

        /// <summary>
        /// The counter definition is found by the reply name; nameTranslated, when given, is shown
        /// instead of the definition's translated name.
        /// </summary>
        public CounterViewModel(EquipmentData equipmentData, CommandResponseCounter dataCounter, string name, string nameTranslated)
        {
            SelectedCounter = equipmentData.Counters.Where(x => x.Name == name).FirstOrDefault();
            Name = name;
            if (nameTranslated != null)
                NameTranslated = nameTranslated;
            else if (SelectedCounter != null)
                NameTranslated = SelectedCounter.NameTranslated;
            else
                NameTranslated = name;
            Postion = (SelectedCounter != null) ? SelectedCounter.Position : 0;

            IsBigCounter = dataCounter.IsBigCounter;
            IsFloatCounter = dataCounter.IsFloatCounter;
            Unit = dataCounter.Unit;

            // The value read is stored without marking the counter as changed; only a value the
            // user types can be in error.
            _Counter = dataCounter.CounterText;
            ParseCounter(_Counter);
            _ValueError = false;
        }

        #endregion

        #region Properties

        public Counter SelectedCounter { get; private set; }

        public string Name { get; private set; }

        public string NameTranslated { get; private set; }

        public int Postion { get; private set; }

        public string Unit { get; private set; }

        public bool IsBigCounter { get; private set; }

        public bool IsFloatCounter { get; private set; }

        public uint CounterValue { get; private set; }

        public long BigCounterValue { get; private set; }

        public float FloatCounterValue { get; private set; }

        /// <summary>
        /// Set while the counter holds a value edited by the user and not yet sent.
        /// </summary>
        public bool IsChange { get; set; }

        public bool ValueError
        {
            get { return _ValueError; }
            private set
            {
                _ValueError = value;
                RaisePropertyChanged("ValueError");
            }
        }

        public Visibility VisibilityImageStatus
        {
            get { return _VisibilityImageStatus; }
            set
            {
                _VisibilityImageStatus = value;
                RaisePropertyChanged("VisibilityImageStatus");
            }
        }

        /// <summary>
        /// Every assignment marks the counter as changed; the owner clears IsChange again when the
        /// value comes from the equipment.
        /// </summary>
        public string Counter
        {
            get { return _Counter; }
            set
            {
                _Counter = value;
                IsChange = true;
                VisibilityImageStatus = Visibility.Visible;
                ParseCounter(value);
                RaisePropertyChanged("Counter");

                if (ErrorSignal != null)
                {
                    ErrorSignal(this, new EventArgs());
                }
            }
        }

        #endregion

        #region Private Methods

        private void ParseCounter(string text)
        {
            bool parsed;
            if (IsBigCounter)
            {
                long big;
                parsed = long.TryParse(text, out big);
                BigCounterValue = big;
            }
            else if (IsFloatCounter)
            {
                float floatValue;
                parsed = float.TryParse(text, out floatValue);
                FloatCounterValue = floatValue;
            }
            else
            {
                uint plain;
                parsed = uint.TryParse(text, System.Globalization.NumberStyles.Number, null, out plain);
                CounterValue = plain;
            }
            ValueError = !parsed;
        }

        #endregion
    }
}
