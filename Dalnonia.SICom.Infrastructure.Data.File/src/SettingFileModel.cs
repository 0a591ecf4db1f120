/*
 * Serializable setting identified by an int SettingId that holds a list of SettingItemFileModel
 * entries.
 */
using System;
using System.Collections.Generic;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
	[System.Serializable]
	public class SettingFileModel
	{
		public int  						SettingId			{ get; set; }
		public List<SettingItemFileModel>	Items				{ get; set; }
	}
}
