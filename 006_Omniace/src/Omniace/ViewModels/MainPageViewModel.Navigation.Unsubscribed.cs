/*
 * Writes changed settings to the setting folder when sheet auto-save is on, checking each settings
 * group's change flag in turn: sheet, viewer display, other unit settings and communication. Sheet
 * and communication settings are written only while MainControl.CheckCommunicationStatus() returns
 * false; when it returns true that write is skipped and a shared local flag records it. After all
 * groups are visited, that flag decides whether one error or warning message is queued to Message.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Graphics;
using Windows.Graphics.Imaging;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.System;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Microsoft.Graphics.Canvas;
using MathNet.Numerics;
using Omniace.Models;
using Omniace.UserControls;
using Windows.Devices.Portable;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using System.IO.Compression;
using Microsoft.Toolkit.Uwp.UI.Controls;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        #region SaveFileToSettingFolder

        public async Task SaveFileToSettingFolder()
        {
            if (SheetAutoSaveEnableFlag == true)
            {
                // Set by either the sheet branch or the communication branch when communication is
                // active, so both cases lead to at most one queued message at the end.
                bool bUSBLost = false;
                
                //シート
                if (SheetSetting.SettingChangeChecked)
                {
                    if (MainControl.CheckCommunicationStatus())
                    {
                        bUSBLost = true;
                    }
                    else
                    {
                        //シートが変更されていたら
                        await SheetSetting.SaveSheetSettingAsync();
                        // Cleared only after the save finishes, so a skipped save leaves the flag
                        // set and the sheet is tried again on a later call.
                        SheetSetting.SettingChangeChecked = false;
                    }
                }

                //ビュー
                if (GlobalViewerSetting.SettingChangeChecked)
                {
                    //ディスプレイ設定ファイルを書き込みます
                    await SaveGUISettingDisplayFile(setting_folder);

                    GlobalViewerSetting.SettingChangeChecked = false;
                }

                //その他
                if (GlobalUnitSetting.SettingChangeChecked)
                {
                    //その他設定１ファイルを書き込みます
                    await SaveGUISettingOtherFile(setting_folder, 0);
                }

                //通信設定
                if (GlobalCommunicationSetting.SettingChangeChecked)
                {
                    if (MainControl.CheckCommunicationStatus())
                    {
                        bUSBLost = true;
                    }
                    else
                    {
                        //通信設定ファイルを書き込みます
                        await SaveGUISettingCommunicationFile(setting_folder);
                    }
                }

                // If the communication group's change flag is set, whether or not its file was
                // written in this call, the error text from resource key WCD0397 is queued.
                // Otherwise the skipped group was the sheet, and the fixed warning text is queued.
                if (bUSBLost == true)
                {
                    if (GlobalCommunicationSetting.SettingChangeChecked == true)
                    {
                        Message.Enqueue(MessageGenerator.GenerateMessageErr(
                            ResourceLoader.GetForViewIndependentUse().GetString("WCD0397")));
                    }
                    else
                    {
                        Message.Enqueue(MessageGenerator.GenerateMessageWar("設定ファイルに保存されませんでした。"
                            + "\r\n通信を終了した後に変更を適用してください。"));
                    }
                }
            }
        }
        #endregion

    }
}
