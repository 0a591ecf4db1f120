namespace Dalnonia.SICom.Presentation.Helpers
{
    using System;

    /// <summary>
    /// Carries any object.
    /// </summary>
    public class GenericEventArgs : EventArgs
    {
        public GenericEventArgs(object data)
        {
            this.Data = data;
        }

        public object Data { get; private set; }
    }

    /// <summary>
    /// Identifies a background request of a file worker.
    /// </summary>
    public class GuidEventArgs : EventArgs
    {
        public GuidEventArgs(string guid)
        {
            this.Guid = guid;
        }

        public string Guid { get; private set; }
    }

    /// <summary>
    /// Carries the configuration atom item that was expanded (true) or closed (false).
    /// </summary>
    public class ConfigurationAtomItemEventArgs : EventArgs
    {
        public ConfigurationAtomItemEventArgs(int id, bool expanded)
        {
            this.Id = id;
            this.Expanded = expanded;
        }

        public int Id { get; private set; }

        public bool Expanded { get; private set; }
    }

    /// <summary>
    /// Carries a setting item that a rule enables or disables.
    /// </summary>
    public class SettingEventArgs : EventArgs
    {
        public SettingEventArgs(int id, bool enabled)
        {
            this.Id = id;
            this.Enabled = enabled;
        }

        public int Id { get; private set; }

        public bool Enabled { get; private set; }
    }

    /// <summary>
    /// Carries a change of a curve setting item.
    /// </summary>
    public class SettingCurveEventArgs : EventArgs
    {
        public SettingCurveEventArgs(int curveToken, int? curveItemToken, float? curveItemValueFloat, int? curveItemValueInt, decimal? curveItemValue)
        {
            this.CurveToken = curveToken;
            this.CurveItemToken = curveItemToken;
            this.CurveItemValueFloat = curveItemValueFloat;
            this.CurveItemValueInt = curveItemValueInt;
            this.CurveItemValue = curveItemValue;
        }

        public int CurveToken { get; private set; }

        public int? CurveItemToken { get; private set; }

        public float? CurveItemValueFloat { get; private set; }

        public int? CurveItemValueInt { get; private set; }

        public decimal? CurveItemValue { get; private set; }
    }

    /// <summary>
    /// Carries the new name of a configuration atom sub item.
    /// </summary>
    public class ConfigurationAtomSubItemNameEventArgs : EventArgs
    {
        public ConfigurationAtomSubItemNameEventArgs(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// Carries the HMI setup item that is closed.
    /// </summary>
    public class HybridEventArgs : EventArgs
    {
        public HybridEventArgs(int id)
        {
            this.Id = id;
        }

        public int Id { get; private set; }
    }

    /// <summary>
    /// Carries an HMI setup sub item that a rule enables or disables.
    /// </summary>
    public class HybridItemEventArgs : EventArgs
    {
        public HybridItemEventArgs(int id, bool enabled)
        {
            this.Id = id;
            this.Enabled = enabled;
        }

        public int Id { get; private set; }

        public bool Enabled { get; private set; }
    }
}
