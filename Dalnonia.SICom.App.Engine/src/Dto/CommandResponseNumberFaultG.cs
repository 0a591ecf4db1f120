/*
 * Carries a success flag with error text and two unsigned 16-bit counts, NumberDFR and TotalDFR.
 */
using System;

namespace Dalnonia.SICom.App.Engine.Dto
{
	public class CommandResponseNumberFaultG
    {
        public bool IsCorrect { get; set; }
        public string ErrorDescription { get; set; }

        public UInt16 NumberDFR { get; set; }

        public UInt16 TotalDFR { get; set; }        
    }
}
