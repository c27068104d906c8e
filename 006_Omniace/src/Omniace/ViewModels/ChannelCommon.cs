/*
 * Binds one channel row of a settings view to a Channel model and keeps the two in step in both
 * directions. Channel's PropertyChanged events are copied into this object's properties while
 * Suspended is raised, so the change hooks that the setters call skip writing back. With Suspended
 * false, user edits go through those hooks to the Channel, to MainControl.ComRACentral as a
 * command for Active, and to the BatchChenge delegate when batch change is on. View max and min
 * are held on the Channel as AD counts and shown as display values, with the sign flipped under
 * wave inversion; position and range are fractions shown as percentages.
 */
using  System;
using  System.Threading.Tasks;
using  Windows.UI.Core;
using  Omniace.Models;
using  Omniace.Modules;
using  Omniace.UserControls;
using  Prism.Mvvm;

namespace Omniace.ViewModels
{
  public class ChannelCommon : BindableBase
  {
    private Channel _Channel;
    private bool _IsBacthChange;
    private int _Group;
    private string _Name;
    private int _Active;
    private int _ColorIndex;
    private double _ViewPosition;
    private double _ViewRange;
    private double _ViewMax;
    private double _ViewMin;
    private double _ViewMaxMinUpperLimit;
    private double _ViewMaxMinLowerLimit;
    /// <summary>
    /// Starts true, so no hook writes to the Channel until a model event has been copied in (which
    /// leaves it false) or the owner clears it.
    /// </summary>
    public bool Suspended { get; set; } = true;
    public CoreDispatcher Dispatcher { get; set; }
    public MainPageViewModel MainViewModel { get; set; }
    public MainControl MainControl { get; set; }
    public Channel Channel
    {
      get
      {
        return _Channel;
      }

      // Moves the PropertyChanged subscription from the old channel to the new one; assigning null
      // only detaches. Reassigning the same channel removes then re-adds the handler, so it stays
      // subscribed once.
      set
      {
        if (_Channel != null)
          Channel.PropertyChanged -= Channel_PropertyChanged;
        _Channel = value;
        if (_Channel == null)
          return;
        Channel.PropertyChanged += Channel_PropertyChanged;
      }
    }

    public int SlotIndex { get; set; }
    public int ChIndex { get; set; }
    public string TitleText { get; set; }
    public string ModuleName { get; set; }
    public string SlotNoForView { get; set; }
    public string ChNoForView { get; set; }
    public string ChNumberText { get; set; }
    public bool IsBatchChange
    {
      get
      {
        return _IsBacthChange;
      }

      // SetProperty stores and notifies first, then the hook decides whether to push the value to
      // the Channel; the same order is used by Name, Active, ColorIndex, ViewPosition and
      // ViewRange.
      set
      {
        SetProperty(ref _IsBacthChange, value);
        IsBatchChangeChanged();
      }
    }

    public int Group
    {
      get
      {
        return _Group;
      }

      // Stores without SetProperty, so no change notification is raised; GroupChanged still copies
      // the value to Channel.Group when not suspended.
      set
      {
        _Group = value;
        GroupChanged();
      }
    }

    public string Name
    {
      get
      {
        return _Name;
      }

      set
      {
        SetProperty(ref _Name, value);
        NameChanged();
      }
    }

    public int Active
    {
      get
      {
        return _Active;
      }

      set
      {
        SetProperty(ref _Active, value);
        ActiveChanged();
      }
    }

    public int ColorIndex
    {
      get
      {
        return _ColorIndex;
      }

      set
      {
        SetProperty(ref _ColorIndex, value);
        ColorIndexChanged();
      }
    }

    public double ViewPosition
    {
      get
      {
        return _ViewPosition;
      }

      set
      {
        SetProperty(ref _ViewPosition, value);
        ViewPositionChanged();
      }
    }

    public double ViewRange
    {
      get
      {
        return _ViewRange;
      }

      set
      {
        SetProperty(ref _ViewRange, value);
        ViewRangeChanged();
      }
    }

    public double ViewMax
    {
      get
      {
        return _ViewMax;
      }

      // Only stores and notifies; the Channel is updated from ViewMax_InputValuePanelAfterProc
      // instead, so copying a model value in here cannot loop back to the Channel.
      set
      {
        SetProperty(ref _ViewMax, value);
      }
    }

    public double ViewMin
    {
      get
      {
        return _ViewMin;
      }

      set
      {
        SetProperty(ref _ViewMin, value);
      }
    }

    public double ViewMaxMinUpperLimit
    {
      get
      {
        return _ViewMaxMinUpperLimit;
      }

      set
      {
        SetProperty(ref _ViewMaxMinUpperLimit, value);
      }
    }

    public double ViewMaxMinLowerLimit
    {
      get
      {
        return _ViewMaxMinLowerLimit;
      }

      set
      {
        SetProperty(ref _ViewMaxMinLowerLimit, value);
      }
    }

    public string _Unit = string.Empty;
    public string Unit
    {
      get
      {
        return _Unit;
      }

      set
      {
        SetProperty(ref _Unit, value);
      }
    }
    private UctlInputValuePanel.SIPrefixesEnum _SIPrefixes = UctlInputValuePanel.SIPrefixesEnum.Non;
    public UctlInputValuePanel.SIPrefixesEnum SIPrefixes
    {
      get
      {
        return _SIPrefixes;
      }

      set
      {
        SetProperty(ref _SIPrefixes, value);
      }
    }
    public delegate void UpdateViewDelegate();
    public UpdateViewDelegate UpdateView;
    /// <summary>
    /// Called by the hooks without a null check whenever IsBatchChange is true, so it must be
    /// assigned before batch change is turned on; it receives the column and the new value.
    /// </summary>
    public delegate void BatchChengeDelegate(UctlSettingChListCommonViewModel.ColIndex tartget, object value);
    public BatchChengeDelegate BatchChenge;
    public void Dispose()
    {
      if(Channel != null)
        Channel.PropertyChanged -= Channel_PropertyChanged;
    }

    /// <summary>
    /// Each case raises Suspended around the copy so the setter's hook returns early instead of
    /// writing the same value back to the Channel. Suspended is always left false afterwards,
    /// whatever it was before.
    /// </summary>
    private async void Channel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case "ChannelColorIndex":
          Suspended = true;
          ColorIndex = Channel.ChannelColorIndex;
          Suspended = false;
          break;
        case "ViewPosition":
          Suspended = true;
          // Turns the fraction into a percentage through text, so the float's printed digits are
          // kept: 0.25f * 100f gives 25f, "25", then 25.0.
          ViewPosition = double.Parse((Channel.ViewPosition * 100f).ToString());
          Suspended = false;
          break;
        case "ViewRange":
          Suspended = true;
          ViewRange = double.Parse((Channel.ViewRange * 100f).ToString());
          Suspended = false;
          break;
        case "ViewMax":
          // These cases are marshalled to the UI thread and need Dispatcher set; the handler is
          // async void, so it returns to the raiser at the await.
          await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
          {
            Suspended = true;
            ViewMax = Utility.Truncate(ConvertViewMaxValueToDisplayValue(Channel, Channel.ViewMax), Constant.MeasuredValueSettingFormat);
            Suspended = false;
          });
          break;
        case "ViewMin":
          await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
          {
            Suspended = true;
            ViewMin = Utility.Truncate(ConvertViewMinValueToDisplayValue(Channel, Channel.ViewMin), Constant.MeasuredValueSettingFormat);
            Suspended = false;
          });
          break;
        case "UnitText":
          await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
          {
            Suspended = true;
            Unit = Channel.UnitText;
            SIPrefixes = Channel.ValueSIPrefixes;
            Suspended = false;
          });
          break;
        case "Active":
          await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
          {
            Suspended = true;
            // The view holds Active as 1 or 0 rather than a bool.
            Active = Channel.Active ? 1 : 0;
            Suspended = false;
          });
          break;
        case "IsBatchChange":
          Suspended = true;
          IsBatchChange = Channel.IsBatchChange;
          Suspended = false;
          break;
        case "Name":
          Suspended = true;
          Name = Channel.Name;
          Suspended = false;
          break;
      }
    }

    /// <summary>
    /// Derives the allowed view limits by scaling Channel.Max and Channel.Min by 100 and converting
    /// them without wave inversion, so the limits do not flip sign. Does nothing until the channel
    /// and its conversion setting exist, then also refreshes the unit and SI prefix.
    /// </summary>
    public void UpdateViewMaxMinLimit()
    {
      if (Channel == null)
        return;
      if (Channel.ConversionSetting == null)
        return;
      ViewMaxMinUpperLimit = Channel.ADCountToAnalogWithoutWaveInversion(Channel.Max * 100);
      ViewMaxMinLowerLimit = Channel.ADCountToAnalogWithoutWaveInversion(Channel.Min * 100);

      Unit = Channel.UnitText;
      SIPrefixes = Channel.ValueSIPrefixes;
    }

    private void IsBatchChangeChanged()
    {
      if (Suspended)
        return;
      if (Channel == null)
        return;
      Channel.IsBatchChange = IsBatchChange;
    }

    private void GroupChanged()
    {
      if (Suspended)
        return;
      if (Channel == null)
        return;
      Channel.Group = Group;
    }

    private void NameChanged()
    {
      if (Suspended)
        return;
      if (Channel == null)
        return;
      Channel.Name = Name;
      // The batch target gets the name column and the new text.
      if(IsBatchChange)
        BatchChenge(UctlSettingChListCommonViewModel.ColIndex.Name, Name);
    }

    /// <summary>
    /// Sends the new active flag as a command chosen by module type, with slot and channel numbers
    /// first; the number of empty trailing fields differs per command. For example, an RA30_102 in
    /// slot "1", channel "2", activated, sends M02 with "1,2,1,,,". An unknown module type returns
    /// before any command or batch change.
    /// </summary>
    private async void ActiveChanged()
    {
      if (Suspended)
        return;
      if (Channel == null)
        return;
      ComRACentral.CmdResult ret;
      switch(Channel.Type)
      {
        case (int)Constant.ModuleType.RA30_101:
          ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M01, 
            $"{SlotNoForView},{ChNoForView},{Active},,,,");
          break;
        case (int)Constant.ModuleType.RA30_102:
          ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M02,
            $"{SlotNoForView},{ChNoForView},{Active},,,");
          break;
        case (int)Constant.ModuleType.RA30_103:
          ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M03,
            $"{SlotNoForView},{ChNoForView},{Active},,,");
          break;
        case (int)Constant.ModuleType.RA30_104:
          ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04,
            $"{SlotNoForView},{ChNoForView},{Active},,,,,,");
          break;
        case (int)Constant.ModuleType.RA30_105:
          ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05,
            $"{SlotNoForView},{ChNoForView},{Active},,,,,,,");
          break;
        case (int)Constant.ModuleType.RA30_106:
          ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M06,
            $"{SlotNoForView},{ChNoForView},{Active},,,,,,,,");
          break;
        case (int)Constant.ModuleType.RA30_107:
          ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M07,
            $"{SlotNoForView},{ChNoForView},{Active},,,,");
          break;
        case (int)Constant.ModuleType.RA30_108:
          ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08,
            $"{SlotNoForView},{ChNoForView},{Active},,,,,,");
          break;
        case (int)Constant.ModuleType.RA30_109:
          ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M09,
            $"{SlotNoForView},{ChNoForView},{Active},,,,,,,,");
          break;
        case (int)Constant.ModuleType.RA30_113:
          ret = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M13,
            $"{SlotNoForView},{ChNoForView},{Active},,,");
          break;
        default:
          return;
      }
      // A NAK reply asks the view to redraw through UpdateView, which is skipped when unset.
      if (ret.Ret == ComRACentral.CmdResult.Result.NAK)
        UpdateView?.Invoke();
      else if (Active == 1)
      {
        // After a successful activation, waits in 100 ms steps until the Channel reports a nonzero
        // SheetNo; there is no timeout.
        while (Channel.SheetNo == 0)
          await Task.Delay(100);
      }
      // Reached for both NAK and accepted replies; the batch value is a bool, not the 1 or 0 held
      // here.
      if (IsBatchChange)
        BatchChenge(UctlSettingChListCommonViewModel.ColIndex.Active, Active == 1);
    }

    private void ColorIndexChanged()
    {
      if (Suspended)
        return;
      if (Channel == null)
        return;
      Channel.ChannelColorIndex = ColorIndex;
      if (IsBatchChange)
        BatchChenge(UctlSettingChListCommonViewModel.ColIndex.Color, ColorIndex);
    }

    private void ViewPositionChanged()
    {
      if (Suspended)
        return;
      if (Channel == null)
        return;
      // Percent back to a fraction, such as 50 to 0.5f, followed by a redraw of the channel.
      Channel.ViewPosition = (float)(ViewPosition / 100.0);
      Channel.UpdateView();
      if (IsBatchChange)
        BatchChenge(UctlSettingChListCommonViewModel.ColIndex.ViewPosition, Channel.ViewPosition);
    }

    private void ViewRangeChanged()
    {
      if (Suspended)
        return;
      if (Channel == null)
        return;
      Channel.ViewRange = (float)(ViewRange / 100.0);
      Channel.UpdateView();
      if (IsBatchChange)
        BatchChenge(UctlSettingChListCommonViewModel.ColIndex.ViewRange, Channel.ViewRange);
    }

    private void ViewMaxChanged()
    {
      if (Suspended)
        return;
      if (Channel == null)
        return;
      // Stores the entered display value as an AD count, then writes the stored count back as a
      // truncated display value so the box shows what the Channel kept. Writing ViewMax does not
      // re-enter this method, because the ViewMax setter only notifies.
      Channel.ViewMax = ConvertDisplayValueToViewMaxValue(Channel, ViewMax);
      ViewMax = Utility.Truncate(ConvertViewMinValueToDisplayValue(Channel, Channel.ViewMax), Constant.MeasuredValueSettingFormat);
      Channel.UpdateView();
      if (IsBatchChange)
        BatchChenge(UctlSettingChListCommonViewModel.ColIndex.ViewMax, ViewMax);
    }

    private void ViewMinChanged()
    {
      if (Suspended)
        return;
      if (Channel == null)
        return;
      // Same round trip as for max: the Channel keeps an AD count and ViewMin is rewritten from
      // it, truncated to the measured value format.
      Channel.ViewMin = ConvertDisplayValueToViewMinValue(Channel, ViewMin);
      ViewMin = Utility.Truncate(ConvertViewMinValueToDisplayValue(Channel, Channel.ViewMin), Constant.MeasuredValueSettingFormat);
      Channel.UpdateView();
      if (IsBatchChange)
        BatchChenge(UctlSettingChListCommonViewModel.ColIndex.ViewMin, ViewMin);
    }

    /// <summary>
    /// Converts a display value to an AD count for the view and negates it when WaveInversion is
    /// set, so an inverted channel stores the opposite sign.
    /// </summary>
    private decimal ConvertDisplayValueToViewMaxValue(Channel ch, double viewMax)
    {
      return ch.AnalogToADCountForView(viewMax) * (ch.WaveInversion ? -1 : 1);
    }

    private decimal ConvertDisplayValueToViewMinValue(Channel ch, double viewMin)
    {
      return ch.AnalogToADCountForView(viewMin) * (ch.WaveInversion ? -1 : 1);
    }

    /// <summary>
    /// Reverses the display-to-count step: counts go back to analog values and are negated again
    /// under wave inversion.
    /// </summary>
    private double ConvertViewMaxValueToDisplayValue(Channel ch, decimal viewMax)
    {
      return ch.ADCountToAnalog(viewMax) * (ch.WaveInversion ? -1 : 1);
    }

    private double ConvertViewMinValueToDisplayValue(Channel ch, decimal viewMin)
    {
      return ch.ADCountToAnalog(viewMin) * (ch.WaveInversion ? -1 : 1);
    }

    /// <summary>
    /// Acts only when the panel closed with Enter. ViewMaxChanged reads the ViewMax property, not
    /// the box, so it uses whatever value has reached ViewMax by then.
    /// </summary>
    public void ViewMax_InputValuePanelAfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
    {
      if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
      {
        box.InputValue = (double)r.InputValue;

        ViewMaxChanged();
      }
    }

    public void ViewMin_InputValuePanelAfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
    {
      if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
      {
        box.InputValue = (double)r.InputValue;

        ViewMinChanged();
      }
    }

    /// <summary>
    /// Only truncates the box value to the view position format; no hook is called here, since the
    /// ViewPosition setter already runs ViewPositionChanged.
    /// </summary>
    public void ViewPosition_InputValuePanelAfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
    {
      if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
        box.InputValue = Utility.Truncate((double)r.InputValue, Constant.ViewPositionFormat);
    }

    /// <summary>
    /// Same as for position, using the view range format.
    /// </summary>
    public void ViewRange_InputValuePanelAfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
    {
      if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
        box.InputValue = Utility.Truncate((double)r.InputValue, Constant.ViewRangeFormat);
    }
  }
}
