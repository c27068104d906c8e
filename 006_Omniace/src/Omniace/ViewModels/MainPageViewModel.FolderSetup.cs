/*
 * Chooses, creates and restores the folders the main page reads and writes, depending on the
 * application mode. In viewer mode the user picks a parent folder, and a fixed-name root with five
 * subfolders is created under it. The root is stored in the most-recently-used list under the key
 * "SelectedRecordFolder", and Initialize reads that key back on later starts. In the other mode
 * the folders come from fixed paths, with the record folder on drive D. Initialize sets DataFolder
 * and RecordFolder first, then builds three RecordedDataFile objects over RecordFolder.
 */
using System;
using System.Threading.Tasks;
using Prism.Windows.Mvvm;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.Storage.AccessCache;
using Omniace.Models;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        ///     録画データ格納フォルダ選択ボタンクリック時の処理
        /// </summary>
        /// <returns></returns>
        public async void OnClickDataSelBtn()
        {
            // フォルダ選択ダイアログを開く
            var folderPicker = new Windows.Storage.Pickers.FolderPicker();
            // The commit button text is read from the resource "CreateFolder", because confirming
            // the picker leads straight to creating folders.
            folderPicker.SuggestedStartLocation = Windows.Storage.Pickers.PickerLocationId.Desktop;
            folderPicker.FileTypeFilter.Add("*");
            folderPicker.CommitButtonText = ResourceLoader.GetForViewIndependentUse().GetString("CreateFolder");
            string str;
            StorageFolder folder = null;
            // A picker failure only shows the error dialog; folder stays null, so the creation
            // block below is skipped.
            try
            {
                // 選択したフォルダの情報を取得する
                folder = await folderPicker.PickSingleFolderAsync();
            }
            catch (Exception)
            {
                // フォルダ選択ダイアログで選択完了時にエラーが発生した場合

                // ダイアログ表示
                str = ResourceLoader.GetForViewIndependentUse().GetString("CreationFailedRA3100Folder");
                await OpenErrSelRecFolderDialog(str);
            }

            // The picker returns null when the user cancels, so cancelling ends the method without
            // a dialog.
            if (folder != null)
            {
                // Any failure while creating a folder lands in the catch below and shows the same
                // error dialog; folders created before the failure stay on disk.
                try
                {
                    // "RA3100"フォルダを作り、
                    // "RA3100"フォルダの直下に"Record","Screenshot","Env","CSV","PDF"フォルダを作る
                    StorageFolder RA3100Folder = await folder.CreateFolderAsync("RA3100", CreationCollisionOption.OpenIfExists);
                    StorageFolder pFolder = await RA3100Folder.CreateFolderAsync(Omniace.Models.Constant.RecordFolderName, CreationCollisionOption.OpenIfExists); // 録画データ格納フォルダ
                    await RA3100Folder.CreateFolderAsync(Omniace.Models.Constant.ScreenshotExportFolderName, CreationCollisionOption.OpenIfExists);
                    await RA3100Folder.CreateFolderAsync(Omniace.Models.Constant.EnvFolderName, CreationCollisionOption.OpenIfExists);
                    await RA3100Folder.CreateFolderAsync(Omniace.Models.Constant.CsvFolderName, CreationCollisionOption.OpenIfExists);
                    await RA3100Folder.CreateFolderAsync(Omniace.Models.Constant.PdfFolderName, CreationCollisionOption.OpenIfExists);

                    // The registration and refresh below run only when both the root and the
                    // record folder report their expected names; otherwise the error dialog is
                    // shown.
                    if (RA3100Folder.Name == "RA3100" && pFolder.Name == Omniace.Models.Constant.RecordFolderName)
                    {
                        // 正しいフォルダを選択し、正常に作成できた場合

                        // フォルダを最近使用したリストに登録する
                        StorageApplicationPermissions.MostRecentlyUsedList.AddOrReplace("SelectedRecordFolder", RA3100Folder);
                        // The refresh and the button-state update run only after the MRU entry has
                        // been written, so they follow the newly registered folder.
                        await GetStorageFolder();
                        UpdateSettingBtnEnabled();
                    }
                    else
                    {
                        // 正常に作成できない場合

                        // ダイアログ表示
                        str = ResourceLoader.GetForViewIndependentUse().GetString("CreationFailedRA3100Folder");
                        await OpenErrSelRecFolderDialog(str);
                    }
                }
                catch (Exception)
                {
                    // ダイアログ表示
                    str = ResourceLoader.GetForViewIndependentUse().GetString("CreationFailedRA3100Folder");
                    await OpenErrSelRecFolderDialog(str);
                }
            }
        }

        /// <summary>
        /// 各フォルダ情報を用意
        /// </summary>
        public async Task Initialize()
        {
            // Viewer mode depends on the folder the user chose earlier; any other mode uses fixed
            // system paths.
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                try
                {
                    // StorageApplicationPermissionsのMostRecentlyUsedListから
                    // 録画データ格納フォルダ情報の取得を試みる
                    DataFolder = await StorageApplicationPermissions.MostRecentlyUsedList.GetFolderAsync("SelectedRecordFolder").AsTask().ConfigureAwait(true);
                }
                catch (Exception)
                {
                    DataFolder = null;
                    DataFolderPath = string.Empty;
                }

                // Every failure branch below ends with RecordFolder null, the select button
                // disabled and an empty path, which keeps the fields consistent.
                if (DataFolder != null)
                {
                    // RA3100 フォルダ の時
                    if (DataFolder.Name == "RA3100")
                    {
                        // 録画データフォルダを取得する
                        try
                        {
                            // The record subfolder must already exist; if it is missing, the catch
                            // resets all four fields.
                            RecordFolder = await DataFolder.GetFolderAsync(Omniace.Models.Constant.RecordFolderName).AsTask().ConfigureAwait(true);

                            DataSelBtnIsEnabled = true;
                            // The path is shown in parentheses in this mode; for example, a root
                            // at C:\Data\Root is shown as "(C:\Data\Root)".
                            DataFolderPath = "(" + DataFolder.Path + ")";
                            OnChangeDataFolder();
                        }
                        catch (Exception)
                        {
                            DataFolder = null;
                            RecordFolder = null;
                            DataSelBtnIsEnabled = false;
                            DataFolderPath = string.Empty;
                        }
                    }
                    else
                    {
                        DataFolder = null;
                        RecordFolder = null;
                        DataSelBtnIsEnabled = false;
                        DataFolderPath = string.Empty;
                    }
                }
                else
                {
                    RecordFolder = null;
                    DataSelBtnIsEnabled = false;
                    DataFolderPath = string.Empty;
                }

                // ローカルパラメータフォルダ取得
                ParameterFolder = await Windows.Storage.StorageFolder.GetFolderFromPathAsync(ApplicationData.Current.LocalFolder.Path + @"\" + "Parameter").AsTask().ConfigureAwait(true);

                // ローカルユーザ設定フォルダ取得
                SettingFolder = await Models.Utility.CreateFolderAsyncRetry(Windows.Storage.ApplicationData.Current.LocalFolder, "User", CreationCollisionOption.OpenIfExists).ConfigureAwait(true);
            }
            else
            {
                // パラメータフォルダ取得
                ParameterFolder = await Windows.Storage.StorageFolder.GetFolderFromPathAsync(Omniace.Models.Constant.ParameterFolder).AsTask().ConfigureAwait(true);

                // 設定フォルダ取得
                StorageFolder caseFolder = await Windows.Storage.StorageFolder.GetFolderFromPathAsync(Omniace.Models.Constant.RAFolder).AsTask().ConfigureAwait(true);
                // The settings folder is created under the fixed case folder if it is absent.
                SettingFolder = await Models.Utility.CreateFolderAsyncRetry(caseFolder, Omniace.Models.Constant.SettingFolderName, CreationCollisionOption.OpenIfExists).ConfigureAwait(true);

                // Dドライブ
                DataFolder = await Windows.Storage.StorageFolder.GetFolderFromPathAsync("D:").AsTask().ConfigureAwait(true);

                // 設備固有データフォルダ作成
                RecordFolder = await Models.Utility.CreateFolderAsyncRetry(DataFolder, Omniace.Models.Constant.RecordFolderName, CreationCollisionOption.OpenIfExists).ConfigureAwait(true);

                // In this mode the path is shown without parentheses, unlike the viewer-mode path.
                DataSelBtnIsEnabled = true;
                DataFolderPath = DataFolder?.Path;
            }

            // ファイル作成
            prtFile = new RecordedDataFile(RecordFolder);
            ssdFile = new RecordedDataFile(RecordFolder);
            ssdFile2 = new RecordedDataFile(RecordFolder);

            // ビューワモードの時は記録済みデータの選択フォルダ名を設定する
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                // This runs last in viewer mode, after the file objects exist, and passes an empty
                // name and false.
                await SetRecDataSelectedFolderName(string.Empty, false);
            }
        }

        /// <summary>
        /// ウェイト付き設定
        /// </summary>
        /// <returns></returns>
        private async Task<int> SetCheckRecParamWithWait()
        {
            // Passes the fixed argument 2000 and returns the int result of SetCheckRecParam
            // unchanged.
            return await SetCheckRecParam(2000);
        }

        public async void BeforeCloseForCancel()
        {
            // In viewer mode the changed-data check runs first, before the replay controller is
            // disposed and the close is confirmed.
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                await CheckSaiseiDataChangedDialog();
            }

            // 再生コントローラ停止
            await FooterThumbnailforSaisei.DisposeForReplay();

            await Views.MainPage.ConfirmClose();
        }
    }
}
