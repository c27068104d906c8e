/*
 * Displays one analog channel in a cursor value panel: the channel's name and colour, plus the
 * cursor A, cursor B and A–B Y values for that channel. A channel set through the dependency
 * property passes through OnChannelChanged into HasChannel. HasChannel moves the PropertyChanged
 * subscription from the old channel to the new one, then refreshes the label. Initialize attaches
 * the page view model and the row's slot index, and from then on cursor texts are taken from the
 * view model's per-channel lists at that index. Dispose detaches both subscriptions.
 */
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using System.Collections.Generic;

using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlCursorValuePanelAnalogRow : UserControl, System.IDisposable
    {
        /// <summary>
        /// Registered with a null default, and each change runs OnChannelChanged, which stores the
        /// new value in HasChannel.
        /// </summary>
        public static readonly DependencyProperty ChannelProperty = DependencyProperty.Register(
            nameof(Channel),
            typeof(Omniace.Modules.Channel),
            typeof(UctlCursorValuePanelAnalogRow),
            new PropertyMetadata(null, OnChannelChanged)
            );

        public Omniace.Modules.Channel Channel
        {
            // Returns the backing field rather than GetValue, so it yields the channel last
            // applied through the change callback.
            get => HasChannel;
            set=>SetValue(ChannelProperty, value);
        }
        Omniace.Modules.Channel _HasChannel;
        Omniace.Modules.Channel HasChannel
        {
            get => _HasChannel;
            // Unhooks the previous channel before replacing it, so the row listens to at most one
            // channel at a time; ChannelChanged then hooks the new one.
            set
            {
                if (_HasChannel != null)
                {
                    _HasChannel.PropertyChanged -= Channel_PropertyChanged;
                }
                _HasChannel = value;
                ChannelChanged();
            }
        }

        static void OnChannelChanged(Windows.UI.Xaml.DependencyObject d, Windows.UI.Xaml.DependencyPropertyChangedEventArgs e)
        {
            var n = (UctlCursorValuePanelAnalogRow)d;
            n.HasChannel = (Omniace.Modules.Channel)e.NewValue;

        }
        void ChannelChanged()
        {
            // Set before the null check, so clearing the channel also clears the label to an empty
            // string while the foreground keeps its last colour.
            ChannelName.Text = GetChannelName(_HasChannel);
            if (_HasChannel == null)
            {
                return;
            }
            ChannelName.Foreground = GetChannelColorBrush(_HasChannel.ChannelColorIndex);
            // Channel reads _HasChannel, so this subscribes to the channel just stored.
            Channel.PropertyChanged += Channel_PropertyChanged;
        }
        private void Channel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a name or colour-index change refreshes the label; other channel properties are
            // ignored.
            switch (e.PropertyName)
            {
                case nameof(Channel.Name):
                    ChannelName.Text = GetChannelName(_HasChannel);
                    break;
                case nameof(Channel.ChannelColorIndex):
                    ChannelName.Foreground = GetChannelColorBrush(_HasChannel.ChannelColorIndex);
                    break;
            }
        }

        /// <summary>
        /// Each cursor list holds one text per slot channel, and this row shows only the entry at
        /// its own SlotChannelIndex.
        /// </summary>
        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainViewModel.YtCursorA_YTextList):
                    CursorA_Y.Text = GetCursorValue(MainViewModel.YtCursorA_YTextList);
                    break;
                case nameof(MainViewModel.YtCursorB_YTextList):
                    CursorB_Y.Text = GetCursorValue(MainViewModel.YtCursorB_YTextList);
                    break;
                case nameof(MainViewModel.YtCursorAB_YTextList):
                    CursorAB_Y.Text = GetCursorValue(MainViewModel.YtCursorAB_YTextList);
                    break;
            }
        }

        Omniace.ViewModels.MainPageViewModel MainViewModel;
        int SlotChannelIndex { get; set; }
        #region Control
        #region Constructors
        public UctlCursorValuePanelAnalogRow()
        {
            this.InitializeComponent();
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        bool _disposed;
        /// <summary>
        /// _disposed makes later calls do nothing; event handlers are detached only when disposing
        /// is true.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (_disposed == false)
            {
                if (disposing == true)
                {
                    // マネージ状態を破棄します (マネージ オブジェクト)。

                    if (MainViewModel != null)
                    {
                        MainViewModel.PropertyChanged -= MainViewModel_PropertyChanged;
                    }

                    if (_HasChannel != null)
                    {
                        _HasChannel.PropertyChanged -= Channel_PropertyChanged;
                    }
                }
                _disposed = true;
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// Cursor texts stay unset until this is called, because it supplies both the index used by
        /// GetCursorValue and the view model subscription.
        /// </summary>
        public void Initialize(Omniace.ViewModels.MainPageViewModel mainViewModel, int slotChannelIndex)
        {
            this.MainViewModel = mainViewModel;
            this.SlotChannelIndex = slotChannelIndex;

            mainViewModel.PropertyChanged += MainViewModel_PropertyChanged;

        }
        public string GetChannelName(Channel ch)
        {
            if (ch == null)
            {
                return string.Empty;
            }
            // A channel with an empty name gets a label built from its slot and channel numbers; a
            // null channel gives an empty string.
            if (ch.Name == string.Empty)
            {
                // SlotNo is shifted to start at 1, so SlotNo 0 with ChNoForView 3 gives "S1-CH3".
                return "S" + (ch.SlotNo + 1) + "-CH" + ch.ChNoForView;
            }
            else
            {
                return ch.Name;
            }
        }
        public Brush GetChannelColorBrush(int channelColorIndex)
        {
            return new SolidColorBrush(RA3100Structure.ConvertChannelColor(channelColorIndex));
        }
        public string GetCursorValue(List<string> list)
        {
            // An index outside the list throws ArgumentOutOfRangeException.
            return list[this.SlotChannelIndex];
        }
    }
}
