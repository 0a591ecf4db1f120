/*
 * Declares lookups of ProtocolSetting by id or by definition set version id, plus update and
 * delete of one setting.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface IProtocolSettingService
	{
		ProtocolSetting FindProtocolSettingById(int id);
		List<ProtocolSetting> FindProtocolSettingsByDefinitionSetVersionId(int definitionSetVersionId);

		/// <summary>
		/// Both writes return a string whose content the implementing class defines.
		/// </summary>
		string UpdateProtocolSetting(ProtocolSetting protocolSetting);
		string DeleteProtocolSetting(ProtocolSetting protocolSetting);
	}
}
