namespace Omniace.Models
{
    /// <summary>
    /// One entry of the file-control dialogs' lists (records, CSV, PDF, screenshots, settings,
    /// prints): where it lies, its name, and whether the user ticked it.
    /// </summary>
    public interface IFileControlDialogsFileInfo
    {
        string Path { get; set; }
        string FolderName { get; set; }
        bool Checked { get; set; }
        /// <summary>
        /// The name the dialogs show and publish for the entry.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Removes the entry, exports it under the given folder path, imports it into the given
        /// folder path; the file control dialog's remove, export and import steps call these.
        /// </summary>
        System.Threading.Tasks.Task<ComRACentral.CmdResult> Remove(ViewModels.MainPageViewModel mainViewModel);
        System.Threading.Tasks.Task<ComRACentral.CmdResult> Export(ViewModels.MainPageViewModel mainViewModel, string destinationFolderPath);
        System.Threading.Tasks.Task<ComRACentral.CmdResult> Import(ViewModels.MainPageViewModel mainViewModel, string destinationFolderPath);
    }
}
