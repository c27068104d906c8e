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
    }
}
