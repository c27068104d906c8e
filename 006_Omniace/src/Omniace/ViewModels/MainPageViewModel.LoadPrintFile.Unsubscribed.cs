/*
 * Reads the print-text settings file from the given folder and hands the parsed profile to the
 * loader that matches its format number, passing the target through unchanged.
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
    public partial class MainPageViewModel
    {
        async Task LoadGUISettingPrintFile(StorageFolder folderPath, int target)
        {
            Profile profileData = null;
            int format = 0;
            var tuple = await Utility.OpenSettingFile(_guiSettingPrint, folderPath);
            profileData = tuple.Item1;
            format = tuple.Item2;
            if (profileData != null)
            {
                // Format 0 or 1 goes to the 1_0 loader and any larger number, such as 2, to the
                // 2_0 loader. A null profile loads nothing.
                if (format <= 1)
                {
                    LoadGUISettingPrintFile1_0(profileData, target);
                }
                else
                {
                    LoadGUISettingPrintFile2_0(profileData, target);
                }
            }

        }

    }
}
