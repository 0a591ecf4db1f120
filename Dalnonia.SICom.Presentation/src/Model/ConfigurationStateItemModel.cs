using System;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// One selectable bit of a configured state. The "not assigned" entry has no position, bit or
    /// id.
    /// </summary>
    public class ConfigurationStateItemModel : ViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Bit is as the caller gives it; the state view models pass the equipment bit plus one so
        /// that 0 or null is left for the "not assigned" entry.
        /// </summary>
        public ConfigurationStateItemModel(string name, int? position, int? bit, Guid? guid, int? id = null)
        {
            this.Name = name;
            this.Position = position;
            this.Bit = bit;
            this.Guid = guid;
            this.Id = id;
        }

        #endregion

        #region Properties

        public string Name { get; private set; }

        /// <summary>
        /// The name as shown; the state items are already given translated.
        /// </summary>
        public string NameTranlated
        {
            get { return Name; }
        }

        public int? Position { get; private set; }

        public int? Bit { get; private set; }

        public Guid? Guid { get; private set; }

        /// <summary>
        /// The state item's Guid under the name the configuration file models use.
        /// </summary>
        public Guid? StateItemGuid
        {
            get { return Guid; }
        }

        public int? Id { get; private set; }

        #endregion
    }
}
