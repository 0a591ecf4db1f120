/*
 * Defines two view models for logic gate configuration. The first holds one gate option's name,
 * translated name, image, numeric value and its time, period and not flags. The second pairs an
 * operation option with a sub-operation option and exposes their combined value. Every property is
 * assigned only in the constructors.
 */
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationLogicGateBusinessGViewModel : ViewModelBase
    {
        #region Constructors
        public ConfigurationLogicGateBusinessGViewModel(string name, string translatedName, int value, string imageSource, int? id, bool timeEnabled, bool periodEnabled, bool notEnable)
        {
            Name = name;
            TranslatedName = translatedName;
            Value = value;
            ImageSource = imageSource;
            Id = id;
            TimeEnabled = timeEnabled;
            PeriodEnabled = periodEnabled;
            NotEnable = notEnable;
        }
        #endregion

        #region Properties

        public string Name { get; private set; }
        public string TranslatedName { get; private set; }
        /// <summary>
        /// Nullable, so an option can exist without an identifier.
        /// </summary>
        public int? Id { get; private set; }
        public int Value { get; private set; }
        public string ImageSource { get; private set; }

        public bool TimeEnabled { get; private set; }
        public bool PeriodEnabled { get; private set; }
        public bool NotEnable { get; private set; }
        #endregion
    }

    public class ConfigurationLogicGateResultBusinessGViewModel : ViewModelBase
    {
        #region Constructors
        public ConfigurationLogicGateResultBusinessGViewModel(ConfigurationLogicGateBusinessGViewModel operation, ConfigurationLogicGateBusinessGViewModel subOperation)
        {
            Operation = operation;
            SubOperation = subOperation;
            // The combined value is the sum of both options' values: an operation of 4 and a
            // sub-operation of 1 give 5. Both arguments must be non-null because their Value is
            // read here.
            Value = operation.Value + subOperation.Value;
        }
        #endregion

        #region Properties
        public int Value { get; private set; }

        public ConfigurationLogicGateBusinessGViewModel Operation { get; private set; }
        public ConfigurationLogicGateBusinessGViewModel SubOperation { get; private set; }
        #endregion
    }
}
