/*
 * Rebuilds the record file for a folder. Record.xml is deleted there, then recreated through
 * DetailSettingViewModel.CreateFile, first in the folder itself and, if that throws, in a "Record"
 * subfolder that is opened or created beneath it.
 */
using MathNet.Numerics;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using Omniace.Views;
using Prism.Commands;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using RA3100FileConverterWPF;
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Windows.Data.Xml.Dom;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.AccessCache;
using Windows.Storage.Pickers;
using Windows.Storage.Pickers.Provider;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using static Omniace.Models.Constant;
using static Omniace.UserControls.UctlRestorSelectionDialog;
using UwpGBM;
using Windows.Foundation.Metadata;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
		private async Task SaveFileToRecordDataFolder(StorageFolder recordFolderName)
		{
			bool recpath = false;

			//レコード
			DeleteFileSafe(recordFolderName, "Record.xml");

			StorageFolder recordFolder;
			// The folder is reopened from its Path, so the StorageFolder passed in is used only
			// for its path and for the delete above.
			try
			{
				recordFolder = await StorageFolder.GetFolderFromPathAsync(recordFolderName.Path);
				await DetailSettingViewModel.CreateFile(recordFolder, "Record.xml");
				recpath = true;
			}
			catch
			{
				try
				{
					var folder = await StorageFolder.GetFolderFromPathAsync(recordFolderName.Path);
					// OpenIfExists reuses an existing Record subfolder instead of failing, so a
					// repeat call lands in the same place. If this second attempt also throws, the
					// exception is caught and the method returns without a file.
					recordFolder = await folder.CreateFolderAsync("Record", CreationCollisionOption.OpenIfExists);
					await DetailSettingViewModel.CreateFile(recordFolder, "Record.xml");

					recpath = true;
				}
				catch (Exception e)
				{
				}
			}
		}
    }
}
