/*
 * Holds a relay input's name, which stays settable after construction.
 */
using System;

namespace Dalnonia.SICom.Presentation.Model
{
    public class RelayNameModel
    {
        public RelayNameModel(String name)
        {
            // A null name throws here.
            Name = name.ToString();
        }

        public String Name { get; set; } // Name of Relay Input
    }
}
