/*
 * An option for a logic gate operation, holding its plain and translated names, a numeric Value,
 * an image path, an optional id, and flags for whether time and period inputs apply. Every value
 * is set once in the constructor and cannot be changed afterwards.
 */
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationLogicGateBusinessFViewModel : ViewModelBase
    {
        public ConfigurationLogicGateBusinessFViewModel(string name, string translatedName, int value, string imageSource, int? id, bool timeEnabled, bool periodEnabled)
        {
            Name = name;
            TranslatedName = translatedName;
            Value = value;
            ImageSource = imageSource;
            Id = id;
            TimeEnabled = timeEnabled;
            PeriodEnabled = periodEnabled;
        }

        public string Name { get; private set; }
        public string TranslatedName { get; private set; }
        public int? Id { get; private set; }
        public int Value { get; private set; }
        public string ImageSource { get; private set; }
        public bool TimeEnabled { get; private set; }
        public bool PeriodEnabled { get; private set; }
    }
}
