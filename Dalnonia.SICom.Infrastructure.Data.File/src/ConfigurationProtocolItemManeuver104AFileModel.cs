/*
 * Serializable 104A maneuver protocol item with two required Guid settings, an int position, and
 * nullable IOA and command links.
 */
using System;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
  [System.Serializable]
	public class ConfigurationProtocolItemManeuver104AFileModel
	{
		public Guid  					ProtocolSetting							{ get; set; }
		public Guid  					MasterProtocolSetting					{ get; set; }
		public int						Position								{ get; set; }
		/// <summary>
		/// Because this is a nullable ushort, an unset IOA stays null instead of 0.
		/// </summary>
		public ushort?					IOA										{ get; set; }
		public Guid?					CommandOn								{ get; set; }
		public Guid?					CommandOff								{ get; set; }

		public Guid?					MasterCommandOn							{ get; set; }
		public Guid?					MasterCommandOff						{ get; set; }
	}
}
