/*
 * Lets view-model code open WPF windows and Windows Forms file and folder dialogs without holding
 * window references. ShowDialog creates the window, binds the view model and finds an owner
 * through FindOwnerWindow. The three picker methods copy the request's fields into a new dialog,
 * show it, and write the chosen path back into the same request object.
 */
namespace Dalnonia.SICom.Presentation.Core
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Forms;

    /// <summary>
    /// Shows windows and the file and folder dialogs on behalf of the view models.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Shows a new TWindow, bound to viewModel, modal to the window of owner.
        /// </summary>
        bool? ShowDialog<TWindow>(object owner, object viewModel) where TWindow : Window, new();

        DialogResult ShowOpenFileDialog(object owner, IOpenFileDialog openFileDialog);

        DialogResult ShowSaveFileDialog(object owner, ISaveFileDialog saveFileDialog);

        DialogResult ShowFolderBrowserDialog(object owner, IFolderBrowserDialog folderBrowserDialog);
    }

    /// <summary>
    /// The dialog service of the application.
    /// </summary>
    public class DialogService : IDialogService
    {
        #region Methods

        public bool? ShowDialog<TWindow>(object owner, object viewModel) where TWindow : Window, new()
        {
            // The new() constraint lets the generic method create the window; the view model
            // becomes its DataContext before ShowDialog, so bindings resolve from the start.
            TWindow window = new TWindow();
            window.DataContext = viewModel;
            Window ownerWindow = FindOwnerWindow(owner);
            if (ownerWindow != null && ownerWindow != window)
                window.Owner = ownerWindow;
            // ShowDialog blocks until the window closes and returns its DialogResult, which may be
            // null.
            return window.ShowDialog();
        }

        public DialogResult ShowOpenFileDialog(object owner, IOpenFileDialog openFileDialog)
        {
            // The using disposes the Forms dialog after its values are copied back.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.FileName = openFileDialog.FileName;
                dialog.Filter = openFileDialog.Filter;
                dialog.InitialDirectory = openFileDialog.InitialDirectory;
                dialog.CheckFileExists = openFileDialog.CheckFileExists;
                DialogResult result = dialog.ShowDialog();
                // The file name is written back whatever the result, so callers check the returned
                // DialogResult before using it.
                openFileDialog.FileName = dialog.FileName;
                return result;
            }
        }

        public DialogResult ShowSaveFileDialog(object owner, ISaveFileDialog saveFileDialog)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.FileName = saveFileDialog.FileName;
                dialog.Filter = saveFileDialog.Filter;
                dialog.InitialDirectory = saveFileDialog.InitialDirectory;
                dialog.CheckFileExists = saveFileDialog.CheckFileExists;
                dialog.OverwritePrompt = saveFileDialog.OverwritePrompt;
                DialogResult result = dialog.ShowDialog();
                saveFileDialog.FileName = dialog.FileName;
                return result;
            }
        }

        public DialogResult ShowFolderBrowserDialog(object owner, IFolderBrowserDialog folderBrowserDialog)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = folderBrowserDialog.Description;
                dialog.ShowNewFolderButton = folderBrowserDialog.ShowNewFolderButton;
                dialog.SelectedPath = folderBrowserDialog.SelectedPath;
                DialogResult result = dialog.ShowDialog();
                // SelectedPath is copied back on cancel too.
                folderBrowserDialog.SelectedPath = dialog.SelectedPath;
                return result;
            }
        }

        /// <summary>
        /// The window whose data context is owner (owner itself when it is a window), else the main window.
        /// </summary>
        private static Window FindOwnerWindow(object owner)
        {
            Window window = owner as Window;
            if (window != null)
                return window;
            // Matches by reference: the visible window whose DataContext is the very object
            // passed, such as the view model calling the service; hidden windows are skipped.
            window = System.Windows.Application.Current.Windows.OfType<Window>().FirstOrDefault(x => x.DataContext == owner && x.IsVisible);
            return window ?? System.Windows.Application.Current.MainWindow;
        }

        #endregion
    }
}
