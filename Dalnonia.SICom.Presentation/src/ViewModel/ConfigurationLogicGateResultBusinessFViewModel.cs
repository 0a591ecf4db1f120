/*
 * Pairs a logic gate operation with a sub-operation and stores the sum of their Values, computed
 * once in the constructor; for example, values 10 and 2 give 12. Both arguments must be non-null,
 * because the Value of each is read.
 */
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationLogicGateResultBusinessFViewModel : ViewModelBase
    {
        public ConfigurationLogicGateResultBusinessFViewModel(ConfigurationLogicGateBusinessFViewModel operation, ConfigurationLogicGateBusinessFViewModel subOperation)
        {
            Operation = operation;
            SubOperation = subOperation;
            Value = operation.Value + subOperation.Value;
        }

        public int Value { get; private set; }

        public ConfigurationLogicGateBusinessFViewModel Operation { get; private set; }

        public ConfigurationLogicGateBusinessFViewModel SubOperation { get; private set; }
    }
}
