/*
 * Serializable record holding two non-nullable Guid ids and a single-precision float DeadBand
 * value.
 */
using System;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
	[System.Serializable]
	public class ConfigurationMeasureFileModel
	{
		public Guid  	ConfigurationMeasureId			{ get; set; }
		public Guid  	MasterConfigurationMeasureId	{ get; set; }
		public float 	DeadBand						{ get; set; }
	}
}
