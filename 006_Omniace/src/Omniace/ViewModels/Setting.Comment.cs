/*
 * Reads and writes ten comment strings kept in the Comment section of GUISettingComment.ini, using
 * Profile to parse and write the INI data. Loading tries the given folder first and falls back to
 * the second folder when the file is not found there, while saving writes to SettingFolder. Both
 * methods swallow every exception, so a failed load leaves the SettingComment properties as they
 * were and a failed save raises no error.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Xaml;

using Omniace.Models;
using Windows.Storage;
using System.IO;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// Comment 設定の読込を行います。
        /// </summary>
        /// <param name="folderPath"></param>
        private async Task LoadSettingComment(StorageFolder folderPath, StorageFolder secondFolderPath = null)
        {
            try
            {
                Profile profile = new Profile();
                // A null primary folder ends the load at once, even when a second folder was
                // passed, so nothing is read.
                if (folderPath == null)
                {
                    return;
                }
                // GetFileAsync throws FileNotFoundException when the file is missing, so the catch
                // below is the usual route to the second folder; if secondFolderPath is null
                // there, the resulting exception reaches the outer catch and no property changes.
                try
                {
                    if (await folderPath.GetFileAsync(@"GUISettingComment.ini") != null)
                    {
                        await profile.Open(await folderPath.GetFileAsync(@"GUISettingComment.ini"));
                    }
                    else
                    {
                        await profile.Open(await secondFolderPath.GetFileAsync(@"GUISettingComment.ini"));
                    }
                }
                catch (FileNotFoundException)
                {
                    await profile.Open(await secondFolderPath.GetFileAsync(@"GUISettingComment.ini"));
                }

                // Keys "1" to "10" map in order to SettingComment1 to SettingComment10, and a
                // missing key yields an empty string.
                SettingComment1 = profile.GetProfileStringValue("Comment", "1", string.Empty);
                SettingComment2 = profile.GetProfileStringValue("Comment", "2", string.Empty);
                SettingComment3 = profile.GetProfileStringValue("Comment", "3", string.Empty);
                SettingComment4 = profile.GetProfileStringValue("Comment", "4", string.Empty);
                SettingComment5 = profile.GetProfileStringValue("Comment", "5", string.Empty);
                SettingComment6 = profile.GetProfileStringValue("Comment", "6", string.Empty);
                SettingComment7 = profile.GetProfileStringValue("Comment", "7", string.Empty);
                SettingComment8 = profile.GetProfileStringValue("Comment", "8", string.Empty);
                SettingComment9 = profile.GetProfileStringValue("Comment", "9", string.Empty);
                SettingComment10 = profile.GetProfileStringValue("Comment", "10", string.Empty);

                profile = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Comment 設定の書込を行います。
        /// </summary>
        async Task SaveSettingComment()
        {
            try
            {
                Profile profile = new Profile();

                // Each value passes through Profile.Encode before it is stored, so the file holds
                // the encoded form, not the raw text.
                profile.SetProfileValue("Comment", "1", Profile.Encode(SettingComment1));
                profile.SetProfileValue("Comment", "2", Profile.Encode(SettingComment2));
                profile.SetProfileValue("Comment", "3", Profile.Encode(SettingComment3));
                profile.SetProfileValue("Comment", "4", Profile.Encode(SettingComment4));
                profile.SetProfileValue("Comment", "5", Profile.Encode(SettingComment5));
                profile.SetProfileValue("Comment", "6", Profile.Encode(SettingComment6));
                profile.SetProfileValue("Comment", "7", Profile.Encode(SettingComment7));
                profile.SetProfileValue("Comment", "8", Profile.Encode(SettingComment8));
                profile.SetProfileValue("Comment", "9", Profile.Encode(SettingComment9));
                profile.SetProfileValue("Comment", "10", Profile.Encode(SettingComment10));

                // The target is SettingFolder, which need not be the folder the comments were
                // loaded from.
                await profile.Save(SettingFolder, @"GUISettingComment.ini");
            }
            catch { }
        }
    }
}
