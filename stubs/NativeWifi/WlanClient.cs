// Stand-in for the Windows Native WiFi API (wlanapi.dll) wrapper WlanClient, which does not exist
// off Windows: the members KeyWindowViewModel reads. This machine has no WLAN service, so the client
// reports no wireless interface.
namespace Dalnonia.SICom.Infrastructure.Hardware.Wifi
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Client of the WLAN service.
    /// </summary>
    public class WlanClient
    {
        private readonly List<WlanInterface> _Interfaces = new List<WlanInterface>();

        /// <summary>
        /// The wireless interfaces the WLAN service knows (none here).
        /// </summary>
        public WlanInterface[] Interfaces
        {
            get { return _Interfaces.ToArray(); }
        }

        /// <summary>
        /// A wireless interface.
        /// </summary>
        public class WlanInterface
        {
            public Guid InterfaceGuid { get; private set; }

            public WlanConnectionAttributes CurrentConnection { get; private set; }
        }
    }

    /// <summary>
    /// Attributes of the current connection of an interface.
    /// </summary>
    public struct WlanConnectionAttributes
    {
        public WlanAssociationAttributes wlanAssociationAttributes;
    }

    /// <summary>
    /// Association attributes of a connection.
    /// </summary>
    public struct WlanAssociationAttributes
    {
        /// <summary>
        /// Signal quality, 0 to 100.
        /// </summary>
        public uint wlanSignalQuality;
    }
}
