/*
 * Drives a two-channel digital readout for one slot. The constructor picks the replay or live
 * structure and seeds each bound collection with two blank entries. It then subscribes to both
 * channels' name changes and to a shared timer. Each tick is marshalled onto the UI dispatcher and
 * skips all work while its list row is scrolled out of view. Otherwise it copies each channel's
 * converted value, unit, over-range flag and colour from the main view model. Dispose detaches the
 * timer and channel handlers that the constructor attached.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;

using Windows.UI;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public class UctlChDigitalAnalog2chViewModel : UctlChDigitalItemViewModel
    {
        public Windows.UI.Core.CoreDispatcher Dispatcher { get; set; }
        MainPageViewModel mainVM;
        /// <summary>
        /// Shared timer supplied by the caller; it stays null when the readout is filled only once
        /// at construction.
        /// </summary>
        System.Timers.Timer timer;
        int viewIndex;
        Windows.UI.Xaml.Controls.ListView listView;

        /// <summary>
        /// Elements 0 and 1 hold the module's first two channels, and a null element means there is
        /// no module or no channel; every reader checks for null.
        /// </summary>
        Omniace.Modules.Channel[] channels = new Omniace.Modules.Channel[2];

        /// <summary>
        /// The four collections are indexed by channel (0 or 1) and must each already hold two
        /// entries before Timer_Elapsed or UpdateValue assigns into them by index.
        /// </summary>
        ObservableCollection<string> _ValueText = new ObservableCollection<string>();
        ObservableCollection<string> _UnitText = new ObservableCollection<string>();
        ObservableCollection<SolidColorBrush> _ChannelColor = new ObservableCollection<SolidColorBrush>();
        ObservableCollection<bool> _OverRangeVisibility = new ObservableCollection<bool>();
        string _SlotTitle;
        string _Ch1Title;
        string _Ch2Title;

        public UctlChDigitalAnalog2chViewModel(MainPageViewModel mainPageViewModel, Omniace.Models.DigitalView.ViewItemInfo itemInfo, System.Timers.Timer timer, Windows.UI.Core.CoreDispatcher dispatcher, int viewIndex, Windows.UI.Xaml.Controls.ListView listView)
        {
            mainVM = mainPageViewModel;
            Omniace.Models.RA3100Structure rA3100;
            // The constructor chooses the structure by GUIDisplayState, while Timer_Elapsed later
            // chooses it by SaiseiBtnChecked, so the two can read different structures.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                rA3100 = mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                rA3100 = mainVM.MainControl.RA3100;
            }

            // Pre-seeds two placeholder entries per collection so later code can assign by index
            // instead of adding.
            for (int ch = 0; ch < 2; ch++)
            {
                ValueText.Add("");
                UnitText.Add("");
                ChannelColor.Add(new SolidColorBrush());
                OverRangeVisibility.Add(false);
            }
            ItemInfo = itemInfo;
            Dispatcher = dispatcher;
            // Slot numbers are zero-based internally, so slot 0 is shown as "S1".
            SlotTitle = "S" + (ItemInfo.SlotNo + 1).ToString();
            Omniace.Modules.Module module = rA3100.Slot[ItemInfo.SlotNo].Module;

            if (module != null)
            {
                // Indexes Channels[0] and Channels[1] directly; a null entry is skipped and leaves
                // that element of channels null.
                Omniace.Modules.Channel ch = module.Channels[0];
                if (ch != null)
                {
                    channels[0] = ch;
                    channels[0].PropertyChanged += UctlChDigitalAnalog2chViewModel_PropertyChanged;
                }
                ch = module.Channels[1];
                if(ch != null)
                {
                    channels[1] = ch;
                    channels[1].PropertyChanged += UctlChDigitalAnalog2chViewModel_PropertyChanged;
                }
            }
            else
            {
                for(int i = 0; i < channels.Length; i++)
                {
                    channels[i] = null;
                }
            }
            // Runs after SlotTitle is set because the fallback channel titles are built from it.
            UpdateChannelName();


            this.viewIndex = viewIndex;
            this.listView = listView;

            // With a timer, values refresh on every Elapsed; without one, a single immediate call
            // fills them once, which works because Dispatcher, viewIndex and listView are already
            // set.
            if (timer != null)
            {
                this.timer = timer;
                this.timer.Elapsed += Timer_Elapsed;
            }
            else
                Timer_Elapsed(null, null);


        }
        /// <summary>
        /// Handling is posted to the dispatcher so the title properties are set on the UI thread;
        /// only Name changes are acted on.
        /// </summary>
        async private void UctlChDigitalAnalog2chViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                switch (e.PropertyName)
                {
                    case nameof(Omniace.Modules.Channel.Name):
                        UpdateChannelName();
                        break;
                    default:
                        break;
                }
            });
        }

        /// <summary>
        /// An empty name, or no channel at all, falls back to a slot-based title; for example, slot
        /// index 2 gives "S3-CH1" and "S3-CH2".
        /// </summary>
        void UpdateChannelName()
        {
            if(channels[0] != null)
            {
                if (channels[0].Name == string.Empty)
                    Ch1Title = SlotTitle + "-CH1";
                else
                    Ch1Title = channels[0].Name;
            }
            else
                Ch1Title = SlotTitle + "-CH1";

            if (channels[1] != null)
            {
                if (channels[1].Name == string.Empty)
                    Ch2Title = SlotTitle + "-CH2";
                else
                    Ch2Title = channels[1].Name;
            }
            else
                Ch2Title = SlotTitle + "-CH2";
        }

        /// <summary>
        /// Removes exactly the handlers the constructor attached; the shared timer itself is
        /// neither stopped nor disposed.
        /// </summary>
        public void Dispose()
        {
            if (timer != null)
            {
                timer.Elapsed -= Timer_Elapsed;
            }
            for(int i = 0; i < channels.Length; i++)
            {
                if (channels[i] != null)
                    channels[i].PropertyChanged -= UctlChDigitalAnalog2chViewModel_PropertyChanged;
            }
        }

        async void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                Omniace.Models.RA3100Structure rA3100;

                // ContainerFromIndex yields null for an item whose container is not realised, and
                // the refresh is then skipped. Otherwise the row's top-left is mapped into list
                // coordinates: a 100-high row at Y = -120 gives -120 + 100 < 0, so it lies above
                // the viewport, and a Y beyond the list's height lies below it.
                if (listView != null)
                {
                    Windows.UI.Xaml.Controls.ListViewItem lvi = listView.ContainerFromIndex(viewIndex) as Windows.UI.Xaml.Controls.ListViewItem;
                    if (lvi == null)
                        return;
                    var pos = lvi.TransformToVisual(listView).TransformPoint(new Windows.Foundation.Point(0, 0));
                    if (pos.Y + lvi.ActualHeight < 0)
                        return;
                    if (pos.Y > listView.ActualHeight)
                        return;
                }


                if (mainVM.SaiseiBtnChecked)
                    rA3100 = mainVM.MainControl.RA3100ForSaisei;
                else
                    rA3100 = mainVM.MainControl.RA3100;

                // Only a module reporting exactly two channels is refreshed; a null Module
                // compares as not equal to 2, the collections keep their previous contents, and
                // UpdatedValue is still set.
                if (rA3100.Slot[ItemInfo.SlotNo].Module?.ChannelNum == 2)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        Omniace.Modules.Channel ch = rA3100.Slot[ItemInfo.SlotNo].Module.Channels[i];

                        if (ch == null)
                        {
                            ValueText[i] = "---";
                            UnitText[i] = string.Empty;
                            OverRangeVisibility[i] = false;
                            continue;
                        }
                        // Values come from a [slot, channel] table in the main view model, not
                        // from the Channel object itself.
                        PenPositionValue.ChannelValue penPositionValue = mainVM.DigitalDisplayValues.ChannelValues[ItemInfo.SlotNo, i];

                        // Unsupported or logic channels show "---" with no unit and no over-range
                        // mark.
                        if (penPositionValue.NotSupport || penPositionValue.LogicChannel)
                        {
                            ValueText[i] = "---";
                            UnitText[i] = string.Empty;
                            OverRangeVisibility[i] = false;
                        }
                        else
                        {
                            double penPositionValueConvertValue;
                            // With inversion the minimum converted value is displayed, otherwise
                            // the maximum.
                            if (ch.WaveInversion)
                                penPositionValueConvertValue = penPositionValue.ConvertValueMin;
                            else
                                penPositionValueConvertValue = penPositionValue.ConvertValueMax;
                            ValueText[i] = Omniace.Models.Utility.GetValueStringWithFixedNumCharacters(penPositionValueConvertValue, ch.PlusValueStringMaxLength, ch.MinusValueStringMaxLength, 13);
                            UnitText[i] = "[" + penPositionValue.ConvertValueUnit + "]";
                            // The warning shows for over-range in either direction, max or min.
                            OverRangeVisibility[i] = penPositionValue.OverRange == PenPositionValue.ChannelValue.OverRangeEnum.MaxOver
                                || penPositionValue.OverRange == PenPositionValue.ChannelValue.OverRangeEnum.MinOver;

                        }
                        // Colour is refreshed even for unsupported or logic channels; the existing
                        // brush's Color is changed in place, and only when it differs.
                        Color color = Omniace.Models.RA3100Structure.ConvertChannelColor(ch.ChannelColorIndex);
                        if (ChannelColor[i].Color != color)
                            ChannelColor[i].Color = color;
                    }
                }
                // Set after every refresh that gets past the visibility check, whether or not any
                // channel was updated.
                UpdatedValue = true;
            });
        }
        /// <summary>
        /// Copies caller-supplied values into the bound collections on the UI thread. Each argument
        /// must hold at least as many entries as ValueText (two), and ChannelColor is left
        /// unchanged.
        /// </summary>
        public async Task UpdateValue(ObservableCollection<string> valueText, ObservableCollection<string> unitText,
            ObservableCollection<bool> overRangeVisibility)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                for (int i = 0; i < ValueText.Count; i++)
                {
                    ValueText[i] = valueText[i];
                    UnitText[i] = unitText[i];
                    OverRangeVisibility[i] = overRangeVisibility[i];
                }
            });
        }

        /// <summary>
        /// Replacing a whole collection goes through SetProperty, while per-index assignments such
        /// as ValueText[i] rely on ObservableCollection raising its own change events.
        /// </summary>
        public ObservableCollection<string> ValueText
        {
            get
            {
                return _ValueText;
            }
            set
            {
                SetProperty(ref _ValueText, value);
            }
        }

        public ObservableCollection<string> UnitText
        {
            get
            {
                return _UnitText;
            }
            set
            {
                SetProperty(ref _UnitText, value);
            }
        }


        public ObservableCollection<SolidColorBrush> ChannelColor
        {
            get
            {
                return _ChannelColor;
            }
            set
            {
                SetProperty(ref _ChannelColor, value);
            }
        }

        public ObservableCollection<bool> OverRangeVisibility
        {
            get
            {
                return _OverRangeVisibility;
            }
            set
            {
                SetProperty(ref _OverRangeVisibility, value);
            }
        }

        public string SlotTitle
        {
            get
            {
                return _SlotTitle;
            }
            set
            {
                SetProperty(ref _SlotTitle, value);
            }
        }

        public string Ch1Title
        {
            get
            {
                return _Ch1Title;
            }
            set
            {
                SetProperty(ref _Ch1Title, value);
            }
        }
        public string Ch2Title
        {
            get
            {
                return _Ch2Title;
            }
            set
            {
                SetProperty(ref _Ch2Title, value);
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification; Timer_Elapsed sets it to true and
        /// nothing in this class resets it.
        /// </summary>
        public bool UpdatedValue { get; set; }

    }
}
