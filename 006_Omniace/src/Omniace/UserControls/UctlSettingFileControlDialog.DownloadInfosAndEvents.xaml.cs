/*
 * Dialog logic for file download and export: picks the output folder from the type of the first
 * list item and, when asked to run more items than were passed, rebuilds the record, CSV or PDF
 * list from the view model's FTP lists. It also checks whether a path exists, moves the caret when
 * the file-name boxes gain or lose focus, and closes the dialog according to the file-control
 * sequence. It keeps the save-destination list in step with the portable storage manager's
 * devices, and the OK button is enabled only while at least one device is present.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using static Omniace.Models.FTPClient;
using Omniace.ViewModels;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Graphics.Imaging;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.System.Display;
using Windows.Storage.Streams;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.ComponentModel;
using Windows.UI.Core;
using Windows.Graphics.Display;
using Windows.Graphics.Printing;
using System.Diagnostics;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Imaging;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Globalization;
using Omniace.Views;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Graphics.Canvas;
using System.Xml.XPath;

// 空白ページのアイテム テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingFileControlDialog : UserControl, IDisposable
    {
        /// <summary>
        /// The first element decides both the folder and the branch, so the collection must hold at
        /// least one item. Only record, CSV and PDF lists can be replaced. The return value is
        /// always 0, since iRetNum is never changed.
        /// </summary>
        public int GetDownloadrefRecordDataInfos(ref string refOutputFolderName, ref ObservableCollection<IFileControlDialogsFileInfo> refRecordDataInfos)
        {
            int iRetNum = 0;

            // When more items are to be run than were passed ("select all" passes only the first
            // entry), they are replaced by the full FTP list, with every entry checked.
            if (refRecordDataInfos[0] is SimpleRecordDataInfoForList)
            {
                refOutputFolderName = Constant.RecordFolderName;
                if (ExeCount > refRecordDataInfos.Count)
                {
                    // Clearing first drops the items passed in, so the list ends up holding
                    // exactly the FTP entries, in their order. For example, ExeCount 5 with one
                    // passed item gives one entry per FTP record item.
                    refRecordDataInfos.Clear();
                    foreach (FTPItemInfo currentInfo in MainViewModel.FTPRecordDataList)
                    {
                        SimpleRecordDataInfoForList simpleRecordDataInfoForList = new SimpleRecordDataInfoForList();
                        simpleRecordDataInfoForList.FolderName = currentInfo.ItemName;
                        simpleRecordDataInfoForList.Path = currentInfo.CurrentURL;
                        simpleRecordDataInfoForList.BaseName = currentInfo.DisplayName;
                        // Records format the date as a yyyyMMddHHmmss digit string and show it
                        // down to seconds. The CSV and PDF branches pass the DateTime itself and
                        // stop at minutes.
                        simpleRecordDataInfoForList.DateTimeForView = DateTimeToString.GetString(currentInfo.DateTime.ToString("yyyyMMddHHmmss"), DateTimeToString.DateTimeStrType.NumOnly, DateTimeToString.DisplayUpTo.Seconds);
                        simpleRecordDataInfoForList.Checked = true;
                        refRecordDataInfos.Add(simpleRecordDataInfoForList);
                    }
                }
            }
            else if (refRecordDataInfos[0] is ScreenshotInfo)
            {
                // Screenshot and config lists are never rebuilt, whatever ExeCount is; only the
                // folder name is set.
                refOutputFolderName = Constant.ScreenshotExportFolderName;
            }
            else if (refRecordDataInfos[0] is ConfigInfo)
            {
                refOutputFolderName = Constant.EnvFolderName;
            }
            else if (refRecordDataInfos[0] is CsvInfo)
            {
                refOutputFolderName = Constant.CsvFolderName;
                if (ExeCount > refRecordDataInfos.Count)
                {
                    refRecordDataInfos.Clear();
                    foreach (FTPItemInfo currentInfo in MainViewModel.FTPCSVDataList)
                    {
                        CsvInfo csvInfo = new CsvInfo();
                        csvInfo.FolderName = currentInfo.ItemName;
                        csvInfo.Created = DateTimeToString.GetString(currentInfo.DateTime, DateTimeToString.DisplayUpTo.Minutes);
                        csvInfo.Path = currentInfo.CurrentURL;
                        csvInfo.Checked = true;
                        refRecordDataInfos.Add(csvInfo);
                    }
                }
            }
            else
            {
                // Any first element that is not a record, screenshot, config or CSV item falls
                // through to here and is handled as PDF.
                refOutputFolderName = Constant.PdfFolderName;
                if (ExeCount > refRecordDataInfos.Count)
                {
                    refRecordDataInfos.Clear();
                    foreach (FTPItemInfo currentInfo in MainViewModel.FTPPdfDataList)
                    {
                        PdfInfo pdfInfo = new PdfInfo();
                        pdfInfo.FolderName = currentInfo.ItemName;
                        pdfInfo.Created = DateTimeToString.GetString(currentInfo.DateTime, DateTimeToString.DisplayUpTo.Minutes);
                        pdfInfo.Path = currentInfo.CurrentURL;
                        pdfInfo.Checked = true;
                        refRecordDataInfos.Add(pdfInfo);
                    }
                }
            }

            return iRetNum;
        }

        /// <summary>
        /// ファイルが存在するかを非同期処理
        /// 【不具合】
        /// データフォルダのルート部分にフォルダがあるとPlatformNotSupportedExceptionがスローされる
        /// → as方式を使用
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public static async Task<bool> ExistsAsync(string fullPath)
        {
            // The file lookup runs only when the folder lookup gives null. Any exception from
            // either lookup ends the method with false, and exceptions other than
            // FileNotFoundException are also written to the debug output.
            try
            {
                IStorageItem storageItem;
                storageItem = await StorageFolder.GetFolderFromPathAsync(fullPath) as IStorageItem;

                if (storageItem == null)
                {
                    storageItem = await StorageFile.GetFileFromPathAsync(fullPath) as IStorageItem;

                    if (storageItem == null)
                    {
                        return false;
                    }
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                return false;
            }
            catch (Exception ex)
            {
                Debug.WriteLine("ファイルが存在するか非同期処理エラー:" + ex.Message);
                return false;
            }
            return true;
        }
        #region メソッド
        #endregion

        #region プライベート

        /// <summary>
        /// チェック箇所のいずれかが変更された際のイベント実装部。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Status_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // (Another product switched its USB/FTP panels here when its setting control's
            // radio buttons raised "Value". The FileControlSequence this handler is subscribed to
            // raises only "Sequence", and this dialog has no such radio buttons.)
            switch (e.PropertyName)
            {
                // Every property name reaches this branch, so the handler has no effect.
                default:
                    {
                        //NOP
                    }
                    break;
            }
        }

        private void FileNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // On focus the caret goes to the end of the text with nothing selected, so typing
            // appends to the name.
            FileNameTextBox.Select(FileNameTextBox.Text.Length, 0);
        }

        private void FileNameTextBox_LosingFocus(UIElement sender, Windows.UI.Xaml.Input.LosingFocusEventArgs args)
        {
            // On losing focus the caret returns to the start with an empty selection.
            FileNameTextBox.Select(0, 0);
        }

        private void SettingFileNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            SettingFileNameTextBox.Select(SettingFileNameTextBox.Text.Length, 0);
        }

        private void SettingFileNameTextBox_LosingFocus(UIElement sender, Windows.UI.Xaml.Input.LosingFocusEventArgs args)
        {
            SettingFileNameTextBox.Select(0, 0);
        }
        #endregion

        /// <summary>
        /// 外部メモリ位置情報 依存関係プロパティ。
        /// </summary>
        public static readonly DependencyProperty SaveDestinationListProperty = DependencyProperty.Register("SaveDestinationList", typeof(ObservableCollection<StorageDevice>), typeof(UctlSettingFileControlDialog), new PropertyMetadata(new ObservableCollection<StorageDevice>()));

        /// <summary>
        /// The selected device defaults to null. RefreshSaveDestinationList sets it back to null
        /// when no device is found.
        /// </summary>
        public static readonly DependencyProperty SaveDestinationProperty = DependencyProperty.Register(nameof(SaveDestination), typeof(StorageDevice), typeof(UctlSettingFileControlDialog), new PropertyMetadata(null));

        #region 状況判断メソッド
        /// <summary>
        /// 処理状況に応じてダイアログを閉じる。
        /// </summary>
        /// <returns></returns>
        private void CloseDialogBySequence()
        {
            // Recovery_Doing keeps the dialog open. Recovery_Done closes it only when neither
            // Language nor PCName is among the restore items, and every other sequence value
            // closes it. Closing reuses the cancel handler with null sender and arguments.
            switch (FileControl.Sequence)
            {
                case (uint)FileControlSequence.enFileControlSequence.Recovery_Doing:
                    {
                        //NOP
                    }
                    break;
                case (uint)FileControlSequence.enFileControlSequence.Recovery_Done:
                    {
                        // For example, RestorItems of Language masks to Language, which is not
                        // None, so the dialog stays open. RestorItems without either flag masks to
                        // None and closes it.
                        if ((RestorItems & (UctlRestorSelectionDialog.RestorItemsEnum.Language | UctlRestorSelectionDialog.RestorItemsEnum.PCName)) == UctlRestorSelectionDialog.RestorItemsEnum.None)
                        {
                            Cancel_Click(null, null);
                        }
                        else
                        {
                            //NOP
                        }
                    }
                    break;
                default:
                {
                        Cancel_Click(null, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// 保存先の外部メモリ一覧を更新し、OKボタンの有効状態を設定する。
        /// </summary>
        /// <returns></returns>
        private void RefreshSaveDestinationList()
        {
            ObservableCollection<StorageDevice> NewExternalMediaList = new ObservableCollection<StorageDevice>();

            // The devices are copied into a new collection, so the comparison below works against
            // a fixed snapshot.
            foreach (StorageDevice currentInfo in MainViewModel.PortableStorageManager.StorageList)
            {
                NewExternalMediaList.Add(currentInfo);
            }

            // The list is replaced only when the device count differs. If devices change but the
            // count stays the same, the list and selection are left as they are.
            if (SaveDestinationList.Count != NewExternalMediaList.Count)
            {
                StorageDevice selectedSaveDest;
                // The current choice is kept if the device is still present; otherwise the first
                // device is chosen, or null when none remain. For example, with two devices and
                // the selected one removed, the remaining device becomes the selection.
                if (SaveDestination != null
                    && NewExternalMediaList.Contains(SaveDestination))
                {
                    selectedSaveDest = SaveDestination;
                }
                else
                {
                    if (NewExternalMediaList.Count == 0)
                    {
                        selectedSaveDest = null;
                    }
                    else
                    {
                        selectedSaveDest = NewExternalMediaList[0];
                    }
                }

                // The selection is cleared before the list is swapped and set again afterwards.
                // This way it is never left pointing to a device that belongs to a list that is no
                // longer shown.
                SaveDestination = null;
                SaveDestinationList = NewExternalMediaList;
                SaveDestination = selectedSaveDest;
            }

            // This check runs on every call, even when the list was not replaced, so the OK state
            // always follows the current device count.
            if (SaveDestinationList.Count == 0)
            {
                SetOKIsEnabled(false);
            }
            else
            {
                SetOKIsEnabled(true);
            }
        }

        #endregion
    }
}
