/*
 * Refreshes the footer thumbnail and cursor texts for whichever display state is active, and lets
 * the user pick a recording folder to load. upDateUISettings branches on GUIDisplayState and
 * pushes the string and index updates onto the UI thread through Dispatcher.RunAsync. It reads the
 * thumbnail and cursor-manager objects that match that state. selectRecordForLoad asks for a
 * folder and checks its name and subfolder. It remembers a valid folder in the most-recently-used
 * list, then awaits GetStorageFolder, and ends by refreshing button enablement whatever happened.
 */
using System;
using System.Text;
using System.Threading.Tasks;

using Prism.Commands;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using System.Diagnostics;
using Windows.Foundation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Popups;
using Windows.System;
using Windows.System.Threading;
using Microsoft.Toolkit.Uwp.UI.Controls;
using System.Xml.Serialization;
using System.IO;
using System.Threading;
using Windows.Storage;
using Windows.Storage.Search;

using Omniace.Models;
using Omniace.Views;
using Omniace.Modules;
using Windows.UI.Core;
using Window = Windows.UI.Xaml.Window;
using Windows.Storage.Pickers;
using Windows.UI.Xaml;
using System.IO.Compression;
using Omniace.ViewModels;
using Windows.Devices.Portable;
using Windows.System.Threading.Core;
using Windows.ApplicationModel.Resources;
using Windows.Storage.AccessCache;

namespace Omniace.ViewModels
{
    /// <summary>
    /// メイン画面の ViewModel クラスです。
    /// </summary>
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// upDateUISettings関数条件分
        /// </summary>
        private async void upDateUISettings()
        {
            //モニター状態
            switch (GUIDisplayState)
            {
                // Record state: the bound properties are set inside the dispatcher callback so
                // they change on the UI thread. Because the method is async void, callers cannot
                // await this update; the await only keeps the rest of the method in order.
                case GUIDisplayStateEnum.Record:
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        if (FooterThumbnail.TargetChannel != null)
                        {
                            // Slot numbers are stored from zero but shown from one, so
                            // TargetChannelSlotNo 0 becomes "1", passed with the channel's
                            // ChNoForView.
                            SelectedThumbnailChString = Channel.MakeChNumberText(
                                (FooterThumbnail.TargetChannelSlotNo + 1).ToString(), FooterThumbnail.TargetChannel.ChNoForView);
                            // The scale is shown as a fraction, e.g. Scale 4 gives "1/4".
                            SelectedThumbnailScaleString = "1/" + FooterThumbnail.Scale.ToString();
                            try
                            {
                                // The selector index is worked out from the thumbnail's scale
                                // through its enum value; any exception during that lookup falls
                                // back to index 0 instead of leaving a stale index.
                                ThumbnailSelectScaleIndex = GetThumbnailScaleIndex(GetThumbnailScaleEnum(FooterThumbnail));
                            }
                            catch (Exception)
                            {
                                ThumbnailSelectScaleIndex = 0;
                            }
                        }
                        else
                        {
                            // With no target channel, both texts show the "---" placeholder and
                            // the scale selector resets to index 0.
                            SelectedThumbnailChString = "---";
                            SelectedThumbnailScaleString = "---";
                            ThumbnailSelectScaleIndex = 0;
                        }
                        //モニターカーソル
                        if (YtCursorManagerMonitor.TargetChannel != null)
                        {
                            CursorTargetChannelString = Channel.MakeChNumberText(
                                (YtCursorManagerMonitor.TargetChannelSlotNo + 1).ToString(), YtCursorManagerMonitor.TargetChannel.ChNoForView);
                        }
                        else
                        {
                            CursorTargetChannelString = "---";
                        }
                    });
                    break;

                // Monitor state repeats the Record thumbnail logic. Here the cursor manager itself
                // is also null-checked, and a null manager shows "---".
                case GUIDisplayStateEnum.Monitor:
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        if (FooterThumbnail.TargetChannel != null)
                        {
                            SelectedThumbnailChString = Channel.MakeChNumberText(
                                (FooterThumbnail.TargetChannelSlotNo + 1).ToString(), FooterThumbnail.TargetChannel.ChNoForView);
                            SelectedThumbnailScaleString = "1/" + FooterThumbnail.Scale.ToString();
                            try
                            {
                                ThumbnailSelectScaleIndex = GetThumbnailScaleIndex(GetThumbnailScaleEnum(FooterThumbnail));
                            }
                            catch (Exception)
                            {
                                ThumbnailSelectScaleIndex = 0;
                            }
                        }
                        else
                        {
                            SelectedThumbnailChString = "---";
                            SelectedThumbnailScaleString = "---";
                            ThumbnailSelectScaleIndex = 0;
                        }
                        //モニターカーソル
                        if (YtCursorManagerMonitor != null)
                        {
                            if (YtCursorManagerMonitor.TargetChannel != null)
                            {
                                CursorTargetChannelString = Channel.MakeChNumberText(
                                    (YtCursorManagerMonitor.TargetChannelSlotNo + 1).ToString(), YtCursorManagerMonitor.TargetChannel.ChNoForView);
                            }
                            else
                            {
                                CursorTargetChannelString = "---";
                            }
                        }
                        else
                        {
                            CursorTargetChannelString = "---";
                        }
                        // Runs inside the same dispatcher callback, after the footer and cursor
                        // strings are set, so it also executes on the UI thread.
                        UpdateParameterFromGBM();
                    });
                    break;

                // Replay state reads the FooterThumbnailforSaisei and YtCursorManagerReplay
                // objects instead of the monitor ones.
                case GUIDisplayStateEnum.Replay:
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        if (FooterThumbnailforSaisei.TargetChannel != null)
                        {
                            SelectedThumbnailChString = Channel.MakeChNumberText(
                                (FooterThumbnailforSaisei.TargetChannelSlotNo + 1).ToString(), FooterThumbnailforSaisei.TargetChannel.ChNoForView);
                            // The scale text in replay is "1/" plus the localized "Overall_"
                            // resource string, not the thumbnail's numeric scale.
                            // ThumbnailSelectScaleIndexForSaisei is left unchanged in this branch.
                            SelectedThumbnailScaleString = "1/" + ResourceLoader.GetForViewIndependentUse().GetString("Overall_");
                        }
                        else
                        {
                            SelectedThumbnailChString = "---";
                            SelectedThumbnailScaleString = "---";
                            // Only the no-channel branch resets the replay scale index, here to 4.
                            ThumbnailSelectScaleIndexForSaisei = 4;
                        }
                        //モニターカーソル
                        if (YtCursorManagerReplay != null)
                        {
                            if (YtCursorManagerReplay.TargetChannel != null)
                            {
                                CursorTargetChannelString = Channel.MakeChNumberText(
                                    (YtCursorManagerReplay.TargetChannelSlotNo + 1).ToString(), YtCursorManagerReplay.TargetChannel.ChNoForView);
                            }
                            else
                            {
                                CursorTargetChannelString = "---";
                            }
                        }
                    });
                    break;

                // Any other display state leaves all texts as they are.
                default:
                    break;
            }
        }


        /// <summary>
        /// SelectRecFIleForLoad 条件分
        /// </summary>
        public async void selectRecordForLoad()
        {
            // Folder selection for loading recordings; the picker starts at the desktop.
            FolderPicker openPicker = new FolderPicker();
            // デスクトップを開く
            openPicker.SuggestedStartLocation = PickerLocationId.Desktop;
            // Adds "*" so the filter allows any file type; a folder picker needs at least one
            // filter entry before it can be shown.
            openPicker.FileTypeFilter.Add("*");
            //フォルダ選択ボタン表示文字.
            openPicker.CommitButtonText = ResourceLoader.GetForViewIndependentUse().GetString("SelectFolder");
            // フォルダ取得
            StorageFolder folder = null;
            bool hasError = false;
            try
            {
                // Returns null when the user cancels, which skips validation and goes straight to
                // the button update at the end.
                folder = await openPicker.PickSingleFolderAsync();
            }
            catch
            {
                // A failure while picking shows the error dialog below; folder stays null, so no
                // further checks run.
                hasError = true;
            }
            if (hasError)
            {
                await OpenErrSelRecFolderDialog(ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectRA3100Folder"));
            }

            if (folder != null)
            {
                StorageFolder tempFolder = null;
                try
                {
                    // GetFolderAsync throws when the subfolder is missing, so the catch turns "not
                    // found" into a null tempFolder.
                    tempFolder = await folder.GetFolderAsync(Constant.RecordFolderName);
                }
                catch
                {
                    tempFolder = null;
                }

                // Both conditions must hold. The folder name must equal "RA3100" exactly, with a
                // case-sensitive comparison, and the record subfolder must exist.
                if (folder.Name == "RA3100" && tempFolder != null)
                {
                    //参照履歴にSAVEフォルダを残す.
                    StorageApplicationPermissions.MostRecentlyUsedList.AddOrReplace("SelectedRecordFolder", folder);
                    // The MostRecentlyUsedList entry under the "SelectedRecordFolder" token keeps
                    // access to the folder across app sessions. It is stored before
                    // GetStorageFolder is awaited.
                    await GetStorageFolder();
                }
                else
                {
                    //RA3100フォルダではない場合はエラーメッセージを表示.
                    if (folder.Name != "RA3100")
                    {
                        // A wrong folder name takes precedence, so this message appears even if
                        // the record subfolder exists.
                        await OpenErrSelRecFolderDialog(ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectRA3100Folder"));
                    }
                    else
                    {
                        //Dataフォルダがない場合はエラーメッセージを表示.
                        await OpenErrSelRecFolderDialog(ResourceLoader.GetForViewIndependentUse().GetString("ThereIsNoRecordSubFolder"));
                    }
                }
            }
            // Runs on every path, including cancel, picker failure and invalid folders, so button
            // states always reflect the current outcome.
            UpdateSettingBtnEnabled();
        }
    }
}
