/*
 * Serializable data holder for two unsigned 32-bit masks, one for up events and one for down
 * events.
 */
using System;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
  [System.Serializable]
	public class ConfigurationAtomSubItemStateFileModel
	{
		public uint  MaskEventsUp			{ get; set; }
		public uint  MaskEventsDown			{ get; set; }
	}
}
