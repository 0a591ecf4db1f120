using System;

namespace Dalnonia.SICom.App.Engine.Exceptions
{
    /// <summary>
    /// A firmware version that does not have the form "n.n".
    /// </summary>
    public class InvalidFirmwareException : Exception
    {
        public InvalidFirmwareException(string firmwareNo)
            : base(firmwareNo)
        {
            FirmwareNo = firmwareNo;
        }

        public string FirmwareNo { get; private set; }
    }
}
