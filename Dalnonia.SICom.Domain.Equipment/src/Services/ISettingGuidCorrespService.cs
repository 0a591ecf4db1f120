/*
 * Read-only contract for SettingGuidCorresp entities: list them all, or fetch one by its integer
 * id or by a Guid.
 */
using System;
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface ISettingGuidCorrespService
	{
		List<SettingGuidCorresp> FindSettingGuidCorresps();
		SettingGuidCorresp FindSettingGuidCorrespById(int id);
		SettingGuidCorresp FindSettingGuidCorrespByGuid(Guid guid);
	}
}
