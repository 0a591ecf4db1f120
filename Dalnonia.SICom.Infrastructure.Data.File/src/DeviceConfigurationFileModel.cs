/*
 * Serializable root model for a full device configuration: header values, audit fields, then one
 * list per item kind. Setting items, logics, states, channels, inputs, buttons, maneuvers and
 * measures sit beside protocol item lists for 104 variants A to D, plus 103A, DNP3A and DNP3B. No
 * list has an initializer, so each one is null until a caller assigns it.
 */
using System;
using System.Collections.Generic;

namespace Dalnonia.SICom.Infrastructure.Data.File
{
  [System.Serializable]
	public class DeviceConfigurationFileModel
	{
		/// <summary>
		/// These header values are stored as given, and no range is enforced on Mode or VersionId.
		/// </summary>
		public string  												Equipment									{ get; set; }
		public int  												Mode										{ get; set; }
		public string  												Model										{ get; set; }
		public string  												Version										{ get; set; }
		public int  												VersionId									{ get; set; }
		
		/// <summary>
		/// The two DateTime fields are value types, so they hold DateTime.MinValue if never set;
		/// the text fields stay null.
		/// </summary>
		public DateTime 											CreationDateTime							{ get; set; }
		public DateTime												UpdateDateTime								{ get; set; }
		public string												Description 								{ get; set; }
		public string 												CreationUser								{ get; set; }
		public string 												UpdateUser									{ get; set; }

		/// <summary>
		/// There are four setting item lists, one per category; the same four categories reappear
		/// below as ConfigurationSettingFileModel lists.
		/// </summary>
		public List<ConfigurationSettingItemFileModel>				ConfigurationGeneralSettings				{ get; set; }
		public List<ConfigurationSettingItemFileModel>				ConfigurationCommunicationSettings			{ get; set; }
		public List<ConfigurationSettingItemFileModel>				ConfigurationProtectionSettings				{ get; set; }
		public List<ConfigurationSettingItemFileModel>				ConfigurationControlSettings				{ get; set; }

		public List<ConfigurationAtomItemFileModel> 				ConfigurationItems							{ get; set; }

		/// <summary>
		/// State entries are ConfigurationStateFileModel records, each with its own up and down
		/// event masks.
		/// </summary>
		public List<ConfigurationLogicFileModel> 					ConfigurationLogicsItems					{ get; set; }
		public List<ConfigurationStateFileModel>					ConfigurationStateItems						{ get; set; }
		
		/// <summary>
		/// This second set of the four categories uses ConfigurationSettingFileModel rather than
		/// ConfigurationSettingItemFileModel, so one file carries both shapes.
		/// </summary>
		public List<ConfigurationSettingFileModel> 					ConfigurationSettingGeneralItems			{ get; set; }
		public List<ConfigurationSettingFileModel> 					ConfigurationSettingCommunicationItems		{ get; set; }
		public List<ConfigurationSettingFileModel> 					ConfigurationSettingProtectionItems			{ get; set; }
		public List<ConfigurationSettingFileModel> 					ConfigurationSettingControlItems			{ get; set; }

		/// <summary>
		/// Channels and measures use the file models defined alongside this class.
		/// </summary>
		public List<ConfigurationChannelFileModel>					ConfigurationChannelItems					{ get; set; }
		public List<ConfigurationInputFileModel>					ConfigurationInputItems						{ get; set; }
		public List<ConfigurationButtonFileModel>					ConfigurationButtonItems					{ get; set; }
		public List<ConfigurationManeuverFileModel>					ConfigurationManeuverItems					{ get; set; }
		public List<ConfigurationMeasureFileModel>					ConfigurationMeasureItems					{ get; set; }
		
		//Protocol items
		public List<ConfigurationProtocolItemCounter104AFileModel>	ConfigurationProtocolCounter104AItems		{ get; set; }
		/// <summary>
		/// Each 104 variant, A through D, has its own Counter, Maneuver, Measure and State element
		/// types, so lists from different variants cannot be swapped.
		/// </summary>
		public List<ConfigurationProtocolItemManeuver104AFileModel>	ConfigurationProtocolManeuver104AItems		{ get; set; }
		public List<ConfigurationProtocolItemMeasure104AFileModel>	ConfigurationProtocolMeasure104AItems		{ get; set; }
		public List<ConfigurationProtocolItemState104AFileModel>	ConfigurationProtocolState104AItems			{ get; set; }

		public List<ConfigurationProtocolItemCounter104BFileModel>	ConfigurationProtocolCounter104BItems		{ get; set; }
		public List<ConfigurationProtocolItemManeuver104BFileModel>	ConfigurationProtocolManeuver104BItems		{ get; set; }
		public List<ConfigurationProtocolItemMeasure104BFileModel>	ConfigurationProtocolMeasure104BItems		{ get; set; }
		public List<ConfigurationProtocolItemState104BFileModel>	ConfigurationProtocolState104BItems			{ get; set; }

		public List<ConfigurationProtocolItemCounter104CFileModel>	ConfigurationProtocolCounter104CItems		{ get; set; }
		public List<ConfigurationProtocolItemManeuver104CFileModel>	ConfigurationProtocolManeuver104CItems		{ get; set; }
		public List<ConfigurationProtocolItemMeasure104CFileModel>	ConfigurationProtocolMeasure104CItems		{ get; set; }
		public List<ConfigurationProtocolItemState104CFileModel>	ConfigurationProtocolState104CItems			{ get; set; }

		public List<ConfigurationProtocolItemCounter104DFileModel>	ConfigurationProtocolCounter104DItems		{ get; set; }
		public List<ConfigurationProtocolItemManeuver104DFileModel>	ConfigurationProtocolManeuver104DItems		{ get; set; }
		public List<ConfigurationProtocolItemMeasure104DFileModel>	ConfigurationProtocolMeasure104DItems		{ get; set; }
		public List<ConfigurationProtocolItemState104DFileModel>	ConfigurationProtocolState104DItems			{ get; set; }

		/// <summary>
		/// This list is named as a State list but is typed with the StateManeuver 103A element
		/// model.
		/// </summary>
		public List<ConfigurationProtocolItemStateManeuver103AFileModel>	ConfigurationProtocolState103AItems		{ get; set; }
		/// <summary>
		/// The plain and Tcp DNP3A lists share element types; only the property name tells them
		/// apart.
		/// </summary>
		public List<ConfigurationProtocolItemStateDNP3AFileModel>	ConfigurationProtocolStateDNP3AItems		{ get; set; }
		public List<ConfigurationProtocolItemMeasureDNP3AFileModel>ConfigurationProtocolMeasureDNP3AItems		{ get; set; }
		public List<ConfigurationProtocolItemStateDNP3AFileModel>	ConfigurationProtocolTcpStateDNP3AItems		{ get; set; }
		public List<ConfigurationProtocolItemMeasureDNP3AFileModel>ConfigurationProtocolTcpMeasureDNP3AItems	{ get; set; }

		/// <summary>
		/// DNP3B repeats the DNP3A layout with its own B element types.
		/// </summary>
		public List<ConfigurationProtocolItemStateDNP3BFileModel>	ConfigurationProtocolStateDNP3BItems		{ get; set; }
		public List<ConfigurationProtocolItemMeasureDNP3BFileModel>ConfigurationProtocolMeasureDNP3BItems		{ get; set; }
		public List<ConfigurationProtocolItemStateDNP3BFileModel>	ConfigurationProtocolTcpStateDNP3BItems		{ get; set; }
		public List<ConfigurationProtocolItemMeasureDNP3BFileModel>ConfigurationProtocolTcpMeasureDNP3BItems	{ get; set; }
	}
}
