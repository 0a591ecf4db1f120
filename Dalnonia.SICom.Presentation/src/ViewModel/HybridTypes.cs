using System.Collections.Generic;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// ConfigurationAtomItem.Type of a hybrid item drawn from images (after the numbers 1 to 22
    /// of the other atom items).
    /// </summary>
    public enum TemplateType
    {
        Special = 23
    }

    /// <summary>
    /// ConfigurationAtomSubItem.ScreenType of a sub-item shown as an image, with no editor
    /// (HybridSubItemBusinessFViewModel shows no field for 0 and 1).
    /// </summary>
    public enum ScreenType
    {
        Image = 1
    }

    /// <summary>
    /// The ids of the visible sub-items of a hybrid item that share one SubGroupName.
    /// </summary>
    public class ConfigurationAtomSubItemSubGroupName
    {
        public List<int> Id { get; set; }
        public string SubGroupName { get; set; }
    }
}
