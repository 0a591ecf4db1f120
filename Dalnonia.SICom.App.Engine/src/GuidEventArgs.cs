/*
 * Carries a GUID, a load-into-cache flag and a command name as event data, optionally with a table
 * and row number. Each value is set once by a constructor and cannot be changed afterwards.
 */
using System;

namespace Dalnonia.SICom.App.Engine
{
    public class GuidEventArgs : EventArgs
    {
        /// <summary>
        /// Table and Row stay null with this constructor.
        /// </summary>
        public GuidEventArgs(Guid item, bool loadIntoCache, string commandName)
        {
            this.Item = item;
            this.LoadIntoCache = loadIntoCache;
            this.CommandName = commandName;
        }

        public GuidEventArgs(Guid item, bool loadIntoCache, string commandName, Nullable<int> table, Nullable<int> row)
        {
            this.Item = item;
            this.Table = table;
            this.Row = row;
            this.LoadIntoCache = loadIntoCache;
            this.CommandName = commandName;
        }

        public Guid Item { get; private set; }

        public Nullable<int> Table { get; private set; }

        public Nullable<int> Row { get; private set; }

        public bool LoadIntoCache { get; private set; }

        public string CommandName { get; private set; }
    }
}
