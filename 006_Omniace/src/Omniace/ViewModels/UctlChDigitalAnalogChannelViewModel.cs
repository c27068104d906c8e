/*
 * Drives one digital-readout cell for an analog channel. The constructor looks up the channel's
 * settings in one of two RA3100 structures held by the main view model, then either hooks the
 * timer it was given or runs a single update at once. On each tick the work is moved onto the UI
 * dispatcher and skipped when the cell's list container is not realized or lies outside the list's
 * visible area. Otherwise the latest values are copied from mainVM.DigitalDisplayValues into the
 * bound properties. Dispose unhooks the timer, and UpdateValue lets other code push text through
 * the same dispatcher.
 */
using Omniace.Models;
using static Omniace.Models.DigitalView;
using Prism.Windows.Mvvm;
using System;
using System.Threading.Tasks;
using System.Timers;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public class UctlChDigitalAnalogChannelViewModel : UctlChDigitalItemViewModel
    {
        #region フィールド
        /// <summary>
        /// メインページVM
        /// </summary>
        private MainPageViewModel mainVM;

        /// <summary>
        /// 表示更新用タイマー
        /// <para>値の表示精度を向上させるためにデジタル表示側でタイマーを持つ</para>
        /// </summary>
        private Timer timer;

        /// <summary>
        /// チャンネルの内容
        /// <para>RA3100PlusのチャンネルとViewのチャンネルが一致しないためとりあえずもっておく</para>
        /// </summary>
        private Omniace.Modules.Channel channelSetting;

        /// <summary>
        /// viewの位置
        /// <para>この値がスクロールしていない状態での0として画面外の項目についても同様の内容で計算できるようにする</para>
        /// </summary>
        private int viewIndex;

        /// <summary>
        /// このアイテムの親
        /// </summary>
        private ListView listView;

        private string _ValueText;

        private string _UnitText;

        private string _ChannelName;

        /// <summary>
        /// Created up front so that Timer_Elapsed normally recolours this same brush instead of
        /// taking its null branch.
        /// </summary>
        private Windows.UI.Xaml.Media.SolidColorBrush _ChannelColor = new Windows.UI.Xaml.Media.SolidColorBrush();

        private bool _OverRangeVisibility = false;

        private string _SlotTitle;
        #endregion // フィールド

        #region プロパティ

        /// <summary>
        /// ディスパッチャー
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// 表示値のテキスト
        /// </summary>
        public string ValueText
        {
            get
            { return _ValueText; }

            set
            { SetProperty(ref _ValueText, value); }
        }

        /// <summary>
        /// 単位のテキスト
        /// </summary>
        public string UnitText
        {
            get
            {
                return _UnitText;
            }
            set
            { SetProperty(ref _UnitText, value); }
        }

        /// <summary>
        /// 表示中のチャンネル名
        /// </summary>
        public string ChannelName
        {
            get
            { return _ChannelName; }

            set
            { SetProperty(ref _ChannelName, value); }
        }

        /// <summary>
        /// 表示中のチャンネル色
        /// </summary>
        public SolidColorBrush ChannelColor
        {
            get
            {
                return _ChannelColor;
            }
            set
            { SetProperty(ref _ChannelColor, value); }
        }

        /// <summary>
        /// オーバーレンジの表示状態
        /// </summary>
        public bool OverRangeVisibility
        {
            get
            { return _OverRangeVisibility; }

            set
            { SetProperty(ref _OverRangeVisibility, value); }
        }

        /// <summary>
        /// スロット番号とチャンネル番号のタイトル
        /// </summary>
        public string SlotTitle
        {
            get
            { return _SlotTitle; }

            set
            { SetProperty(ref _SlotTitle, value); }
        }

        /// <summary>
        /// MainPageViewModelのタイマーで値の更新が終了していることを確認するフラグ
        /// </summary>
        public bool UpdatedValue { get; set; }

        #endregion // プロパティ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UctlChDigitalAnalogChannelViewModel(MainPageViewModel mainPageViewModel, ViewItemInfo itemInfo, Timer timer, CoreDispatcher dispatcher, int viewIndex, ListView listView)
        {
            mainVM = mainPageViewModel;
            Dispatcher = dispatcher;
            ItemInfo = itemInfo;
            RA3100Structure structure;
            // When SaiseiBtnChecked is set, settings come from RA3100ForSaisei; otherwise they
            // come from RA3100.
            if (mainVM.SaiseiBtnChecked)
            {
                structure = mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                structure = mainVM.MainControl.RA3100;
            }
            // The channel is chosen by ItemInfo.SlotNo and ItemInfo.ChNo, so ItemInfo must be
            // assigned before this line.
            channelSetting = structure.Slot[ItemInfo.SlotNo].Module.Channels[ItemInfo.ChNo];
            // SlotNo is zero-based and shown one-based, while ChNoForView is used as it is: SlotNo
            // 0 with ChNoForView "3" gives "S1-CH3".
            SlotTitle = "S" + (channelSetting.SlotNo + 1).ToString() + "-CH" + channelSetting.ChNoForView;
            this.viewIndex = viewIndex;
            this.listView = listView;

            // The timer is supplied from outside, so this item only subscribes to it and never
            // starts, stops or disposes it.
            if (timer != null)
            {
                this.timer = timer;
                this.timer.Elapsed += Timer_Elapsed;
            }
            else
            {
                // 初期表示用
                Timer_Elapsed(null, null);
            }
        }

        #region パブリックメソッド

        /// <summary>
        /// リソースの解放を行う
        /// </summary>
        public void Dispose()
        {
            if (this.timer != null)
            {
                // Without this, the timer keeps a reference to this view model through the handler
                // and keeps updating it after the cell is gone.
                this.timer.Elapsed -= Timer_Elapsed;
            }
        }

        /// <summary>
        /// 値の更新
        /// </summary>
        private async void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers raises Elapsed on a worker thread, and the bound properties must be
            // changed on the UI thread.
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // 画面外の場合は処理を行わない
                if (this.listView != null)
                {
                    // ContainerFromIndex returns null for an index whose container has not been
                    // realized, so such cells are skipped.
                    ListViewItem item = this.listView.ContainerFromIndex(viewIndex) as ListViewItem;
                    if (item == null)
                    {
                        return;
                    }
                    var itemTopPointInParent = item.TransformToVisual(this.listView).TransformPoint(new Windows.Foundation.Point(0, 0));
                    // The item's top is measured in list coordinates. With Y = -50 and height 40,
                    // the bottom is at -10, so the item is entirely above the list and is skipped.
                    // With Y greater than the list's height, it is entirely below.
                    if (itemTopPointInParent.Y + item.ActualHeight < 0 // 上
                        || itemTopPointInParent.Y > this.listView.ActualHeight // 下
                        )
                    {
                        return;
                    }
                }

                // 表示値の更新
                if (this.channelSetting == null)
                {
                    this.ValueText = "---";
                    this.UnitText = string.Empty;
                    this.OverRangeVisibility = false;
                    this.ChannelName = string.Empty;
                }
                else
                {
                    // The value table is indexed by the channel's internal No, not by ChNoForView,
                    // which appears only in the title.
                    PenPositionValue.ChannelValue chDigitalValue = mainVM.DigitalDisplayValues.ChannelValues[channelSetting.SlotNo, channelSetting.No];
                    // An unnamed channel shows its slot/channel title instead.
                    if (this.channelSetting.Name == string.Empty)
                    {
                        this.ChannelName = this.SlotTitle;
                    }
                    else
                    {
                        ChannelName = this.channelSetting.Name;
                    }

                    if (chDigitalValue.NotSupport || chDigitalValue.LogicChannel)
                    {
                        // ロジックチャンネルやサポート外のチャンネルは値を非表示にする
                        ValueText = "---";
                        UnitText = string.Empty;
                        OverRangeVisibility = false;
                    }
                    else
                    {
                        double value;
                        // For an inverted waveform, the minimum converted value is shown;
                        // otherwise the maximum is shown.
                        if (this.channelSetting.WaveInversion)
                        {
                            value = chDigitalValue.ConvertValueMin;
                        }
                        else
                        {
                            value = chDigitalValue.ConvertValueMax;
                        }
                        // The text length is limited by separate maximum lengths that the channel
                        // setting gives for positive and negative values.
                        this.ValueText = Utility.GetValueStringWithFixedNumCharacters(value, this.channelSetting.PlusValueStringMaxLength, this.channelSetting.MinusValueStringMaxLength, 13);
                        this.UnitText = "[" + chDigitalValue.ConvertValueUnit + "]";
                        // Both MaxOver and MinOver raise the same single indicator.
                        this.OverRangeVisibility = chDigitalValue.OverRange == PenPositionValue.ChannelValue.OverRangeEnum.MaxOver || chDigitalValue.OverRange == PenPositionValue.ChannelValue.OverRangeEnum.MinOver;
                    }

                    Color color = RA3100Structure.ConvertChannelColor(this.channelSetting.ChannelColorIndex);
                    // If the brush was replaced with null, a fresh white brush is created and the
                    // channel colour is applied on a later tick.
                    if (ChannelColor == null)
                    {
                        ChannelColor = new SolidColorBrush(Colors.White);
                    }
                    else if (ChannelColor.Color != color)
                    {
                        // The existing brush is changed in place and only when the colour differs.
                        // Color is a dependency property, so bound elements repaint without a new
                        // brush or PropertyChanged.
                        ChannelColor.Color = color;
                    }
                }

                // Set only when the update actually ran. A skipped off-screen tick leaves the flag
                // as it was.
                UpdatedValue = true;
            });
        }

        /// <summary>
        /// データを更新する
        /// <para>コード内からUIの操作をする箇所をここでやることにする</para>
        /// </summary>
        /// <param name="valueText">表示する値のテキスト</param>
        /// <param name="unitText">単位のテキスト</param>
        /// <param name="overRangeVisibility">オーバーレンジの表示状態</param>
        public async Task UpdateValue(string valueText, string unitText, bool overRangeVisibility)
        {
            // Awaiting this waits until the dispatcher has run the three assignments, so callers
            // on any thread can use it.
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                this.ValueText = valueText;
                this.UnitText = unitText;
                this.OverRangeVisibility = overRangeVisibility;
            });
        }
        #endregion // パブリックメソッド
    }
}
