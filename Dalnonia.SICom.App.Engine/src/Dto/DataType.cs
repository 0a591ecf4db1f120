namespace Dalnonia.SICom.App.Engine.Dto
{
    /// <summary>
    /// Type codes of the definitions that the presentation tests: ConfigurationAtomItem.Type of
    /// the hybrid access and HMI setup items (after the numbers 1 to 20 of the other atom
    /// items), and the IEC 60870-5-104 ASDU type identifiers of the 104 type enums.
    /// </summary>
    public static class DataType
    {
        public const int Access = 21;
        public const int HMI_ACCESS_CONTROL = 22;

        /// <summary>
        /// IEC 60870-5-104 ASDU type identifiers.
        /// </summary>
        public enum DataTypes
        {
            M_SP_NA_1 = 1,
            M_DP_NA_1 = 3,
            M_ME_NA_1 = 9,
            M_ME_NB_1 = 11,
            M_ME_NC_1 = 13,
            M_IT_NA_1 = 15,
            M_SP_TB_1 = 30,
            M_DP_TB_1 = 31,
            M_ME_TD_1 = 34,
            M_ME_TE_1 = 35,
            M_ME_TF_1 = 36,
            M_IT_TB_1 = 37
        }
    }
}
