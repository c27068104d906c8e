/*
 * Shows one logic channel's name, drawn in that channel's colour, beside eight single-character
 * readouts each for cursor A and cursor B. Setting the Channel dependency property runs the
 * HasChannel setter, which swaps this row's PropertyChanged subscription to the new channel and
 * repaints the name. Initialize stores the slot-channel index and subscribes to the main view
 * model, so cursor cells fill only after it runs and the view model raises a cursor list change.
 * Dispose removes both subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;

using static Omniace.Models.RA3100Structure;
using static Omniace.Modules.Channel;

using Omniace.Modules;



// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
  public sealed partial class UctlCursorValuePanelLogicRow : UserControl, IDisposable
  {
    bool _disposed = false;

    Omniace.ViewModels.MainPageViewModel MainViewModel;

    /// <summary>
    /// Index into each cursor text list selecting the string that feeds this row; set only by
    /// Initialize.
    /// </summary>
    private int SlotChannelIndex         { get; set; }

    /// <summary>
    /// The change callback forwards every new value into HasChannel, so rebinding moves the event
    /// subscription as well as the displayed name.
    /// </summary>
    public static readonly DependencyProperty ChannelProperty =
      DependencyProperty.Register(
        "Channel",
        typeof(Channel),
        typeof(UctlCursorValuePanelLogicRow),
        new PropertyMetadata(
          default(Channel),
          (d, e) => ((UctlCursorValuePanelLogicRow)d).HasChannel = (Channel)e.NewValue));

    public Channel Channel
    {
      // Reads the mirrored backing field, which the change callback keeps equal to the stored
      // dependency value.
      get { return HasChannel; }
      set { SetValue(ChannelProperty, value); }
    }

    private Channel _HasChannel;
    private Channel HasChannel
    {
      get { return _HasChannel; }
      // Detaching from the previous channel first stops it from repainting this row after it has
      // been replaced.
      set { if (_HasChannel != null) _HasChannel.PropertyChanged -= Channel_PropertyChanged;
            _HasChannel = value;
            ChannelChanged();
          }
    }

    /// <summary>
    /// A null channel clears the name text and returns before subscribing, leaving the previous
    /// foreground brush in place.
    /// </summary>
    private void ChannelChanged()
    {
      this.ChannelName.Text       = GetChannelName(_HasChannel);
      if (_HasChannel == null) return;
      this.ChannelName.Foreground = GetChannelColorBrush(_HasChannel.ChannelColorIndex);

      // Channel returns _HasChannel here, so the subscription is on the newly stored instance.
      Channel.PropertyChanged    += Channel_PropertyChanged;
    }

    /// <summary>
    /// Only colour and name changes repaint; other channel property changes are ignored.
    /// </summary>
    private void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case nameof(Channel.ChannelColorIndex):
          this.ChannelName.Foreground = GetChannelColorBrush(_HasChannel.ChannelColorIndex);
          break;
        case nameof(Channel.Name):
          this.ChannelName.Text       = GetChannelName(_HasChannel);
          break;
      }
    }

    /// <summary>
    /// Each cursor list change rewrites all eight cells of that cursor from this row's string, one
    /// character per cell.
    /// </summary>
    private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case nameof(MainViewModel.YtCursorA_YTextList):
          CursorA_0.Text = GetCursorValue(MainViewModel.YtCursorA_YTextList, 0);
          CursorA_1.Text = GetCursorValue(MainViewModel.YtCursorA_YTextList, 1);
          CursorA_2.Text = GetCursorValue(MainViewModel.YtCursorA_YTextList, 2);
          CursorA_3.Text = GetCursorValue(MainViewModel.YtCursorA_YTextList, 3);
          CursorA_4.Text = GetCursorValue(MainViewModel.YtCursorA_YTextList, 4);
          CursorA_5.Text = GetCursorValue(MainViewModel.YtCursorA_YTextList, 5);
          CursorA_6.Text = GetCursorValue(MainViewModel.YtCursorA_YTextList, 6);
          CursorA_7.Text = GetCursorValue(MainViewModel.YtCursorA_YTextList, 7);
          break;
        case nameof(MainViewModel.YtCursorB_YTextList):
          CursorB_0.Text = GetCursorValue(MainViewModel.YtCursorB_YTextList, 0);
          CursorB_1.Text = GetCursorValue(MainViewModel.YtCursorB_YTextList, 1);
          CursorB_2.Text = GetCursorValue(MainViewModel.YtCursorB_YTextList, 2);
          CursorB_3.Text = GetCursorValue(MainViewModel.YtCursorB_YTextList, 3);
          CursorB_4.Text = GetCursorValue(MainViewModel.YtCursorB_YTextList, 4);
          CursorB_5.Text = GetCursorValue(MainViewModel.YtCursorB_YTextList, 5);
          CursorB_6.Text = GetCursorValue(MainViewModel.YtCursorB_YTextList, 6);
          CursorB_7.Text = GetCursorValue(MainViewModel.YtCursorB_YTextList, 7);
          break;
      }
    }

    public UctlCursorValuePanelLogicRow()
    {
      this.InitializeComponent();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
      if (!_disposed)
      {
        if (disposing)
        {
          if (MainViewModel != null) MainViewModel.           PropertyChanged -= MainViewModel_PropertyChanged;
          if (_HasChannel   != null) _HasChannel  .           PropertyChanged -= Channel_PropertyChanged;
        }
        _disposed = true;
      }
    }


    /// <summary>
    /// Must be called before cursor updates can appear; calling it twice adds a second
    /// subscription, and Dispose removes only one.
    /// </summary>
    public void Initialize(Omniace.ViewModels.MainPageViewModel mainViewModel, int slotChannelIndex)
    {
      MainViewModel     = mainViewModel;
      SlotChannelIndex  = slotChannelIndex;

      mainViewModel  .  PropertyChanged    += MainViewModel_PropertyChanged;
    }

    public string GetChannelName(Channel ch)
    {
      // A channel with an empty name gets a slot/channel label, e.g. SlotNo 0 and ChNoForView 3
      // give "S1-CH3"; the slot number is shown one-based.
      return ch == null ? string.Empty : ch.Name == string.Empty ? $"S{ch.SlotNo + 1}-CH{ch.ChNoForView}" : ch.Name;
    }
    public Brush GetChannelColorBrush(int channelColorIndex)
    {
      return new SolidColorBrush(ConvertChannelColor(channelColorIndex));
    }

    /// <summary>
    /// Returns the character at position index of this row's string, or empty when the string is
    /// too short, e.g. "10Z" gives "0" for index 1 and "" for index 5. The list must have an entry
    /// at SlotChannelIndex.
    /// </summary>
    public string GetCursorValue(List<string> list, int index)
    {
      return list[SlotChannelIndex].Length > index ? list[SlotChannelIndex].Substring(index, 1) : string.Empty;
    }
  }
}
