/*
 * Backs a display tile for one four-channel slot: it keeps four channel titles and four parallel
 * observable collections of value text, unit text, colour brush and over-range flag, where index i
 * is channel i. The constructor picks the live or replay data structure, subscribes to each
 * channel's PropertyChanged so that name changes refresh the titles, and hooks a timer's Elapsed
 * event. Each tick moves onto the UI dispatcher, skips the work when this item's list container is
 * unrealized or scrolled out of view, and rewrites the four entries. Without a timer the refresh
 * runs once at construction. Dispose detaches both kinds of subscription, and UpdateValue copies
 * entries in from other collections.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Windows.UI.Core;
using Prism.Mvvm;
using Windows.UI.Xaml.Media;
using Omniace.Models;

namespace Omniace.ViewModels
{
    public class UctlChDigitalAnalog4chViewModel : UctlChDigitalItemViewModel
    {
        /// <summary>
        /// Supplies the display state, the replay toggle, both data structures and the per-slot
        /// channel values read on every tick.
        /// </summary>
        private MainPageViewModel mainVM;
        /// <summary>
        /// Kept only so Dispose can detach the Elapsed handler; it stays null when the constructor
        /// gets no timer.
        /// </summary>
        private System.Timers.Timer timer;
        public CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// Fixed at four; an entry stays null when the slot has no module or that channel is null,
        /// and the title then falls back to the default.
        /// </summary>
        private Modules.Channel[] channels = new Modules.Channel[4];

        /// <summary>
        /// Position of this tile in listView, used to find its container for the on-screen check.
        /// </summary>
        private int viewIndex;
        private Windows.UI.Xaml.Controls.ListView listView;

        /// <summary>
        /// Seeded with four entries by the constructor; the code replaces elements by index rather
        /// than the collection, so bound views keep the same collection.
        /// </summary>
        private ObservableCollection<string> _ValueText = new ObservableCollection<string>();
        public ObservableCollection<string> ValueText
        {
            get { return this._ValueText; }
            set { this.SetProperty(ref this._ValueText, value); }
        }

        private ObservableCollection<string> _UnitText = new ObservableCollection<string>();
        public ObservableCollection<string> UnitText
        {
            get { return this._UnitText; }
            set { this.SetProperty(ref this._UnitText, value); }
        }

        /// <summary>
        /// Each brush is created once, and ticks change only its Color, so bound elements keep the
        /// same brush object.
        /// </summary>
        private ObservableCollection<SolidColorBrush> _ChannelColor = new ObservableCollection<SolidColorBrush>();
        public ObservableCollection<SolidColorBrush> ChannelColor
        {
            get { return this._ChannelColor; }
            set { this.SetProperty(ref this._ChannelColor, value); }
        }

        private ObservableCollection<bool> _OverRangeVisibility = new ObservableCollection<bool>();
        public ObservableCollection<bool> OverRangeVisibility
        {
            get { return this._OverRangeVisibility; }
            set { this.SetProperty(ref this._OverRangeVisibility, value); }
        }

        private string _SlotTitle;
        public string SlotTitle
        {
            get { return this._SlotTitle; }
            set { this.SetProperty(ref this._SlotTitle, value); }
        }

        private string _Ch1Title;
        public string Ch1Title
        {
            get { return this._Ch1Title; }
            set { this.SetProperty(ref this._Ch1Title, value); }
        }

        private string _Ch2Title;
        public string Ch2Title
        {
            get { return this._Ch2Title; }
            set { this.SetProperty(ref this._Ch2Title, value); }
        }

        private string _Ch3Title;
        public string Ch3Title
        {
            get { return this._Ch3Title; }
            set { this.SetProperty(ref this._Ch3Title, value); }
        }

        private string _Ch4Title;
        public string Ch4Title
        {
            get { return this._Ch4Title; }
            set { this.SetProperty(ref this._Ch4Title, value); }
        }

        /// <summary>
        /// Set to true at the end of every tick, including ticks that change nothing; nothing in
        /// this class resets it.
        /// </summary>
        public bool UpdatedValue { get; set; }

        /// <summary>
        /// The constructor picks its data source from GUIDisplayState being Replay, whereas each
        /// tick picks it from SaiseiBtnChecked.
        /// </summary>
        public UctlChDigitalAnalog4chViewModel(MainPageViewModel mainPageViewModel, Models.DigitalView.ViewItemInfo itemInfo, System.Timers.Timer timer, CoreDispatcher dispatcher, int viewIndex, Windows.UI.Xaml.Controls.ListView listView)
        {
            this.mainVM = mainPageViewModel;
            Models.RA3100Structure ra3100;
            if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                ra3100 = this.mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                ra3100 = this.mainVM.MainControl.RA3100;
            }

            // The four placeholders must exist before any tick or UpdateValue runs, since both
            // write by index 0 to 3.
            for (int i = 0; i < 4; i++)
            {
                this.ValueText.Add("");
                this.UnitText.Add("");
                this.ChannelColor.Add(new SolidColorBrush());
                this.OverRangeVisibility.Add(false);
            }


            this.ItemInfo = itemInfo;
            this.Dispatcher = dispatcher;
            // The slot number is zero-based, so SlotNo 2 gives "S3".
            this.SlotTitle = "S" + (this.ItemInfo.SlotNo + 1).ToString();
            // A null module means an empty slot, and all four channels are then cleared.
            var module = ra3100.Slot[this.ItemInfo.SlotNo].Module;
            if (module != null)
            {
                // Reads Channels indices 0 to 3 one by one; a null entry is left unsubscribed.
                var ch = module.Channels[0];
                if (ch != null)
                {
                    this.channels[0] = ch;
                    this.channels[0].PropertyChanged += UctlChDigitalAnalog2chViewModel_PropertyChanged;
                }
                ch = module.Channels[1];
                if (ch != null)
                {
                    this.channels[1] = ch;
                    this.channels[1].PropertyChanged += UctlChDigitalAnalog2chViewModel_PropertyChanged;
                }
                ch = module.Channels[2];
                if (ch != null)
                {
                    this.channels[2] = ch;
                    this.channels[2].PropertyChanged += UctlChDigitalAnalog2chViewModel_PropertyChanged;
                }
                ch = module.Channels[3];
                if (ch != null)
                {
                    this.channels[3] = ch;
                    this.channels[3].PropertyChanged += UctlChDigitalAnalog2chViewModel_PropertyChanged;
                }
            }
            else
            {
                for (var i = 0; i < this.channels.Length; i++)
                {
                    this.channels[i] = null;
                }
            }
            // Must run after SlotTitle is set, because the fallback titles are built from it.
            this.UpdateChannelName();

            this.viewIndex = viewIndex;
            this.listView = listView;

            if (timer != null)
            {
                this.timer = timer;
                this.timer.Elapsed += this.Timer_Elapsed;
            }
            else
            {
                // With no timer, one refresh runs straight away; the null sender and args are not
                // read.
                this.Timer_Elapsed(null, null);
            }

        }

        /// <summary>
        /// Runs the title update on the UI thread through Dispatcher; property names other than
        /// Name are ignored.
        /// </summary>
        private async void UctlChDigitalAnalog2chViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                switch (e.PropertyName)
                {
                    case nameof(Modules.Channel.Name):
                        this.UpdateChannelName();
                        break;
                }
            });
        }

        /// <summary>
        /// Each title is the channel's Name, or the slot title plus "-CHn" when the channel is null
        /// or its Name is exactly empty; for example, SlotNo 2 with an empty name on the first
        /// channel gives "S3-CH1". A null Name is not equal to string.Empty, so it is assigned as
        /// is.
        /// </summary>
        private void UpdateChannelName()
        {
            if (this.channels[0] != null)
            {
                if (this.channels[0].Name == string.Empty)
                {
                    this.Ch1Title = this.SlotTitle + "-CH1";
                }
                else
                {
                    this.Ch1Title = this.channels[0].Name;
                }
            }
            else
            {
                this.Ch1Title = this.SlotTitle + "-CH1";
            }

            if (this.channels[1] != null)
            {
                if (this.channels[1].Name == string.Empty)
                {
                    this.Ch2Title = this.SlotTitle + "-CH2";
                }
                else
                {
                    this.Ch2Title = this.channels[1].Name;
                }
            }
            else
            {
                this.Ch2Title = this.SlotTitle + "-CH2";
            }

            if (this.channels[2] != null)
            {
                if (this.channels[2].Name == string.Empty)
                {
                    this.Ch3Title = this.SlotTitle + "-CH3";
                }
                else
                {
                    this.Ch3Title = this.channels[2].Name;
                }
            }
            else
            {
                this.Ch3Title = this.SlotTitle + "-CH3";
            }

            if (this.channels[3] != null)
            {
                if (this.channels[3].Name == string.Empty)
                {
                    this.Ch4Title = this.SlotTitle + "-CH4";
                }
                else
                {
                    this.Ch4Title = this.channels[3].Name;
                }
            }
            else
            {
                this.Ch4Title = this.SlotTitle + "-CH4";
            }
        }

        /// <summary>
        /// Unhooks the timer handler and the handler on every non-null channel; the collections are
        /// left as they are.
        /// </summary>
        public void Dispose()
        {
            if (this.timer != null)
            {
                timer.Elapsed -= this.Timer_Elapsed;
            }

            for (var i = 0; i < this.channels.Length; i++)
            {
                if (this.channels[i] != null)
                {
                    this.channels[i].PropertyChanged -= UctlChDigitalAnalog2chViewModel_PropertyChanged;
                }
            }
        }
        private async void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // ContainerFromIndex gives null when no container exists for viewIndex, and the
                // tick then returns without updating.
                if (this.listView != null)
                {
                    var lvi = this.listView.ContainerFromIndex(viewIndex) as Windows.UI.Xaml.Controls.ListViewItem;
                    if (lvi == null)
                    {
                        return;
                    }
                    // The item's top-left corner in list coordinates; the update is skipped when
                    // the item's bottom is above the list top or its top is below the list bottom.
                    // For example, pos.Y = -120 with a height of 100 gives -20 < 0, so it is
                    // skipped.
                    var pos = lvi.TransformToVisual(listView).TransformPoint(new Windows.Foundation.Point(0, 0));
                    if ((pos.Y + (lvi).ActualHeight < 0) || (pos.Y > listView.ActualHeight))
                    {
                        return;
                    }
                }

                RA3100Structure ra3100;

                // The source is chosen again on every tick, so toggling replay takes effect on the
                // next tick.
                if (this.mainVM.SaiseiBtnChecked)
                {
                    ra3100 = this.mainVM.MainControl.RA3100ForSaisei;
                }
                else
                {
                    ra3100 = this.mainVM.MainControl.RA3100;
                }

                // Values are written only when the module reports four channels; otherwise the
                // entries keep their old contents, but UpdatedValue is still set.
                if (ra3100.Slot[this.ItemInfo.SlotNo].Module.ChannelNum == 4)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        var ch = ra3100.Slot[this.ItemInfo.SlotNo].Module.Channels[i];

                        // A missing channel shows "---" with no unit and no over-range mark, and
                        // its colour is left unchanged.
                        if (ch == null)
                        {
                            this.ValueText[i] = "---";
                            this.UnitText[i] = string.Empty;
                            this.OverRangeVisibility[i] = false;
                        }
                        else
                        {
                            // Values come from DigitalDisplayValues, indexed by slot and by
                            // channel.
                            var value = this.mainVM.DigitalDisplayValues.ChannelValues[this.ItemInfo.SlotNo, i];

                            // Channels flagged NotSupport or LogicChannel show "---", but still
                            // get their colour updated below.
                            if (value.NotSupport || value.LogicChannel)
                            {
                                this.ValueText[i] = "---";
                                this.UnitText[i] = string.Empty;
                                this.OverRangeVisibility[i] = false;
                            }
                            else
                            {
                                double convValue;
                                // An inverted channel shows the converted minimum instead of the
                                // converted maximum.
                                if (ch.WaveInversion == false)
                                {
                                    convValue = value.ConvertValueMax;
                                }
                                else
                                {
                                    convValue = value.ConvertValueMin;
                                }

                                // Formats the value using the channel's maximum lengths for
                                // positive and negative value strings.
                                this.ValueText[i] = Utility.GetValueStringWithFixedNumCharacters(convValue, ch.PlusValueStringMaxLength, ch.MinusValueStringMaxLength, 13);
                                this.UnitText[i] = "[" + value.ConvertValueUnit + "]";
                                // The mark is shown only for MaxOver or MinOver.
                                this.OverRangeVisibility[i] = (value.OverRange == PenPositionValue.ChannelValue.OverRangeEnum.MaxOver || value.OverRange == PenPositionValue.ChannelValue.OverRangeEnum.MinOver);
                            }
                            // The brush is written only when the colour differs, so an unchanged
                            // colour causes no change on the brush.
                            var newValue = Models.RA3100Structure.ConvertChannelColor(ch.ChannelColorIndex);
                            if (this.ChannelColor[i].Color != newValue)
                            {
                                this.ChannelColor[i].Color = newValue;
                            }

                        }

                    }

                }
                this.UpdatedValue = true;
            });
        }

        /// <summary>
        /// Copies as many entries as ValueText holds, which is four, so each supplied collection
        /// needs at least four items or the indexer throws; colours and UpdatedValue are left
        /// untouched.
        /// </summary>
        public async Task UpdateValue(ObservableCollection<string> valueText, ObservableCollection<string> unitText, ObservableCollection<bool> overRangeVisibility)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                for (var rep = 0; rep < this.ValueText.Count; rep++)
                {
                    this.ValueText[rep] = valueText[rep];
                    this.UnitText[rep] = unitText[rep];
                    this.OverRangeVisibility[rep] = overRangeVisibility[rep];
                }
            });
        }
    }
}
