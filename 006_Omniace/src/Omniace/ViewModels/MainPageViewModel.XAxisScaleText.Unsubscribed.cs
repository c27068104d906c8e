/*
 * Refreshes the record data list and handles several print-related actions of the main page view
 * model. UpdateRecordDataCount picks the storage source from the record settings and fills
 * RecordDataList. ShowPrintPreviewDialog checks print availability and paper before building a
 * preview. UICommandAnnotationTextSetting routes a text command to the header, annotation or
 * footer caption model on the UI thread. SettingPrintInitializeButton_Click runs the printer's
 * thickness initialisation, copies each reported value into an enable flag and turns the returned
 * code into an error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using Windows.ApplicationModel.Core;
using Windows.Foundation.Metadata;
using Windows.Networking.Connectivity;
using Windows.Networking.Sockets;
using Windows.Storage;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        // 記録データリストを取得
        public async Task UpdateRecordDataCount()
        {
            int pageNo = SettingRecordViewModel.PageNo;
            // Internal uses the built-in record data folder, and USB1 and USB2 use external device
            // 0 and 1. When no device is found, the null-conditional access yields null, as does
            // any other memory type.
            StorageFolder sourceFolder = SettingRecordViewModel.MemoryType switch
            {
                SettingRecordViewModel.MemoryTypeEnum.Internal => await Controllers.Record.GetRecordDataSubFolder(),    // EMMCユーザ領域
                SettingRecordViewModel.MemoryTypeEnum.USB1 => (await Record.GetExternalDevicesFolder(0))?.folderType1,  // 外部メモリのフォルダを取得
                SettingRecordViewModel.MemoryTypeEnum.USB2 => (await Record.GetExternalDevicesFolder(1))?.folderType1,  // 外部メモリのフォルダを取得
                _ => null,
            };

            // 記録データフォルダにアクセスできない場合
            if (sourceFolder is null) 
            {
                // With no readable source, both lists are emptied, a cancel sound plays and the
                // wait cursor is turned off before returning.
                RecordDataList.Clear();
                ThumbnailList.Clear();
                FeedBackManager.Sound.PlayCancel();         // エラー音
                WaitCursorControl(false);
                return;
            }

            // 記録データリストを取得
            (List<StorageFolder> recordDataList, _, _, _, _) = await GetRecordDataList(
                sourceFolder: sourceFolder,
                totalCount: 0,
                readTotalCount: false,
                pageNo: pageNo,
                mainControl: MainControl
                );

            // Only the first element of the returned tuple is used. When it is null,
            // ReadOrCreateFileList works on the current RecordDataList and sourceFolder instead of
            // replacing the list.
            if (recordDataList is not null )
            {
                // サムネイルを記録データリストの順に設定
                RecordDataList = recordDataList;
            }
            else
            {
                // 記録データフォルダの中にある記録データを設定
                await Controllers.Record.ReadOrCreateFileList(RecordDataList, sourceFolder);
            }
            }
            /// <summary>
            /// Does nothing in Replay display. If printing is not enabled, an error appears only
            /// when the printer is mounted. With both the Ch and Scale buttons checked, it checks
            /// for paper and builds a PrintPreview. In every other case it prepares an image of
            /// RootPanel on a white background.
            /// </summary>
            public async Task ShowPrintPreviewDialog()
        {
            if (GUIDisplayState != GUIDisplayStateEnum.Replay)
            {
                if (!RA.Model.IsEnablePrint)
                {
                    // 印字機能だめ
                    if (RA.Model.IsMounted)
                    {
                        // 印字機能故障
                        await ShowErrorMessageAsync("Common_PringErr");
                    }
                    // 印字機能なし

                }
                else if (ChBtnChecked && ScaleBtnChecked)
                {
                    //モニタ画面 Ch、など
                    var dlg = new Windows.UI.Xaml.Controls.SplitView();

                    // Utility
                    var utility = new Utility();
                    string todayTime = utility.ToDayTime();

                    // 記録紙なし確認
                    int ret = await MainControl.BuiltInPrinter.PrintSheetExistCommandAsync();
                    // Any result other than SheetExist is passed as the code to
                    // ShowErrorMessageAsync, and no preview is built.
                    if (ret != (int)RAPrinter.CommandReturn.SheetExist)
                    {
                        await ShowErrorMessageAsync(ret);
                    }
                    else
                    {
                        // サムネイル画像生成
                        await DispatcherTask.Begin(() =>
                        {
                            // The preview is created on the UI thread through DispatcherTask,
                            // because it takes the page's thumbnail area and wave surface
                            // elements.
                            dlg.Content = new PrintPreview(ContentFrame, MainPage.Current.ContentDialog, "Monitor",
                                todayTime, MainPage.Current.thumbnail_area, MainPage.Current.WaveSurface, new AnnotationInfo());
                        });
                    }
                }
                else
                {
                    // サムネイル画像生成
                    if (UIElementToImage.BackgroundColor == null)
                    {
                        // Returns before any image is created when UIElementToImage has no
                        // background colour set.
                        return;
                    }

                    // サムネイル作成
                    FrameworkElement fe = UIElementToImage.Create(RootPanel);

                    // 白背景にする
                    DispatcherTask.Begin(() =>
                    {
                        // The dispatcher call is not awaited, so the method can return before the
                        // background colour changes to white.
                        UIElementToImage.BackgroundColor = ((SolidColorBrush)Resources["White"]).Color;
                    });
                }
            }
        }

            public async Task ShowDialogAsyncAutoDeleteActive()
        {
            // Builds the unit configuration control for the current RA3100 settings, hands it this
            // view model and adds it to the page; nothing in the method is awaited.
            var vm = new UctlUnitConfiguration(MainControl.RA3100);
            vm.Initialize(this);
            AddControl(vm);
        }

        /// <summary>
        /// paramArray holds the target, caption index and text as strings; for example, {"1", "3",
        /// "ABC"} sets caption 3 of the annotation model to "ABC". The work runs at Low priority on
        /// the given dispatcher. A target other than 0, 1 or 2 is ignored, and a non-numeric target
        /// or index makes int.Parse throw inside that callback.
        /// </summary>
        public static async Task UICommandAnnotationTextSetting(string[] paramArray, RA3100Structure rA3100, Windows.UI.Core.CoreDispatcher dispatcher, MainPageViewModel viewModel)
        {

            await dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Low, () =>
            {
                switch (int.Parse(paramArray[0]))
                {
                    case 0:
                        // ヘッダ
                        viewModel.PrintHeaderViewModel.SetCaptionData(int.Parse(paramArray[1]), paramArray[2], true);
                        break;
                    case 1:
                        // アノテーション
                        viewModel.PrintAnnotationViewModel.SetCaptionData(int.Parse(paramArray[1]), paramArray[2], true);
                        break;
                    case 2:
                        // フッタ
                        viewModel.PrintFooterViewModel.SetCaptionData(int.Parse(paramArray[1]), paramArray[2], true);
                        break;
                }
            });
        }

        public async void SettingPrintInitializeButton_Click(object sender, RoutedEventArgs e)
        {
            // Shows the Execute message while the printer command runs; it is reset to None once
            // the command returns, whatever the result.
            UIMessage.SetDisplay(UIMessage.Message.Execute, null, UIMessage.ModalResult.None);
            // The callback receives an item and its value. Scale, Annotation and TimeMarker each
            // set their enable flag on the UI thread, true only when the value is exactly 1; any
            // other item is ignored.
            int ret = await MainControl.BuiltInPrinter.PrintThicknessInitializeCommand((RAPrinter.ThicknessValue index, int receivedValue) =>
            {
                switch (index)
                {
                    case RAPrinter.ThicknessValue.Scale:
                        DispatcherTask.Begin(() =>
                        {
                            if (receivedValue == 1)
                            {
                                SettingPrintScaleEnable = true;
                            }
                            else
                            {
                                SettingPrintScaleEnable = false;
                            }
                        });
                        break;
                    case RAPrinter.ThicknessValue.Annotation:
                        DispatcherTask.Begin(() =>
                        {
                            if (receivedValue == 1)
                            {
                                SettingPrintAnnotationChNameEnable = true;
                            }
                            else
                            {
                                SettingPrintAnnotationChNameEnable = false;
                            }
                        });
                        break;
                    case RAPrinter.ThicknessValue.TimeMarker:
                        DispatcherTask.Begin(() =>
                        {
                            if (receivedValue == 1)
                            {
                                SettingPrintTimeMarkerEnable = true;
                            }
                            else
                            {
                                SettingPrintTimeMarkerEnable = false;
                            }
                        });
                        break;
                    default:
                        break;
                }
            });
            // The integer result is read as a CommandReturn; codes not listed in the switch below
            // show no message.
            RAPrinter.CommandReturn commandReturn = (RAPrinter.CommandReturn)ret;
            UIMessage.SetDisplay(UIMessage.Message.None, null, UIMessage.ModalResult.None);

            // AccessError shows the general device error dialog, None is reported as a
            // communication timeout, and each other listed code has its own message key.
            switch (commandReturn)
            {
                case RAPrinter.CommandReturn.AccessError:
                    await ShowDeviceErrorMessageAsync();
                    break;
                case RAPrinter.CommandReturn.DeserializeError:
                    await ShowErrorMessageAsync("MainPage_DeviceDeserializeError");
                    break;
                case RAPrinter.CommandReturn.RaPrinterStatus1AlarmStateFFF:
                    await ShowErrorMessageAsync("MainPage_RaPrinterStatus1AlarmStateFFF");
                    break;
                case RAPrinter.CommandReturn.RaPrinterStatusNAK:
                    await ShowErrorMessageAsync("MainPage_RaPrinterStatusNAK");
                    break;
                case RAPrinter.CommandReturn.RaPrinterSettingFFF:
                    await ShowErrorMessageAsync("MainPage_RaPrinterSettingFFF");
                    break;
                case RAPrinter.CommandReturn.NAK:
                    await ShowErrorMessageAsync("MainPage_PrintThicknessCommandErr");
                    break;
                case RAPrinter.CommandReturn.None:
                    await ShowErrorMessageAsync("MainPage_DeviceCommunicationTimeout");
                    break;
                default:
                    break;
            }

        }
    }
}
