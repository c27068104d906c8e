/*
 * Keeps the editable settings of one RA30_108 channel that are not its range: smoothing and pulse
 * averaging with their counts, pulses per revolution, pulse polarity, centre frequency, slope,
 * gate time and auto reset. The constructor copies the starting values from a
 * ModuleRA30_108Channel. After that, the SendCmd… methods change them, fed by averaging dialogs,
 * by value or selection panels opened on right-tap, and by jog-dial events that a Click subscribes
 * and a LostFocus unsubscribes. Each setting has a border brush that moves between unfocused,
 * pointer-over and focused colors, and jog-dial changes run through the CoreDispatcher given at
 * construction. OKBtnClick packs the settings that fit the channel's input mode, sends them as one
 * M08 command and returns the packed array to its caller.
 */
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using System;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Devices.Input;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    /// <summary>
    /// UctlSettingChListRA30_108_Other用の ViewModel
    /// </summary>
    public class UctlSettingChListRA30_108OtherViewModel : ViewModelBase, IRA30_108AveragesSetting
    {
        #region 宣言
        /// <summary>
        /// Main page view model. Its GUIDisplayState gates most edit actions, and its MainControl
        /// gives both the command channel used by OKBtnClick and the jog-dial event source.
        /// </summary>
        MainPageViewModel mainVM;
        /// <summary>
        /// Channel being edited. It supplies the starting values, and InputMode, SlotNo and
        /// ChNoForView for OKBtnClick. The averaging dialogs are also seeded from it, not from this
        /// view model's copies.
        /// </summary>
        ModuleRA30_108Channel Channel;
        /// <summary>
        /// Used by every jog-dial handler to run its change through RunAsync, so bound properties
        /// change on this dispatcher's thread whichever thread raises the jog event.
        /// </summary>
        CoreDispatcher Dispatcher;
        /// <summary>
        /// Layout variant the control shows; set once in the constructor from the channel's input
        /// mode.
        /// </summary>
        ModuleRA30_108Channel.InputModeUIEnum _VisibilitySwitch;

        bool _IsEnable;
        /// <summary>
        /// Smoothing and pulse-averaging modes and their counts are read as pairs by the
        /// display-string builders and by OKBtnClick.
        /// </summary>
        ModuleRA30_108Channel.AveragingEnum _Smoothing;
        ModuleRA30_108Channel.AveragingEnum _PulseAverages;
        int _NumberOfSmoothing;
        int _NumberOfPulseAverages;
        /// <summary>
        /// Text derived from a mode and its count. It is rebuilt by UpdateSmoothingForDisp or
        /// UpdatePulseAveragesForDisp, which the constructor and the SendCmd averaging methods
        /// call; assigning Smoothing or NumberOfSmoothing directly leaves it unchanged.
        /// </summary>
        string _SmoothingForDisp;
        string _PulseAveragesForDisp;
        /// <summary>
        /// The jog-dial handler keeps this in 1 to 100, and the right-tap input panel is given 100
        /// and 1 as its bounds.
        /// </summary>
        int _PulsePerRevolution;
        /// <summary>
        /// Edited to one decimal place. The jog-dial arithmetic works in tenths and clamps to 6.6
        /// through 13200.0.
        /// </summary>
        double _CenterFrequency;
        string _DisplayCenterFrequency;
        /// <summary>
        /// Both PulsePolarity and Slope are typed PulsePolarityEnum, and their jog-dial handlers
        /// clamp them to 0 or 1.
        /// </summary>
        ModuleRA30_108Channel.PulsePolarityEnum _PulsePolarity;
        ModuleRA30_108Channel.PulsePolarityEnum _Slope;
        /// <summary>
        /// The jog dial clamps GateTime to 0 through 8 and AutoReset to 0 through 3, by numeric
        /// enum value.
        /// </summary>
        ModuleRA30_108Channel.GateTimeEnum _GateTime;
        ModuleRA30_108Channel.AutoResetEnum _AutoReset;

        /// <summary>
        /// ユーザーコントロールの表示切替
        /// </summary>
        public ModuleRA30_108Channel.InputModeUIEnum VisibilitySwitch
        {
            get { return _VisibilitySwitch; }
            // Prism's SetProperty stores the value and raises PropertyChanged only when it differs
            // from the current one. The other plain properties below follow the same pattern.
            set { SetProperty(ref _VisibilitySwitch, value); }
        }

        /// <summary>
        /// ユーザーコントロールの有効無効
        /// </summary>
        public bool IsEnable
        {
            get { return _IsEnable; }
            set { SetProperty(ref _IsEnable, value); }
        }

        /// <summary>
        /// 平滑化
        /// </summary>
        public ModuleRA30_108Channel.AveragingEnum Smoothing
        {
            get { return _Smoothing; }
            set { SetProperty(ref _Smoothing, value); }
        }

        /// <summary>
        /// パルス平均化
        /// </summary>
        public ModuleRA30_108Channel.AveragingEnum PulseAverages
        {
            get { return _PulseAverages; }
            set { SetProperty(ref _PulseAverages, value); }
        }

        /// <summary>
        /// 平滑化回数
        /// </summary>
        public int NumberOfSmoothing
        {
            get { return _NumberOfSmoothing; }
            set { SetProperty(ref _NumberOfSmoothing, value); }
        }

        /// <summary>
        /// パルス平均化回数
        /// </summary>
        public int NumberOfPulseAverages
        {
            get { return _NumberOfPulseAverages; }
            set { SetProperty(ref _NumberOfPulseAverages, value); }
        }

        /// <summary>
        /// 平滑化表示用
        /// </summary>
        public string SmoothingForDisp
        {
            get { return _SmoothingForDisp; }
            set { SetProperty(ref _SmoothingForDisp, value); }
        }

        /// <summary>
        /// パルス平均化回数表示用
        /// </summary>
        public string PulseAveragesForDisp
        {
            get { return _PulseAveragesForDisp; }
            set { SetProperty(ref _PulseAveragesForDisp, value); }
        }

        /// <summary>
        /// 回転周波数(パルス/回転)
        /// </summary>
        public int PulsePerRevolution
        {
            get { return _PulsePerRevolution; }
            set { SetProperty(ref _PulsePerRevolution, value); }
        }

        /// <summary>
        /// 中心周波数
        /// </summary>
        public double CenterFrequency
        {
            get { return _CenterFrequency; }
            set
            {
                // The display text is rebuilt before the value is stored, so it follows every
                // assignment, even one that leaves CenterFrequency unchanged and raises no change
                // for it.
                DisplayCenterFrequency = Utility.GetDisplayNumText(value, Constant.CenterFrequencyFormat);
                SetProperty(ref _CenterFrequency, value);
            }
        }

        /// <summary>
        /// 中心周波数表示用
        /// </summary>
        public string DisplayCenterFrequency
        {
            get { return _DisplayCenterFrequency; }
            set { SetProperty(ref _DisplayCenterFrequency, value); }
        }

        /// <summary>
        /// パルスの極性
        /// </summary>
        public ModuleRA30_108Channel.PulsePolarityEnum PulsePolarity
        {
            get { return _PulsePolarity; }
            set { SetProperty(ref _PulsePolarity, value); }
        }

        /// <summary>
        /// 傾斜
        /// </summary>
        public ModuleRA30_108Channel.PulsePolarityEnum Slope
        {
            get { return _Slope; }
            set { SetProperty(ref _Slope, value); }
        }

        /// <summary>
        /// ゲート時間
        /// </summary>
        public ModuleRA30_108Channel.GateTimeEnum GateTime
        {
            get { return _GateTime; }
            set { SetProperty(ref _GateTime, value); }
        }

        /// <summary>
        /// オートリセット
        /// </summary>
        public ModuleRA30_108Channel.AutoResetEnum AutoReset
        {
            get { return _AutoReset; }
            set { SetProperty(ref _AutoReset, value); }
        }

        #region 選択状態のボーダーカラー表示用
        /// <summary>
        /// Every border brush starts unfocused. A Click sets the focused brush and LostFocus
        /// restores the unfocused one. Pointer enter and exit switch to and from pointer-over only
        /// while the brush is not the focused one, compared by reference to
        /// Constant.ForcusBorderColorBrush.
        /// </summary>
        SolidColorBrush _AveragingBorderBrush = Constant.UnForcusBorderColorBrush;
        /// <summary>
        /// 平滑化／パルス平均化の選択状態ボーダーカラー
        /// </summary>
        public SolidColorBrush AveragingBorderBrush
        {
            get { return _AveragingBorderBrush; }
            set { SetProperty(ref _AveragingBorderBrush, value); }
        }

        SolidColorBrush _NumberOfAveragesBorderBrush = Constant.UnForcusBorderColorBrush;
        /// <summary>
        /// 回数の選択状態ボーダーカラー
        /// </summary>
        public SolidColorBrush NumberOfAveragesBorderBrush
        {
            get { return _NumberOfAveragesBorderBrush; }
            set { SetProperty(ref _NumberOfAveragesBorderBrush, value); }
        }

        /// <summary>
        /// Focused from PulsePolarity_Click until PulsePolarity_LostFocus, the same span in which
        /// the polarity jog handler is subscribed.
        /// </summary>
        SolidColorBrush _PulsePolarityBorderBrush = Constant.UnForcusBorderColorBrush;
        /// <summary>
        /// パルスの極性の選択状態ボーダーカラー
        /// </summary>
        public SolidColorBrush PulsePolarityBorderBrush
        {
            get { return _PulsePolarityBorderBrush; }
            set { SetProperty(ref _PulsePolarityBorderBrush, value); }
        }

        /// <summary>
        /// Focused from Slope_Click until Slope_LostFocus, while Slope_JogdialRotationChanged is
        /// subscribed.
        /// </summary>
        SolidColorBrush _SlopeBorderBrush = Constant.UnForcusBorderColorBrush;
        /// <summary>
        /// 傾斜の選択状態ボーダーカラー
        /// </summary>
        public SolidColorBrush SlopeBorderBrush
        {
            get { return _SlopeBorderBrush; }
            set { SetProperty(ref _SlopeBorderBrush, value); }
        }

        SolidColorBrush _NumberOfAveragesTitleForeground = Constant.DisabledTitleTextColor;
        /// <summary>
        /// 回数のタイトルの前景色
        /// </summary>
        public SolidColorBrush NumberOfAveragesTitleForeground
        {
            get { return _NumberOfAveragesTitleForeground; }
            set { SetProperty(ref _NumberOfAveragesTitleForeground, value); }
        }

        SolidColorBrush _NumberOfAveragesForeground = Constant.DisabledTextColor;
        /// <summary>
        /// 回数の文字の前景色
        /// </summary>
        public SolidColorBrush NumberOfAveragesForeground
        {
            get { return _NumberOfAveragesForeground; }
            set { SetProperty(ref _NumberOfAveragesForeground, value); }
        }

        /// <summary>
        /// Focused from PulsePerRevolution_Click until PulsePerRevolution_LostFocus, while the jog
        /// dial drives PulsePerRevolution.
        /// </summary>
        SolidColorBrush _PulsePerRevolutionBorderBrush = Constant.UnForcusBorderColorBrush;
        /// <summary>
        /// 回転周波数(パルス/回転)の選択状態ボーダーカラー
        /// </summary>
        public SolidColorBrush PulsePerRevolutionBorderBrush
        {
            get { return _PulsePerRevolutionBorderBrush; }
            set { SetProperty(ref _PulsePerRevolutionBorderBrush, value); }
        }

        /// <summary>
        /// Focused from CenterFrequency_Click until CenterFrequency_LostFocus, while the jog dial
        /// drives CenterFrequency.
        /// </summary>
        SolidColorBrush _CenterFrequencyBorderBrush = Constant.UnForcusBorderColorBrush;
        /// <summary>
        /// 中心周波数の選択状態ボーダーカラー
        /// </summary>
        public SolidColorBrush CenterFrequencyBorderBrush
        {
            get { return _CenterFrequencyBorderBrush; }
            set { SetProperty(ref _CenterFrequencyBorderBrush, value); }
        }

        /// <summary>
        /// Focused from GateTime_Click until GateTime_LostFocus, while the jog dial drives
        /// GateTime.
        /// </summary>
        SolidColorBrush _GateTimeBorderBrush = Constant.UnForcusBorderColorBrush;
        /// <summary>
        /// ゲート時間の選択状態ボーダーカラー
        /// </summary>
        public SolidColorBrush GateTimeBorderBrush
        {
            get { return _GateTimeBorderBrush; }
            set { SetProperty(ref _GateTimeBorderBrush, value); }
        }

        /// <summary>
        /// Focused from AutoReset_Click until AutoReset_LostFocus, while the jog dial drives
        /// AutoReset.
        /// </summary>
        SolidColorBrush _AutoResetBorderBrush = Constant.UnForcusBorderColorBrush;
        /// <summary>
        /// オートリセットの選択状態ボーダーカラー
        /// </summary>
        public SolidColorBrush AutoResetBorderBrush
        {
            get { return _AutoResetBorderBrush; }
            set { SetProperty(ref _AutoResetBorderBrush, value); }
        }
        #endregion
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Copies the channel's state into the bindable properties. VisibilitySwitch is the input
        /// mode's numeric value minus one, so an input mode with value 3 selects the layout variant
        /// with value 2. Polarity and slope are each picked from one of two channel fields by input
        /// mode.
        /// </summary>
        public UctlSettingChListRA30_108OtherViewModel(MainPageViewModel mainVM, ModuleRA30_108Channel channel, CoreDispatcher dispatcher, bool isEnable)
        {
            // These three references must be set before any handler runs, because every handler
            // reads at least one of them.
            this.mainVM = mainVM;
            this.Channel = channel;
            this.Dispatcher = dispatcher;
            this.IsEnable = isEnable;

            // 表示切替
            VisibilitySwitch = (ModuleRA30_108Channel.InputModeUIEnum)((int)channel.InputMode - 1);

            // 平均化
            Smoothing = Channel.Smoothing;
            NumberOfSmoothing = Channel.NumberOfSmoothing;
            PulseAverages = Channel.PulseAverages;
            NumberOfPulseAverages = Channel.NumberOfPulseAverages;
            // Both display strings are built only after all four averaging values are in place,
            // since each builder reads a mode and its count together; building them earlier would
            // show the channel's values half-applied.
            UpdateSmoothingForDisp();
            UpdatePulseAveragesForDisp();

            // 回転周波数
            PulsePerRevolution = Channel.PulsePerRevolution;

            // パルスの極性
            if (channel.InputMode == ModuleRA30_108Channel.InputModeEnum.PulseWidth)
            {
                // The pulse-width polarity is used only in PulseWidth mode. Every other mode,
                // DutyRatio included, starts from the duty-ratio polarity.
                PulsePolarity = Channel.Polarity_PulseWidth;
            }
            else
            {
                PulsePolarity = channel.Polarity_DutyRatio;

            }


            // 中心周波数
            CenterFrequency = Channel.CenterFrequency;

            // 傾斜
            if (channel.InputMode == ModuleRA30_108Channel.InputModeEnum.PulseCount)
            {
                // The pulse-count polarity is used only in PulseCount mode. Every other mode,
                // PulseIntegration included, starts from the pulse-integration polarity.
                Slope = Channel.Polarity_PulseCount;
            }
            else
            {
                Slope = channel.Polarity_PulseIntegration;

            }

            // ゲート時間
            GateTime = Channel.GateTime;

            // オートリセット
            AutoReset = Channel.AutoReset;
        }

        #endregion

        #region チャンネルリストに反映とダイアログのOKボタン押下時処理
        /// <summary>
        /// チャンネルリストに反映
        /// </summary>
        public async Task<object[]> OKBtnClick()
        {
            // Array layout: [0] is true, [1] the channel's InputMode, and [2] to [6] are strings
            // filled by mode. Slots a mode does not use stay string.Empty, so the command always
            // carries the same number of fields.
            object[] o = new object[]
            {
                true
                ,Channel.InputMode
                ,string.Empty
                ,string.Empty
                ,string.Empty
                ,string.Empty
                ,string.Empty
            };
            // 入力モードがパルス数・パルス積算以外の場合は平滑化／パルス平均化を設定
            switch (Channel.InputMode)
            {
                // PulseCount sends the slope and gate time as enum numbers. For example, Slope 1
                // and GateTime 3 give "1" and "3", and [4] to [6] stay empty.
                case ModuleRA30_108Channel.InputModeEnum.PulseCount:
                    o[2] = ((int)Slope).ToString();
                    o[3] = ((int)GateTime).ToString();
                    break;
                // PulseIntegration sends the slope and the auto-reset mode as enum numbers in [2]
                // and [3].
                case ModuleRA30_108Channel.InputModeEnum.PulseIntegration:
                    o[2] = ((int)Slope).ToString();
                    o[3] = ((int)AutoReset).ToString();
                    break;
                // Every other mode sends both averaging modes as enum numbers with their counts in
                // [2] to [5], then at most one mode-specific value in [6].
                default:
                    o[2] = ((int)Smoothing).ToString();
                    o[3] = NumberOfSmoothing.ToString();
                    o[4] = ((int)PulseAverages).ToString();
                    o[5] = NumberOfPulseAverages.ToString();
                    switch(Channel.InputMode)
                    {
                        // 回転数は回転周波数(パルス/回転)を設定
                        case ModuleRA30_108Channel.InputModeEnum.RotationSpeed:
                            // RotationSpeed puts pulses per revolution in [6]. For example, 60
                            // gives "60".
                            o[6] = PulsePerRevolution.ToString();
                            break;

                        // パルス幅・デューティ比はパルスの極性を設定
                        case ModuleRA30_108Channel.InputModeEnum.PulseWidth:
                        case ModuleRA30_108Channel.InputModeEnum.DutyRatio:
                            // PulseWidth and DutyRatio share one branch and put the polarity's
                            // enum number in [6].
                            o[6] = ((int)PulsePolarity).ToString();
                            break;
                        case ModuleRA30_108Channel.InputModeEnum.FrequencyDeviation:
                            // FrequencyDeviation puts the centre frequency's default double text
                            // in [6]. A mode matching none of these cases leaves [6] empty.
                            o[6] = CenterFrequency.ToString();
                            break;
                    }
                    break;
            }
            // コマンド送信
            var cmdResult = await mainVM.MainControl.ComRACentral.SendCmdRet(Models.ComRACentral.CommandCode.M08,
                string.Format($"{Channel.SlotNo + 1},{Channel.ChNoForView},,,,," + (string)o[2] + "," + (string)o[3] + "," + (string)o[4] + "," + (string)o[5] + "," + (string)o[6]));
            // Before this return, the M08 command has been awaited with a one-based slot (SlotNo +
            // 1), ChNoForView, four empty fields, then [2] to [6]. For example, slot 0 and channel
            // 5 in PulseCount mode with values 1 and 3 give "1,5,,,,,1,3,,,".
            return o;
        }
        #endregion

        #region コマンド送信＆プロパティ監視アクション

        #region 平滑化
        /// <summary>
        /// 平滑化をRAに送信（プロパティ監視アクション）
        /// </summary>
        /// <param name="smoothing"></param>
        /// <param name="numberOfSmoothing"></param>
        public async void SendCmdSmoothing(ModuleRA30_108Channel.AveragingEnum smoothing, int numberOfSmoothing)
        {
            // The view-model copies change only when the mode or the count differs, and then the
            // display text is rebuilt. Nothing is sent to the unit here; the values reach it
            // through OKBtnClick.
            if (Smoothing != smoothing || NumberOfSmoothing != numberOfSmoothing)
            {
                // プロパティ更新
                Smoothing = smoothing;
                NumberOfSmoothing = numberOfSmoothing;

                // 表示用更新
                UpdateSmoothingForDisp();
            }
        }
        #endregion

        #region 平滑化のイベント
        /// <summary>
        /// 平滑化ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Smoothing_Click(object sender, RoutedEventArgs e)
        {
            // Production editing is enabled in the dialog only while the main page shows
            // ManualProductionPanelDisp. The dialog opens in any state, with this flag false
            // outside it.
            bool isProductionEnable = false;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.ManualProductionPanelDisp)
            {
                isProductionEnable = true;
            }
            // The dialog is handed this view model as its averaging target. Its starting on/off
            // state and count come from Channel, so it shows the channel's stored values even
            // after this view model's copies have changed.
            var panel = new UctlChSettingRA30_108Averaging(mainVM, UctlChSettingRA30_108Averaging.AveragingModeEnum.Smoothing, this);
            panel.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("Smoothing_"), Channel.Smoothing == ModuleRA30_108Channel.AveragingEnum.ON, Channel.NumberOfSmoothing, isProductionEnable);
        }

        /// <summary>
        /// 平滑化ボタン右クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Smoothing_RightTapped(object sender, RoutedEventArgs e)
        {
            // The args are cast to RightTappedRoutedEventArgs. Only mouse right-clicks open the
            // dialog; right-taps from touch or pen do nothing.
            if ((e as RightTappedRoutedEventArgs).PointerDeviceType == PointerDeviceType.Mouse)
            {
                Smoothing_Click(sender, e);
            }
        }

        /// <summary>
        /// 平滑化ボタンフォーカスされていない場合、構成色を通常表示に変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Averaging_LostFocus(object sender, RoutedEventArgs e)
        {
            // One brush is shared by the smoothing and pulse-averaging buttons, so losing focus on
            // either resets both.
            AveragingBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// 平滑化ボタンフォーカスされていない状態でポインターが乗った場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Smoothing_PointerEntered(object sender, RoutedEventArgs e)
        {
            // Hover only changes the border when it is not showing focus, so pointer movement
            // never hides the focused state.
            if (AveragingBorderBrush != Constant.ForcusBorderColorBrush)
            {
                AveragingBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// 平滑化ボタンフォーカスされていない状態でポインターが外れた場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Smoothing_PointerExited(object sender, RoutedEventArgs e)
        {
            // Leaving restores the unfocused color unless the border shows focus.
            if (AveragingBorderBrush != Constant.ForcusBorderColorBrush)
            {
                AveragingBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        #endregion

        /// <summary>
        /// パルス平均化をRAに送信（プロパティ監視アクション）
        /// </summary>
        /// <param name="pulseAverages"></param>
        /// <param name="numberOfPulseAverages"></param>
        public async void SendCmdPulseAverages(ModuleRA30_108Channel.AveragingEnum pulseAverages, int numberOfPulseAverages)
        {
            // Same guard as SendCmdSmoothing: the view-model copies and PulseAveragesForDisp
            // change only when the mode or the count differs. Nothing is sent here.
            if (PulseAverages != pulseAverages || NumberOfPulseAverages != numberOfPulseAverages)
            {
                // プロパティ更新
                PulseAverages = pulseAverages;
                NumberOfPulseAverages = numberOfPulseAverages;

                // 表示用更新
                UpdatePulseAveragesForDisp();
            }
        }

        #region パルス平均化のイベント
        /// <summary>
        /// パルス平均化ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PulseAverages_Click(object sender, RoutedEventArgs e)
        {
            // Same gating as Smoothing_Click: production editing is enabled only in
            // ManualProductionPanelDisp.
            bool isProductionEnable = false;
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.ManualProductionPanelDisp)
            {
                isProductionEnable = true;
            }
            // Pulse-averages mode of the shared averaging dialog, seeded from
            // Channel.PulseAverages and Channel.NumberOfPulseAverages.
            var panel = new UctlChSettingRA30_108Averaging(mainVM, UctlChSettingRA30_108Averaging.AveragingModeEnum.PulseAverages, this);
            panel.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("PulseAverages_"), Channel.PulseAverages == ModuleRA30_108Channel.AveragingEnum.ON, Channel.NumberOfPulseAverages, isProductionEnable);
        }

        /// <summary>
        /// パルス平均化ボタン右クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PulseAverages_RightTapped(object sender, RoutedEventArgs e)
        {
            // Only mouse right-clicks reopen the dialog.
            if ((e as RightTappedRoutedEventArgs).PointerDeviceType == PointerDeviceType.Mouse)
            {
                PulseAverages_Click(sender, e);
            }
        }

        /// <summary>
        /// パルス平均化ボタンフォーカスされていない状態でポインターが乗った場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PulseAverages_PointerEntered(object sender, RoutedEventArgs e)
        {
            // This writes the same AveragingBorderBrush as the smoothing handlers, so both buttons
            // show the same hover color.
            if (AveragingBorderBrush != Constant.ForcusBorderColorBrush)
            {
                AveragingBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// パルス平均化ボタンフォーカスされていない状態でポインターが外れた場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PulseAverages_PointerExited(object sender, RoutedEventArgs e)
        {
            // Restores the shared brush unless it shows focus.
            if (AveragingBorderBrush != Constant.ForcusBorderColorBrush)
            {
                AveragingBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
        #endregion


        /// <summary>
        /// 回転周波数(パルス/回転)をRAに送信（プロパティ監視アクション）
        /// </summary>
        /// <param name="num"></param>
        public void SendCmdPulsePerRevolution(int num)
        {
            // The value changes only when it differs. Nothing is sent here; OKBtnClick carries it
            // in RotationSpeed mode.
            if (PulsePerRevolution != num)
            {
                // プロパティ更新
                PulsePerRevolution = num;
            }
        }

        #region 回転周波数(パルス/回転)のイベント
        /// <summary>
        /// 回転周波数(パルス/回転)ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PulsePerRevolution_Click(object sender, RoutedEventArgs e)
        {
            // Outside the manual production panel the click does nothing. Otherwise the jog
            // handler is added and stays until PulsePerRevolution_LostFocus removes it.
            if(mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.ManualProductionPanelDisp) return;
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(PulsePerRevolution_JogdialRotationChanged);
            PulsePerRevolutionBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// 回転周波数(パルス/回転)ボタン右クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void PulsePerRevolution_RightTapped(object sender, RoutedEventArgs e)
        {
            // Right-tap edits are allowed only in the manual production panel state.
            if(mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.ManualProductionPanelDisp) return;
            UctlInputValuePanel.Result result;
            using (var panel = new UctlInputValuePanel(mainVM))
            {
                // Integer entry; the result's InputValue is later cast to int.
                panel.InputValueType = UctlInputValuePanel.InputValueTypeEnum.Int32;
                // The panel starts at the current value and is given 100 and 1, the same bounds
                // the jog handler clamps to.
                result = await panel.ShowInputValuePanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModulePulsePerRevolution_"), ResourceLoader.GetForViewIndependentUse().GetString("PulsePerRevolutionDescription"), PulsePerRevolution, 100, 1);
            }
            // The panel has been disposed by the using block; only its Result is read here.
            // Anything but Enter leaves the value unchanged.
            if (result.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                SendCmdPulsePerRevolution((int)result.InputValue);
            }
        }

        /// <summary>
        /// 回転周波数(パルス/回転)ボタンフォーカスされていない場合、構成色を通常表示に変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PulsePerRevolution_LostFocus(object sender, RoutedEventArgs e)
        {
            // Unsubscribing before resetting the border stops later jog turns from changing this
            // setting once focus has left it.
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(PulsePerRevolution_JogdialRotationChanged);
            PulsePerRevolutionBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// 回転周波数(パルス/回転)ボタンフォーカスされていない状態でポインターが乗った場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PulsePerRevolution_PointerEntered(object sender, RoutedEventArgs e)
        {
            // Pointer-over is shown only while the border does not show focus.
            if (PulsePerRevolutionBorderBrush != Constant.ForcusBorderColorBrush)
            {
                PulsePerRevolutionBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// 回転周波数(パルス/回転)ボタンフォーカスされていない状態でポインターが外れた場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PulsePerRevolution_PointerExited(object sender, RoutedEventArgs e)
        {
            // Restores the unfocused color unless the border shows focus.
            if (PulsePerRevolutionBorderBrush != Constant.ForcusBorderColorBrush)
            {
                PulsePerRevolutionBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// ジョグダイアル回転時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void PulsePerRevolution_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // The change runs on the dispatcher, so the bound property is updated on the UI thread
            // whatever thread raised the jog event.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                int outputValue = PulsePerRevolution;
                int scale = 1;
                // Each unit of Delta moves the value by 1, or by 10 in coarse mode.
                if (e.Mode == JogdialMode.CoarseAdjustment) scale = 10;

                outputValue = outputValue + (e.Delta * scale);

                // Clamp to 1 through 100. For example, 95 turned +2 in coarse mode gives 115,
                // which becomes 100; 3 turned −5 in fine mode gives −2, which becomes 1.
                if (outputValue < 1)
                {
                    outputValue = 1;
                }
                else if (outputValue > 100)
                {
                    outputValue = 100;
                }

                // Routing through SendCmdPulsePerRevolution means turning past a limit, for
                // example at 100 turning up, raises no change.
                SendCmdPulsePerRevolution(outputValue);
            });
        }
        #endregion

        /// <summary>
        /// パルスの極性をRAに送信（プロパティ監視アクション）
        /// </summary>
        /// <param name="pulsePolarity"></param>
        public void SendCmdPulsePolarity(ModuleRA30_108Channel.PulsePolarityEnum pulsePolarity)
        {
            // The value changes only when it differs; nothing is sent here.
            if (PulsePolarity != pulsePolarity)
            {
                // プロパティ更新
                PulsePolarity = pulsePolarity;
            }
        }

        #region パルスの極性のイベント
        /// <summary>
        /// パルスの極性ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PulsePolarity_Click(object sender, RoutedEventArgs e)
        {
            // Active only in the manual production panel; subscribes the polarity jog handler
            // until PulsePolarity_LostFocus.
            if(mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.ManualProductionPanelDisp) return;
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(PulsePolarity_JogdialRotationChanged);
            PulsePolarityBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// パルスの極性ボタン右クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void PulsePolarity_RightTapped(object sender, RoutedEventArgs e)
        {
            if(mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.ManualProductionPanelDisp) return;
            UctlChSettingSelectItem.Result result;
            using (var panel = new UctlChSettingSelectItem(mainVM))
            {
                // The panel lists PulsePolarityEnum's values with the current numeric value
                // preselected.
                result = await panel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModulePulsePolarity_"), typeof(ModuleRA30_108Channel.PulsePolarityEnum), (int)PulsePolarity);
            }
            // Only OK applies; the chosen index is cast straight back to PulsePolarityEnum.
            if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdPulsePolarity((ModuleRA30_108Channel.PulsePolarityEnum)result.SelectIndex);
            }
        }

        /// <summary>
        /// パルスの極性ボタンフォーカスされていない場合、構成色を通常表示に変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PulsePolarity_LostFocus(object sender, RoutedEventArgs e)
        {
            // Unsubscribe first so later jog turns stop flipping polarity once focus has left.
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(PulsePolarity_JogdialRotationChanged);
            PulsePolarityBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// パルスの極性ボタンフォーカスされていない状態でポインターが乗った場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PulsePolarity_PointerEntered(object sender, RoutedEventArgs e)
        {
            // Pointer-over is shown only while the border does not show focus.
            if (PulsePolarityBorderBrush != Constant.ForcusBorderColorBrush)
            {
                PulsePolarityBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// パルスの極性ボタンフォーカスされていない状態でポインターが外れた場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PulsePolarity_PointerExited(object sender, RoutedEventArgs e)
        {
            // Restores the unfocused color unless the border shows focus.
            if (PulsePolarityBorderBrush != Constant.ForcusBorderColorBrush)
            {
                PulsePolarityBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// ジョグダイアル回転時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void PulsePolarity_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Raw Delta is added with no coarse scaling.
                int outputValue = (int)PulsePolarity;
                outputValue = outputValue + (e.Delta);

                // Clamp to 0 or 1. For example, 0 + 1 gives 1, 1 + 1 = 2 gives 1, and 1 − 3 = −2
                // gives 0.
                if (outputValue < 0)
                {
                    outputValue = 0;
                }
                else if (outputValue >= 1)
                {
                    outputValue = 1;
                }

                // The clamped number is cast back to PulsePolarityEnum and applied only if it
                // differs.
                SendCmdPulsePolarity((ModuleRA30_108Channel.PulsePolarityEnum)outputValue);
            });
        }
        #endregion

        /// <summary>
        /// 中心周波数をRAに送信（プロパティ監視アクション）
        /// </summary>
        /// <param name="centerFrequency"></param>
        public void SendCmdCenterFrequency(double centerFrequency)
        {
            // The value changes only when it differs, and the setter refreshes
            // DisplayCenterFrequency. Nothing is sent here.
            if (CenterFrequency != centerFrequency)
            {
                // プロパティ更新
                CenterFrequency = centerFrequency;
            }
        }

        #region 中心周波数のイベント
        /// <summary>
        /// 中心周波数ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CenterFrequency_Click(object sender, RoutedEventArgs e)
        {
            // Active only in the manual production panel; the jog handler stays subscribed until
            // CenterFrequency_LostFocus.
            if(mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.ManualProductionPanelDisp) return;
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(CenterFrequency_JogdialRotationChanged);
            CenterFrequencyBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// 中心周波数ボタン右クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void CenterFrequency_RightTapped(object sender, RoutedEventArgs e)
        {
            if(mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.ManualProductionPanelDisp) return;
            UctlInputValuePanel.Result result;
            using (var panel = new UctlInputValuePanel(mainVM))
            {
                // One decimal place of entry, matching the tenths the jog handler works in.
                panel.DecimalPlace = 1;
                // The panel is given 13200 and 6.6, the same limits the jog handler clamps to.
                result = await panel.ShowInputValuePanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleCenterFrequency_"), ResourceLoader.GetForViewIndependentUse().GetString("CenterFrequencyDescription"), CenterFrequency, 13200d, 6.6);
            }
            // Only Enter applies; InputValue is cast to double.
            if (result.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                SendCmdCenterFrequency((double)result.InputValue);
            }
        }

        /// <summary>
        /// 中心周波数ボタンフォーカスされていない場合、構成色を通常表示に変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CenterFrequency_LostFocus(object sender, RoutedEventArgs e)
        {
            // Unsubscribe first so later jog turns stop changing the frequency once focus has
            // left.
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(CenterFrequency_JogdialRotationChanged);
            CenterFrequencyBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// 中心周波数ボタンフォーカスされていない状態でポインターが乗った場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CenterFrequency_PointerEntered(object sender, RoutedEventArgs e)
        {
            // Pointer-over is shown only while the border does not show focus.
            if (CenterFrequencyBorderBrush != Constant.ForcusBorderColorBrush)
            {
                CenterFrequencyBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// 中心周波数ボタンフォーカスされていない状態でポインターが外れた場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CenterFrequency_PointerExited(object sender, RoutedEventArgs e)
        {
            // Restores the unfocused color unless the border shows focus.
            if (CenterFrequencyBorderBrush != Constant.ForcusBorderColorBrush)
            {
                CenterFrequencyBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// ジョグダイアル回転時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void CenterFrequency_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            // Marshalled to the dispatcher like the other jog handlers.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // 表示例）0.0kHz
                int outputValue = (int)(CenterFrequency * 10);
                // outputValue is in tenths: 123.4 becomes 1234, and the (int) cast drops any
                // further digits.
                int scale = 1;
                // One unit of Delta is one tenth (0.1) in fine mode, or 100 tenths (10.0) in
                // coarse mode.
                if (e.Mode == JogdialMode.CoarseAdjustment) scale = 100;

                outputValue = outputValue + (e.Delta * scale);

                // The bounds are 1000 × 0.066 = 66 tenths (6.6) and 10000 × 13.2 = 132000 tenths
                // (13200.0). For example, 13195.0 turned +1 in coarse mode gives 131950 + 100 =
                // 132050, which clamps to 132000.
                if (outputValue < (1000 * 0.066))
                {
                    outputValue = (int)(1000 * 0.066);
                }
                else if (outputValue > (10000 * 13.2))
                {
                    outputValue = (int)(10000 * 13.2);
                }

                // Dividing by 10.0 returns to the unit of CenterFrequency. For example, 1234
                // becomes 123.4.
                SendCmdCenterFrequency(outputValue / 10.0);
            });
        }
        #endregion

        /// <summary>
        /// 傾斜をRAに送信（プロパティ監視アクション）
        /// </summary>
        /// <param name="slope"></param>
        public void SendCmdSlope(ModuleRA30_108Channel.PulsePolarityEnum slope)
        {
            // The value changes only when it differs; nothing is sent here.
            if (Slope != slope)
            {
                // プロパティ更新
                Slope = slope;
            }
        }

        #region 傾斜のイベント
        /// <summary>
        /// 傾斜ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Slope_Click(object sender, RoutedEventArgs e)
        {
            // Active only in the manual production panel; the slope jog handler stays subscribed
            // until Slope_LostFocus.
            if(mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.ManualProductionPanelDisp) return;
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Slope_JogdialRotationChanged);
            SlopeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// 傾斜ボタン右クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void Slope_RightTapped(object sender, RoutedEventArgs e)
        {
            if(mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.ManualProductionPanelDisp) return;
            UctlChSettingSelectItem.Result result;
            using (var panel = new UctlChSettingSelectItem(mainVM))
            {
                // The panel lists SlopeEnum's values, preselected by Slope's numeric value.
                result = await panel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModulePulsePolarity_"), typeof(ModuleRA30_108Channel.SlopeEnum), (int)Slope);
            }
            if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                // On OK, the chosen SlopeEnum index is cast to PulsePolarityEnum, the type Slope
                // is stored as, so only the number carries over.
                SendCmdSlope((ModuleRA30_108Channel.PulsePolarityEnum)result.SelectIndex);
            }
        }

        /// <summary>
        /// 傾斜ボタンフォーカスされていない場合、構成色を通常表示に変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Slope_LostFocus(object sender, RoutedEventArgs e)
        {
            // Unsubscribe first so later jog turns stop changing the slope once focus has left.
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Slope_JogdialRotationChanged);
            SlopeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// 傾斜ボタンフォーカスされていない状態でポインターが乗った場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Slope_PointerEntered(object sender, RoutedEventArgs e)
        {
            // Pointer-over is shown only while the border does not show focus.
            if (SlopeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                SlopeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// 傾斜ボタンフォーカスされていない状態でポインターが外れた場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Slope_PointerExited(object sender, RoutedEventArgs e)
        {
            // Restores the unfocused color unless the border shows focus.
            if (SlopeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                SlopeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// ジョグダイアル回転時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Slope_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Raw Delta is added with no coarse scaling.
                int outputValue = (int)Slope;
                outputValue = outputValue + (e.Delta);

                // Clamp to 0 or 1. For example, 0 + 2 gives 1, and 1 − 2 = −1 gives 0.
                if (outputValue < 0)
                {
                    outputValue = 0;
                }
                else if (outputValue >= 1)
                {
                    outputValue = 1;
                }

                // The clamped number goes through SendCmdSlope, so turning past a limit raises no
                // change.
                SendCmdSlope((ModuleRA30_108Channel.PulsePolarityEnum)outputValue);
            });
        }
        #endregion

        /// <summary>
        /// オートリセットをRAに送信（プロパティ監視アクション）
        /// </summary>
        /// <param name="autoReset"></param>
        public void SendCmdAutoReset(ModuleRA30_108Channel.AutoResetEnum autoReset)
        {
            // The value changes only when it differs; nothing is sent here.
            if (AutoReset != autoReset)
            {
                // プロパティ更新
                AutoReset = autoReset;
            }
        }

        #region オートリセットのイベント
        /// <summary>
        /// オートリセットボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void AutoReset_Click(object sender, RoutedEventArgs e)
        {
            // Active only in the manual production panel; the auto-reset jog handler stays
            // subscribed until AutoReset_LostFocus.
            if(mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.ManualProductionPanelDisp) return;
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(AutoReset_JogdialRotationChanged);
            AutoResetBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// オートリセットボタン右クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void AutoReset_RightTapped(object sender, RoutedEventArgs e)
        {
            if(mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.ManualProductionPanelDisp) return;
            UctlChSettingSelectItem.Result result;
            using (var panel = new UctlChSettingSelectItem(mainVM))
            {
                // The panel lists AutoResetEnum's values, preselected by the current numeric
                // value.
                result = await panel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleAutoReset_"), typeof(ModuleRA30_108Channel.AutoResetEnum), (int)AutoReset);
            }
            // Only OK applies; the index is cast straight back to AutoResetEnum.
            if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdAutoReset((ModuleRA30_108Channel.AutoResetEnum)result.SelectIndex);
            }
        }

        /// <summary>
        /// オートリセットボタンフォーカスされていない場合、構成色を通常表示に変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void AutoReset_LostFocus(object sender, RoutedEventArgs e)
        {
            // Unsubscribe first so later jog turns stop changing auto reset once focus has left.
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(AutoReset_JogdialRotationChanged);
            AutoResetBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// オートリセットボタンフォーカスされていない状態でポインターが乗った場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void AutoReset_PointerEntered(object sender, RoutedEventArgs e)
        {
            // Pointer-over is shown only while the border does not show focus.
            if (AutoResetBorderBrush != Constant.ForcusBorderColorBrush)
            {
                AutoResetBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// オートリセットボタンフォーカスされていない状態でポインターが外れた場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void AutoReset_PointerExited(object sender, RoutedEventArgs e)
        {
            // Restores the unfocused color unless the border shows focus.
            if (AutoResetBorderBrush != Constant.ForcusBorderColorBrush)
            {
                AutoResetBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// ジョグダイアル回転時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void AutoReset_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Raw Delta is added with no coarse scaling.
                int outputValue = (int)AutoReset;
                outputValue = outputValue + (e.Delta);

                // Clamp to 0 through 3. For example, 2 + 5 = 7 gives 3, and 1 − 4 = −3 gives 0.
                if (outputValue < 0)
                {
                    outputValue = 0;
                }
                else if(outputValue >= 3)
                {
                    outputValue = 3;
                }
                // The clamped number is cast to AutoResetEnum and applied only if it differs.
                SendCmdAutoReset((ModuleRA30_108Channel.AutoResetEnum)outputValue);
            });
        }
        #endregion

        /// <summary>
        /// ゲート時間をRAに送信（プロパティ監視アクション）
        /// </summary>
        /// <param name="gateTime"></param>
        public void SendCmdGateTime(ModuleRA30_108Channel.GateTimeEnum gateTime)
        {
            // The value changes only when it differs; nothing is sent here.
            if (GateTime != gateTime)
            {
                // プロパティ更新
                GateTime = gateTime;
            }
        }

        #region ゲート時間のイベント
        /// <summary>
        /// ゲート時間ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void GateTime_Click(object sender, RoutedEventArgs e)
        {
            // Active only in the manual production panel; the gate-time jog handler stays
            // subscribed until GateTime_LostFocus.
            if(mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.ManualProductionPanelDisp) return;
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(GateTime_JogdialRotationChanged);
            GateTimeBorderBrush = Constant.ForcusBorderColorBrush;
        }

        /// <summary>
        /// ゲート時間ボタン右クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void GateTime_RightTapped(object sender, RoutedEventArgs e)
        {
            if(mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.ManualProductionPanelDisp) return;
            UctlChSettingSelectItem.Result result;
            using (var panel = new UctlChSettingSelectItem(mainVM))
            {
                // The panel lists GateTimeEnum's values, preselected by the current numeric value.
                result = await panel.ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleGateTime_"), typeof(ModuleRA30_108Channel.GateTimeEnum), (int)GateTime);
            }
            // Only OK applies; the index is cast straight back to GateTimeEnum.
            if (result.ResultType == UctlChSettingSelectItem.Result.ResultTypeEnum.OK)
            {
                SendCmdGateTime((ModuleRA30_108Channel.GateTimeEnum)result.SelectIndex);
            }
        }

        /// <summary>
        /// ゲート時間ボタンフォーカスされていない場合、構成色を通常表示に変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void GateTime_LostFocus(object sender, RoutedEventArgs e)
        {
            // Unsubscribe first so later jog turns stop changing the gate time once focus has
            // left.
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(GateTime_JogdialRotationChanged);
            GateTimeBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        /// <summary>
        /// ゲート時間ボタンフォーカスされていない状態でポインターが乗った場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void GateTime_PointerEntered(object sender, RoutedEventArgs e)
        {
            // Pointer-over is shown only while the border does not show focus.
            if (GateTimeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                GateTimeBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        /// <summary>
        /// ゲート時間ボタンフォーカスされていない状態でポインターが外れた場合、構成色を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void GateTime_PointerExited(object sender, RoutedEventArgs e)
        {
            // Restores the unfocused color unless the border shows focus.
            if (GateTimeBorderBrush != Constant.ForcusBorderColorBrush)
            {
                GateTimeBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        /// <summary>
        /// ジョグダイアル回転時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void GateTime_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Raw Delta is added with no coarse scaling.
                int outputValue = (int)GateTime;
                outputValue = outputValue + (e.Delta);

                // Clamp to 0 through 8. For example, 6 + 4 = 10 gives 8, and 0 − 1 gives 0.
                if (outputValue < 0)
                {
                    outputValue = 0;
                }
                else if (outputValue >= 8)
                {
                    outputValue = 8;
                }

                // The clamped number is cast to GateTimeEnum and applied only if it differs.
                SendCmdGateTime((ModuleRA30_108Channel.GateTimeEnum)outputValue);
            });
        }
        #endregion
        #endregion

        #region 表示用
        /// <summary>
        /// 平滑化表示用
        /// </summary>
        private void UpdateSmoothingForDisp()
        {
            // OFF shows the localized "OFF_" resource text. Any other mode shows the count, so ON
            // with a count of 16 shows "16".
            if (Smoothing == ModuleRA30_108Channel.AveragingEnum.OFF)
            {
                SmoothingForDisp = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
            }
            else
            {
                SmoothingForDisp = NumberOfSmoothing.ToString();
            }
        }

        /// <summary>
        /// パルス平均化表示用
        /// </summary>
        private void UpdatePulseAveragesForDisp()
        {
            // Same rule for pulse averaging: OFF shows "OFF_", and any other mode shows
            // NumberOfPulseAverages as text.
            if (PulseAverages == ModuleRA30_108Channel.AveragingEnum.OFF)
            {
                PulseAveragesForDisp = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
            }
            else
            {
                PulseAveragesForDisp = NumberOfPulseAverages.ToString();
            }
        }
        #endregion
    }
}
