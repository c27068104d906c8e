/*
 * Loads print settings from profile files into this view model and its print sub-view-models. The
 * main settings file is read through Utility.OpenSettingFile, which returns a parsed Profile and a
 * format number; the format decides which layout loader runs. The header, annotation and footer
 * loaders share one pattern. Each reads the named file from the first folder, or from the second
 * folder when the first has none. Each then copies the file's lines, cut to 60 characters, into
 * the list that the target value picks.
 */
using Omniace.Models;
using Omniace.Views;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using System;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Convenience overload that loads the full settings by passing isPrintOnly as false to the
        /// four-argument version.
        /// </summary>
        public async Task LoadGUISettingPrintFile(StorageFolder folderPath, int target, StorageFolder secondFolderPath)
        {
            await LoadGUISettingPrintFile(folderPath, target, secondFolderPath, false);
        }

        /// <summary>
        /// Any exception is swallowed, so callers see no failure and get no status. If the chosen
        /// layout loader throws partway through, the values it set before the throw stay set.
        /// </summary>
        public async Task LoadGUISettingPrintFile(StorageFolder folderPath, int target, StorageFolder secondFolderPath, bool isPrintOnly)
        {
            try
            {
                Profile profileData = null;
                // The default of 1 is overwritten by the tuple below, so it only documents the
                // fallback meaning of the 1.0 layout.
                int format = 1;
                var tuple = await Utility.OpenSettingFile("GUISettingPrint.ini", folderPath, secondFolderPath);
                profileData = tuple.Item1;
                format = tuple.Item2;
                // A null profile means neither folder yielded a usable file, and no loader runs.
                if (profileData != null)
                {
                    // Any format of 1 or lower, including 0 or a negative value, is treated as the
                    // 1.0 layout. For example, format 2 or 3 goes to the 2.0 loader.
                    if (format <= 1)
                    {
                        LoadGUISettingPrintFile1_0(profileData, target, isPrintOnly);
                    }
                    else
                    {
                        LoadGUISettingPrintFile2_0(profileData, target, isPrintOnly);
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Loads header lines and returns 0 on success, or -1 when folderPath is null or any step
        /// throws. tartget picks the destination: EditPrintAnnotation overwrites
        /// PrintHeaderViewModel.PrintTextMonitorList, EditPrintSaisei overwrites
        /// PrintTextSaiseiList, and any other value rebuilds PrintHeaderTextListComp.
        /// </summary>
        public async Task<int> LoadGUISettingPrintHeaderFile(StorageFolder folderPath, string fileName, int tartget, StorageFolder secondFolderPath)
        {
            Profile _profileData = new Profile();
            // A null folderPath returns -1 at once, without trying secondFolderPath.
            if (folderPath != null)
            {
                try
                {

                    try
                    {
                        // GetFileAsync throws FileNotFoundException for a missing file; the catch
                        // below turns that into a read from the second folder.
                        var FileContent = await folderPath.GetFileAsync(fileName);
                        if (FileContent != null)
                        {
                            await _profileData.ReadString(FileContent);
                        }
                        else
                        {
                            // The alias refers to the same Profile object, so ReadString fills
                            // _profileData. Setting the alias to null afterwards leaves
                            // _profileData intact.
                            Profile _profileDataEx = _profileData;
                            var SecondFileContent = await secondFolderPath.GetFileAsync(fileName);
                            await _profileDataEx.ReadString(SecondFileContent);
                            _profileDataEx = null;
                        }
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        // If the file is also missing from secondFolderPath, or secondFolderPath
                        // is null, the exception leaves this inner catch and the outer catch
                        // returns -1.
                        Profile _profileDataEx = _profileData;
                        var SecondFileContent = await secondFolderPath.GetFileAsync(fileName);
                        await _profileDataEx.ReadString(SecondFileContent);
                        _profileDataEx = null;
                    }
                    int strsize = 0;
                    // The two in-place branches never change a list's length. The existing Count
                    // caps how many file lines are used, and lines past that Count are ignored.
                    if (tartget == (int)EditPrintMenuMode.EditPrintAnnotation)
                    {
                        for (int i = 0; i < PrintHeaderViewModel.PrintTextMonitorList.Count; i++)
                        {
                            // The loop stops early when the file has fewer lines than the list.
                            // For example, a 5-entry list and a 3-line file replace entries 0 to
                            // 2, while entries 3 and 4 keep their old text.
                            if (i >= _profileData.strReadString.Length)
                            {
                                break;
                            }
                            strsize = _profileData.strReadString[i].Length;
                            // Each line is cut to at most 60 characters. A 75-character line keeps
                            // its first 60, and a 40-character line is kept whole.
                            if (strsize > 60)
                            {
                                strsize = 60;
                            }
                            // strsize never exceeds the line's length, so the Substring call stays
                            // within range.
                            PrintHeaderViewModel.PrintTextMonitorList[i] = _profileData.strReadString[i].Substring(0, strsize);
                        }
                    }
                    else if (tartget == (int)EditPrintMenuMode.EditPrintSaisei)
                    {
                        for (int i = 0; i < PrintHeaderViewModel.PrintTextSaiseiList.Count; i++)
                        {
                            if (i >= _profileData.strReadString.Length)
                            {
                                break;
                            }
                            strsize = _profileData.strReadString[i].Length;
                            if (strsize > 60)
                            {
                                strsize = 60;
                            }
                            PrintHeaderViewModel.PrintTextSaiseiList[i] = _profileData.strReadString[i].Substring(0, strsize);
                        }
                    }
                    else
                    {
                        // Unlike the branches above, this one clears the list and then appends.
                        // The result holds the smaller of PrintTextSaiseiList.Count and the file's
                        // line count, with the Saisei list's size used as the cap.
                        PrintHeaderTextListComp.Clear();

                        for (int i = 0; i < PrintHeaderViewModel.PrintTextSaiseiList.Count; i++)
                        {
                            if (i >= _profileData.strReadString.Length)
                            {
                                break;
                            }
                            strsize = _profileData.strReadString[i].Length;
                            if (strsize > 60)
                            {
                                strsize = 60;
                            }
                            PrintHeaderTextListComp.Add(_profileData.strReadString[i].Substring(0, strsize));
                        }
                    }
                    _profileData = null;
                    return 0;
                }
                catch (Exception)
                {
                    // Any other failure, such as a missing fallback file or an unreadable profile,
                    // maps to -1. List entries written before the failure stay written.
                    return -1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Same flow as LoadGUISettingPrintHeaderFile, but it fills the annotation lists from
        /// PrintAnnotationViewModel and PrintAnnotationTextListComp. It uses the same return codes,
        /// the same fallback rule and the same 60-character cut.
        /// </summary>
        public async Task<int> LoadGUISettingPrintAnnotationFile(StorageFolder folderPath, string fileName, int tartget, StorageFolder secondFolderPath)
        {
            Profile _profileData = new Profile();
            if (folderPath != null)
            {

                try
                {
                    // A missing file in folderPath falls through to secondFolderPath, the same as
                    // in the header loader.
                    try
                    {
                        var FileContent = await folderPath.GetFileAsync(fileName);
                        if (FileContent != null)
                        {
                            await _profileData.ReadString(FileContent);
                        }
                        else
                        {
                            Profile _profileDataEx = _profileData;
                            var SecondFileContent = await secondFolderPath.GetFileAsync(fileName);
                            await _profileDataEx.ReadString(SecondFileContent);
                            _profileDataEx = null;
                        }
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        // The alias shares the Profile instance, so this read fills _profileData,
                        // which the loops below use.
                        Profile _profileDataEx = _profileData;
                        var SecondFileContent = await secondFolderPath.GetFileAsync(fileName);
                        await _profileDataEx.ReadString(SecondFileContent);
                        _profileDataEx = null;
                    }

                    int strsize = 0;
                    // EditPrintAnnotation overwrites the monitor list in place, up to its current
                    // Count and the file's line count.
                    if (tartget == (int)EditPrintMenuMode.EditPrintAnnotation)
                    {
                        for (int i = 0; i < PrintAnnotationViewModel.PrintTextMonitorList.Count; i++)
                        {
                            if (i >= _profileData.strReadString.Length)
                            {
                                break;
                            }
                            strsize = _profileData.strReadString[i].Length;
                            if (strsize > 60)
                            {
                                strsize = 60;
                            }
                            PrintAnnotationViewModel.PrintTextMonitorList[i] = _profileData.strReadString[i].Substring(0, strsize);
                        }
                    }
                    else if (tartget == (int)EditPrintMenuMode.EditPrintSaisei)
                    {
                        for (int i = 0; i < PrintAnnotationViewModel.PrintTextSaiseiList.Count; i++)
                        {
                            if (i >= _profileData.strReadString.Length)
                            {
                                break;
                            }
                            strsize = _profileData.strReadString[i].Length;
                            if (strsize > 60)
                            {
                                strsize = 60;
                            }
                            PrintAnnotationViewModel.PrintTextSaiseiList[i] = _profileData.strReadString[i].Substring(0, strsize);
                        }
                    }
                    else
                    {
                        // Cleared first, so the comp list holds only this file's lines, capped by
                        // PrintAnnotationViewModel.PrintTextSaiseiList.Count.
                        PrintAnnotationTextListComp.Clear();

                        for (int i = 0; i < PrintAnnotationViewModel.PrintTextSaiseiList.Count; i++)
                        {
                            if (i >= _profileData.strReadString.Length)
                            {
                                break;
                            }
                            strsize = _profileData.strReadString[i].Length;
                            if (strsize > 60)
                            {
                                strsize = 60;
                            }
                            PrintAnnotationTextListComp.Add(_profileData.strReadString[i].Substring(0, strsize));
                        }
                    }
                    _profileData = null;
                    return 0;
                }
                catch (Exception)
                {
                    // A failure after some entries were written leaves those entries in place.
                    return -1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Footer counterpart of LoadGUISettingPrintHeaderFile, writing to PrintFooterViewModel and
        /// PrintFooterTextListComp. It returns 0 on success and -1 when folderPath is null, when
        /// both files are missing or when a read fails.
        /// </summary>
        public async Task<int> LoadGUISettingPrintFooterFile(StorageFolder folderPath, string fileName, int tartget, StorageFolder secondFolderPath)
        {
            Profile _profileData = new Profile();
            if (folderPath != null)
            {

                try
                {
                    try
                    {
                        // A file missing from the first folder raises FileNotFoundException, which
                        // the catch below handles by reading from secondFolderPath.
                        var FileContent = await folderPath.GetFileAsync(fileName);
                        if (FileContent != null)
                        {
                            await _profileData.ReadString(FileContent);
                        }
                        else
                        {
                            Profile _profileDataEx = _profileData;
                            var SecondFileContent = await secondFolderPath.GetFileAsync(fileName);
                            await _profileDataEx.ReadString(SecondFileContent);
                            _profileDataEx = null;
                        }
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        // A null secondFolderPath or a file missing there too escapes to the outer
                        // catch.
                        Profile _profileDataEx = _profileData;
                        var SecondFileContent = await secondFolderPath.GetFileAsync(fileName);
                        await _profileDataEx.ReadString(SecondFileContent);
                        _profileDataEx = null;
                    }

                    int strsize = 0;
                    // The target values match those in the header and annotation loaders, so one
                    // EditPrintMenuMode value selects the same kind of list in all three.
                    if (tartget == (int)EditPrintMenuMode.EditPrintAnnotation)
                    {
                        for (int i = 0; i < PrintFooterViewModel.PrintTextMonitorList.Count; i++)
                        {
                            if (i >= _profileData.strReadString.Length)
                            {
                                break;
                            }
                            strsize = _profileData.strReadString[i].Length;
                            if (strsize > 60)
                            {
                                strsize = 60;
                            }
                            PrintFooterViewModel.PrintTextMonitorList[i] = _profileData.strReadString[i].Substring(0, strsize);
                        }
                    }
                    else if (tartget == (int)EditPrintMenuMode.EditPrintSaisei)
                    {
                        for (int i = 0; i < PrintFooterViewModel.PrintTextSaiseiList.Count; i++)
                        {
                            if (i >= _profileData.strReadString.Length)
                            {
                                break;
                            }
                            strsize = _profileData.strReadString[i].Length;
                            if (strsize > 60)
                            {
                                strsize = 60;
                            }
                            PrintFooterViewModel.PrintTextSaiseiList[i] = _profileData.strReadString[i].Substring(0, strsize);
                        }
                    }
                    else
                    {
                        // Rebuilt from scratch each call, so stale footer lines from an earlier
                        // load don't remain.
                        PrintFooterTextListComp.Clear();

                        // The count cap comes from PrintFooterViewModel.PrintTextSaiseiList, not
                        // from PrintFooterTextListComp, which is empty at this point.
                        for (int i = 0; i < PrintFooterViewModel.PrintTextSaiseiList.Count; i++)
                        {
                            if (i >= _profileData.strReadString.Length)
                            {
                                break;
                            }
                            strsize = _profileData.strReadString[i].Length;
                            if (strsize > 60)
                            {
                                strsize = 60;
                            }
                            PrintFooterTextListComp.Add(_profileData.strReadString[i].Substring(0, strsize));
                        }
                    }
                    _profileData = null;
                    return 0;
                }
                catch (Exception)
                {
                    return -1;
                }
            }
            // Reached only when folderPath is null; nothing is read and no list is touched.
            return -1;
        }


    }
}
