/*
 * Turns taps on six measuring-interval preset buttons into commands sent through a shared
 * MainPageViewModel. Initialize stores that view model, and each handler then reads its own
 * numbered preset monitor: a USER selection sends the preset's AnySpeed via SendCmdAnySpeedChange,
 * and any other selection sends the selection's integer value via SendCmdSamplingTimeChange with
 * the Printer record type. The handlers are async void, so callers cannot await them or observe
 * when the command finishes.
 */
using System;

namespace Omniace.ViewModels
{
  public class UctlFooterCunstoViewModel
  {
    /// <summary>
    /// Null until Initialize runs, and every handler dereferences it, so Initialize must be called
    /// first.
    /// </summary>
    private MainPageViewModel mainVM;


    public void Initialize(MainPageViewModel mainPageViewModel)
    {
      this.mainVM = mainPageViewModel;
    }


    #region 計測間隔プリセット

    /// <summary>
    /// For example, if preset 1 holds a non-USER selection, that enum value cast to int is sent as
    /// the sampling time and the preset's AnySpeed is not used.
    /// </summary>
    public async void Tapped_DivecPresetBtnChecked1()
    {
      if (this.mainVM.DivsecPreset1Monitor.Value == Models.SamplingTime.SamplingTimeSelect.USER)
      {
        await mainVM.SendCmdAnySpeedChange(
          mainVM.DivsecPreset1Monitor.AnySpeed);
      }
      else
      {
        await mainVM.SendCmdSamplingTimeChange(
          (int)mainVM.DivsecPreset1Monitor.Value, MainPageViewModel.RecordType.Printer);
      }
    }


    public async void Tapped_DivecPresetBtnChecked2()
    {
      if (this.mainVM.DivsecPreset2Monitor.Value == Models.SamplingTime.SamplingTimeSelect.USER)
      {
        await mainVM.SendCmdAnySpeedChange(
          mainVM.DivsecPreset2Monitor.AnySpeed);
      }
      else
      {
        await mainVM.SendCmdSamplingTimeChange(
          (int)mainVM.DivsecPreset2Monitor.Value, MainPageViewModel.RecordType.Printer);
      }
    }


    /// <summary>
    /// Only the preset monitor that is read differs between these handlers, so a change to the
    /// branching must be repeated in all six.
    /// </summary>
    public async void Tapped_DivecPresetBtnChecked3()
    {
      if (this.mainVM.DivsecPreset3Monitor.Value == Models.SamplingTime.SamplingTimeSelect.USER)
      {
        await mainVM.SendCmdAnySpeedChange(
          mainVM.DivsecPreset3Monitor.AnySpeed);
      }
      else
      {
        await mainVM.SendCmdSamplingTimeChange(
          (int)mainVM.DivsecPreset3Monitor.Value, MainPageViewModel.RecordType.Printer);
      }
    }


    public async void Tapped_DivecPresetBtnChecked4()
    {
      if (this.mainVM.DivsecPreset4Monitor.Value == Models.SamplingTime.SamplingTimeSelect.USER)
      {
        await mainVM.SendCmdAnySpeedChange(
          mainVM.DivsecPreset4Monitor.AnySpeed);
      }
      else
      {
        await mainVM.SendCmdSamplingTimeChange(
          (int)mainVM.DivsecPreset4Monitor.Value, MainPageViewModel.RecordType.Printer);
      }
    }


    public async void Tapped_DivecPresetBtnChecked5()
    {
      if (this.mainVM.DivsecPreset5Monitor.Value == Models.SamplingTime.SamplingTimeSelect.USER)
      {
        await mainVM.SendCmdAnySpeedChange(
          mainVM.DivsecPreset5Monitor.AnySpeed);
      }
      else
      {
        await mainVM.SendCmdSamplingTimeChange(
          (int)mainVM.DivsecPreset5Monitor.Value, MainPageViewModel.RecordType.Printer);
      }
    }


    /// <summary>
    /// Same branching as the other five handlers, but reading DivsecPreset6Monitor.
    /// </summary>
    public async void Tapped_DivecPresetBtnChecked6()
    {
      if (this.mainVM.DivsecPreset6Monitor.Value == Models.SamplingTime.SamplingTimeSelect.USER)
      {
        await mainVM.SendCmdAnySpeedChange(
          mainVM.DivsecPreset6Monitor.AnySpeed);
      }
      else
      {
        await mainVM.SendCmdSamplingTimeChange(
          (int)mainVM.DivsecPreset6Monitor.Value, MainPageViewModel.RecordType.Printer);
      }
    }

    #endregion
  }
}
