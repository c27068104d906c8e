using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using System.Threading.Tasks;
using Windows.UI.Xaml.Markup;
using Omniace.Models;
using Prism.Events;
using Windows.Storage;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Windows.UI;
using Windows.UI.Xaml.Media;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.ApplicationModel.Resources;
using Omniace.ViewModels;
using Windows.Media.Core;
using Windows.Media.Playback;
using ICSharpCode.SharpZipLib.Zip;

namespace Omniace.UserControls
{
    // Moved unchanged from UctlRecordDataList.xaml.cs. The PageNo and MediaPageNo setters now
    // call SetPaging and NextPage (UctlRecordDataList.FolderSizeAndPaging.xaml.cs), which move the page with this
    // program's own members, like UctlCsvList and UctlPdfList do. These two wait on
    // App.DataChangePageNo/DataChangeMediaPageNo, which nothing in this program sets, and use
    // names it does not hold (Numbers, IsPageBtnClickedEventHandler, OnLoaded).
    // The file is left out of the build.
    public sealed partial class UctlRecordDataList : UserControl
    {
        /// <summary>
        /// async void: the caller cannot await it and exceptions are not returned to it, so several
        /// quick page presses can overlap.
        /// </summary>
        async void MovePageProc(int pageNo)
        {
            // The flag is cleared before PageNo is set, so a page change raised by this assignment
            // can set it again and skip the fixed wait below.
            App.IsPageNoChange = false;
            PageNo = pageNo;  // 記録一覧のページをページボタンが押された時点のページNoにする。

            // 記録情報の属性のマスクを非表示にする。
            IsPageBtnClickedEventHandler.Publish(false);

            // Polls every 5 ms until App.DataChangePageNo leaves Numbers.NoPage. It waits with no
            // upper bound, so if that value never changes, the rest of the method never runs.
            while (Numbers.NoPage == App.DataChangePageNo)
            {
                await Task.Delay(5);
            }

            // If nothing reported a page change, it waits a fixed Numbers.WaitUpdateDataMillisc
            // instead, giving the list time to refresh before the page buttons are re-enabled.
            if (!App.IsPageNoChange)
            {
                await Task.Delay(Numbers.WaitUpdateDataMillisc);
            }
            UpdateEnabledPageBtn();

            // 記録情報の属性のマスクを表示する。
            IsPageBtnClickedEventHandler.Publish(true);
            // Passing null for sender and args means OnLoaded must not read either of them when
            // called from here.
            OnLoaded(null, null);
        }
        async void MoveMediaPageProc(int pageNo)
        {
            App.IsMediaPageNoChange = false;
            MediaPageNo = pageNo;

            // 記録情報の属性のマスクを非表示にする。
            IsPageBtnClickedEventHandler.Publish(false);

            // Same unbounded 5 ms poll as the device list, keyed on App.DataChangeMediaPageNo.
            while (Numbers.NoPage == App.DataChangeMediaPageNo)
            {
                await Task.Delay(5);
            }

            if (!App.IsMediaPageNoChange)
            {
                await Task.Delay(Numbers.WaitMediaListBoxMillisc);
            }

            // 記録情報の属性のマスクを表示する。
            IsPageBtnClickedEventHandler.Publish(true);

            // Unlike MovePageProc, the buttons are re-enabled after the mask is shown and OnLoaded
            // is not called.
            UpdateEnabledPageBtn();
        }
    }
}
