/*
 * Drives the side-menu CSV export panel, which is used only while replaying recorded data.
 * Initialize stores the main view model and the UI dispatcher, then subscribes to change events
 * from the main view model, ComRACentral, RA3100ForSaisei, CsvOutput and FFT. Each handler
 * recomputes some of three derived states: panel visibility with the newer-version flag, whether
 * Execute is enabled, and the enabled state and colours of the trigger-point and memory-block
 * options. ButtonExecute_Click disables Execute and checks its preconditions, showing a dialog for
 * the first one that fails. Otherwise it runs the FFT export or the cancellable CSV export dialog,
 * and always recomputes Execute when it finishes.
 */
using Omniace.Converters;
using Omniace.Models;
using static Omniace.Models.Constant;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;


namespace Omniace.ViewModels {
  public class UctlSideMenuToolsCSVViewModel : ViewModelBase {

    #region Properites
    /// <summary>
    /// Starts collapsed, and only UpdatePanelVisibility makes it visible, once replay data is
    /// selected.
    /// </summary>
    private Visibility _PanelVisibility = Visibility.Collapsed;
    public Visibility PanelVisibility {
      get { return _PanelVisibility; }
      set { SetProperty(ref _PanelVisibility, value); }
    }

    /// <summary>
    /// True when the loaded record data's version is above the running UIF system version; it is
    /// recomputed only when the panel is shown.
    /// </summary>
    private bool _IsNewerRecordDataVersion = false;
    public bool IsNewerRecordDataVersion {
      get { return _IsNewerRecordDataVersion; }
      set { SetProperty(ref _IsNewerRecordDataVersion, value); }
    }

    /// <summary>
    /// Stays false until the first event triggers UpdateExecuteIsEnable, because Initialize does
    /// not compute any starting state.
    /// </summary>
    private bool _ExecuteIsEnabled = false;
    public bool ExecuteIsEnabled {
      get { return _ExecuteIsEnabled; }
      set { SetProperty(ref _ExecuteIsEnabled, value); }
    }

    private bool _TriggerPointCriteriaEnabled;
    public bool TriggerPointCriteriaEnabled {
      get { return _TriggerPointCriteriaEnabled; }
      set { SetProperty(ref _TriggerPointCriteriaEnabled, value); }
    }

    /// <summary>
    /// Both option colours start disabled and are switched by UpdateEnabled when the record type or
    /// output range changes.
    /// </summary>
    private SolidColorBrush _TriggerPointCriteriaTextColor = Constant.DisableColor;
    public SolidColorBrush TriggerPointCriteriaTextColor {
      get { return _TriggerPointCriteriaTextColor; }
      set { SetProperty(ref _TriggerPointCriteriaTextColor, value); }
    }

    private SolidColorBrush _MemoryBlockTextColor = Constant.DisableColor;
    public SolidColorBrush MemoryBlockTextColor {
      get { return _MemoryBlockTextColor; }
      set { SetProperty(ref _MemoryBlockTextColor, value); }
    }

    private SolidColorBrush _TextColor = new SolidColorBrush(Constant.CommonTextColor);
    public SolidColorBrush TextColor {
      get { return _TextColor; }
      set { SetProperty(ref _TextColor, value); }
    }

    #endregion

    #region ComboBoxItems
    /// <summary>
    /// Each item's DisplayText is read from the Description attribute of its enum value through
    /// Enum2TextConverter every time the binding asks for it.
    /// </summary>
    public List<CsvOutputRangeItem> CsvOutputRangeItems { get; set; } = new List<CsvOutputRangeItem> {
      new CsvOutputRangeItem { Enum = CsvOutput.OutputRangeEnum.BetweenCursors },
      new CsvOutputRangeItem { Enum = CsvOutput.OutputRangeEnum.Whole },
      new CsvOutputRangeItem { Enum = CsvOutput.OutputRangeEnum.TriggerPointCriteria },
    };

    public List<TargetMemoryBlockItem> TargetMemoryBlockItems { get; set; } = new List<TargetMemoryBlockItem> {
      new TargetMemoryBlockItem { Enum = TargetMemoryBlockEnum.Only },
      new TargetMemoryBlockItem { Enum = TargetMemoryBlockEnum.All },
    };

    public List<FolderNameItem> FolderNameItems { get; set; } = new List<FolderNameItem> {
      new FolderNameItem { Enum = FolderNameEnum.Manual },
      new FolderNameItem { Enum = FolderNameEnum.Auto },
    };

    /// <summary>
    /// Copied from FftBtnChecked whenever a display-mode property changes. The click handler uses
    /// it to pick the FFT export path and to skip the trigger-point restriction.
    /// </summary>
    private bool _IsFft = false;
    public bool IsFft {
      get { return _IsFft; }
      set { SetProperty(ref _IsFft, value); }
    }

    public class CsvOutputRangeItem {
      public CsvOutput.OutputRangeEnum Enum { get; set; }
      public string DisplayText {
        get { return Enum2TextConverter.GetEnumDescription(Enum); }
      }
    }

    public class TargetMemoryBlockItem {
      public TargetMemoryBlockEnum Enum { get; set; }
      public string DisplayText {
        get { return Enum2TextConverter.GetEnumDescription(Enum); }
      }
    }

    public class FolderNameItem {
      public FolderNameEnum Enum { get; set; }
      public string DisplayText {
        get { return Enum2TextConverter.GetEnumDescription(Enum); }
      }
    }
    #endregion

    #region Enum
    /// <summary>
    /// The Description strings are what GetEnumDescription receives when the combo items build
    /// their display text.
    /// </summary>
    public enum TargetMemoryBlockEnum {
      [Description("TargetMemoryBlock_Only")]
      Only,
      [Description("TargetMemoryBlock_All")]
      All,
    }
    public enum FolderNameEnum {
      [Description("FolderName_Manual")]
      Manual,
      [Description("FolderName_Auto")]
      Auto,
    }
    #endregion

    #region Feild
    /// <summary>
    /// Set only by Initialize; every update method dereferences it, so none of them may run before
    /// Initialize.
    /// </summary>
    private MainPageViewModel MainViewModel;
    /// <summary>
    /// Used to queue work from UIFParameterChanged onto the dispatcher's thread before bound
    /// properties are changed.
    /// </summary>
    private CoreDispatcher Dispatcher;
    #endregion

    #region Method
    /// <summary>
    /// Each call adds another set of subscriptions, so calling it twice makes every handler run
    /// twice per event.
    /// </summary>
    public void Initialize(MainPageViewModel mainViewModel, CoreDispatcher dispatcer) {
      MainViewModel = mainViewModel;
      Dispatcher = dispatcer;
      MainViewModel.PropertyChanged += MainPropertyChanged;
      mainViewModel.MainControl.ComRACentral.UIFParameterChanged += ComRACentral_UIFParameterChanged;
      mainViewModel.MainControl.RA3100ForSaisei.SaiseiLoaded += RA3100ForSaisei_SaiseiLoaded;
      mainViewModel.CsvOutput.PropertyChanged += CsvOutput_PropertyChanged;
      MainViewModel.FFT.PropertyChanged += FFT_PropertyChanged;
    }

    private void MainPropertyChanged(object sender, PropertyChangedEventArgs e) {
      switch (e.PropertyName) {
        case nameof(MainViewModel.GUIDisplayState):
        case nameof(MainViewModel.YtBtnChecked):
        case nameof(MainViewModel.XyBaseBtnChecked):
        case nameof(MainViewModel.FftBtnChecked):
        case nameof(MainViewModel.RecDataSelectedFolderName):
          // IsFft is refreshed on any of these mode or folder changes, not only on FftBtnChecked,
          // so it always matches the current button state.
          IsFft = MainViewModel.FftBtnChecked;
          UpdatePanelVisibility();
          UpdateExecuteIsEnable();
          break;
        case nameof(MainViewModel.SelectedRecordType):
          // The record type decides both the trigger-point option state and whether Execute is
          // allowed.
          UpdateEnabled();
          UpdateExecuteIsEnable();
          break;
        case nameof(MainViewModel.MeasureState):
          UpdateExecuteIsEnable();
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Marshals the recompute onto the UI dispatcher, so the ExecuteIsEnabled change is raised on
    /// the thread the bindings use, whichever thread raised the event.
    /// </summary>
    private async void ComRACentral_UIFParameterChanged(object sender, EventArgs e) {
      await Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
        () => {
          UpdateExecuteIsEnable();
        });
    }

    private void RA3100ForSaisei_SaiseiLoaded(object sender, EventArgs e) {
      // Newly loaded replay data brings new version info, so visibility and the newer-version flag
      // are recomputed.
      UpdatePanelVisibility();
    }

    private void CsvOutput_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      switch (e.PropertyName) {
        case nameof(MainViewModel.CsvOutput.OutputRange):
          UpdateEnabled();
          UpdateExecuteIsEnable();
          break;
        default:
          break;
      }
    }

    private void FFT_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      switch (e.PropertyName) {
        case nameof(MainViewModel.FFT.IsCsvOutputPossible):
          UpdateExecuteIsEnable();
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Shows the panel only in Replay state with a folder selected, then compares versions to set
    /// IsNewerRecordDataVersion.
    /// </summary>
    private void UpdatePanelVisibility() {
      if (MainViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay) {
        PanelVisibility = Visibility.Collapsed;
        return;
      }

      if (MainViewModel.RecDataSelectedFolderName == string.Empty) {
        PanelVisibility = Visibility.Collapsed;
        return;
      }

      PanelVisibility = Visibility.Visible;

      // Example: record data 2.1.0 against UIF 2.0.5 gives CompareTo > 0, so the flag is true;
      // equal versions give false. int.Parse throws if an App version string is not numeric.
      var recordDataVersion = new Version(
                                      MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.Major,
                                      MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.Minor,
                                      MainViewModel.MainControl.RA3100ForSaisei.RecordDataInfo.Revision);
      var uifVersion = new Version(
                             int.Parse(App.UIFSystemVerMajor),
                             int.Parse(App.UIFSystemVerMinor),
                             int.Parse(App.UIFSystemVerRevision));
      if (recordDataVersion.CompareTo(uifVersion) > 0) {
        IsNewerRecordDataVersion = true;
      } else {
        IsNewerRecordDataVersion = false;
      }
    }

    /// <summary>
    /// Example: in Replay with a folder, YT checked, measurement stopped and the record-prohibited
    /// parameter not 1, Execute is enabled. With FFT checked it follows FFT.IsCsvOutputPossible.
    /// With only XY base checked it is always disabled.
    /// </summary>
    private void UpdateExecuteIsEnable() {
      if (MainViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay) {
        ExecuteIsEnabled = false;
        return;
      }

      if (MainViewModel.RecDataSelectedFolderName == null || MainViewModel.RecDataSelectedFolderName == string.Empty) {
        ExecuteIsEnabled = false;
        return;
      }

      if (MainViewModel.YtBtnChecked || MainViewModel.FftBtnChecked) {
        // Export is blocked while measurement is not stopped, or while the record-prohibited UIF
        // parameter reads 1.
        if (MainViewModel.MeasureState != MainPageViewModel.MeasureStateEnum.Stop
          || MainViewModel.MainControl.ComRACentral.GetUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive) == 1) {
          ExecuteIsEnabled = false;
        } else {
          if (MainViewModel.YtBtnChecked) {
            ExecuteIsEnabled = true;
          } else {
            ExecuteIsEnabled = MainViewModel.FFT.IsCsvOutputPossible;
          }
        }
      } else {
        ExecuteIsEnabled = false;
      }
    }

    /// <summary>
    /// The trigger-point option is active only for Memory records with the TriggerPointCriteria
    /// range. Memory-block and general text colours depend only on the record type.
    /// </summary>
    private void UpdateEnabled() {
      TriggerPointCriteriaEnabled =
        MainViewModel.CsvOutput.OutputRange == CsvOutput.OutputRangeEnum.TriggerPointCriteria
        && MainViewModel.SelectedRecordType == MainPageViewModel.RecordType.Memory;
      TriggerPointCriteriaTextColor = TriggerPointCriteriaEnabled ? Constant.ActiveTextColor : Constant.DisableColor;
      MemoryBlockTextColor = MainViewModel.SelectedRecordType == MainPageViewModel.RecordType.Memory
                              ? Constant.ActiveTextColor : Constant.DisableColor;
      // A new brush is built from CommonTextColor on each call instead of reusing a shared one.
      TextColor = MainViewModel.SelectedRecordType != MainPageViewModel.RecordType.Memory ? Constant.DisableColor :
                                                                                           new SolidColorBrush(Constant.CommonTextColor);
    }

    #endregion

    #region Event
    /// <summary>
    /// Execute is disabled first so that clicks during the awaited dialogs cannot start a second
    /// run. The finally block recomputes it rather than setting it back to true.
    /// </summary>
    public async void ButtonExecute_Click() {
      try {
        ExecuteIsEnabled = false;
        // No samples for the selected record type and memory block view means there is nothing to
        // export, so only the NoData dialog is shown.
        if (MainViewModel.MainControl.RA3100ForSaisei.GetSampleCount(MainViewModel.SelectedRecordType, MainViewModel.MemoryBlockViewNo) == 0) {
          using (var dialog = new UctlDialogBox(MainViewModel)) {
            await dialog.ShowDialogAsync(
                    ResourceLoader.GetForViewIndependentUse().GetString("CSVOutput__"),
                    ResourceLoader.GetForViewIndependentUse().GetString("NoData"),
                    UctlDialogBox.Buttons.OK,
                    true);
          }
        } else if (MainViewModel.CsvFileManage.CsvCount >= Constant.MaxCsvDataCount
                   && App.UIFMode.Mode == UIFMode.mode.Standalone) {
          // The CSV file count limit is enforced only in Standalone UIF mode; other modes skip
          // this check.
          using (var dialog = new UctlDialogBox(MainViewModel)) {
            await dialog.ShowDialogAsync(
                    ResourceLoader.GetForViewIndependentUse().GetString("CSVOutput__"),
                    ResourceLoader.GetForViewIndependentUse().GetString("MoreThan1000CsvFiles"),
                    UctlDialogBox.Buttons.OK,
                    true);
          }
        } else if (MainViewModel.CsvOutput.OutputRange == CsvOutput.OutputRangeEnum.TriggerPointCriteria
                   && MainViewModel.SelectedRecordType != MainPageViewModel.RecordType.Memory
                   && IsFft == false
                   ) {
          // Trigger-point ranges need Memory records. FFT exports are exempt from this check and
          // fall through to the FFT branch.
          using (var dialog = new UctlDialogBox(MainViewModel)) {
            await dialog.ShowDialogAsync(
                    ResourceLoader.GetForViewIndependentUse().GetString("CSVOutput__"),
                    ResourceLoader.GetForViewIndependentUse().GetString("RefToTriggerOnlyMemoryRecord"),
                    UctlDialogBox.Buttons.OK,
                    true);
          }
        } else if (IsFft) {
          // The FFT export runs directly, without the progress dialog or the cancellation token
          // used by the normal path.
          await CsvFile.Output_Fft(MainViewModel);
        } else {
          // GUI settings are saved only when LoadSaiseiRA3100FromCompAsync reports true; the
          // export proceeds either way.
          if (await MainViewModel.LoadSaiseiRA3100FromCompAsync()) {
            await MainViewModel.SaveGUISettingFiles(0);
          }

          // The dialog receives the token source so it can cancel the export. The source is
          // disposed only after the dialog and SetCheckRecParam have finished.
          using (var CSVOutputCancelTokenSource = new CancellationTokenSource()) {
            var CancelToken = CSVOutputCancelTokenSource.Token;
            var pro = new RA3100FileConverterWPF.ProgressBarValView() { ProBarWholeMaximum = 2 };
            var e = new UctlCsvOutputDialog(MainViewModel, pro, CSVOutputCancelTokenSource, CsvOutput.FunctionEnum.CsvOutput);
            // The sequence is reset to Wait before the dialog opens, so the export starts from
            // that state.
            MainViewModel.CsvOutput.Set_Sequence(CsvOutput.SequenceEnum.Wait);
            await e.ShowDialogAsync();
            // Runs after the dialog closes, whether the export completed or was cancelled, unless
            // ShowDialogAsync throws.
            await MainViewModel.SetCheckRecParam(0);
          }
        }
      } finally {
        // Runs on every exit path, including after dialogs and exceptions, so Execute returns to
        // the state the current conditions allow.
        UpdateExecuteIsEnable();
      }
    }
    #endregion


  }
}
