using System;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// A logic gate (or sub-gate) of the definitions as the output editors list it: the
    /// name shown, the value stored in the configuration image, the image of the gate,
    /// whether it takes a pulse time, and the gate's Guid saved in configuration files.
    /// </summary>
    public class LogicDoorModel
    {
        public LogicDoorModel(string name, int value, string image, bool timeEnabled, Guid? logicDoorGuid = null)
        {
            Name = name;
            Value = value;
            Image = image;
            TimeEnabled = timeEnabled;
            LogicDoorGuid = logicDoorGuid;
        }

        public string Name { get; private set; }
        public int Value { get; private set; }
        public string Image { get; private set; }
        public bool TimeEnabled { get; private set; }
        public Guid? LogicDoorGuid { get; private set; }
    }
}
