/*
 * Serializable record that pairs an integer channel id with four nullable Guid references, any of
 * which may be left null.
 */
using System;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
	[System.Serializable]
	public class ConfigurationChannelFileModel
	{
		public int						ConfigurationChannelId				{ get; set; }
		public Guid?					State								{ get; set; }
		public Guid?					StateBit							{ get; set; }
		
		public Guid?					MasterState							{ get; set; }
		public Guid?					MasterStateBit						{ get; set; }
	}
}
