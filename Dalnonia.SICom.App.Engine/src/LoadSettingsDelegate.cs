/*
 * Declares a callback that receives a list of Setting entities.
 */
namespace Dalnonia.SICom.App.Engine
{
    using System.Collections.Generic;

    using Dalnonia.SICom.Domain.Equipment.Entities;

    public delegate void LoadSettingsDelegate(List<Setting> settings);
}
