namespace Dalnonia.SICom.Presentation.FileModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The demands of a business A equipment exported to XML; same content as DemandsFileModelF.
    /// </summary>
    [Serializable]
    public class DemandsFileModelA : DemandsFileModelF
    {
    }
}
