using Omniace.Models;
using Prism.Windows.Mvvm;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Windows.Devices.Enumeration;
using Windows.Storage;
using Windows.Storage.AccessCache;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Notifications;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using UICommandMode = Omniace.Models.ComRACentral.UICommandMode;
using UICommandErr = Omniace.Models.ComRACentral.UICommandErr;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        //録ファイルコピー状態表示更新
        private async Task DisplayRecFileCopyState()
        {
            // The " - Copying..." suffix is appended on every call, so repeated calls in
            // RecFileCopy state stack it.
            if (MeasureState == MeasureStateEnum.RecFileCopy && FooterInfos.Count > 0)
            {
                foreach (FooterInfo footer in FooterInfos)
                {
                    footer.FooterRecFileName = footer.FooterRecFileName + " - Copying...";
                }
                await confirmRecordDataEditPermission();
            }
        }
        /// <summary>
        /// プリント状態更新
        /// </summary>
        private async Task printingState()
        {
            bool finish_gbm;
            var events = RA3100Server.CommandAccess(RA3100Server.eventNameKindsPrinting, MainControl.RA3100.RA3100Status.CommandStatus, out finish_gbm);
            // Statuses "" and "01" count as normal. Any other status on any event is treated as a
            // printing error.
            bool isError = events.Any(x => x.Status != string.Empty && x.Status != "01");
            if (isError)
            {
                // Only thumbnail channel 0's footer is updated. RecordDataInfosByThumbnailCh must
                // hold at least one entry.
                RecordDataInfosByThumbnailCh[0].FooterInfo.PrintingVisibility = Visibility.Collapsed;
                EDSMessageBoxPopup ShowText1Popup = new EDSMessageBoxPopup();
                await ShowText1Popup.ShowText1DialogAsync("プリント中にエラーが発生しました。");
            }
            else
            {
                if (!finish_gbm)
                {
                    RecordDataInfosByThumbnailCh[0].FooterInfo.PrintingVisibility = Visibility.Visible;
                    RecordDataInfosByThumbnailCh[0].FooterInfo.PrintingEnableVisibility = Visibility.Visible;
                    // A single popup is reused across calls. If it is already showing, its close
                    // timer is extended instead of opening a second dialog.
                    if (PrintStopPopup2 == null)
                    {
                        PrintStopPopup2 = new EDSMessageBoxPopup();
                    }
                    if (PrintStopPopup2.GetModalMode)
                    {
                        PrintStopPopup2.UpdateCloseTimer();
                    }
                    else
                    {
                        if (RecordDataInfosByThumbnailCh[0].PrintableState == PrintableStateEnum.OPENED)
                        {
                            // Not awaited, so this state refresh does not block while the dialog
                            // is open. The last argument gives the auto-close timeout.
                            _ = PrintStopPopup2.ShowTextButtonDialogAsync("プリント処理中に更新を停止しました。\n完了を待ってから再開してください。", "OK", null, null, null, 10000);
                        }
                        else
                        {
                            PrintStopPopup2.CloseDialog();
                        }
                    }
                }
                else
                {
                    RecordDataInfosByThumbnailCh[0].FooterInfo.PrintingVisibility = Visibility.Collapsed;
                    RecordDataInfosByThumbnailCh[0].FooterInfo.PrintStopButtonEnableVisibility = Visibility.Visible;
                    RecordDataInfosByThumbnailCh[0].FooterInfo.PrintingEnableVisibility = Visibility.Collapsed;
                    // The null-conditional is needed because the popup is created only on the
                    // in-progress branch.
                    PrintStopPopup2?.CloseDialog();
                }
            }
        }
    }
}
