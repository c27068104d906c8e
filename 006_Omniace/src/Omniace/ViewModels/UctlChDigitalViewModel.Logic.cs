/*
 * Shows the live logic state of a two-channel slot as sixteen High/Low cells, eight per channel,
 * together with a title and a color for each channel. The constructor picks the replay or live
 * device structure and subscribes to the slot's channels so that name changes refresh the titles.
 * It then hooks the shared timer, or queues a single refresh when no timer is given. Each refresh
 * runs on the UI dispatcher and is skipped while the list item is scrolled out of view. It decodes
 * each channel's bitmask from the main view model's display values into the cells and then sets
 * UpdatedValue. Dispose detaches the timer and channel handlers that the constructor attached.
 */
using Omniace.Models;
using static Omniace.Models.DigitalView;
using Omniace.Modules;
using static Omniace.ViewModels.PenPositionValue;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public class UctlChDigitalLogicViewModel : UctlChDigitalItemViewModel
    {
        // Viewのディスパッチャ
        public CoreDispatcher Dispatcher { get; set; }


        // 各種色設定
        private SolidColorBrush hiColor = Omniace.Models.Constant.LogicHiColor;
        private SolidColorBrush lowColor = Omniace.Models.Constant.LogicLowColor;
        private SolidColorBrush offColor = Omniace.Models.Constant.LogicOffColor;

        // MainVM
        private MainPageViewModel mainVM;

        // 更新タイマ
        private System.Timers.Timer timer;

        // チャネル情報
        private Channel[] channels = new Channel[2];

        // 表示文字列
        private ObservableCollection<String> _ValueText = new ObservableCollection<string>();
        /// <summary>
        /// Holds 16 cells indexed as channelViewCh + ch * 8, so cells 0–7 belong to channel index 0
        /// and cells 8–15 to channel index 1. The constructor creates every entry, and later code
        /// only replaces them by index.
        /// </summary>
        public ObservableCollection<String> ValueText { get { return _ValueText; } set { SetProperty(ref _ValueText, value); } }
        // 表示色
        private ObservableCollection<SolidColorBrush> _ValueColor = new ObservableCollection<SolidColorBrush>();
        public ObservableCollection<SolidColorBrush> ValueColor { get { return _ValueColor; } set { SetProperty(ref _ValueColor, value); } }
        // チャンネルの色
        private ObservableCollection<SolidColorBrush> _ChannelColor = new ObservableCollection<SolidColorBrush>();
        /// <summary>
        /// Holds one brush per channel. A refresh changes the brush's Color in place rather than
        /// swapping in a new brush.
        /// </summary>
        public ObservableCollection<SolidColorBrush> ChannelColor { get { return _ChannelColor; } set { SetProperty(ref _ChannelColor, value); } }

        private string _SlotTitle;
        public string SlotTitle { get { return _SlotTitle; } set { SetProperty(ref _SlotTitle, value); } }
        private string _Ch1Title;
        public string Ch1Title { get { return _Ch1Title; } set { SetProperty(ref _Ch1Title, value); } }
        private string _Ch2Title;
        public string Ch2Title { get { return _Ch2Title; } set { SetProperty(ref _Ch2Title, value); } }

        /// <summary>
        /// Set to true at the end of every refresh that gets past the visibility check. Nothing in
        /// this class sets it back to false.
        /// </summary>
        public bool UpdatedValue { get; set; }

        /// <summary>
        /// This item's position in listView, used to find its realized container when checking
        /// visibility.
        /// </summary>
        int viewIndex;
        ListView listView;

        public UctlChDigitalLogicViewModel(MainPageViewModel mainPageViewModel, CoreDispatcher dispatcher, ViewItemInfo itemInfo, System.Timers.Timer timer, int viewIndex, ListView listView)
        {
            mainVM = mainPageViewModel;
            RA3100Structure ra3100;
            // Channel subscriptions attach to whichever structure is active when the object is
            // built. Refreshes choose their source separately, through SaiseiBtnChecked.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                ra3100 = mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                ra3100 = mainVM.MainControl.RA3100;
            }

            for (int i = 0; i < 2; i++)
            {
                ChannelColor.Add(new SolidColorBrush());
            }

            // Pre-sizes the cells so that later writes by index stay within range.
            for (int i = 0; i < 16; i++)
            {
                ValueText.Add("");
                ValueColor.Add(new SolidColorBrush());
            }

            this.Dispatcher = dispatcher;
            this.ItemInfo = itemInfo;
            this.SlotTitle = "S" + (ItemInfo.SlotNo + 1).ToString();

            Module md = ra3100.Slot[this.ItemInfo.SlotNo].Module;

            // Without a module, both channels stay null and the titles fall back to the -CHA and
            // -CHB suffixes.
            if (md != null)
            {
                Channel channel = md.Channels[0];
                if (channel != null)
                {
                    channels[0] = channel;
                    // Both channels share this handler, and Dispose removes it.
                    channels[0].PropertyChanged += UctlChDigitalAnalog2chViewModel_PropertyChanged;
                }
                channel = md.Channels[1];
                if (channel != null)
                {
                    channels[1] = channel;
                    channels[1].PropertyChanged += UctlChDigitalAnalog2chViewModel_PropertyChanged;
                }
            }
            else
            {
                for (int i = 0; i < channels.Length; i++)
                {
                    channels[i] = null;
                }
            }

            // Must run after SlotTitle is set, because the fallback titles are built from it.
            UpdateChannelName();

            this.viewIndex = viewIndex;
            this.listView = listView;
            if (timer != null)
            {
                this.timer = timer;
                this.timer.Elapsed += this.Timer_Elapsed;
            }
            else
            {
                // With no timer, one refresh is still queued so the cells are filled at least
                // once.
                Timer_Elapsed(null, null);
            }
        }

        /// <summary>
        /// Channel events may arrive off the UI thread, so the title update goes through the
        /// dispatcher. Only "Name" changes are acted on.
        /// </summary>
        private async void UctlChDigitalAnalog2chViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // 名称の場合は、Viewのタイトルを変更する処理とする
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                switch (e.PropertyName)
                {
                    case "Name":
                        UpdateChannelName();
                        break;
                }
            });
        }

        private void UpdateChannelName()
        {
            // 新しい名前にUIを変更する
            if (channels[0] != null)
            {
                if (channels[0].Name == string.Empty)
                {
                    // When a channel has no name, its title is built from the slot title and the
                    // channel's view number. For example, "S2" with ChNoForView 1 gives "S2-CH1".
                    Ch1Title = SlotTitle + "-CH" + channels[0].ChNoForView;
                }
                else
                {
                    Ch1Title = channels[0].Name;
                }
            }
            else
            {
                // Without a channel object, the letters A and B stand in for the channel number.
                Ch1Title = SlotTitle + "-CHA";
            }
            if (channels[1] != null)
            {
                if (channels[1].Name == string.Empty)
                {
                    Ch2Title = SlotTitle + "-CH" + channels[1].ChNoForView;
                }
                else
                {
                    Ch2Title = channels[1].Name;
                }
            }
            else
            {
                Ch2Title = SlotTitle + "-CHB";
            }
        }

        /// <summary>
        /// The timer and the channels keep references to this object through their events until
        /// this method removes the handlers.
        /// </summary>
        public void Dispose()
        {
            if (timer != null) this.timer.Elapsed -= this.Timer_Elapsed;

            for (int i=0; i < channels.Length; i++)
            {
                if (channels[i] != null)
                {
                    channels[i].PropertyChanged -= UctlChDigitalAnalog2chViewModel_PropertyChanged;
                }
            }
        }

        public void UpdateValue()
        {
            // Runs the same refresh path as a timer tick. The sender and event arguments are not
            // used.
            this.Timer_Elapsed(null, null);
        }
        /// <summary>
        /// The timer fires off the UI thread, so every read and every write to the bound
        /// collections happens inside the dispatcher callback.
        /// </summary>
        private async void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                if (this.listView != null)
                {
                    var container = this.listView.ContainerFromIndex(this.viewIndex) as ListViewItem;
                    // A null container means the row is not currently realized. Returning here
                    // leaves the lambda before UpdatedValue is set.
                    if (container == null) return;

                    var bounds = container.TransformToVisual(this.listView).TransformPoint(new Windows.Foundation.Point(0, 0));

                    // Skips rows that lie wholly outside the list's viewport. For example, with Y
                    // = -120 and a container height of 100, the bottom edge is at -20, which is
                    // below 0, so the row is skipped.
                    if ((bounds.Y + container.ActualHeight) < 0 || bounds.Y > this.listView.ActualHeight)
                    {
                        return;
                    }
                }
                RA3100Structure ra3100;
                // The data source here follows SaiseiBtnChecked, not the GUIDisplayState test used
                // in the constructor.
                if (mainVM.SaiseiBtnChecked)
                {
                    ra3100 = mainVM.MainControl.RA3100ForSaisei;
                }
                else
                {
                    ra3100 = mainVM.MainControl.RA3100;
                }
                // Only RA30_105 modules are decoded. For any other type the cells keep their
                // values, but UpdatedValue is still set.
                if (ra3100.Slot[this.ItemInfo.SlotNo].Module.Type == (int)Constant.ModuleType.RA30_105)
                {
                    for (Int32 ch = 0; ch < 2; ch++)
                    {
                        Channel channel = ra3100.Slot[this.ItemInfo.SlotNo].Module.Channels[ch];
                        if (channel == null)
                        {
                            // Writes "---" to the single cell at index ch (0 or 1), not to that
                            // channel's eight-cell block.
                            ValueText[ch] = "---";
                        }
                        else
                        {
                            PenPositionValue.ChannelValue channelValue = mainVM.DigitalDisplayValues.ChannelValues[this.ItemInfo.SlotNo, ch];
                            if (channelValue.LogicChannel == true)
                            {
                                // The bits are read least significant first, and bit n sets cell n
                                // of this channel's block. For example, the value 5 (binary 101)
                                // on channel 1 makes cells 8 and 10 High and cells 9 and 11–15
                                // Low.
                                int chValue = channelValue.CountValueMin;
                                for (int channelViewCh = 0; channelViewCh < 8; channelViewCh++)
                                {
                                    if ((chValue & (1 << channelViewCh)) != 0)
                                    {
                                        ValueText[channelViewCh + ch * 8] = ResourceLoader.GetForViewIndependentUse().GetString("Abbreviated_High");
                                        ValueColor[channelViewCh + ch * 8] = hiColor;
                                    }
                                    else
                                    {
                                        ValueText[channelViewCh + ch * 8] = ResourceLoader.GetForViewIndependentUse().GetString("Abbreviated_Low");
                                        ValueColor[channelViewCh + ch * 8] = lowColor;
                                    }
                                }
                            }
                            else
                            {
                                // For a channel that is not a logic channel, all eight of its
                                // cells show "-" in the off color.
                                for (int channelViewCh = 0; channelViewCh < 8; channelViewCh++)
                                {
                                    ValueText[channelViewCh + ch * 8] = "-";
                                    ValueColor[channelViewCh + ch * 8] = offColor;
                                }
                            }
                            // Keeps the bound brush object and changes only its Color, and only
                            // when the converted color differs.
                            Color newColor = RA3100Structure.ConvertChannelColor(channel.ChannelColorIndex);
                            if (ChannelColor[ch].Color != newColor)
                            {
                                ChannelColor[ch].Color = newColor;
                            }
                        }
                    }
                }

                this.UpdatedValue = true;
            });

            return;
        }

        /// <summary>
        /// Copies another set of values into these cells on the UI thread, index by index up to
        /// ValueText.Count (16), so both inputs need at least that many entries. There is no
        /// visibility check here, and UpdatedValue is not changed.
        /// </summary>
        public async Task UpdateValue(ObservableCollection<string> valueText, ObservableCollection<SolidColorBrush> valueColor)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                for (Int32 i = 0; i < this.ValueText.Count; i++)
                {
                    this.ValueText[i] = valueText[i];
                    this.ValueColor[i] = valueColor[i];
                }
            });
            return;
        }

    }
}
