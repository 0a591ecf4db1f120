/*
 * Holds a fault-record count reply (current and total DFR numbers) with a status flag and error
 * text.
 */
namespace Dalnonia.SICom.App.Engine.Dto
{
    public class CommandResponseNumberFaultF
    {
        public bool IsCorrect { get; set; }
        public string ErrorDescription { get; set; }
        public ushort NumberDFR { get; set; }
        public ushort TotalDFR { get; set; }
    }
}
