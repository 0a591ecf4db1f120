namespace Dalnonia.SICom.Presentation.FileModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A settings file (.set): the equipment, model and version it was made for, and its tables.
    /// </summary>
    [Serializable]
    public class FileSettingsModel
    {
        public string Equipment { get; set; }

        public string Model { get; set; }

        public string Version { get; set; }

        public string Serial { get; set; }

        public List<FileSettingTableModel> Tables { get; set; }
    }

    /// <summary>
    /// One settings table of a settings file.
    /// </summary>
    [Serializable]
    public class FileSettingTableModel
    {
        public int TableId { get; set; }

        public List<FileSettingModel> Settings { get; set; }
    }

    /// <summary>
    /// One setting of a settings table, found again by SettigId (the setting's Guid).
    /// </summary>
    [Serializable]
    public class FileSettingModel
    {
        public Guid SettigId { get; set; }

        public string SettingsName { get; set; }

        public List<FileSettingItemModel> Items { get; set; }
    }
}
