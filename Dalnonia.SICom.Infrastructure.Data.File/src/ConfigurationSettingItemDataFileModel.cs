/*
 * Serializable value slot for a setting: an int table number plus one nullable field per data kind
 * (uint, int, float, text, IP, enum value), with two non-nullable enum item Guids.
 */
using System;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
	[System.Serializable]
	public class ConfigurationSettingItemDataFileModel
	{
		public int 		Table						 			{ get; set; }
		public uint?	DataUInt								{ get; set; }
		public int?		DataInt									{ get; set; }
		public float?	DataFloat								{ get; set; }
		public string	DataText								{ get; set; }
		public string	DataIp									{ get; set; }

		public int? 	DataEnumValue							{ get; set; }
		public Guid		DataEnumItemId							{ get; set; }
		public Guid		MasterDataEnumItemIdId					{ get; set; }
	}
}
