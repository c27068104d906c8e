/*
 * View model for one digital logic channel row, showing eight bit states as parallel text and
 * brush collections. The constructor reads the channel from RA3100ForSaisei when SaiseiBtnChecked
 * is true, otherwise from RA3100. It then seeds the eight entries and either subscribes to the
 * shared timer or queues one render. Each render runs on the UI dispatcher, skips rows scrolled
 * out of the ListView and decodes the channel value from the main view model's
 * DigitalDisplayValues. UpdateValue pushes values in from outside, and Dispose detaches the timer
 * handler.
 */
using Omniace.Models;
using Omniace.Modules;
using static Omniace.ViewModels.PenPositionValue;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Microsoft.Toolkit.Uwp.UI.Controls;

namespace Omniace.ViewModels
{
    /// <summary>
    /// デジタル論理チャンネルUCTL用のViewModel
    /// </summary>
    public class UctlChDigitalLogicChannelViewModel : UctlChDigitalItemViewModel
    {
        /// <summary>
        /// Main view model, the source of the channel configuration at construction and of the live
        /// values read on every render.
        /// </summary>
        private MainPageViewModel mainVM;

        public CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// Entry i shows bit i of the channel value; the collection is sized to eight in the
        /// constructor and entries are replaced by index, never added or removed afterwards.
        /// </summary>
        public ObservableCollection<string> ValueText {
            get {
                return _ValueText;
            }
            set {
                SetProperty(ref _ValueText, value, "ValueText");
            }
        }

        /// <summary>
        /// Brushes kept parallel to ValueText, index for index.
        /// </summary>
        public ObservableCollection<SolidColorBrush> ValueColor
        {
            get { return _ValueColor; }
            set
            {
                SetProperty(ref _ValueColor, value, "ValueColor");
            }
        }
        /// <summary>
        /// Shared brushes from Constant, assigned by reference into ValueColor entries.
        /// </summary>
        private SolidColorBrush hiColor = Constant.LogicHiColor;
        private SolidColorBrush lowColor = Constant.LogicLowColor;
        private SolidColorBrush offColor = Constant.LogicOffColor;

        private ObservableCollection<string> _ValueText = new ObservableCollection<string>();
        private ObservableCollection<SolidColorBrush> _ValueColor = new ObservableCollection<SolidColorBrush>();

        /// <summary>
        /// Timer supplied by the caller and shared with other rows; left null when the row renders
        /// only once.
        /// </summary>
        System.Timers.Timer timer;

        private Channel channelSetting;
        /// <summary>
        /// Position of this row in listView, used to find its container for the visibility check.
        /// </summary>
        private int viewIndex;
        private string _ChannelName;
        /// <summary>
        /// This instance stays bound; a render mutates its Color in place instead of assigning a
        /// new brush.
        /// </summary>
        private SolidColorBrush _ChannelColor = new SolidColorBrush();
        private bool _OverRangeVisibility;
        private string _SlotTitle;
        private GridLength _ChannelNameHight;
        private ListView listView;

        public string ChannelName
        {
            get { return _ChannelName; }
            set
            {
                SetProperty(ref _ChannelName, value, "ChannelName");
            }
        }

        public SolidColorBrush ChannelColor
        {
            get { return _ChannelColor; }
            set
            {
                SetProperty(ref _ChannelColor, value, "ChannelColor");
            }
        }

        public bool OverRangeVisibility
        {
            get { return _OverRangeVisibility; }
            set
            {
                SetProperty(ref _OverRangeVisibility, value, "OverRangeVisibility");
            }
        }

        public string SlotTitle
        {
            get { return _SlotTitle; }
            set
            {
                SetProperty(ref _SlotTitle, value, "SlotTitle");
            }
        }

        public GridLength ChannelNameHight
        {
            get { return _ChannelNameHight; }
            set
            {
                SetProperty(ref _ChannelNameHight, value, "ChannelNameHight");
            }
        }

        /// <summary>
        /// Set to true after every completed render on the UI thread; nothing here resets it.
        /// </summary>
        public bool UpdatedValue { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mainPageViewModel">OmniaceのViewModle</param>
        /// <param name="itemInfo">表示項目情報</param>
        /// <param name="timer">表示更新タイマ</param>
        /// <param name="dispatcher">ディスパッチャ</param>
        public UctlChDigitalLogicChannelViewModel(MainPageViewModel mainPageViewModel, Omniace.Models.DigitalView.ViewItemInfo itemInfo, System.Timers.Timer timer, CoreDispatcher dispatcher, int viewIndex, ListView listView)
        {
            mainVM = mainPageViewModel;
            Dispatcher = dispatcher;
            this.ItemInfo = itemInfo;

            RA3100Structure RA3100ForConvert;
            if (mainVM.SaiseiBtnChecked)
            {
                RA3100ForConvert = this.mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                RA3100ForConvert = this.mainVM.MainControl.RA3100;
            }
            // SlotNo and ChNo index straight into the arrays, so out-of-range values throw here.
            channelSetting = RA3100ForConvert.Slot[this.ItemInfo.SlotNo].Module.Channels[this.ItemInfo.ChNo];
            // SlotNo is zero-based, so SlotNo 0 with ChNoForView "3" gives "S1-CH3".
            SlotTitle = "S" + ((int)(channelSetting.SlotNo + 1)).ToString() + "-CH" + channelSetting.ChNoForView;

            ChannelName = channelSetting.Name;

            this.viewIndex = viewIndex;
            this.listView = listView;

            // Exactly eight placeholders are created so later renders can assign by index; without
            // them the indexers would throw.
            for (int i = 0; i < 8; i++)
            {
                ValueText.Add("");
                ValueColor.Add(new SolidColorBrush());
            }

            if (timer!=null)
            {
                this.timer = timer;


                // 更新タイマのTickイベントを登録する
                this.timer.Elapsed += this.Timer_Elapsed;
            }
            else
            {
                // Without a timer a single render is queued on the dispatcher; the call is async
                // void and returns before the render runs.
                Timer_Elapsed(null, null);
            }

        }

        /// <summary>
        /// 表示更新タイマのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Elapsed fires on a thread-pool thread, while the bound collections and ListView must
            // be touched on the UI thread.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                () =>
                {
                    // ContainerFromIndex returns null for rows that are virtualized away. The
                    // point test skips rows lying wholly above or below the viewport; for example,
                    // a row at Y = -50 with height 40 ends at -10 and is skipped.
                    if (this.listView != null)
                    {
                        ListViewItem element = this.listView.ContainerFromIndex(viewIndex) as ListViewItem;
                        if (element == null)
                        {
                            return;
                        }
                        Windows.Foundation.Point point = element.TransformToVisual(this.listView).TransformPoint(new Windows.Foundation.Point(0, 0));
                        if ((point.Y + element.ActualHeight < 0) || (point.Y > this.listView.ActualHeight))
                            return;
                    }
                    // With no channel configured, every bit shows a dash in the off colour.
                    if (channelSetting == null)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            this.ValueText[i] = "-";
                            this.ValueColor[i] = offColor;
                        }
                    }
                    else
                    {
                        ChannelValue channelValue = mainVM.DigitalDisplayValues.ChannelValues[channelSetting.SlotNo, channelSetting.No];
                        // An unnamed channel falls back to its slot title, such as "S1-CH3".
                        if (channelSetting.Name == string.Empty)
                        {
                            ChannelName = SlotTitle;
                        }
                        else
                        {
                            ChannelName = channelSetting.Name;
                        }
                        // Only the low eight bits of CountValueMin are shown. For example, value 5
                        // (binary 101) marks bits 0 and 2 High and the other six Low.
                        if (channelValue.LogicChannel)
                        {
                            int value = channelValue.CountValueMin;
                            for (int i = 0; i < 8; i++)
                            {
                                if((value & 1<< i) != 0)
                                {
                                    // The resource loader is fetched per bit, giving localized
                                    // abbreviations that do not depend on a view.
                                    this.ValueText[i] = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Abbreviated_High");
                                    this.ValueColor[i] = hiColor;
                                }
                                else
                                {
                                    this.ValueText[i] = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Abbreviated_Low");
                                    this.ValueColor[i] = lowColor;
                                }
                            }
                        }
                        else
                        {
                            // A channel that is not in logic mode shows dashes in the off colour
                            // for every bit.
                            for (int i = 0; i < 8; i++)
                            {
                                this.ValueText[i] = "-";
                                this.ValueColor[i] = offColor;
                            }
                        }
                        // Color is compared before it is assigned, so the bound brush changes only
                        // when the configured colour index changes.
                        var newColor = RA3100Structure.ConvertChannelColor(channelSetting.ChannelColorIndex);
                        if (ChannelColor.Color != newColor)
                            ChannelColor.Color = newColor;
                    }
                    UpdatedValue = true;
                }
            );
        }

        /// <summary>
        /// UCTLに表示している値と色を更新する
        /// </summary>
        /// <param name="valueText"></param>
        /// <param name="valueColor"></param>
        public async Task UpdateValue(ObservableCollection<string> valueText, ObservableCollection<SolidColorBrush> valueColor)
        {
            // Copies ValueText.Count entries (eight) on the UI thread; the given collections must
            // each hold at least that many, or the indexers throw.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                () =>
                {
                    for (int i = 0; i < ValueText.Count; i++)
                    {
                        this.ValueText[i] = valueText[i];
                        this.ValueColor[i] = valueColor[i];
                    }
                }
            );
        }

        /// <summary>
        /// Removing the handler stops the shared timer from rendering this row and from keeping it
        /// referenced through the event.
        /// </summary>
        public void Dispose()
        {
            if (timer != null)
            {
                timer.Elapsed -= this.Timer_Elapsed;
            }
        }
    }
}
