/*
 * Serializable setting item identified by two Guids, carrying up to six data slots of type
 * ConfigurationSettingItemDataFileModel.
 */
using System;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
	[System.Serializable]
	public class ConfigurationSettingItemFileModel
	{
		public Guid  ConfigurationSettingItemId					{ get; set; }
		public Guid  MasterConfigurationSettingItemId			{ get; set; }

		/// <summary>
		/// The slots are reference types with no initializer, so any DataN left unset is null and
		/// readers must handle that.
		/// </summary>
		public ConfigurationSettingItemDataFileModel Data1		{ get; set; }
		public ConfigurationSettingItemDataFileModel Data2		{ get; set; }
		public ConfigurationSettingItemDataFileModel Data3		{ get; set; }
		public ConfigurationSettingItemDataFileModel Data4		{ get; set; }
		public ConfigurationSettingItemDataFileModel Data5		{ get; set; }
		public ConfigurationSettingItemDataFileModel Data6		{ get; set; }
	}
}
