/*
 * Serializable table with an int TableId and a list of SettingFileModel settings.
 */
using System;
using System.Collections.Generic;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
	[System.Serializable]
	public class SettingTableFileModel
	{
		public int					TableId				{ get; set; }
		public List<SettingFileModel>Settings			{ get; set; }
	}
}
