namespace Dalnonia.SICom.Presentation.Core
{
    /// <summary>
    /// Settings and result of a file dialog.
    /// </summary>
    public interface IFileDialog
    {
        string FileName { get; set; }
        string Filter { get; set; }
        string InitialDirectory { get; set; }
        bool CheckFileExists { get; set; }
    }

    /// <summary>
    /// Settings and result of an open file dialog.
    /// </summary>
    public interface IOpenFileDialog : IFileDialog
    {
    }

    /// <summary>
    /// Settings and result of a save file dialog.
    /// </summary>
    public interface ISaveFileDialog : IFileDialog
    {
        bool OverwritePrompt { get; set; }
    }

    /// <summary>
    /// Settings and result of a folder browser dialog.
    /// </summary>
    public interface IFolderBrowserDialog
    {
        string Description { get; set; }
        bool ShowNewFolderButton { get; set; }
        string SelectedPath { get; set; }
    }

    /// <summary>
    /// View model of an open file dialog.
    /// </summary>
    public class OpenFileDialogViewModel : IOpenFileDialog
    {
        public string FileName { get; set; }
        public string Filter { get; set; }
        public string InitialDirectory { get; set; }
        public bool CheckFileExists { get; set; } = true;
    }

    /// <summary>
    /// View model of a save file dialog.
    /// </summary>
    public class SaveFileDialogViewModel : ISaveFileDialog
    {
        public string FileName { get; set; }
        public string Filter { get; set; }
        public string InitialDirectory { get; set; }
        public bool CheckFileExists { get; set; }
        public bool OverwritePrompt { get; set; } = true;
    }

    /// <summary>
    /// View model of a folder browser dialog.
    /// </summary>
    public class FolderBrowserDialogViewModel : IFolderBrowserDialog
    {
        public string Description { get; set; }
        public bool ShowNewFolderButton { get; set; } = true;
        public string SelectedPath { get; set; }
    }
}
