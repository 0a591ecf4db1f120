/*
 * Serializable setup model for a device: identifying header, three boolean flags, protection and
 * hybrid setting data, configuration and state items, protocol item lists, and per-kind channel,
 * measure, button, maneuver and input lists. Unlike DeviceConfigurationFileModel, it has protocol
 * lists only for 104 variants A and B, plus unlettered state, measure and 103 lists. Every list
 * starts null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
  [System.Serializable]
	public class DeviceSetupFileModel
	{
		public string  Equipment								{ get; set; }
		public string  Model									{ get; set; }
		public string  Version									{ get; set; }
		public int     VersionId								{ get; set; }
		
		/// <summary>
		/// Nothing in this class ties a flag to whether the matching lists are filled.
		/// </summary>
		public bool    IsSettings								{ get; set; }
		public bool    IsHybrids								{ get; set; }
		public bool    IsConfigurations							{ get; set; }

		/// <summary>
		/// Each protection table nests SettingFileModel lists, and each of those nests
		/// SettingItemFileModel items.
		/// </summary>
		public List<SettingTableFileModel>							ProtectionTables				{ get; set; }
		public List<SettingFileModel>								HybridSettings					{ get; set; }
		public List<ConfigurationAtomItemFileModel>					HybridConfigurationItems		{ get; set; }

		public List<ConfigurationAtomItemFileModel> 				ConfigurationItems				{ get; set; }
		public List<ConfigurationStateFileModel>					ConfigurationStateItems			{ get; set; }

		//Protocol items
		public List<ConfigurationProtocolItemCounter104AFileModel>	ConfigurationProtocolCounter104AItems		{ get; set; }
		public List<ConfigurationProtocolItemManeuver104AFileModel>	ConfigurationProtocolManeuver104AItems		{ get; set; }
		public List<ConfigurationProtocolItemMeasure104AFileModel>	ConfigurationProtocolMeasure104AItems		{ get; set; }
		public List<ConfigurationProtocolItemState104AFileModel>	ConfigurationProtocolState104AItems			{ get; set; }

		public List<ConfigurationProtocolItemCounter104BFileModel>	ConfigurationProtocolCounter104BItems		{ get; set; }
		public List<ConfigurationProtocolItemManeuver104BFileModel>	ConfigurationProtocolManeuver104BItems		{ get; set; }
		/// <summary>
		/// The B measure and state lists use the 104A element types, unlike the B counter and
		/// maneuver lists.
		/// </summary>
		public List<ConfigurationProtocolItemMeasure104AFileModel>	ConfigurationProtocolMeasure104BItems		{ get; set; }
		public List<ConfigurationProtocolItemState104AFileModel>	ConfigurationProtocolState104BItems			{ get; set; }

		/// <summary>
		/// The unlettered state and measure lists use the DNP3A element types, and the 103 list
		/// uses the StateManeuver 103A type.
		/// </summary>
		public List<ConfigurationProtocolItemStateDNP3AFileModel>	ConfigurationProtocolStateItems				{ get; set; }
		public List<ConfigurationProtocolItemStateManeuver103AFileModel> ConfigurationProtocolState103Items		{ get; set; }
		public List<ConfigurationProtocolItemMeasureDNP3AFileModel>	ConfigurationProtocolMeasureItems				{ get; set; }
		
		public List<ConfigurationChannelFileModel>					ConfigurationChannelItems						{ get; set; }
		public List<ConfigurationMeasureFileModel>					ConfigurationMeasureItems						{ get; set; }
		public List<ConfigurationButtonFileModel>					ConfigurationButtonItems						{ get; set; }
		public List<ConfigurationManeuverFileModel>					ConfigurationManeuverItems						{ get; set; }
		public List<ConfigurationInputFileModel>					ConfigurationInputItems							{ get; set; }

		public DateTime 											CreationDateTime								{ get; set; }
		public DateTime 											LastUpdate										{ get; set; }
		public string												Description 									{ get; set; }
	}
}
