/*
 * Serializable setting item with int and Guid ids plus nullable float, uint and enum values and
 * text and IP strings; unused ones stay null.
 */
using System;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
  [System.Serializable]
	public class SettingItemFileModel
	{
		public int  SettigItemId		{ get; set; }
		public Guid UniversalSettingId  { get; set; }		
		public float? DataFloat			{ get; set; }
		public uint? DataUint			{ get; set; }
		public string DataText			{ get; set; }
		public int? DataEnum			{ get; set; }
		public string DataIP			{ get; set; }
	}
}
