/*
 * Serializable state record with two Guid ids plus up and down event masks, the same two mask
 * fields as ConfigurationAtomSubItemStateFileModel.
 */
using System;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
  [System.Serializable]
	public class ConfigurationStateFileModel
	{
		public Guid  ConfigurationStateId					{ get; set; }
		public Guid  MasterConfigurationStateId				{ get; set; }
		public uint  MaskEventsUp							{ get; set; }
		public uint  MaskEventsDown							{ get; set; }
	}
}
