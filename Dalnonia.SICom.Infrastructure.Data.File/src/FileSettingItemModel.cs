using System;

namespace Dalnonia.SICom.Presentation.FileModel
{
    /// <summary>
    /// One setting item of a settings file. The item is found again by SettigItemId (the setting
    /// item's Guid); the value sits in the field that matches its kind, and enum values are kept
    /// in DataInt.
    /// </summary>
    [Serializable]
    public class FileSettingItemModel
    {
        public Guid SettigItemId { get; set; }

        public String SettingDescription { get; set; }

        public float DataFloat { get; set; }

        public int DataInt { get; set; }

        public String DataText { get; set; }

        public String DataIp { get; set; }

        public String DataEnumDescrip { get; set; }
    }
}
