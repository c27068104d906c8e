/*
 * Drives the side-menu panel that exports replayed recording data to PDF. Initialize stores the
 * main view model and dispatcher and subscribes to main-view-model property changes, UIF parameter
 * changes, replay loading and PdfOutput property changes. Each handler funnels into a few Update
 * methods that recompute the bindable visibility, enable, colour and text properties from
 * MainViewModel state. Initialize must run before any handler or button method, because they all
 * dereference MainViewModel. ButtonExecute_Click checks the request, shows the estimated page
 * count for confirmation, runs the output dialog, and recomputes ExecuteIsEnabled when it
 * finishes.
 */
using Omniace.Models;
using static Omniace.Models.PdfWriter;
using Omniace.UserControls;
using Prism.Commands;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using Windows.ApplicationModel.Resources;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public class UctlSideMenuToolsPDFViewModel : ViewModelBase
    {
        /// <summary>
        /// Assigned only in Initialize and read by every Update method, so any of them called
        /// earlier throws a NullReferenceException.
        /// </summary>
        private MainPageViewModel MainViewModel;
        /// <summary>
        /// Used only by the UIF parameter handler to queue its update through this dispatcher.
        /// </summary>
        private CoreDispatcher Dispatcher;

        /// <summary>
        /// Defaults keep the panel hidden, the execute button disabled and the trigger-point option
        /// greyed out until the first Update call replaces them.
        /// </summary>
        private Visibility _PanelVisibility = Visibility.Collapsed;
        private bool _ExecuteIsEnabled = false;
        private bool _TriggerPointCriteriaEnabled = false;
        private SolidColorBrush _TriggerPointCriteriaTextColor = Constant.DisableColor;
        private SolidColorBrush _TextColor = new SolidColorBrush(Constant.CommonTextColor);
        /// <summary>
        /// Literal initial value; UpdateProtectionEnableText later replaces it with the "ON_" or
        /// "OFF_" resource string.
        /// </summary>
        private string _ProtectionEnableText = "OFF";

        /// <summary>
        /// The list order is the order shown in the range selector; each entry's DisplayText comes
        /// from its enum value's description.
        /// </summary>
        public List<PdfOutputRangeItem> PdfOutputRangeItems { get; set; } = new List<PdfOutputRangeItem>()
        {
            new PdfOutputRangeItem{ Enum = PDFOutput.OutputRangeEnum.BetweenCursors },
            new PdfOutputRangeItem{ Enum = PDFOutput.OutputRangeEnum.Whole },
            new PdfOutputRangeItem{ Enum = PDFOutput.OutputRangeEnum.TriggerPointCriteria}
        };

        public List<FolderNameItem> FolderNameItems { get; set; } = new List<FolderNameItem>()
        {
            new FolderNameItem{Enum = FolderNameEnum.Manual},
            new FolderNameItem{Enum = FolderNameEnum.Auto}
        };

        /// <summary>
        /// SetProperty stores the value and raises PropertyChanged only when the new value differs
        /// from the old one, so repeated Update calls with unchanged state cause no UI refresh.
        /// </summary>
        public Visibility PanelVisibility
        {
            get { return _PanelVisibility; }
            set { SetProperty(ref _PanelVisibility, value); }
        }
        public bool ExecuteIsEnabled
        {
            get { return _ExecuteIsEnabled; }
            set { SetProperty(ref _ExecuteIsEnabled, value); }
        }
        public bool TriggerPointCriteriaEnabled
        {
            get { return _TriggerPointCriteriaEnabled; }
            set { SetProperty(ref _TriggerPointCriteriaEnabled, value); }
        }
        public SolidColorBrush TriggerPointCriteriaTextColor
        {
            get { return _TriggerPointCriteriaTextColor; }
            set { SetProperty(ref _TriggerPointCriteriaTextColor, value); }
        }
        public SolidColorBrush TextColor
        {
            get { return _TextColor; }
            set { SetProperty(ref _TextColor, value); }
        }
        public string ProtectionEnableText
        {
            get { return _ProtectionEnableText; }
            set { SetProperty(ref _ProtectionEnableText, value); }
        }

        /// <summary>
        /// A plain auto-property with no change notification, so setting it from code does not
        /// update bindings.
        /// </summary>
        public PdfPageSizeItem SelectedPageSizeItem { get; set; }

        /// <summary>
        /// Only the recording-paper entry is localised through the resource loader, which runs when
        /// the view model is constructed. The paper names A3, A4 and Letter are fixed literals, and
        /// each entry uses the same text for the list and the selected display.
        /// </summary>
        public List<PdfPageSizeItem> PdfPageSizeItems { get; set; } = new List<PdfPageSizeItem>()
        {
            new PdfPageSizeItem{Enum = PDFOutput.PageSizeEnum.RecordingPaper,ListText = ResourceLoader.GetForViewIndependentUse().GetString("PdfPageSize_RecordingPaper"),SelectedText = ResourceLoader.GetForViewIndependentUse().GetString("PdfPageSize_RecordingPaper") },
            new PdfPageSizeItem{Enum = PDFOutput.PageSizeEnum.A3,ListText = "A3",SelectedText = "A3" },
            new PdfPageSizeItem{Enum = PDFOutput.PageSizeEnum.A4,ListText = "A4",SelectedText = "A4" },
            new PdfPageSizeItem{Enum = PDFOutput.PageSizeEnum.Letter, ListText = "Letter",SelectedText = "Letter" },
        };
        /// <summary>
        /// Each call adds another subscription to all four events, so calling it twice makes every
        /// handler run twice per event.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel, CoreDispatcher dispatcer)
        {
            this.MainViewModel = mainViewModel;
            this.Dispatcher = dispatcer;
            MainViewModel.PropertyChanged += MainPropertyChanged;
            mainViewModel.MainControl.ComRACentral.UIFParameterChanged += ComRACentral_UIFParameterChanged;
            mainViewModel.MainControl.RA3100ForSaisei.SaiseiLoaded += RA3100ForSaisei_SaiseiLoaded;
            mainViewModel.PdfOutput.PropertyChanged += PdfOutput_PropertyChanged;
        }

        /// <summary>
        /// カーソル位置情報のプロパティ変更イベントを登録
        /// (再生データ読込/収録時の両方、常に登録しておく)
        /// </summary>
        private void RegisteCursorPointPropertyChanged()
        {
            // 更新を防ぐため、あらかじめ全て削除
            MainViewModel.YtCursorManagerReplay.PrinterCursorA.PropertyChanged -= Cursor_PropertyChanged;
            MainViewModel.YtCursorManagerReplay.PrinterCursorB.PropertyChanged -= Cursor_PropertyChanged;
            MainViewModel.YtCursorManagerReplay.SSDCursorA.PropertyChanged -= Cursor_PropertyChanged;
            MainViewModel.YtCursorManagerReplay.SSDCursorB.PropertyChanged -= Cursor_PropertyChanged;
            MainViewModel.YtCursorManagerReplay.MemoryCursorA.PropertyChanged -= Cursor_PropertyChanged;
            MainViewModel.YtCursorManagerReplay.MemoryCursorB.PropertyChanged -= Cursor_PropertyChanged;

            // 実際に登録を行う
            MainViewModel.YtCursorManagerReplay.PrinterCursorA.PropertyChanged += Cursor_PropertyChanged;
            // Removing a handler that is not attached does nothing, so the removals above plus
            // these additions leave each of the six cursors with exactly one subscription, however
            // often SaiseiLoaded fires.
            MainViewModel.YtCursorManagerReplay.PrinterCursorB.PropertyChanged += Cursor_PropertyChanged;
            MainViewModel.YtCursorManagerReplay.SSDCursorA.PropertyChanged += Cursor_PropertyChanged;
            MainViewModel.YtCursorManagerReplay.SSDCursorB.PropertyChanged += Cursor_PropertyChanged;
            MainViewModel.YtCursorManagerReplay.MemoryCursorA.PropertyChanged += Cursor_PropertyChanged;
            MainViewModel.YtCursorManagerReplay.MemoryCursorB.PropertyChanged += Cursor_PropertyChanged;
        }

        /// <summary>
        /// Maps main-view-model property names to the Update methods whose inputs they change;
        /// unlisted names are ignored.
        /// </summary>
        private void MainPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // View mode, the selected graph type and the selected folder all feed both panel
                // visibility and the execute check.
                case "GUIDisplayState":
                case "YtBtnChecked":
                case "XyBaseBtnChecked":
                case "FftBtnChecked":
                case "RecDataSelectedFolderName":
                    UpdatePanelVisibility();
                    UpdateExecuteIsEnable();
                    break;
                // The record type decides whether the trigger-point range is usable and also
                // whether execution is allowed.
                case "SelectedRecordType":
                    UpdateEnabled();
                    UpdateExecuteIsEnable();
                    break;
                case "MeasureState":
                    UpdateExecuteIsEnable();
                    break;
                case "PDFPassword":
                    UpdateProtectionEnableText();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The update is queued at normal priority through the stored dispatcher and awaited, so
        /// the bound properties are set on that dispatcher's thread.
        /// </summary>
        private async void ComRACentral_UIFParameterChanged(object sender, EventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => { UpdateExecuteIsEnableOnDispatcher(); });
        }
        /// <summary>
        /// Loading replay data re-attaches the cursor handlers first, then refreshes visibility and
        /// the execute state for the new data.
        /// </summary>
        private void RA3100ForSaisei_SaiseiLoaded(object sender, EventArgs e)
        {
            RegisteCursorPointPropertyChanged();
            UpdatePanelVisibility();
            UpdateExecuteIsEnable();
        }
        private void PdfOutput_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "OutputRange":
                    UpdateEnabled();
                    UpdateExecuteIsEnable();
                    break;
            }
        }
        /// <summary>
        /// Only SamplePos changes on a cursor trigger a re-check; other cursor properties are
        /// ignored.
        /// </summary>
        private void Cursor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SamplePos":
                    UpdateExecuteIsEnable();
                    break;
            }
        }
        /// <summary>
        /// 画面切り替え時（既に再生データ読込済の場合）
        /// </summary>
        public void UctlYT_LoadedKirokuData(object sender, EventArgs e)
        {
            UpdateExecuteIsEnable();
        }

        /// <summary>
        /// The panel shows only in Replay mode with a non-empty selected folder name; every other
        /// display state hides it.
        /// </summary>
        private void UpdatePanelVisibility()
        {
            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                if (MainViewModel.RecDataSelectedFolderName == string.Empty)
                {
                    PanelVisibility = Visibility.Collapsed;
                }
                else
                {
                    PanelVisibility = Visibility.Visible;
                }

                // Refreshes the ON/OFF protection label whenever visibility is recalculated in
                // Replay mode.
                UpdateProtectionEnableText();
            }
            else
            {
                PanelVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure disables the button. It is disabled
        /// outside Replay, in Viewer mode without a connection, with no selected folder (null or
        /// empty), or while an output is running. After that, only the Y-T view can be enabled, and
        /// only when measurement is stopped and recording is not prohibited.
        /// </summary>
        private void UpdateExecuteIsEnable()
        {
            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                if (App.UIFMode.Mode == UIFMode.mode.Viewer && !MainViewModel.ViewerConnectedFlag)
                {
                    ExecuteIsEnabled = false;
                    return;
                }
                else if (MainViewModel.RecDataSelectedFolderName == null || MainViewModel.RecDataSelectedFolderName == string.Empty)
                {
                    ExecuteIsEnabled = false;
                    return;
                }
                else if (MainViewModel.PdfOutput.DuringOutput)
                {
                    ExecuteIsEnabled = false;
                    return;
                }

                if (MainViewModel.YtBtnChecked)
                {
                    // 計測中は作成できないようにする。更に、記録禁止中も作成できないように
                    if ((MainViewModel.MeasureState != MainPageViewModel.MeasureStateEnum.STOP) ||
                        MainViewModel.MainControl.ComRACentral.GetUIFParameter(Models.Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive) == 1L)
                    {
                        ExecuteIsEnabled = false;
                        return;
                    }
                    ExecuteIsEnabled = true;
                }
                else
                {
                    // XY(GPS)、FFTPowerは選択不可
                    ExecuteIsEnabled = false;
                }
            }
            else
            {
                ExecuteIsEnabled = false;
            }
        }

        private void UpdateEnabled()
        {
            // Both conditions are needed. For example, with range TriggerPointCriteria but record
            // type other than Memory, the result is false and the text uses DisableColor.
            TriggerPointCriteriaEnabled =
                MainViewModel.PdfOutput.OutputRange == PDFOutput.OutputRangeEnum.TriggerPointCriteria &&
                MainViewModel.SelectedRecordType == MainPageViewModel.RecordType.Memory;

            TriggerPointCriteriaTextColor = TriggerPointCriteriaEnabled ? Constant.ActiveTextColor : Constant.DisableColor;

            // メモリー再生のときは条件文字を変える
            TextColor = MainViewModel.SelectedRecordType == MainPageViewModel.RecordType.Memory ? new SolidColorBrush(Constant.CommonTextColor) : Constant.DisableColor;
        }

        private void UpdateProtectionEnableText()
        {
            // Reads the localised ON or OFF text from the current PDFPassword flag.
            ProtectionEnableText = MainViewModel.PDFPassword ? ResourceLoader.GetForViewIndependentUse().GetString("ON_") : ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
        }

        /// <summary>
        /// Disables the button first so a second click cannot start another run while dialogs are
        /// open. Only the last branch produces output; the first three show a warning and stop.
        /// </summary>
        public async void ButtonExecute_Click()
        {
            try
            {
                ExecuteIsEnabled = false;

                // カーソル間かつデータ 0 サンプルの場合は自動作成がされないため、警告を表示して、何も実行しない
                if (MainViewModel.PdfOutput.OutputRange == PDFOutput.OutputRangeEnum.BetweenCursors &&
                        MainViewModel.YtCursorManagerReplay.CursorA.SamplePos == MainViewModel.YtCursorManagerReplay.CursorB.SamplePos ||
                        MainViewModel.MainControl.RA3100ForSaisei.GetSampleCount(MainViewModel.SelectedRecordType, MainViewModel.MemoryBlockViewNo) == 0)
                {
                    using (var ucDlgPDF = new UctlDialogBox(MainViewModel))
                    {
                        await ucDlgPDF.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("PDFOutput__"), ResourceLoader.GetForViewIndependentUse().GetString("NoData"), Omniace.UserControls.UctlDialogBox.Buttons.OK, true);
                    }
                }
                // 最大数を超えている場合は自動作成がスキップされるため、何も実行しない
                else if (MainViewModel.PdfFileManage.PdfCount >= Constant.MaxPdfDataCount && App.UIFMode.Mode == UIFMode.mode.Standalone)
                {
                    using (var ucDlgPDF = new UctlDialogBox(MainViewModel))
                    {
                        await ucDlgPDF.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("PDFOutput__"), ResourceLoader.GetForViewIndependentUse().GetString("MoreThan1000PdfFiles"), Omniace.UserControls.UctlDialogBox.Buttons.OK, true);
                    }
                }
                // メモリ再生以外でトリガポイント基準の場合は作成しない
                else if (MainViewModel.PdfOutput.OutputRange == PDFOutput.OutputRangeEnum.TriggerPointCriteria && MainViewModel.SelectedRecordType != MainPageViewModel.RecordType.Memory)
                {
                    using (var ucDlgPDF = new UctlDialogBox(MainViewModel))
                    {
                        await ucDlgPDF.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("PDFOutput__"), ResourceLoader.GetForViewIndependentUse().GetString("RefToTriggerOnlyMemoryRecord"), Omniace.UserControls.UctlDialogBox.Buttons.OK, true);
                    }
                }
                else
                {
                    // ダイアログを出す前に構造を作っておく。何ページ作られるか表示するため
                    // ただ、実行OK押したあとに実データ側の構造が違うよ、ってなる可能性があるのであくまで目安程度
                    var StructureForBeforeExec = MainViewModel.PdfOutput.PDFStructure;
                    MainViewModel.PdfOutput.CreatePDFStructure();

                    using (var ucDlgPDF = new UctlDialogBox(MainViewModel))
                    {
                        string Msg = string.Empty;
                        // An overflowing structure shows the over-100-pages message. Otherwise the
                        // page count is passed as the first format argument of the page-count
                        // resource string.
                        if (StructureForBeforeExec.Overflow)
                        {
                            Msg = ResourceLoader.GetForViewIndependentUse().GetString("ThePDFExceeds100Pages");
                        }
                        else
                        {
                            int PageCount = StructureForBeforeExec.Pages.Count;
                            Msg = string.Format(ResourceLoader.GetForViewIndependentUse().GetString("ThePDFWillbeXPages"), PageCount);
                        }

                        var Result = await ucDlgPDF.ShowDialogAsync(
                            ResourceLoader.GetForViewIndependentUse().GetString("PDFOutput__"),
                            Msg,
                            Omniace.UserControls.UctlDialogBox.Buttons.OKCancel,
                            true);

                        // Cancelling returns before any output starts; the outer finally still
                        // recomputes the button state.
                        if (Result == Omniace.UserControls.UctlDialogBox.DialogResult.Cancel)
                        {
                            return;
                        }

                    }

                    // The token source is handed to the output dialog, which can signal
                    // cancellation through it. It is disposed only after that dialog has closed.
                    var TokenSource = new CancellationTokenSource();
                    try
                    {
                        var token = TokenSource.Token;
                        var dialog = new UctlPdfOutputDialog(MainViewModel, TokenSource);
                        // The output sequence is set to Wait before the dialog is shown.
                        MainViewModel.PdfOutput.Set_Sequence(PDFOutput.SequenceEnum.Wait);
                        await dialog.ShowDialogAsync();

                        // Runs only after the output dialog closes, and is skipped if showing that
                        // dialog throws.
                        await MainViewModel.SetCheckRecParam(0);
                    }
                    finally
                    {
                        TokenSource.Dispose();
                        TokenSource = null;
                    }

                }

            }
            finally
            {
                // Runs on every exit path, including cancel, the warning branches and exceptions.
                // The button state is recomputed from current conditions rather than being set
                // back to true.
                UpdateExecuteIsEnable();
            }

        }

        /// <summary>
        /// Only refreshes the ON/OFF label from PDFPassword; the flag itself is not changed here.
        /// </summary>
        public void ButttonSecurity_Click()
        {
            UpdateProtectionEnableText();
        }

        /// <summary>
        /// The body of the dispatcher-queued lambda in ComRACentral_UIFParameterChanged.
        /// </summary>
        private void UpdateExecuteIsEnableOnDispatcher()
        {
            UpdateExecuteIsEnable();
        }

        /// <summary>
        /// The Description strings are the values that FolderNameItem.DisplayText passes through
        /// Enum2TextConverter.GetEnumDescription.
        /// </summary>
        public enum FolderNameEnum
        {
            [Description("FolderName_Manual")]
            Manual,

            [Description("FolderName_Auto")]
            Auto
        }

        /// <summary>
        /// フォルダ名一覧用
        /// </summary>
        public class FolderNameItem
        {
            public FolderNameEnum Enum { get; set; }

            /// <summary>
            /// Computed on every read from Enum, with no change notification, so changing Enum
            /// after binding does not refresh the displayed text.
            /// </summary>
            public string DisplayText { get { return Converters.Enum2TextConverter.GetEnumDescription(Enum); } }
        }


        /// <summary>
        /// PDF出力範囲一覧用
        /// </summary>
        public class PdfOutputRangeItem
        {
            /// <summary>
            /// PDF出力範囲enum
            /// </summary>
            public PDFOutput.OutputRangeEnum Enum { get; set; }

            /// <summary>
            /// Computed on every read from Enum, in the same way as FolderNameItem.DisplayText.
            /// </summary>
            public string DisplayText { get { return Converters.Enum2TextConverter.GetEnumDescription(Enum); } }
        }
    }
}
