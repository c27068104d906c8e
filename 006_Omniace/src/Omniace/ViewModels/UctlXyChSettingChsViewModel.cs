/*
 * Backs one row of four channel toggle buttons that chooses which input channel of one slot feeds
 * the X or Y axis of one XY chart. SlotNo, ChartNo, Axis, ChControl and MainViewModel are set from
 * outside. Initialize then picks up the shared XY model, fills the row, and subscribes to the main
 * view model and to all four charts. Update chooses live or replay slot data and recomputes the
 * enabled state, checked state and text of each button. Clicks write the choice into the chart's
 * XSlotNo/XCh or YSlotNo/YCh pair. The per-button properties are reached by reflection, using
 * names built as "Ch" + number + suffix.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Prism.Windows.Mvvm;
using Windows.ApplicationModel.Resources;
using Omniace.Models;

namespace Omniace.ViewModels
{
    public class UctlXyChSettingChsViewModel : ViewModelBase
    {
        /// <summary>
        /// Source of the shared XY model, the slot arrays and the live/replay switch. GetChText,
        /// UpdateChannel and ClearChannel return early when it is null, but Initialize and Update
        /// do not check it.
        /// </summary>
        public MainPageViewModel MainViewModel;

        public Models.XY XyBase { get; set; }        
        /// <summary>
        /// Control whose font and size CreateChText uses to measure button text.
        /// </summary>
        public Control ChControl { get; set; }
        /// <summary>
        /// One-based slot number: slots[SlotNo - 1] is the slot this row shows.
        /// </summary>
        public int SlotNo { get; set; }
        /// <summary>
        /// One-based chart number: XyBase.Chart[ChartNo - 1] is the chart edited here.
        /// </summary>
        public int ChartNo { get; set; }
        /// <summary>
        /// Chooses which axis pair, XSlotNo/XCh or YSlotNo/YCh, the buttons read and write.
        /// </summary>
        public UctlXyChSettingDetViewModel.AxisType Axis { get; set; }
        /// <summary>
        /// Number of channel buttons; UpdateChEnable walks exactly this many.
        /// </summary>
        static readonly int ChNum = 4;

        /// <summary>
        /// Slot array from either the live or the replay instrument, chosen again on each Update.
        /// </summary>
        Slot[] slots;

        //Chプロパティ
        private bool _Ch1IsEnabled;
        /// <summary>
        /// GetChText and UpdateChEnable look up the Ch1 to Ch4 property names below by string.
        /// Renaming one makes GetProperty return null, and the following SetValue then throws.
        /// </summary>
        public bool Ch1IsEnabled
        {
            get { return _Ch1IsEnabled; }
            set { SetProperty(ref _Ch1IsEnabled, value); }
        }
        private bool _Ch2IsEnabled;
        public bool Ch2IsEnabled
        {
            get { return _Ch2IsEnabled; }
            set { SetProperty(ref _Ch2IsEnabled, value); }
        }
        private bool _Ch3IsEnabled;
        public bool Ch3IsEnabled
        {
            get { return _Ch3IsEnabled; }
            set { SetProperty(ref _Ch3IsEnabled, value); }
        }
        private bool _Ch4IsEnabled;
        public bool Ch4IsEnabled
        {
            get { return _Ch4IsEnabled; }
            set { SetProperty(ref _Ch4IsEnabled, value); }
        }
        private bool _Ch1IsChecked;
        public bool Ch1IsChecked
        {
            get { return _Ch1IsChecked; }
            set { SetProperty(ref _Ch1IsChecked, value); }
        }
        private bool _Ch2IsChecked;
        public bool Ch2IsChecked
        {
            get { return _Ch2IsChecked; }
            set { SetProperty(ref _Ch2IsChecked, value); }
        }
        private bool _Ch3IsChecked;
        public bool Ch3IsChecked
        {
            get { return _Ch3IsChecked; }
            set { SetProperty(ref _Ch3IsChecked, value); }
        }
        private bool _Ch4IsChecked;
        public bool Ch4IsChecked
        {
            get { return _Ch4IsChecked; }
            set { SetProperty(ref _Ch4IsChecked, value); }
        }
        private string _Ch1Text;
        public string Ch1Text
        {
            get { return _Ch1Text; }
            set { SetProperty(ref _Ch1Text, value); }
        }
        private string _Ch2Text;
        public string Ch2Text
        {
            get { return _Ch2Text; }
            set { SetProperty(ref _Ch2Text, value); }
        }
        private string _Ch3Text;
        public string Ch3Text
        {
            get { return _Ch3Text; }
            set { SetProperty(ref _Ch3Text, value); }
        }
        private string _Ch4Text;
        public string Ch4Text
        {
            get { return _Ch4Text; }
            set { SetProperty(ref _Ch4Text, value); }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // MainViewModel.XyBase must already be set, and it must hold at least four charts for
            // the subscriptions below.
            XyBase = MainViewModel.XyBase;
            // Update runs before subscribing, so the row starts filled even if no event ever
            // arrives.
            Update();
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            XyBase.Chart[0].PropertyChanged += Chart1_PropertyChanged;
            XyBase.Chart[1].PropertyChanged += Chart2_PropertyChanged;
            XyBase.Chart[2].PropertyChanged += Chart3_PropertyChanged;
            XyBase.Chart[3].PropertyChanged += Chart4_PropertyChanged;
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        public void Update()
        {
            // When SaiseiBtnChecked is true, the row reflects RA3100ForSaisei; otherwise it
            // reflects RA3100. A mode switch is picked up only at the next Update.
            if (MainViewModel.SaiseiBtnChecked)
            {
                //再生データを表示
                slots = MainViewModel.MainControl.RA3100ForSaisei.Slot;
            }
            else
            {
                //メインに表示
                slots = MainViewModel.MainControl.RA3100.Slot;
            }
            // Enabled state is computed first, then texts and checked state, and both read the
            // slots array chosen just above.
            UpdateChEnable();
            UpdateChText();
        }

        /// <summary>
        /// プロパティ変数変更時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Refreshes on any change to VisibilityXyChSetting, whether the panel opens or
                // closes, so reopening it shows current slot and axis data.
                case nameof(MainPageViewModel.VisibilityXyChSetting):
                    Update();
                    break;
            }
        }

        /// <summary>
        /// プロパティ変数変更時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chart1_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every row subscribes to all four charts, so the ChartNo test in each handler stops
            // rows of other charts from recomputing.
            switch (e.PropertyName)
            {
                case nameof(XyChart.XCh):
                case nameof(XyChart.YCh):
                    //表示ch変更を検知
                    if (ChartNo == 1) UpdateChText();
                    break;
            }
        }

        /// <summary>
        /// プロパティ変数変更時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chart2_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(XyChart.XCh):
                case nameof(XyChart.YCh):
                    //表示ch変更を検知
                    if (ChartNo == 2) UpdateChText();
                    break;
            }
        }

        /// <summary>
        /// プロパティ変数変更時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chart3_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(XyChart.XCh):
                case nameof(XyChart.YCh):
                    //表示ch変更を検知
                    if (ChartNo == 3) UpdateChText();
                    break;
            }
        }

        /// <summary>
        /// プロパティ変数変更時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chart4_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(XyChart.XCh):
                case nameof(XyChart.YCh):
                    //表示ch変更を検知
                    if (ChartNo == 4) UpdateChText();
                    break;
            }
        }

        /// <summary>
        /// 入力置Ch1押下時
        /// </summary>
        public void Ch1_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool. Only true selects the channel; false or null clears
            // this axis.
            if (((ToggleButton)sender).IsChecked == true)
            {
                // Button numbers are one-based channel numbers, mapped to Channels[chNo - 1]
                // inside UpdateChannel.
                UpdateChannel(SlotNo, 1);
            }
            else
            {
                ClearChannel();
            }
        }

        /// <summary>
        /// 入力置Ch2押下時
        /// </summary>
        public void Ch2_Click(object sender, RoutedEventArgs e)
        {
            if (((ToggleButton)sender).IsChecked == true)
            {
                UpdateChannel(SlotNo, 2);
            }
            else
            {
                ClearChannel();
            }
        }

        /// <summary>
        /// 入力置Ch3押下時
        /// </summary>
        public void Ch3_Click(object sender, RoutedEventArgs e)
        {
            if (((ToggleButton)sender).IsChecked == true)
            {
                UpdateChannel(SlotNo, 3);
            }
            else
            {
                ClearChannel();
            }
        }

        /// <summary>
        /// 入力置Ch4押下時
        /// </summary>
        public void Ch4_Click(object sender, RoutedEventArgs e)
        {
            if (((ToggleButton)sender).IsChecked == true)
            {
                UpdateChannel(SlotNo, 4);
            }
            else
            {
                ClearChannel();
            }
        }

        /// <summary>
        /// ch部分を更新
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="chNo">ch番号</param>
        /// <returns></returns>
        string GetChText(int slotNo, int chNo)
        {
            if (MainViewModel == null) return string.Empty;

            //全体クリア
            var propdef = typeof(UctlXyChSettingChsViewModel).GetProperty("Ch" + chNo + "IsChecked");
            // Unchecks this button before deciding, so it ends checked only when this axis
            // currently uses the channel. Every path that yields "---" leaves it unchecked.
            propdef.SetValue(this, false);

            // The module must allow XY charts, and the slot must be Inserted or NewInserted;
            // otherwise the text is "---".
            bool isEnableSlot = slots[slotNo - 1].Module.XyChartEnabled;

            string text = string.Empty;
            if (isEnableSlot)
            {
                if (slots[slotNo - 1].Status == Slot.SlotStatus.Inserted || slots[slotNo - 1].Status == Slot.SlotStatus.NewInserted)
                {
                    //挿入中
                    if (slots[slotNo - 1].Module.ChannelNum < chNo)
                    {
                        // Buttons past the module's channel count show "---". For a 2-channel
                        // module, chNo 3 and 4 end here.
                        return text = "---";
                    }

                    // chNo is one-based, while Channels and XCh.No/YCh.No are zero-based, hence
                    // the chNo - 1 in each test.
                    string chNumAndName = slots[slotNo - 1].Module.Channels[chNo - 1].Name;
                    // The OFF_ label is the default, kept when neither axis of this chart uses the
                    // channel.
                    string chNameWithDecoration = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");

                    if (Axis == UctlXyChSettingDetViewModel.AxisType.Xaxis)
                    {
                        // A match needs both the channel index and the slot number, because the
                        // same index exists on every slot. Example: Axis Xaxis, SlotNo 3 and chNo
                        // 1, with XCh.No 0 and XSlotNo 3, yields ON_ and sets Ch1IsChecked true.
                        if ((MainViewModel.XyBase.Chart[ChartNo - 1].XCh != null) && (MainViewModel.XyBase.Chart[ChartNo - 1].XCh.No == chNo - 1 && MainViewModel.XyBase.Chart[ChartNo - 1].XSlotNo == slotNo))
                        {
                            chNameWithDecoration = ResourceLoader.GetForViewIndependentUse().GetString("ON_");
                            propdef.SetValue(this, true);
                        }

                        // If the other axis holds the channel, its label replaces the current one.
                        // This test runs after the own-axis test, so it wins if both match.
                        if ((MainViewModel.XyBase.Chart[ChartNo - 1].YCh != null) && (MainViewModel.XyBase.Chart[ChartNo - 1].YCh.No == chNo - 1 && MainViewModel.XyBase.Chart[ChartNo - 1].YSlotNo == slotNo))
                        {
                            chNameWithDecoration = ResourceLoader.GetForViewIndependentUse().GetString("YAxis");
                        }
                    }
                    else
                    {
                        // Mirrors the X case: the other axis gets the XAxis label, and the own
                        // axis gets ON_ and the checked state.
                        if ((MainViewModel.XyBase.Chart[ChartNo - 1].XCh != null) && (MainViewModel.XyBase.Chart[ChartNo - 1].XCh.No == chNo - 1 && MainViewModel.XyBase.Chart[ChartNo - 1].XSlotNo == slotNo))
                        {
                            chNameWithDecoration = ResourceLoader.GetForViewIndependentUse().GetString("XAxis");
                        }
                        if ((MainViewModel.XyBase.Chart[ChartNo - 1].YCh != null) && (MainViewModel.XyBase.Chart[ChartNo - 1].YCh.No == chNo - 1 && MainViewModel.XyBase.Chart[ChartNo - 1].YSlotNo == slotNo))
                        {
                            chNameWithDecoration = ResourceLoader.GetForViewIndependentUse().GetString("ON_");
                            propdef.SetValue(this, true);
                        }
                    }

                    //表示文字列を作成
                    text = CreateChText(chNo, chNumAndName, chNameWithDecoration);
                }
                else
                {
                    text = "---";
                }
            }
            else
            {
                text = "---";
            }

            return text;
        }

        /// <summary>
        /// チャンネル文字列を作成
        /// </summary>
        /// <param name="chNo">チャンネル番号</param>
        /// <param name="chName">チャンネル名</param>
        /// <param name="selectStatus">選択状態</param>
        /// <returns></returns>
        string CreateChText(int chNo, string chName, string selectStatus)
        {
            //初期化
            string fixedChText = selectStatus;

            //チャンネル文字列作成
            TextBlock tb = new TextBlock
            {
                FontFamily = ChControl.FontFamily,
                FontSize = ChControl.FontSize,
                FontStretch = ChControl.FontStretch,
                FontStyle = ChControl.FontStyle,
                FontWeight = ChControl.FontWeight
            };

            // Measures against the control's Width and Height. If Width is left unset it is NaN,
            // the width test below is never true, and the loop ends only when chName is empty.
            Windows.Foundation.Size size = new Windows.Foundation.Size(ChControl.Width, ChControl.Height);

            // Each pass measures the text and stops once it is narrower than the control or chName
            // has no characters left. Otherwise it drops the last character of chName, so the loop
            // runs at most chName.Length + 1 times.
            while (true)
            {
                tb.Text = fixedChText;

                //テキスト要素をチャンネル要素内に収まっているかチェック
                tb.Measure(size);

                //チャンネル要素内に収まったら終了
                if (tb.DesiredSize.Width < ChControl.Width || chName.Length == 0) break;

                //入り切らなかったらCHを1文字削る
                chName = chName.Remove(chName.Length - 1);

                //表示文字列作成
                fixedChText = selectStatus;
            }

            return fixedChText;
        }

        /// <summary>
        /// 表示チャンネル設定
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="chNo">ch番号</param>
        void UpdateChannel(int slotNo, int chNo)
        {
            if (MainViewModel == null) return;

            if (Axis == UctlXyChSettingDetViewModel.AxisType.Xaxis)
            {
                // The slot number and the channel object are written as a pair; -1 together with
                // null is the unset state used throughout.
                MainViewModel.XyBase.Chart[ChartNo - 1].XSlotNo = slotNo;
                MainViewModel.XyBase.Chart[ChartNo - 1].XCh = slots[slotNo - 1].Module.Channels[chNo - 1];

                // Reference equality keeps one channel object from feeding both axes of a chart.
                // Example: Y holds slot 2 channel 3 and the user picks the same on X; X takes it,
                // and Y is reset to -1 and null.
                if (MainViewModel.XyBase.Chart[ChartNo - 1].XCh == MainViewModel.XyBase.Chart[ChartNo - 1].YCh)
                {
                    MainViewModel.XyBase.Chart[ChartNo - 1].YSlotNo = -1;
                    MainViewModel.XyBase.Chart[ChartNo - 1].YCh = null;
                }
            }
            else
            {
                MainViewModel.XyBase.Chart[ChartNo - 1].YSlotNo = slotNo;
                MainViewModel.XyBase.Chart[ChartNo - 1].YCh = slots[slotNo - 1].Module.Channels[chNo - 1];

                // Applies the same exclusion the other way round.
                if (MainViewModel.XyBase.Chart[ChartNo - 1].XCh == MainViewModel.XyBase.Chart[ChartNo - 1].YCh)
                {
                    MainViewModel.XyBase.Chart[ChartNo - 1].XSlotNo = -1;
                    MainViewModel.XyBase.Chart[ChartNo - 1].XCh = null;
                }
            }
        }

        /// <summary>
        /// 表示チャンネルの設定を解除
        /// </summary>
        void ClearChannel()
        {
            if (MainViewModel == null) return;

            if (Axis == UctlXyChSettingDetViewModel.AxisType.Xaxis)
            {
                // Resets only this axis; the other axis of the chart is left as it is.
                MainViewModel.XyBase.Chart[ChartNo - 1].XSlotNo = -1;
                MainViewModel.XyBase.Chart[ChartNo - 1].XCh = null;
            }
            else
            {
                MainViewModel.XyBase.Chart[ChartNo - 1].YSlotNo = -1;
                MainViewModel.XyBase.Chart[ChartNo - 1].YCh = null;
            }
        }

        /// <summary>
        /// Chテキスト情報を更新
        /// </summary>
        void UpdateChText()
        {
            // Besides returning the text, each call resets its button's IsChecked and may set it
            // again.
            Ch1Text = GetChText(this.SlotNo, 1);
            Ch2Text = GetChText(this.SlotNo, 2);
            Ch3Text = GetChText(this.SlotNo, 3);
            Ch4Text = GetChText(this.SlotNo, 4);
        }

        /// <summary>
        /// Chの表示を更新
        /// </summary>
        void UpdateChEnable()
        {
            int channelNum = slots[SlotNo - 1].Module.ChannelNum;
            for (int i = 0; i < ChNum; i++)
            {
                // i < channelNum is tested first, so Channels is never indexed at or past the
                // module's channel count. Example: a 2-channel module with both channels Active
                // enables Ch1 and Ch2 and disables Ch3 and Ch4.
                if (i < channelNum && slots[SlotNo - 1].Module.XyChartEnabled && slots[SlotNo - 1].Module.Channels[i].Active)
                {
                    var propdef = typeof(UctlXyChSettingChsViewModel).GetProperty("Ch" + (i + 1) + "IsEnabled");
                    propdef.SetValue(this, true);
                }
                else
                {
                    var prop_def = typeof(UctlXyChSettingChsViewModel).GetProperty("Ch" + (i + 1) + "IsEnabled");
                    prop_def.SetValue(this, false);
                }
            }
        }
    }
}
