/*
 * Drives a search panel by turning the search model held by the main view model into display
 * strings, border brushes and enable flags, and by turning clicks, right taps and jog dial turns
 * into changes on that model. Initialize must run first: it stores the main view model and
 * dispatcher and subscribes to change notifications from the search parameters and result, and
 * every later handler relies on those references. A result field is edited in one of three ways: a
 * click routes jog dial rotation to it until focus is lost, a right tap opens a picker or input
 * panel, or the arrow buttons step it. Writing SearchResultSelectNumber triggers
 * Result_PropertyChanged, which jumps playback to the chosen hit and refreshes the shown number.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Prism.Windows.Mvvm;

using Omniace.Models;
using static Omniace.Models.Search;
using static Omniace.Models.RA3100Event;

using Omniace.UserControls;
using Omniace.Converters;

namespace Omniace.ViewModels
{
    public class UctlSearchControlViewModel : ViewModelBase
    {
        #region Members
        /// <summary>
        /// Shared with every handler below; it stays null until Initialize runs, so no handler may
        /// fire before that.
        /// </summary>
        private MainPageViewModel MainViewModel;
        /// <summary>
        /// Used by the jog dial handlers to apply their changes on the UI thread.
        /// </summary>
        private CoreDispatcher Dispatcher;
        #endregion

        #region Initialize
        /// <summary>
        /// The subscriptions are never removed here, so calling this twice on one instance makes
        /// each change notification run the handlers twice.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel, CoreDispatcher dispatcer)
        {
            MainViewModel = mainViewModel;
            Dispatcher = dispatcer;
            MainViewModel.Search.Parameters.PropertyChanged += Parameters_PropertyChanged;
            MainViewModel.Search.Result.PropertyChanged += Result_PropertyChanged;
        }
        #endregion

        #region Property
        /// <summary>
        /// Each editable field has a border brush with three states: focus after a click,
        /// pointer-over while hovered, and unfocused otherwise.
        /// </summary>
        private SolidColorBrush _CursorInterlockingBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush CursorInterlockingBorderBrush
        {
            get
            {
                return _CursorInterlockingBorderBrush;
            }
            set
            {
                SetProperty(ref _CursorInterlockingBorderBrush, value);
            }
        }

        private SolidColorBrush _SearchResultNumberBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush SearchResultNumberBorderBrush
        {
            get
            {
                return _SearchResultNumberBorderBrush;
            }
            set
            {
                SetProperty(ref _SearchResultNumberBorderBrush, value);
            }
        }

        /// <summary>
        /// Text copy of the result count, refreshed from Result_PropertyChanged, so it shows "0"
        /// until the first notification.
        /// </summary>
        private string _SearchResultNumberString = "0";
        public string SearchResultNumberString
        {
            get
            {
                return _SearchResultNumberString;
            }
            set
            {
                SetProperty(ref _SearchResultNumberString, value);
            }
        }

        private string _SearchResultSelectNumberString = "0";
        public string SearchResultSelectNumberString
        {
            get
            {
                return _SearchResultSelectNumberString;
            }
            set
            {
                SetProperty(ref _SearchResultSelectNumberString, value);
            }
        }

        /// <summary>
        /// Holds the enum description of the current cursor interlocking index, set in
        /// Parameters_PropertyChanged.
        /// </summary>
        private string _CursorInterlockingSelectString = "OFF";
        public string CursorInterlockingSelectString
        {
            get
            {
                return _CursorInterlockingSelectString;
            }
            set
            {
                SetProperty(ref _CursorInterlockingSelectString, value);
            }
        }

        /// <summary>
        /// True when SearchModeSelectIndex is 0, which Parameters_PropertyChanged keeps in step
        /// with the model.
        /// </summary>
        private bool _IsModeMinMax = true;
        public bool IsModeMinMax
        {
            get { return _IsModeMinMax; }
            set { SetProperty(ref _IsModeMinMax, value); }
        }

        private string _MinMaxChannelSelectString;
        public string MinMaxChannelSelectString
        {
            get
            {
                return _MinMaxChannelSelectString;
            }
            set
            {
                SetProperty(ref _MinMaxChannelSelectString, value);
            }
        }

        private SolidColorBrush _MinMaxChannelBorderBrush = Constant.UnForcusBorderColorBrush;
        public SolidColorBrush MinMaxChannelBorderBrush
        {
            get
            {
                return _MinMaxChannelBorderBrush;
            }
            set
            {
                SetProperty(ref _MinMaxChannelBorderBrush, value);
            }
        }

        /// <summary>
        /// Cleared once the result reports IsSearchedToEndPoint, so no further search can be
        /// started from the end.
        /// </summary>
        private bool _NextSearchEnabled = true;
        public bool NextSearchEnabled
        {
            get { return _NextSearchEnabled; }
            set { SetProperty(ref _NextSearchEnabled, value); }
        }
        #endregion

        #region Method
        /// <summary>
        /// Acts only when the search is Done and the selection lies in 1..SearchResultNumber;
        /// otherwise it returns silently, which also covers an empty result where the count is 0.
        /// </summary>
        private void JumpToSelectNumber()
        {
            if (MainViewModel.Search.Result.SearchStatus == SearchResult.SearchStatusEnum.Done &&
                MainViewModel.Search.Result.SearchResultSelectNumber >= 1 &&
                MainViewModel.Search.Result.SearchResultSelectNumber <= MainViewModel.Search.Result.SearchResultNumber
                )
            {
                //Cursor Interlockingの設定を反映
                MainViewModel.Search.SetCursorInterlocking();
                // Cursor interlocking and run-time parameters are applied before the jump starts,
                // so the jump uses the current settings.
                MainViewModel.Search.GetRunTimeParameters();

                //サーチの高速移動開始
                MainViewModel.Jump.StartJump(
                    MainViewModel.Search.Result.SearchResultSamplePosArray[MainViewModel.Search.Result.SearchResultSelectNumber - 1]
                    );
            }
        }

        /// <summary>
        /// The info list is refreshed with the current axis notation and recording start time
        /// before the dialog opens, so the dialog shows values for the present playback settings.
        /// </summary>
        private async Task ShowMinMaxDialog()
        {
            //Update Data
            MainViewModel.Search.MinMaxInfoList.UpdateViewData(MainViewModel.YTXAxisNotationSaisei, MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.GetStartDateTimeClass());
            // The using block disposes the dialog once ShowDialogAsync completes.
            using (var uctlSearchMaxMinDialog = new UctlSearchMaxMinDialog(MainViewModel))
            {
                await uctlSearchMaxMinDialog.ShowDialogAsync();
            }
        }

        /// <summary>
        /// Reacts only to the two parameter names matched below; any other property name is
        /// ignored.
        /// </summary>
        private void Parameters_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SearchModeSelectIndex":
                    IsModeMinMax = MainViewModel.Search.Parameters.SearchModeSelectIndex == 0;
                    break;
                case "CursorInterlockingSelectIndex":
                    // The integer index is cast to CursorInterlockingEnum, so it has to be a
                    // defined member for the lookup to yield a real description.
                    CursorInterlockingSelectString = Enum2TextConverter.GetEnumDescription((SearchParameters.CursorInterlockingEnum)MainViewModel.Search.Parameters.CursorInterlockingSelectIndex);
                    break;
            }
        }

        /// <summary>
        /// Runs for every result property change, including changes made by this class's own
        /// buttons and jog handlers.
        /// </summary>
        private void Result_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SearchResultNumber":
                    SearchResultNumberString = MainViewModel.Search.Result.SearchResultNumber.ToString();
                    break;
                case "SearchResultSelectNumber":
                    // The jump runs before the display string is updated, so playback moves as
                    // soon as a new selection arrives from any source.
                    JumpToSelectNumber();
                    SearchResultSelectNumberString = MainViewModel.Search.Result.SearchResultSelectNumber.ToString();
                    break;
                case "MinMaxSelectChannelIndex":
                    // A negative index leaves the shown channel text as it was instead of indexing
                    // MinMaxInfoList with it.
                    if (MainViewModel.Search.Result.MinMaxSelectChannelIndex >= 0)
                    {
                        // Shows the ChText of the MinMaxInfoList entry at the selected index.
                        MinMaxChannelSelectString = MainViewModel.Search.MinMaxInfoList[MainViewModel.Search.Result.MinMaxSelectChannelIndex].ChannelItem.ChText;
                    }
                    break;
                case "IsSearchedToEndPoint":
                    NextSearchEnabled = !MainViewModel.Search.Result.IsSearchedToEndPoint;
                    break;
            }
        }

        #region Search Parameters
        /// <summary>
        /// Cursor Interlocking Forcus
        /// </summary>
        public void CursorInterlocking_Click(object sender, RoutedEventArgs e)
        {
            //Addする場合はRemoveもする様に
            MainViewModel.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(CursorInterlocking_JogdialRotationChanged);

            //ボーダー色
            CursorInterlockingBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// The picker opens on the current index; only an OK result writes the choice back, and
        /// that write reaches the display through Parameters_PropertyChanged.
        /// </summary>
        public async void CursorInterlocking_RightTapped(object sender, RoutedEventArgs e)
        {
            UctlChSettingSelectItem.Result result;
            using (var uctlChSettingSelectItem = new UctlChSettingSelectItem(MainViewModel))
            {
                // The panel title comes from the resource string CursorInterlocking_, and the
                // choices come from CursorInterlockingEnum.
                result = await uctlChSettingSelectItem.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("CursorInterlocking_"), typeof(SearchParameters.CursorInterlockingEnum), MainViewModel.Search.Parameters.CursorInterlockingSelectIndex);
            }
            if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                MainViewModel.Search.Parameters.CursorInterlockingSelectIndex = result.SelectIndex;
            }
        }

        /// <summary>
        /// Cursor Interlocking Lost Forcus
        /// </summary>
        public void CursorInterlocking_LostFocus(object sender, RoutedEventArgs e)
        {
            //Addしている場合はRemoveもする様に
            MainViewModel.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(CursorInterlocking_JogdialRotationChanged);

            //ボーダー色
            CursorInterlockingBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// Hover highlighting is skipped while the field has focus, so the focus brush is never
        /// replaced by a pointer event.
        /// </summary>
        public void CursorInterlocking_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (CursorInterlockingBorderBrush != Constant.ForcusBorderColorBrush)
            {
                CursorInterlockingBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// Likewise, leaving with the pointer resets the brush only when the field is not focused.
        /// </summary>
        public void CursorInterlocking_PointerExited(object sender, RoutedEventArgs e)
        {
            if (CursorInterlockingBorderBrush != Constant.ForcusBorderColorBrush)
            {
                CursorInterlockingBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Cursor Interlocking Jogdial
        /// </summary>
        private async void CursorInterlocking_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // Jog dial events are marshalled onto the UI thread, because the model writes below
            // raise property changes that update bound controls.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                //値を変更する
                var _CursorInterlockingSelectIndex = MainViewModel.Search.Parameters.CursorInterlockingSelectIndex;
                // Delta is added straight to the index; for example, index 1 with Delta +3 gives
                // 4, which the next checks clamp to 2.
                _CursorInterlockingSelectIndex += e.Delta;
                //値チェック
                if (_CursorInterlockingSelectIndex < 0) _CursorInterlockingSelectIndex = 0;
                // Clamped to the range 0..2.
                if (_CursorInterlockingSelectIndex >= 2) _CursorInterlockingSelectIndex = 2;

                MainViewModel.Search.Parameters.CursorInterlockingSelectIndex = _CursorInterlockingSelectIndex;
            });
        }
        #endregion

        #region Result User Interface
        /// <summary>
        /// MIN_MAX 999~Forcus
        /// </summary>
        public void MinMaxChannel_Click(object sender, RoutedEventArgs e)
        {
            //Addする場合はRemoveもする様に
            MainViewModel.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(MinMaxChannel_JogdialRotationChanged);

            //ボーダー色
            MinMaxChannelBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// A right tap opens the min/max dialog and does not change the focus brush or jog routing.
        /// </summary>
        public async void MinMaxChannel_RightTapped(object sender, RoutedEventArgs e)
        {
            await ShowMinMaxDialog();
        }

        /// <summary>
        /// MIN_MAX 999~Lost Forcus
        /// </summary>
        public void MinMaxChannel_LostFocus(object sender, RoutedEventArgs e)
        {
            //Addしている場合はRemoveもする様に
            MainViewModel.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(MinMaxChannel_JogdialRotationChanged);

            //ボーダー色
            MinMaxChannelBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void MinMaxChannel_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (MinMaxChannelBorderBrush != Constant.ForcusBorderColorBrush)
            {
                MinMaxChannelBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void MinMaxChannel_PointerExited(object sender, RoutedEventArgs e)
        {
            if (MinMaxChannelBorderBrush != Constant.ForcusBorderColorBrush)
            {
                MinMaxChannelBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// MIN_MAX 999~Jogdial
        /// </summary>
        private async void MinMaxChannel_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // The result index is not written here; the clamped value goes to InputResult on the
            // info list.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                //値を変更する
                var _SelectMinMaxIndex = MainViewModel.Search.Result.MinMaxSelectChannelIndex;
                // For example, index 2 with Delta -5 gives -3, which is clamped to 0.
                _SelectMinMaxIndex += e.Delta;
                //値チェック
                if (_SelectMinMaxIndex < 0)
                {
                    _SelectMinMaxIndex = 0;
                }
                else if (_SelectMinMaxIndex >= MainViewModel.Search.MinMaxInfoList.Count)
                {
                    _SelectMinMaxIndex = MainViewModel.Search.MinMaxInfoList.Count - 1;
                }

                //Display
                MainViewModel.Search.MinMaxInfoList.InputResult(MainViewModel.Search.Result, _SelectMinMaxIndex);
            });
        }

        /// <summary>
        /// Search Result Number999~Forcus
        /// </summary>
        public void SearchResultNumber_Click(object sender, RoutedEventArgs e)
        {
            //Addする場合はRemoveもする様に
            MainViewModel.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(SearchResultNumber_JogdialRotationChanged);

            //ボーダー色
            SearchResultNumberBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// Opens an integer input panel titled from the resource string SearchPosition_Title; it is
        /// passed the current selection as the starting value, plus the result count and 1.
        /// </summary>
        public async void SearchResultNumber_RightTapped(object sender, RoutedEventArgs e)
        {
            UctlInputValuePanel.Result result;
            using (var uctlInputValuePanel = new UctlInputValuePanel(MainViewModel))
            {
                uctlInputValuePanel.InputValueType = UctlInputValuePanel.InputValueTypeEnum.Int32;
                result = await uctlInputValuePanel.ShowInputValuePanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("SearchPosition_Title"),
                    ResourceLoader.GetForViewIndependentUse().GetString("SearchPosition_Text"),
                    int.Parse(MainViewModel.Search.Result.SearchResultSelectNumber.ToString()),
                    MainViewModel.Search.Result.SearchResultNumber,
                    1);
            }

            // Only the Enter result writes the value, and that write leads to a jump through
            // Result_PropertyChanged.
            if (result.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                MainViewModel.Search.Result.SearchResultSelectNumber = (int)result.InputValue;
            }
        }

        /// <summary>
        /// Search Result Number999~Lost Focus
        /// </summary>
        public void SearchResultNumber_LostFocus(object sender, RoutedEventArgs e)
        {
            //Addしている場合はRemoveもする様に
            MainViewModel.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(SearchResultNumber_JogdialRotationChanged);

            //ボーダー色
            SearchResultNumberBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void SearchResultNumber_PointerEntered(object sender, RoutedEventArgs e)
        {
            if (SearchResultNumberBorderBrush != Constant.ForcusBorderColorBrush)
            {
                SearchResultNumberBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void SearchResultNumber_PointerExited(object sender, RoutedEventArgs e)
        {
            if (SearchResultNumberBorderBrush != Constant.ForcusBorderColorBrush)
            {
                SearchResultNumberBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// Search Result Number999~Jogdial
        /// </summary>
        private async void SearchResultNumber_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // The step is applied on the UI thread, and the clamped value is then written to
            // SearchResultSelectNumber, which starts the jump.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                //値を変更する
                var _SelectSearchResultNumberIndex = MainViewModel.Search.Result.SearchResultSelectNumber;
                var _step = 1;
                // Coarse mode moves ten hits per detent; for example, selection 5 with Delta +3
                // becomes 35 and is then clamped to the result count if that is smaller.
                if (e.Mode == JogdialMode.CoarseAdjustment) _step = 10;
                _SelectSearchResultNumberIndex += e.Delta * _step;

                //値チェック
                if (_SelectSearchResultNumberIndex < 1)
                {
                    _SelectSearchResultNumberIndex = 1;
                }
                else if (_SelectSearchResultNumberIndex >= MainViewModel.Search.Result.SearchResultNumber)
                {
                    // The upper bound is SearchResultNumber, the number of the last hit.
                    _SelectSearchResultNumberIndex = MainViewModel.Search.Result.SearchResultNumber;
                }
                MainViewModel.Search.Result.SearchResultSelectNumber = _SelectSearchResultNumberIndex;
            });
        }
        #endregion

        #region Button User Interface
        /// <summary>
        /// Close
        /// </summary>
        public void ButtonClose_Click()
        {
            // Closing hides the search panel and sets ChBtnChecked on the main view model.
            MainViewModel.DisplaySearchControl = false;
            MainViewModel.ChBtnChecked = true;
        }

        /// <summary>
        /// 次を検索
        /// </summary>
        public async void ButtonNextSearch_Click()
        {
            // Ignored while a search is still running, so two searches never overlap from this
            // button.
            if (MainViewModel.Search.Result.SearchStatus != SearchResult.SearchStatusEnum.Doing)
            {
                //一旦非表示
                MainViewModel.DisplaySearchControl = false;

                //次のサーチを開始
                await MainViewModel.Search.StartNextSearchExecute();
            }
        }

        /// <summary>
        /// 最大値、最小値等のダイアログを表示
        /// </summary>
        public async void ButtonViewMinMaxDialog_Click()
        {
            await ShowMinMaxDialog();
        }

        /// <summary>
        /// ＜Clicked
        /// </summary>
        public void ButtonPre_Click()
        {
            // Steps back one hit; at hit 1 the value would not change, so the else branch jumps to
            // hit 1 again directly.
            if (MainViewModel.Search.Result.SearchResultSelectNumber > 1)
            {
                MainViewModel.Search.Result.SearchResultSelectNumber--;
            }
            else
            {
                JumpToSelectNumber();
            }
        }

        /// <summary>
        /// ＞Clicked
        /// </summary>
        public void ButtonNext_Click()
        {
            // Steps forward one hit; at the last hit the else branch jumps to that hit again
            // instead of going past the count.
            if (MainViewModel.Search.Result.SearchResultSelectNumber < MainViewModel.Search.Result.SearchResultNumber)
            {
                MainViewModel.Search.Result.SearchResultSelectNumber++;
            }
            else
            {
                JumpToSelectNumber();
            }
        }

        /// <summary>
        /// ≫Clicked
        /// </summary>
        public void ButtonJumpMax_Click()
        {
            // Selects fixed hit 1; if hit 1 is already selected, the jump is repeated directly.
            if (MainViewModel.Search.Result.SearchResultSelectNumber != 1)
            {
                MainViewModel.Search.Result.SearchResultSelectNumber = 1;
            }
            else
            {
                JumpToSelectNumber();
            }
        }

        /// <summary>
        /// ≪Clicked
        /// </summary>
        public void ButtonJumpMin_Click()
        {
            // Selects fixed hit 2; if hit 2 is already selected, the jump is repeated directly,
            // and JumpToSelectNumber skips it when fewer than two hits exist.
            if (MainViewModel.Search.Result.SearchResultSelectNumber != 2)
            {
                MainViewModel.Search.Result.SearchResultSelectNumber = 2;
            }
            else
            {
                JumpToSelectNumber();
            }
        }
        #endregion

        #endregion
    }
}
