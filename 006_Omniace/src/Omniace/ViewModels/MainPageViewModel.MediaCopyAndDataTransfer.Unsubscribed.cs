/*
 * Handles property-change and record-lifecycle notifications from the device status objects, the
 * portable storage manager, the printer parameters and this view model itself. The handlers choose
 * record and replay background colours, rename and merge record folders after a recording, and
 * reload settings when portable storage appears. They also load or rebuild the sheet settings when
 * the setting folder changes and copy each data-transfer property into DataTransfer. State is
 * shared through the folder properties (RecordFolder, SettingRecordFolder,
 * RecDataSelectedFolderFile), the two Sheet objects and MetaData, so several handlers rely on
 * those being set first. ChangeTrigSyncMode rebuilds both sheets from a trigger-sync text file in
 * the parameter folder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using Windows.Storage;
using RA3100FileConverterWPF;
using Windows.ApplicationModel.Core;
using Windows.UI;
using Windows.UI.Core;
using System.Xml.Serialization;
using Windows.Storage.AccessCache;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Media;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Net;
using Windows.Networking;
using Windows.Networking.Sockets;
using Windows.Storage.Streams;
using Windows.Media.Playback;
using ICSharpCode.SharpZipLib.Zip;
using UwpGBM;
using Windows.Graphics.Printing;
using Windows.UI.Xaml.Printing;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Popups;
using Omniace.Models;
using Omniace.UserControls;
using DataGridSb = System.Text.StringBuilder;
using DataGridSimpleWkInf = Omniace.Models.SimpleRecordDataInfoForList;
namespace Omniace.ViewModels
{
    // Handlers of another product's record-folder, metadata and data-transfer subsystems (ConstDef, MyFolder, Info,
    // RawFolder, RunCommands, MetaData, DataTransfer, SheetSetting.DataWriter …), none of which exists in this
    // repository; nothing subscribes these handlers. Moved here from MainPageViewModel.MediaCopyAndDataTransfer.cs and left out of the build.
    public partial class MainPageViewModel
    {
        /// <summary>
        /// Each IsHiM change picks the record background for one of four data types: High is 16,
        /// 16, 16, Low 8, 8, 8, High_Low 10, 10, 10, and Mid R 15, G 0, B 16 (the initializers list
        /// B before G). Any other IsHiM value keeps the previous colour.
        /// </summary>
        private async void RA3100_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsHiM")
            {
                if(RA3100.IsHiM == ConstDef.DataTypeWhich.High)
                {
                    ViewModels.MainPageViewModel.RecordBackgroundColor = new Windows.UI.Color { A = 255, R = 16, B = 16, G = 16 };
                }
                else if (RA3100.IsHiM == ConstDef.DataTypeWhich.Mid)
                {
                    ViewModels.MainPageViewModel.RecordBackgroundColor = new Windows.UI.Color { A = 255, R = 15, B = 16, G = 0 };
                }
                else if (RA3100.IsHiM == ConstDef.DataTypeWhich.Low)
                {
                    ViewModels.MainPageViewModel.RecordBackgroundColor = new Windows.UI.Color { A = 255, R = 8, B = 8, G = 8 };
                }
                else if (RA3100.IsHiM == ConstDef.DataTypeWhich.High_Low)
                {
                    ViewModels.MainPageViewModel.RecordBackgroundColor = new Windows.UI.Color { A = 255, R = 10, B = 10, G = 10 };
                }
            }
            // When IsLoading2 turns false, the replay colour is chosen and the brush rebuilt. The
            // true branch changes only the colour, not the brush.
            if (e.PropertyName == "IsLoading2")
            {
                //リプレイ時の背景色の設定を行う
                if (!RA3100.IsLoading2)
                {

                    //シート用レイヤー画像ファイルが存在しない場合は背景を黒にする
                    if ((! File.Exists(Path.Combine(RecDataSelectedFolderFile.Path, RA3100Status.Mouseon.XmlFileName + ".png"))) && (RA3100.TkksFile.IndexOf(".~") == -1))
                    {
                        // This default is set only when the sheet layer image is missing and
                        // TkksFile contains no ".~". Any of the four IsHiM matches below replaces
                        // it, so it lasts only for other IsHiM values.
                        ReplayBackgroundColor = new Color() { A = 255, R = 8, G = 8, B = 8 }; //デフォルト色
                    }

                    if (RA3100.IsHiM == ConstDef.DataTypeWhich.High)
                    {
                        // Replay colours follow the same four-way choice with other values, e.g.
                        // High gives 64, 64, 64 and Mid gives R 0, G 0, B 64.
                        ViewModels.MainPageViewModel.ReplayBackgroundColor = new Windows.UI.Color { A = 255, R = 64, B = 64, G = 64 };
                    }
                    else if (RA3100.IsHiM == ConstDef.DataTypeWhich.Mid)
                    {
                        ViewModels.MainPageViewModel.ReplayBackgroundColor = new Windows.UI.Color { A = 255, R = 0, B = 64, G = 0 };
                    }
                    else if (RA3100.IsHiM == ConstDef.DataTypeWhich.Low)
                    {
                        ViewModels.MainPageViewModel.ReplayBackgroundColor = new Windows.UI.Color { A = 255, R = 8, B = 8, G = 8 };
                    }
                    else if (RA3100.IsHiM == ConstDef.DataTypeWhich.High_Low)
                    {
                        ViewModels.MainPageViewModel.ReplayBackgroundColor = new Windows.UI.Color { A = 255, R = 10, B = 10, G = 10 };
                    }

                    // Runs after every colour choice in this branch, so the brush reflects the
                    // colour just picked.
                    UpdateReplayBackgroundColorBrush();
                }
                else
                {
                    // リプレイ中にロードした場合、背景色がモニタリング時の色に戻っていたので、色の更新処理を追加した.
                    ViewModels.MainPageViewModel.ReplayBackgroundColor = new Windows.UI.Color { A = 255, R = 64, B = 64, G = 64 };
                }


            }
        }
        private async void RA3100Status_RecordFolderCountChangedEvent(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Names the preview image after the setting record folder plus ".png" and passes on the
        /// folder and file names from before the rename, which the event arguments carry.
        /// </summary>
        private async void RA3100Status_RecordClosingEvent1(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            using (var sider = this.SheetSetting.DataWriter)
            {
                // ファイル名
                var now = DateTime.Now;
                var fileName = SettingRecordFolder.Name + ".png";
                sider.RecordPreview(everFirstBackground: true, fileName: fileName, showButton: false, textNextAction: "Rec ▶"
                    , folderNameBefor: e.RecordFolderNameBefor, nameBefor: e.RecordFileNameBefor); // 20220914 更新後のフォルダ名およびファイル名が渡されてくるので、更新前のものを保持し、第4引数に受け渡す

                // 使用時にdispose.
                sider.DetachStream();
            }
        }

        /// <summary>
        /// Builds the end-of-recording message. The paper-out note is added when
        /// ThemalPaperOutEvent is set. The print-pause warning is added only when the pause button
        /// was enabled but not pressed and the output policy is Normal.
        /// </summary>
        private async void RA3100Status_RecordEndEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            // 録画完了メッセージを表示.
            String lStrMwssageBuff;
            lStrMwssageBuff = ConstDef.RecodingControlDefine.CNST_RECORDING_MSG_END;
            if (RA3100.ThemalPaperOutEvent)
            {
                lStrMwssageBuff = lStrMwssageBuff + "\n\n※記録紙終了が処理に含まれてます \n終了のみ反応するため・・・";
            }
            if (!PrintPausePushFlag && RA3100RecordParameter.UsePrintPauseButton && (RA3100RecordParameter.OutputPolicy == RA3100RecordParameter.PrintingPolicy.Normal))
            {
                // Clearing UsePrintPauseButton means the next recording no longer meets this
                // condition unless something sets the flag again, so the warning shows once.
                RA3100RecordParameter.UsePrintPauseButton = false;
                lStrMwssageBuff = lStrMwssageBuff + "\n\n" + ConstDef.RecodingControlDefine.CNST_RECORDING_ERR_MSG_PRINPAUSE;
            }
            // RunAsync queues the dialog on the main view's dispatcher at high priority, so it
            // runs on the UI thread whatever thread raised the event. The operation is not
            // awaited, so the handler returns before the dialog closes.
            CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(CoreDispatcherPriority.High, async () => await Message("RECORDING", lStrMwssageBuff));
        }

        private async void RA3100Status_RecordClosingNotRecordEvent(object sender, RA3100Status.RecordClosingEventArgs e)
        {
            // Without Info there is no status to mark and no folder to rename, so the handler
            // stops here.
            if (Info == null)
                return;

            // 記録時間が記録できない場合は、dateTime.Now.Minuteの値更新される。その場合、選択されている日付だけ更新される。
            // そこで、上記のようなデバイスである場合は、時間以外の情報を更新する。
            var now = DateTime.Now;
            this.Info.RecordDataStatus = ConstDef.RecordDataStatusDefineSet.eNotExist;
            this.Info.Day = now.Day;
            // The name is the day, two hyphens, the hour, one hyphen and the minute: Day 5, Hour
            // 14, Minute 7 gives "5--14-7". Only Day is refreshed here; Hour and Minute keep their
            // stored values.
            this.Info.FolderName = Info.Day + "--" + Info.Hour + "-" + Info.Minute;
            if (Info.Folder != null)
            {
                // The rename runs only when Info already points at a folder.
                RunCommands.ExecuteFolderRename(Info.Folder, Info.FolderName);
            }
        }

        private async void RA3100Status_RecordClosedEvent(object sender, RA3100Status.RecordClosedEventArgs e)
        {
            // Only closings that produced a record are processed; any other closing returns
            // without changes.
            if (e.IsRecord)
            {

                StorageFolder recFolderStart;

                // RA182データフォルダ対応 vvv
                if (Info.RecordType == ConstDef.RecordTypeDefine.Int) // DataUSBを考慮してRootフォルダ取得処理を共通化
                {
                    // Internal records (RecordTypeDefine.Int) use RecordFolder as the root, and
                    // every other record type uses SettingRecordFolder.
                    recFolderStart = RecordFolder;
                }
                else
                {
                    recFolderStart = SettingRecordFolder;
                }
                // ^^^ RA182データフォルダ対応

                var rec2Folder = Info.Folder;

                // record と record2 のフォルダ名更新
                // ※record2 のフォルダは record2 と record / record2 の履歴が記録されたCSV（X.csv）のみ。
                //   フォルダ名の更新によって他のデータにアクセスする可能性を除外する。
                Debug.Print("★ [{0}:{1}] recFolderStart.Name = {2}, recFolderStart.Path = {3}, rec2Folder.Name = {4}",
                    this.GetType().Name, "RA3100Status_RecordClosedEvent",
                    recFolderStart.Name, recFolderStart.Path, rec2Folder.Name);

                // 20200818 会社名とフォルダ名を共に日本語の場合、フォルダ名更新時に
                // ファイルアクセスエラーとなる現象を回避する為、拡張子つきファイルを操作してその中に含まれる同名パスを置換する
                // 処理に変更した
                // 20200820 会社名が日本語の場合にも、フォルダ名に日本語の場合にも起動しない不具合対応
                // 確認した処理順序（新処理は旧ログインXMLに対応）
                // ① シート設定xml
                // ② ユーザー情報 ログインUserNameA.xml
                // ③ ユーザーグループ メタデータxml一覧
                // ④ レコード保存フォルダ
                // ⑤ パラメータフォルダ
                // ⑥ 共通設定フォルダ
                // ② ユーザー情報 ログインXMLA.xml
                // ③ ユーザーグループ メタデータxml一覧
                // ⑤→④ パラメータフォルダ
                // ④→⑤ レコード保存フォルダ
                // ⑥ 共通設定フォルダ

                // data1 フォルダ内の全データ更新 ---vvv
                await UpdateDataByPathAsync(recFolderStart.Path, rec2Folder.Name);
                // ---^^^

                // 本当に元々のrecフォルダは存在しないのか？
                var recNameOld = recFolderStart.Name + ConstDef.FolderRenameDefine.BeforeChangedNameSuffix;
                // TryGetItemAsync returns null instead of throwing when no folder with the
                // suffixed name exists in the parent, so the cast gives null and nothing is
                // deleted.
                var oldRecFolder = await recFolderStart.Parent.TryGetItemAsync(recNameOld) as StorageFolder;
                Debug.Print("★ [{0}:{1}] recNameOld = {2}, oldRecFolder = {3}", this.GetType().Name, "RA3100Status_RecordClosedEvent", recNameOld, oldRecFolder);
                if (oldRecFolder != null)
                {
                    Debug.Print("●『record.old』は存在してるので、削除実行");
                    await oldRecFolder.DeleteAsync();
                }

                // RA182データフォルダ対応 vvv
                if (recFolderStart.Path != RecordFolder.Path)
                {
                    // Merging happens only when the chosen root and RecordFolder have different
                    // paths.
                    RawFolder.Merge(RecordFolder.Path, recFolderStart.Path); // recordフォルダ直下のデータをマージする
                }

                // 10回試行する
                for (int i = 0; i < 10; i++)
                {
                    // There are up to ten attempts, and the first success leaves the loop. Each
                    // failure shows a message and then retries: two failures followed by a success
                    // make three calls and two messages, and ten failures make ten messages with
                    // no metadata saved.
                    try
                    {
                        MetaData.SaveSourceMetadataOnRecDataFolder(Info.SaveToFilename);
                        break;
                    }
                    catch (Exception ex)
                    {
                        Message("CSV MetaData EXTRACTION ERROR", ex.Message);
                    }
                }
                // RA182データフォルダ対応 ^^^
            }
        }

        private async void PortableStorageManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only LoadSettingDelete is handled. The first try block acts only when that value is
            // true; the second runs whichever value it has.
            if (e.PropertyName == "LoadSettingDelete")
            {
                try
                {
                    if (PortableStorageManager.LoadSettingDelete == true)
                    {
                        if (true == UsbDrive.UsbDriveConnectFlg) // State存在判定処理をIF文によるフラグチェックに変更 20220829
                        {
                            // 20211103 ポータブルストレージ接続後にBackgroundColor設定が読み込めなかったので条件追加
                            if (RecDataSelectedFolderFile.Name == ConstDef.UsbDriveStatusDefineSet.InitDataDini ||
                                RecDataSelectedFolderFile.Name == RecordFolderDini)
                            {
                                // With USB connected, settings are applied from the selected data
                                // folder only when its name is one of the two initial-data names;
                                // otherwise nothing is applied. Without USB they come from
                                // SettingFolder when it is set.
                                SetCtrl(RecDataSelectedFolderFile, RecordParameterDini);
                            }
                        }
                        else
                        {
                            if (SettingFolder != null)
                            {
                                SetCtrl(SettingFolder, RecordParameterDini);
                            }
                        }

                        //select USB memory


                        RA3100RecordParameter.SelectDevice = 2;
                        RA3100RecordParameter.MaxSusWorkFile = 48000;


                        RA3100Status.ScreenUpdating = false;
                        int index = RA3100Status.MediaRecordData.Index; // キー：HTTPリクエスト（ビューワなどから）
                        // The language number is cast straight to LanguageSelect, so both sides
                        // must list languages in the same order.
                        RA3100Status.SelectLanguage = (ConstDef.LanguageSelect)RA3100RecordParameter.Language; // 20200819 MediaOmniがRecordSettingの言語指定を反転させていたので反転削除.

                        RecordSettingMedia.SaveRecordSetOnDataFolder();
                    }
                }
                catch (Exception ex)
                {
                    // A failure above is only written to debug output. The colour key and monitor
                    // settings below are still attempted.
                    Debug.Print("★ [{0}:{1}] {2}", "MainPageViewModel", "PortableStorageManager_PropertyChanged", ex);
                }

                try
                {
                    if (SettingFolder != null)
                    {
                        // Packs the three replay colour components into one 0xRRGGBB number: red
                        // 255, green 128, blue 0 gives 0xFF8000 (16744448). Convert.ToUInt32
                        // throws on a negative value, and a component above 255 spills into the
                        // next field, e.g. blue 256 adds one to green.
                        Bitmap.TransColor = (Convert.ToUInt32(BackgroundColor_Red_Replay) << 16) + (Convert.ToUInt32(BackgroundColor_Green_Replay) << 8) + Convert.ToUInt32(BackgroundColor_Blue_Replay);
                        await RunCommands.ExecuteLateralMemoryReadFiles(SettingFolder.Path); // モニタ設定読み込み
                    }
                }
                catch (Exception ex)
                {
                    Debug.Print("★ [{0}:{1}] {2}", "MainPageViewModel", "PortableStorageManager_PropertyChanged", ex);
                }
            }
        }

        /// <summary>
        /// RA3100ではなく RA3100Status が保有する値に対して PropertChanged イベントにバインドする.
        /// さもないとイベントが発生しない.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void RA3100Status_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // 自動保存フラグ更新
            if (e.PropertyName == "StoreRecordData" || e.PropertyName == "X7FileStrageStart")
            {
                // StoreRecordData is a string. "true" turns auto store on, "2" turns it on only
                // while X7FileStrageStart is set, and any other value, null included, turns it
                // off. A change to either property re-evaluates the result.
                if (RA3100Status.StoreRecordData == "true" ||
                        (RA3100Status.StoreRecordData == "2" && RA3100.X7FileStrageStart))
                {
                    IsAutoStoreRecord = true;
                }
                else
                {
                    IsAutoStoreRecord = false;

                }
            }
            // モニタの初回起動判定フラグ更新
            if (e.PropertyName == "MemoryReadSetting")
            {
                // NowMonitoringInit mirrors MemoryReadSetting.
                if (RA3100Status.MemoryReadSetting)
                {
                    this.NowMonitoringInit = true;
                }
                else
                {
                    this.NowMonitoringInit = false;
                }
            }
        }

        /// <summary>
        /// 打出し時間が変更になった時の処理.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void PrinterRecordParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // 記録時間の自動更新の設定変更の場合.
            if (e.PropertyName == ConstDef.PenSelectDefine.AutoDateUpdateName)
            {
                AutoDateUpdate(); // 20210730 記録条件変更時にindex_csv(*)/index_csv.csvを再作成するのは処理が遅すぎるので、新規に記録条件つきcsvを作成して追加する形式に変更
            }
        }

        /// <summary>
        /// プロパティ設定時に更新する.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MainPageViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // GUI側フォルダ.

            // 記録フォルダが空の場合メモリーをセットする.
            if (e.PropertyName == "DataFolder")
            {
                // Each folder property is copied into MyFolder, so code that works with plain
                // paths sees the same location.
                MyFolder.Path = DataFolder.Path;
            }

            // パラメータフォルダが空の場合メモリーをセットする.
            if (e.PropertyName == "ParameterFolder")
            {
                MyFolder.ParameterFolderPath = ParameterFolder.Path;
            }

            // 記録フォルダ.
            if (e.PropertyName == "RecordFolder")
            {
                // The record path joins the memory root, the data folder path and
                // RecordFolderInMemory. It is created if absent both before and after the lookup
                // below, so it exists even when the lookup throws.
                MyFolder.RecordFolderPath = ConstDef.StorageFolderPath.Memory + ConstDef.RecDataSelectedFolderNameParamDefine.DataFolderPath + "\\" +
                    RecordFolderInMemory; // 20210927 RecordFolderInMemory変数を使用するように変更

                if (Directory.Exists(MyFolder.RecordFolderPath) == false)
                {
                    Directory.CreateDirectory(MyFolder.RecordFolderPath);
                }
                // Any exception in this lookup reaches the empty catch, and SettingRecordFolder
                // keeps its previous value.
                try
                {
                    if (RecDataSelectedFolderFile != null)
                    {
                        // The setting record folder is looked up only when the selected folder's
                        // name contains the memory root's name or the current SettingRecordFolder
                        // is not a data folder. The selected folder must also contain the data
                        // subfolder.
                        if (RecDataSelectedFolderFile.Name.Contains(System.IO.Path.GetFileName(ConstDef.StorageFolderPath.Memory)) || !SettingRecordFolder.Name.Contains(ConstDef.RecDataSelectedFolderNameParamDefine.DataFolderName)) // 20211103 玄データがないと遷移した際に参照してしまうための回避処理
                        {
                            if (Directory.Exists(Path.Combine(RecDataSelectedFolderFile.Path, ConstDef.RecDataSelectedFolderNameParamDefine.DataFolderName))) // 20211103 データフォルダの存在チェック方法変更
                            {
                                SettingRecordFolder = await RecordFolder.GetFolderAsync(ConstDef.RecDataSelectedFolderNameParamDefine.SettingRecordFolderName);
                                // Column visibility is read only when the folder is not a metadata
                                // share target.
                                if (!IsMetaDataShareTarget)
                                {
                                    // 各カラム表示設定を読み込む
                                    LoadDisplayColumnSetting(Path.Combine(SettingRecordFolder.Path, ConstDef.RecodingControlDefine.CNST_GRID_COLUMNVISIBLE_XMLNAME) + ConstDef.Flexible_XmlExt);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                if (Directory.Exists(MyFolder.RecordFolderPath) == false)
                {
                    Directory.CreateDirectory(MyFolder.RecordFolderPath);
                }


            }



            // エイリアス共有フォルダ.
            if (e.PropertyName == "SettingRecordFolder")
            {
                // Both sheets save their material and head-type settings with SaveData false on
                // every change of this property, null included.
                SheetSetting.SavePenrecMaterialAndHeadTypeSetting(SaveData: false); // 20220810 materialHeadTypeXml
                SheetSettingReplay.SavePenrecMaterialAndHeadTypeSetting(SaveData: false); // 20220810 materialHeadTypeXml
                if (SettingRecordFolder != null)
                {
                    // The sheet XML sits beside the setting folder: for C:\a\setting,
                    // GetDirectoryName gives C:\a and the sheet file name is appended to that.
                    var sheetSettingXml = Path.GetDirectoryName(SettingRecordFolder.Path) + "\\" + ConstDef.RecodingControlDefine.CNST_REC_SHEET_NAME;

                    if (File.Exists(sheetSettingXml))
                    {
                        var files = new Dictionary<int, SheetParameter>();
                        try
                        {
                            using (var stream = File.OpenRead(sheetSettingXml))
                            {
                                var reader = new StreamReader(stream);
                                var data_in = new XmlSerializer(typeof(Dictionary<int, SheetParameter>));
                                files.Clear();
                                files = (Dictionary<int, SheetParameter>)data_in.Deserialize(reader);
                            }
                        }
                        catch (Exception ee)
                        {
                            files = SheetSetting.Files;
                        }

                        // When deserialization fails, the sheets already loaded stay, so Files[0]
                        // below is still there.
                        SheetSetting.Files = files;
                        if (!IsMetaDataShareTarget) // 20211105 メタデータ保存フォルダ選択時は分離シート情報は保持しない
                        {
                            // History and trigger-sync updates are skipped for media.
                            // ChangeTrigSyncMode assigns fresh sheets to both SheetSetting and
                            // SheetSettingReplay.
                            if (!IsMedia)
                            {
                                SheetSetting.UpdateHistory();
                                await ChangeTrigSyncMode();
                            }

                            // Copies each sheet file into the replay sheet by index, without its
                            // annotation, together with its saved file name. The main sheet and
                            // both sub settings are saved afterwards.
                            for (int i = 0; i < SheetSetting.Files.Count; ++i)
                            {
                                SheetSettingReplay.Files[i] = new SheetParameter(copiedSp: SheetSetting.Files[i], copyAnotation: false);
                                SheetSettingReplay.SavedFileNames[i] = (string)SheetSetting.SavedFileNames[i].Clone();
                            }
                            SheetSetting.SaveSheetSetting();
                            SheetSetting.SaveSettingSub();
                            SheetSettingReplay.SaveSettingSub(); // 20220810 materialHeadTypeXml
                        }                                                

                        // While the YT view is not collapsed, the temperature converter and new 3D
                        // replay are switched off on the first sheet.
                        if (VisibilityYT != Visibility.Collapsed)
                        {
                            SheetSetting.Files[0].UseTemperatureConverter = false;
                            SheetSetting.Files[0].UseNewReplay3D = false;
                        }

                        // SheetSettingInit runs last, after every sheet change above.
                        await SheetSettingInit();
                    }
                    else
                    {
                        // Sheet初期化
                        var Sp = SheetParameter.GetDefinedFileParameter(SheetSetting);
                        // When no sheet XML exists, one default sheet is built at key 0, with its
                        // annotation and company taken from RecordParameter.
                        var sps = new Dictionary<int, SheetParameter>();
                        sps[0] = new SheetParameter()
                        {
                            Brush = new SolidColorBrush(Colors.White), // 20230116 表紙色は白に変更
                            HorizontalAnnotation = SheetParameter.HorizontalAnnotationEnum.Left,
                            VerticalAnnotation = SheetParameter.VerticalAnnotationEnum.Bottom,
                            XRatioOfLeft = 0.6,
                            YRatioOfBottom = 0.01,
                            Anotation = RecordParameter.GusanGetUserDefFilename(),
                            XRatioOfCenter = 0.5,
                            YRatioOfHeight = 0.98,
                            Spec3Conditions = "",
                            SheetHistoryList = new List<string>()
                        {
                            DateTime.Now.ToString("yyyy/M/d")
                        },
                            Spec3Manufacturer = "Example Instruments Inc.",
                            Spec3Company = RecordParameter.GusanGetCompanyName(),

                            Spec3Model = "RA3100",
                            Replay3DModel = false,
                            UseTemperatureConverter = false,
                            UseNewReplay3D = false,
                            TemperatureSlope = 1,
                            TemperatureIntercept = 0,
                            TemperatureCelsius = false,
                            YearIsDesignation = false,
                            AnnotationTimeSelect = true //印刷設定にて「計測日時」を出力するかの設定用
                        };
                        if (VisibilityYT != Visibility.Collapsed)
                        {
                            sps[0].UseTemperatureConverter = false;
                            sps[0].UseNewReplay3D = false;
                        }

                        // Both properties receive a Sheet built from the same dictionary.
                        // ChangeTrigSyncMode then replaces both before SheetSettingInit runs.
                        SheetSetting = new Sheet(sps);

                        SheetSettingReplay = new Sheet(sps);
                        await ChangeTrigSyncMode();
                        await SheetSettingInit();

                        var sheetFile = ConstDef.SheetFileName; // ファイル名
                        var sheetFile2 = ConstDef.SheetBackUpNumHandleFile; // ファイル名
                        // Nothing is written for media. Otherwise the backup-count file receives
                        // the replay writer's stream length and then the main writer's, and the
                        // main sheet is saved under SheetFileName.
                        if (false == IsMedia) // modia時は保存しない
                        {
                            using (var sider = this.SheetSetting.DataWriter)
                            {
                                // カレントパスを取得（メモリカードから）.
                                var Folderpath = await UsbDrive.GetUsbFolderX();
                                // 「_」のファイル書き込み
                                using (var siderNumHandle = this.SheetSettingReplay.DataWriter)
                                {
                                    // The replay writer is opened inside the main one, so both
                                    // stream lengths are read before either writer is detached.
                                    await UsbDrive.SetTextData(sheetFile2, siderNumHandle.GetSStreamLength(), sider.GetSStreamLength());

                                    // 使用時にdispose.
                                    siderNumHandle.DetachStream();
                                }

                                // ファイル名
                                this.SheetSetting.SaveToFile(sheetFile);

                                // 使用時にdispose.
                                sider.DetachStream();
                            }
                        }



                    }
                }
                else
                {
                    // Without a setting folder the default sheets are built the same way, but
                    // nothing is saved and SheetSettingInit is not called.
                    var Sp = SheetParameter.GetDefinedFileParameter(SheetSetting);
                    var sps = new Dictionary<int, SheetParameter>();
                    sps[0] = new SheetParameter()
                    {
                        Brush = new SolidColorBrush(Colors.White), // 20230116 表紙色は白に変更
                        HorizontalAnnotation = SheetParameter.HorizontalAnnotationEnum.Left,
                        VerticalAnnotation = SheetParameter.VerticalAnnotationEnum.Bottom,
                        XRatioOfLeft = 0.6,
                        YRatioOfBottom = 0.01,
                        Anotation = RecordParameter.GusanGetUserDefFilename(),
                        XRatioOfCenter = 0.5,
                        YRatioOfHeight = 0.98,
                        Spec3Conditions = "",
                        SheetHistoryList = new List<string>()
                        {
                            DateTime.Now.ToString("yyyy/M/d")
                        },
                        Spec3Manufacturer = "Example Instruments Inc.",
                        Spec3Company = RecordParameter.GusanGetCompanyName(),

                        Spec3Model = "RA3100",
                        Replay3DModel = false,
                        UseTemperatureConverter = false,
                        UseNewReplay3D = false,
                        TemperatureSlope = 1,
                        TemperatureIntercept = 0,
                        TemperatureCelsius = false,
                        YearIsDesignation = false,
                        AnnotationTimeSelect = true //印刷設定にて「計測日時」を出力するかの設定用
                    };
                    if (VisibilityYT != Visibility.Collapsed)
                    {
                        sps[0].UseTemperatureConverter = false;
                        sps[0].UseNewReplay3D = false;
                    }
                    SheetSetting = new Sheet(sps);
                    SheetSettingReplay = new Sheet(sps);

                    // ChangeTrigSyncMode then replaces both sheets just assigned.
                    await ChangeTrigSyncMode();
                }
            }

            // データフォルダが選択された時のイベント.
            if (e.PropertyName == "RecDataSelectedFolderFile")
            {
                if (PDFPassword) // PDF出力時にインポート(Last_Rec.zip)するとインポートとメモリーの更新が間に合わなくてパスワードの状態が保持されて出力されるため、回避対応
                {
                    await UpdateGridMemoryAsync();
                }

                RunCommands.ExecuteImportDataBackgroundWorker(SettingRecordFolder); // 20210817 遅延ロードに変更したため、リストの枯渇はなくなるはず(予防的プログレスバー)
                PointReadStatus = false; // 20210825 フォルダ選択モードを抜けたため折れ線グラフ点表示の読込み完了フラグをリセット
                PointReadCnt = 0; // 20210910 フォルダ選択モードを抜けたため折れ線グラフ点表示の読込み完了フラグをリセット

                try
                {
                    // If MetaData.Share fails, a message is shown and the steps below still run.
                    MetaData.Share();
                }
                catch (Exception ex)
                {
                    // エラー処理.
                    Message("MetaData:IDeserializableWithReadingStep", ex);
                }

                try
                {
                    // When both names exist, the index file with the extension is used; the name
                    // without an extension is used only when the first is missing.
                    if (File.Exists(Path.Combine(SettingRecordFolder.Path, ConstDef.RecDataSelectedFolderNameParamDefine.IndexName)) || File.Exists(Path.Combine(SettingRecordFolder.Path, ConstDef.RecDataSelectedFolderNameParamDefine.IndexNameNoExt))) // RA510_T対応用の拡張子なしファイル名対応
                    {
                        String xmlFolder = Path.Combine(SettingRecordFolder.Path, ConstDef.RecDataSelectedFolderNameParamDefine.IndexName);
                        if (!File.Exists(xmlFolder)) // RA510_T対応用の拡張子なしファイル名対応
                        {
                            xmlFolder = Path.Combine(SettingRecordFolder.Path, ConstDef.RecDataSelectedFolderNameParamDefine.IndexNameNoExt);
                        }
                        IDeserializableMain deserializable = new IndexCsvFile(xmlFolder);
                        IndexCsvFile = deserializable as IndexCsvFile;
                    }
                }
                catch (Exception ex)
                {
                    // エラー処理.
                    Message("IndexCsvFile:IDeserializable_Read:2", ex);
                }

                //データフォルダ選択時にRecordConditionValue.xmlか、RecordConditionValueMemory.xmlを保存する
                RecordCsvData RecordCsvData = new RecordCsvData(RecordParameter);
                // Record parameters and GUI folder info are saved to the data folder on every
                // selection, whatever the index and metadata steps did.
                RecordCsvData.SaveRecordParameterOnDataFolderAsXmlList();

                GUIFolderInfo gUIFolderInfo = new GUIFolderInfo(RA3100);
                gUIFolderInfo.SaveRecordGUIInfoOnDataFolder();

                //CsvConverterインスタンス生成時にRA3100FileConverterWPFのMetaData.csvが読み込まれるが、MetaData.csvファイルがない場合に再生モードではないにも関わらず
                //エラーメッセージが出て再生モードにしないとエラーメッセージが出なくなるので、ここで再取得し、データをマージ
                RA3100FileConverterWPF.MetaData _MetaDataForCsvConverter;
                _MetaDataForCsvConverter = RA3100FileConverterWPF.MetaData.LoadSourceMetadataOnMediaFolder(RecDataSelectedFolderFile.Path, ConstDef.Saisei);

                // ロード時に同期対象の無い場合,エラーメッセージを出す
                RA3100FileConverterWPF.MetaData _MetaDataForCsvConverterBuff;
                // テンポラリコピー
                _MetaDataForCsvConverterBuff = (RA3100FileConverterWPF.MetaData)_MetaDataForCsvConverter.Clone();
                // The checks run on the Clone result: it merges the index history, synchronizes
                // file names, then filters thumbnails. IsSyncDataType is false exactly when no
                // thumbnails remain.
                _MetaDataForCsvConverterBuff.MergeStackFromIndexCsvFile(_MetaDataForCsvConverter.IndexCsvFile.Infos);
                _MetaDataForCsvConverterBuff.SynchronizeFileNames();
                _MetaDataForCsvConverterBuff.FilterThumbnailsHavingFile();
                // 同期データ数が0の場合メッセージを
                this.MetaData.IsSyncDataType = (_MetaDataForCsvConverterBuff.Thumbnails.Count == 0) ? false : true;
                if (false == this.MetaData.IsSyncDataType)
                {
                    // The message reports the thumbnail count left after filtering and the history
                    // count from the metadata before merging.
                    var nFiles = _MetaDataForCsvConverterBuff.Thumbnails.Count;
                    var nHistories = _MetaDataForCsvConverter.IndexCsvFile.Infos.Count;
                    var nHeads = _MetaDataForCsvConverterBuff.SourceMetadata.Count;

                    var message = "";
                    message += $"釘付ファイル数:{nFiles}";
                    message += $"　記録履歴数:{nHistories}ファイル";

                    Message("MetaData:VIEWER INTERLOCKING", ConstDef.RecodingControlDefine.CNST_VIEWER_INTER_FILE_ERR+message);
                }
            }

            // シートが更新されたときのイベント.
            if (e.PropertyName == "SheetSettingReplay")
            {
                for (int i = 0; i < SheetSettingReplay.Files.Count; ++i)
                {
                    // Each time a new replay sheet is assigned, File_PropertyChanged is attached
                    // to every one of its files.
                    SheetSettingReplay.Files[i].PropertyChanged += File_PropertyChanged;
                }
            }

            // ビューワ先が切り替わった時.
            if (e.PropertyName == "ConnectionTarget")
            {
                this.MetaData.ConnectionTarget = this.ConnectionTarget;
            }


            // 再生シートが更新されたときのイベント.
            if (e.PropertyName == "SheetSettingLayer")
            {
                for (int i = 0; i < SheetSettingLayer.Files.Count; ++i)
                {
                    // Layer sheet files send their changes back into this same handler.
                    SheetSettingLayer.Files[i].PropertyChanged += MainPageViewModel_PropertyChanged;
                }
            }

            // データ伝送モードが切り替えられた場合.
            if (e.PropertyName == "DataTransferMode")
            {
                // Only All, Saisei and Record start a transfer, each passing the manual-control
                // flag. Always, Recording and Manual leave the switch with no action.
                switch (DataTransferMode)
                {
                    case DataTransferModeEnum.All:
                        TransferDataKeyA(isManual: DataTransferManualControl);
                        break;
                    case DataTransferModeEnum.Saisei:
                        TransferDataKeyB(isManual: DataTransferManualControl);
                        break;
                    case DataTransferModeEnum.Record:
                        TransferDataKeyAa(isManual: DataTransferManualControl);
                        break;
                }
            }

            // データ伝送ターゲットが切り替えられた場合.
            if (e.PropertyName == "DataTransferTarget")
            {
                // These casts convert by number, so each view-model enum must keep the order of
                // its DataTransfer counterpart: SSD (1) becomes the target member whose value is
                // 1.
                DataTransfer.Target = (DataTransfer.TargetEnum)DataTransferTarget;
            }

            // データ伝送プロトコルが切り替えられた場合.
            if (e.PropertyName == "DataTransferProtocol")
            {
                DataTransfer.Protocol = (DataTransfer.ProtocolEnum)DataTransferProtocol;
            }

            // データ伝送IPアドレスが切り替えられた場合.
            if (e.PropertyName == "DataTransferUdpDestinationIPAddress")
            {
                DataTransfer.UdpDestinationIPAddress = DataTransferUdpDestinationIPAddress;
            }

            // データ伝送ポートNoが切り替えられた場合.
            if (e.PropertyName == "DataTransferUdpDestinationPort")
            {
                DataTransfer.UdpDestinationPort = DataTransferUdpDestinationPort;
            }

            // 転送するデータが切り替えられた場合.
            if (e.PropertyName == "DataTransferTransferData")
            {
                DataTransfer.TransferData = (DataTransfer.TransferDataEnum)DataTransferTransferData;
            }

            // 間引き率.
            if (e.PropertyName == "DataTransferThinningOut")
            {
                DataTransfer.ThinningRate = DataTransferThinningOut;
            }

            // タイムスタンプ.
            if (e.PropertyName == "DataTransferTimeStamp")
            {
                DataTransfer.OutputTimestamp = DataTransferTimeStamp;
            }
            if (e.PropertyName == "ThisMachineName" || e.PropertyName == "MediaName")
            {
                // A change to either name rebuilds MediaName from SetAnotationStr(false, true).
                MediaName = SetAnotationStr(false, true);
            }
        }

        public async Task ChangeTrigSyncMode()
        {
            // GetFileFromPathAsync throws when the trigger-sync file is missing, so neither sheet
            // is touched in that case.
            var file = await StorageFile.GetFileFromPathAsync(ParameterFolder.Path + "\\TriggerSyncSettingForPro2U.txt");

            var sps = new Dictionary<int, SheetParameter>();
            // Uses the same defaults as the other sheet builders, except for an empty annotation
            // and a fixed company string.
            sps[0] = new SheetParameter()
            {
                Brush = new SolidColorBrush(Colors.White), // 20230116 表紙色は白に変更
                HorizontalAnnotation = SheetParameter.HorizontalAnnotationEnum.Left,
                VerticalAnnotation = SheetParameter.VerticalAnnotationEnum.Bottom,
                XRatioOfLeft = 0.6,
                YRatioOfBottom = 0.01,
                Anotation = "",
                XRatioOfCenter = 0.5,
                YRatioOfHeight = 0.98,
                Spec3Conditions = "",
                SheetHistoryList = new List<string>()
                        {
                            DateTime.Now.ToString("yyyy/M/d")
                        },
                Spec3Manufacturer = "Example Instruments Inc.",
                Spec3Company = "OMNIAC",

                Spec3Model = "RA3100",
                Replay3DModel = false,
                UseTemperatureConverter = false,
                UseNewReplay3D = false,
                TemperatureSlope = 1,
                TemperatureIntercept = 0,
                TemperatureCelsius = false,
                YearIsDesignation = false,
                AnnotationTimeSelect = true //印刷設定にて「計測日時」を出力するかの設定用
            };
            // Both sheets are created from the same dictionary, and each then has the trigger-sync
            // file supplied through its own DataWriter.
            this.SheetSetting = new Sheet(sps);
            this.SheetSettingReplay = new Sheet(sps);

            using (var sider = this.SheetSetting.DataWriter)
            {
                // 解析データをシートにプロットする.
                this.SheetSetting.SupplySheet(sider, file.Path);

                // 使用時にdispose.
                sider.DetachStream();
            }
            using (var replayer = this.SheetSettingReplay.DataWriter)
            {
                // 解析データをシートにプロットする.
                this.SheetSettingReplay.SupplySheet(replayer, file.Path);

                // 使用時にdispose.
                replayer.DetachStream();
            }
        }
    }
}
