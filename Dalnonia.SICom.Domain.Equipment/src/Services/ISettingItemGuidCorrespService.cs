/*
 * Read-only contract for SettingItemGuidCorresp entities: list them all, or fetch one by integer
 * id or by Guid.
 */
using System;
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface ISettingItemGuidCorrespService
	{
		List<SettingItemGuidCorresp> FindSettingItemGuidCorresps();
		SettingItemGuidCorresp FindSettingItemGuidCorrespById(int id);
		SettingItemGuidCorresp FindSettingItemGuidCorrespByGuid(Guid guid);
	}
}
