/*
 * Holds the settings of one RA30_112 slot channel for a view and pushes each changed setting to
 * the module as a CommandCode.M12 command through MainControl.ComRACentral. The setters for
 * Filter, ACStrain, TriggerInputOutput, TRIG_Ext1 and OSC_Ext2 store the value with SetProperty
 * and then call a matching handler, which does nothing while Suspended is true. Each handler sends
 * the slot number followed by seven comma-separated fields, filling only the field it owns. When
 * the reply is not accepted, the handler calls UpdateView so the view can reload the channel.
 * IsBatchChange is copied to Channel instead of being sent, and the Ext pattern values are only
 * stored.
 */
using static Omniace.Models.ComRACentral;
using Prism.Mvvm;
using System;
using static Omniace.Modules.ModuleRA30_112;

namespace Omniace.ViewModels
{
  /// <summary>
  /// SlotNoForView must be set before any handler runs, because it becomes the first field of every
  /// command. MainControl must be non-null whenever a setter runs with Suspended false.
  /// </summary>
  public class ChannelRA30_112 : BindableBase
  {
    /// <summary>
    /// The owner assigns this delegate, and the handlers call it through ?.Invoke. With no delegate
    /// assigned, a refused setting leaves the new value in place.
    /// </summary>
    public delegate void UpdateViewDelegate();
    public UpdateViewDelegate UpdateView;

    /// <summary>
    /// While this is true, setters still store and notify, but no command goes out and Channel is
    /// not touched. Loads done under it therefore send nothing back to the module.
    /// </summary>
    public bool Suspended { get; set; }
    public Models.MainControl MainControl { get; set; }
    public Modules.Channel Channel { get; set; }
    public int SlotIndex { get; set; }
    public int ChIndex { get; set; }
    /// <summary>
    /// This is sent as written in the slot field. For example, "1" with a Filter value of 2 gives
    /// "1,2,,,,,,".
    /// </summary>
    public string SlotNoForView { get; set; }   // "1", "2" ・・・
    public string ChNoForView { get; set; }     // "1", "2" ・・・
    public string ChNumberText { get; set; }

    /// <summary>
    /// Unlike the other properties, this one raises no PropertyChanged. Its value goes only to
    /// Channel.IsBatchChange.
    /// </summary>
    public bool IsBatchChange
    {
      get { return _IsBacthChange; }
      set
      {
        _IsBacthChange = value;
        IsBatchChangeChanged();
      }
    }
    private bool _IsBacthChange = false;

    public FilterEnum Filter
    {
      get { return _Filter; }
      set
      {
        SetProperty(ref _Filter, value);
        StartStopFilterChanged();
      }
    }
    private FilterEnum _Filter;

    public ACStrainEnum ACStrain
    {
      get { return _ACStrain; }
      set
      {
        // SetProperty stores the new value before the command is sent; on a refusal UpdateView
        // reloads Filter, ACStrain and the other fields from the module's values under Suspended,
        // which puts the stored value back to the module's.
        SetProperty(ref _ACStrain, value);
        ACStrainChanged();
      }
    }
    private ACStrainEnum _ACStrain;

    public TriggerInputOutputEnum TriggerInputOutput
    {
      get { return _TriggerInputOutput; }
      set
      {
        // This reads the property before SetProperty replaces it, so preTriggerInputOutput holds
        // the value that was in place before this set.
        preTriggerInputOutput = TriggerInputOutput;
        SetProperty(ref _TriggerInputOutput, value);
        TriggerOutputChanged();
      }
    }
    private TriggerInputOutputEnum _TriggerInputOutput;
    private TriggerInputOutputEnum preTriggerInputOutput;

    public OSC_Ext2Enum OSC_Ext2
    {
      get { return _OSC_Ext2; }
      set
      {
        SetProperty(ref _OSC_Ext2, value);
        OSC_Ext2Changed();
      }
    }
    private OSC_Ext2Enum _OSC_Ext2;

    public TRIG_Ext1Enum TRIG_Ext1
    {
      get { return _TRIG_Ext1; }
      set
      {
        SetProperty(ref _TRIG_Ext1, value);
        TRIG_Ext1Changed();
      }
    }
    private TRIG_Ext1Enum _TRIG_Ext1;

    /// <summary>
    /// EXT1のパターン
    /// </summary>
    public int Ext1Pattern
    {
      get { return _Ext1Pattern; }
      // This value is stored and notified only; no command is sent for it.
      set { SetProperty(ref _Ext1Pattern, value); }
    }
    private int _Ext1Pattern;

    /// <summary>
    /// EXT２のパターン
    /// </summary>
    public int Ext2Pattern
    {
      get { return _Ext2Pattern; }
      set { SetProperty(ref _Ext2Pattern, value); }
    }
    private int _Ext2Pattern;

    public string ExtPatternText { get; set; }

    private void IsBatchChangeChanged()
    {
      if (Suspended) return;

      if (Channel == null) return;
      Channel.IsBatchChange = IsBatchChange;
    }

    /// <summary>
    /// Filter takes the first field after the slot, and the remaining six fields are sent empty.
    /// </summary>
    async private void StartStopFilterChanged()
    {
      if (Suspended) return;

      // フィルター設定
      var ret = await MainControl.ComRACentral.SendCmdRet(CommandCode.M12, SlotNoForView + "," + ((int)Filter).ToString() + ",,,,,,");
      // Only an explicit NAK reloads the view here, so any other non-ACK result keeps the new
      // Filter.
      if (ret.Ret == CmdResult.Result.NAK)
      {
        // 失敗したらUIを更新して設定値に戻す
        UpdateView?.Invoke();
        return;
      }
    }

    /// <summary>
    /// ACStrain takes the sixth field after the slot. For example, slot "2" with value 1 gives
    /// "2,,,,,,1,".
    /// </summary>
    async private void ACStrainChanged()
    {
      if (Suspended) return;

      // 交流ストレインゲージタイプ設定
      //[2B34]/H[ｽﾛｯﾄ]H,,,,,,[AC-Strainｹｰﾌﾞﾙtype],0
      var ret = await MainControl.ComRACentral.SendCmdRet(CommandCode.M12, SlotNoForView + ",,,,,," + ((int)ACStrain).ToString() + ",");
      // This is the same NAK-only check as in the filter handler.
      if (ret.Ret == CmdResult.Result.NAK)
      {
        // 失敗したらUIを更新して設定値に戻す
        UpdateView?.Invoke();
        return;
      }
    }

    /// <summary>
    /// TriggerInputOutput is the third field after the slot, sent as the enum's integer value.
    /// </summary>
    async private void TriggerOutputChanged()
    {
      if (Suspended) return;

      // トリガーの入出力を設定
      var ret = await MainControl.ComRACentral.SendCmdRet(CommandCode.M12, SlotNoForView + ",,,"+ (int)TriggerInputOutput + ",,,,");
      // Unlike the filter and AC strain handlers, any result other than ACK triggers the reload
      // here.
      if (ret.Ret != CmdResult.Result.ACK)
      {
        // 失敗したらUIを更新して設定値に戻す
        UpdateView?.Invoke();
        return;
      }
    }

    /// <summary>
    /// TRIG_Ext1 goes in the second field after the slot, and the rest of the fields stay empty.
    /// </summary>
    async private void TRIG_Ext1Changed()
    {
      if (Suspended) return;

      // トリガー入出力の設定
      var ret = await MainControl.ComRACentral.SendCmdRet(CommandCode.M12, SlotNoForView + ",," + (int)TRIG_Ext1 + ",,,,,");
      if (ret.Ret != CmdResult.Result.ACK)
      {
        // 失敗したらUIを更新して設定値に戻す
        UpdateView?.Invoke();
        return;
      }
    }
   
    /// <summary>
    /// OSC_Ext2 goes in the fifth field after the slot. No handler in this class fills the fourth
    /// field.
    /// </summary>
    async private void OSC_Ext2Changed()
    {
      if (Suspended) return;

      // 2.92ｺﾈｸﾀ入力の設定
      // [2B34]/H[ｽﾛｯﾄ]H,,,,,[OSC-Ext2],,0
      var ret = await MainControl.ComRACentral.SendCmdRet(CommandCode.M12, SlotNoForView + ",,,,," + (int)OSC_Ext2 + ",,");
      if (ret.Ret != CmdResult.Result.ACK)
      {
        // 失敗したらUIを更新して設定値に戻す
        UpdateView?.Invoke();
        return;
      }
    }
  }

  /// <summary>
  /// フィルター
  /// </summary>
  public class FilterRA30_112
  {
    /// <summary>
    /// コード
    /// </summary>
    public FilterEnum Filter { get; set; }

    /// <summary>
    /// 表示名
    /// </summary>
    public string FilterText { get; set; }
  }

  /// <summary>
  /// 交流ストレインゲージの結線方式
  /// </summary>
  public class ACStrainRA30_112
  {
    /// <summary>
    /// コード
    /// </summary>
    public ACStrainEnum ACStrain { get; set; }

    /// <summary>
    /// 表示名
    /// </summary>
    public string ACStrainText { get; set; }
  }

  /// <summary>
  /// コネクタ1トリガ入力論理
  /// </summary>
  public class TriggerInputOutputRA30_112
  {
    /// <summary>
    /// コード
    /// </summary>
    public TriggerInputOutputEnum TriggerInputOutput { get; set; }

    /// <summary>
    /// 表示名
    /// </summary>
    public string TriggerInputOutputText { get; set; }
  }

  /// <summary>
  /// コネクタ1トリガ入力論理
  /// </summary>
  public class TRIG_Ext1RA30_112
  {
    /// <summary>
    /// コード
    /// </summary>
    public TRIG_Ext1Enum TRIG_Ext1 { get; set; }

    /// <summary>
    /// 表示名
    /// </summary>
    public string TRIG_Ext1Text { get; set; }
  }

  /// <summary>
  /// 2.92mmコネクタ入力コネクタ
  /// </summary>
  public class OSC_Ext2RA30_112
  {
    /// <summary>
    /// コード
    /// </summary>
    public OSC_Ext2Enum OSC_Ext2 { get; set; }

    /// <summary>
    /// 表示名
    /// </summary>
    public string OSC_Ext2Text { get; set; }
  }
}
