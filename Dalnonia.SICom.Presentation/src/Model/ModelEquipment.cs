namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// Business codes of a relay model (ProductionEquipmentVersion), as EquipmentData gives
    /// them: CountersBusiness (main monitor), StatesBusiness and SettingsBusiness.
    /// </summary>
    public static class ModelEquipment
    {
        /// <summary>
        /// EquipmentData.CountersBusiness: the main monitor of the model, with the counter codes
        /// SetCounters opens (1 B, 2 C, 3 and 4 D and E); A is a model without counters (0).
        /// </summary>
        public static class Business
        {
            public const int A = 0;
            public const int B = 1;
            public const int C = 2;
            public const int D = 3;
            public const int E = 4;
        }

        /// <summary>
        /// EquipmentData.StatesBusiness (ProductionEquipmentVersion.StatesType).
        /// </summary>
        public static class StateBusiness
        {
            public const int A = 1;
            public const int B = 2;
            public const int C = 3;
            public const int D = 4;
            public const int E = 5;
        }

        /// <summary>
        /// EquipmentData.SettingsBusiness (ProductionEquipmentVersion.SettingsType): 1 A, 2 F,
        /// 3 G, as the settings file commands take them.
        /// </summary>
        public static class SettingBusiness
        {
            public const int A = 1;
            public const int F = 2;
            public const int G = 3;
        }
    }

    /// <summary>
    /// EquipmentData.ConfigurationBusiness (ProductionEquipmentVersion.ConfigurationType):
    /// 1 A, 2 D, 3 B, 4 C, 5 E, 6 F, 7 G, 8 H, as ShowConfigurations takes them.
    /// </summary>
    public static class ConfigurationBusiness
    {
        public const int A = 1;
        public const int D = 2;
        public const int B = 3;
        public const int C = 4;
        public const int E = 5;
        public const int F = 6;
        public const int G = 7;
    }
}
