/*
 * Backs the editor for an 86-row block of print text for the page chosen by PrintSelect (header,
 * annotation or footer), and turns the Print button into a print-status request on the main view
 * model. Two row lists are kept, one for monitoring and one for replay, and PrintTextList returns
 * whichever matches mainVM.GUIDisplayState, so every edit goes to the current mode's list.
 * Initialize must run after construction and before any other use, because it stores mainVM, fills
 * both lists and hooks the main view model's change events. When the display state or the selected
 * recording folder changes while measurement is stopped, Update re-raises the list notification so
 * bindings switch lists, and it recomputes EditEnabled. Row clear, insert and delete keep the row
 * count fixed, and InsertGraphScale writes scale labels for the selected sheet's channels into
 * empty rows.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Text;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using Prism.Events;
using Prism.Windows.Mvvm;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public class UctlSettingPrintViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only by Initialize. PrintTextList and every handler dereference it, so any of them
        /// throws before Initialize has run.
        /// </summary>
        public MainPageViewModel mainVM;
        /// <summary>
        /// Used by MainVM_PropertyChanged to run Update on the dispatcher's thread.
        /// </summary>
        private CoreDispatcher dispatcher;
        /// <summary>
        /// Chooses which page PrintButton_Click requests, and it is passed on to the main view
        /// model when a copy starts.
        /// </summary>
        public UserControls.UctlSettingPrintDet.enPrintSelect PrintSelect;

        /// <summary>
        /// Number of rows Initialize gives to both lists. The edit methods never change a list's
        /// length, so each list stays at this size.
        /// </summary>
        public int PrintRowNumber = 86;
        /// <summary>
        /// Zero-based selected row, or -1 for none. Clear, Insert and Delete only show a prompt
        /// while it is negative, and their dialogs show the value plus one.
        /// </summary>
        public int PrintSelectRowIndex = -1;

        public string PrintFontFamily
        {
            get
            {
                return _PrintFontFamily;
            }
            set
            {
                if (value != _PrintFontFamily)
                {
                    _PrintFontFamily = value;
                    RaisePropertyChanged(nameof(PrintFontFamily));
                }
            }
        }

        private string _PrintFontFamily;
        /// <summary>
        /// Its PubSubEvent runs SetCopyModeEvent. CopyButton_Click hands this aggregator to the
        /// media-select dialog.
        /// </summary>
        public EventAggregator SetCopyMode = new EventAggregator();
        private ObservableCollection<string> _PrintTextList = new ObservableCollection<string>();

        /// <summary>
        /// The getter never reads _PrintTextList. It returns the replay list in Replay state and
        /// the monitor list otherwise, so the result changes whenever GUIDisplayState does. The
        /// setter stores into that same mode's list, then SetProperty on _PrintTextList raises the
        /// PrintTextList notification when the value differs from the last one assigned.
        /// </summary>
        public ObservableCollection<string> PrintTextList
        {
            get
            {
                if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                {
                    return PrintTextSaiseiList;
                }
                else
                {
                    return PrintTextMonitorList;
                }
            }
            set
            {
                if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                {
                    PrintTextSaiseiList = value;
                }
                else
                {
                    PrintTextMonitorList = value;
                }
                SetProperty(ref _PrintTextList, value);
            }
        }

        public EventAggregator UpdatePrintList = new EventAggregator();
        public UctlSettingFileControlDialog FileControlDialog = new UctlSettingFileControlDialog();
        private ObservableCollection<string> _PrintTextMonitorList = new ObservableCollection<string>();
        /// <summary>
        /// The setter also raises PrintTextList, because PrintTextList may currently be returning
        /// this list.
        /// </summary>
        public ObservableCollection<string> PrintTextMonitorList
        {
            get
            {
                return _PrintTextMonitorList;
            }

            set
            {
                if (value != _PrintTextMonitorList)
                {
                    _PrintTextMonitorList = value;
                    RaisePropertyChanged(nameof(PrintTextMonitorList));
                    RaisePropertyChanged(nameof(PrintTextList));
                }
            }
        }

        private ObservableCollection<string> _PrintTextSaiseiList = new ObservableCollection<string>();
        /// <summary>
        /// Replay-mode rows. As with the monitor list, a new value also notifies PrintTextList.
        /// </summary>
        public ObservableCollection<string> PrintTextSaiseiList
        {
            get
            {
                return _PrintTextSaiseiList;
            }

            set
            {
                if (value != _PrintTextSaiseiList)
                {
                    _PrintTextSaiseiList = value;
                    RaisePropertyChanged(nameof(PrintTextSaiseiList));
                    RaisePropertyChanged(nameof(PrintTextList));
                }
            }
        }

        private bool _EditEnabled = true;
        /// <summary>
        /// Starts true. Update recomputes it from the display state and the selected recording
        /// folder.
        /// </summary>
        public bool EditEnabled
        {
            get
            {
                return _EditEnabled;
            }

            set
            {
                SetProperty(ref _EditEnabled, value);
            }
        }

        private bool _CopyEnabled = true;
        /// <summary>
        /// Cleared by Initialize when App.UIFMode is not Standalone. Nothing in this class sets it
        /// back to true.
        /// </summary>
        public bool CopyEnabled
        {
            get
            {
                return _CopyEnabled;
            }

            set
            {
                SetProperty(ref _CopyEnabled, value);
            }
        }
        /// <summary>
        /// Filled once in the constructor from the system font families.
        /// </summary>
        public ObservableCollection<string> PrintFontFamilyList { get; set; }

        public void Initialize(MainPageViewModel mainVM, CoreDispatcher coreDispatcher, UserControls.UctlSettingPrintDet.enPrintSelect inPrintSelect)
        {
            this.mainVM = mainVM;
            this.dispatcher = coreDispatcher;
            FileControlDialog.Initialize(mainVM);
            this.PrintSelect = inPrintSelect;

            // Each call adds these handlers and another PrintRowNumber rows to each list, so the
            // list sizes hold only if Initialize is called once.
            this.mainVM.PropertyChanged += MainVM_PropertyChanged;
            // The true argument makes Prism keep a strong reference to this handler, so the
            // subscription lives as long as the aggregator does.
            SetCopyMode.GetEvent<PubSubEvent>().Subscribe(SetCopyModeEvent, true);
            mainVM.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.PropertyChanged += PrinterRecordParameter_PropertyChanged;
            PrintSelectRowIndex = -1;//選択なし
            // PrintTextList resolves to the current mode's list, and the branch adds to the other
            // one. Both lists therefore end up with PrintRowNumber empty strings, whichever state
            // is active.
            for (int i = 0; i < PrintRowNumber; i++)
            {
                string str = "";
                PrintTextList.Add(str);
				if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
				{
                    PrintTextSaiseiList.Add(str);
                }
				else
				{
                    PrintTextMonitorList.Add(str);
                }
            }

            // Copying is offered only in standalone mode.
            if (App.UIFMode.Mode != UIFMode.mode.Standalone)
            {
                CopyEnabled = false;
            }
        }


        private async void MainVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any other property name is ignored.
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.GUIDisplayState):
                case nameof(MainPageViewModel.RecDataSelectedFolderName):
                    // Stop is a measure state here, not a control mode.
                    if (mainVM.MeasureState == MainPageViewModel.MeasureStateEnum.Stop)
                    {
                        // Update raises binding notifications and changes EditEnabled, so it is
                        // queued on the dispatcher's thread rather than run on the caller's
                        // thread.
                        await dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                        {
                            Update();
                        });
                    }
                    break;
            }
        }

        private void PrinterRecordParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Runs when SetCopyMode's PubSubEvent is published. It first navigates to the
        /// screenshot-manage page for this PrintSelect, then sets the main copy mode to PrintText.
        /// </summary>
        private void SetCopyModeEvent()
        {
            mainVM.NavigateSettingScreenshotManagePage_PrintTextDataCopy(this.PrintSelect);
            mainVM.SetCopyMode(MainPageViewModel.MediaCopyModeEnum.PrintText);
        }



        /// <summary>
        /// mainVM is still null at this point, so the constructor touches only font data. The
        /// default family comes from the FontFamily1-Normal_ resource string.
        /// </summary>
        public UctlSettingPrintViewModel()
        {
            PrintFontFamily = ResourceLoader.GetForViewIndependentUse().GetString("FontFamily1-Normal_");
            PrintFontFamilyList = new ObservableCollection<string>(CanvasTextFormat.GetSystemFontFamilies());
        }

        /// <summary>
        /// Builds a wrapping tile brush 80 pixels wide and scale*100 rows tall by writing raw pixel
        /// bytes. Each pixel takes four bytes in the render target's default B8G8R8A8 layout, so
        /// each row is 320 bytes.
        /// </summary>
        private CanvasImageBrush CreateGridPatternBrush(ICanvasResourceCreator resourceCreator, int scale)
        {

            int count = scale * 100;

            var renderTarget = new CanvasRenderTarget(
                resourceCreator,
                80,
                count,
                96.0f);

            // Each array holds one 80-pixel row. white_top is left all zero, so rows copied from
            // it are fully transparent.
            byte[] dot_blue = new byte[320];
            byte[] line_blue = new byte[320];
            byte[] line_lightblue = new byte[320];
            byte[] white_top = new byte[320];
            byte[] top = new byte[80 * 4 * count];

            //HorizontalScale View
            for (int j = 0; j < 80; ++j)
            {
                // Pixels where j % 4 is 0 or 3 get colour bytes 0 and alpha 255, and the others
                // get all 255. This gives dark pairs at columns 0, 3-4, 7-8 and so on, up to 79.
                if ((j % 4 == 0) || (j % 4 == 3))
                {
                    dot_blue[j * 4 + 0] = 0;
                    dot_blue[j * 4 + 1] = 0;
                    dot_blue[j * 4 + 2] = 0;
                    dot_blue[j * 4 + 3] = 255;
                }
                else
                {
                    dot_blue[j * 4 + 0] = 255;
                    dot_blue[j * 4 + 1] = 255;
                    dot_blue[j * 4 + 2] = 255;
                    dot_blue[j * 4 + 3] = 255;
                }
            }
            for (int j = 0; j < 80; ++j)
            {
                // Only columns 0 and 79 are dark. The rest of the row is 255 in every byte.
                if ((j % 80 == 0) || (j % 80 == 79))
                {
                    line_blue[j * 4 + 0] = 0;
                    line_blue[j * 4 + 1] = 0;
                    line_blue[j * 4 + 2] = 0;
                    line_blue[j * 4 + 3] = 255;
                }
                else
                {
                    line_blue[j * 4 + 0] = 255;
                    line_blue[j * 4 + 1] = 255;
                    line_blue[j * 4 + 2] = 255;
                    line_blue[j * 4 + 3] = 255;
                }
            }
            for (int j = 0; j < 80; ++j)
            {
                // Dark where j % 8 is 0 or 7, which gives columns 0, 7-8, 15-16 and so on, up to
                // 79.
                if ((j % 8 == 0) || (j % 8 == 7))
                {
                    line_lightblue[j * 4 + 0] = 0;
                    line_lightblue[j * 4 + 1] = 0;
                    line_lightblue[j * 4 + 2] = 0;
                    line_lightblue[j * 4 + 3] = 255;
                }
                else
                {
                    line_lightblue[j * 4 + 0] = 255;
                    line_lightblue[j * 4 + 1] = 255;
                    line_lightblue[j * 4 + 2] = 255;
                    line_lightblue[j * 4 + 3] = 255;
                }
            }

            int calcnum;
            // calcnum sets how many rows thick each band edge is: 1 for scale 1 and any unlisted
            // scale, 2 for scale 2, and 4 for both 4 and 8.
            switch (scale)
            {
                case 1:
                    calcnum = 1;
                    break;
                case 2:
                    calcnum = 2;
                    break;
                case 4:
                    calcnum = 4;
                    break;
                case 8:
                    calcnum = 4;
                    break;
                default:
                    calcnum = 1;
                    break;

            }
            // Each row picks a pattern by priority. Within calcnum rows of the top or bottom edge
            // it takes the dotted row. Otherwise, near a count/10 boundary it takes the every-8th
            // row, and near a count/20 boundary it takes the edge-columns row. Anything else is
            // transparent. With scale 1 (count 100, calcnum 1), rows 0 and 99 are dotted, rows
            // 9-10, 19-20 and so on take the every-8th pattern, rows 4-5, 14-15 and so on take the
            // edge-columns row, and the rest are transparent.
            for (int i = 0; i < count; i++)
            {
                // i is always below count here, so calcv equals i.
                int calcv = i % (count);
                if ((calcv >= 0 && calcv < calcnum) || (calcv >= (count - calcnum) && calcv < (count)))
                {
                    Array.Copy(dot_blue, 0, top, i * 80 * 4, 320);
                }
                else
                {
                    calcv = i % (count / 10);
                    if ((calcv >= 0 && calcv < calcnum) || (calcv >= (count / 10 - calcnum) && calcv < (count / 10)))
                    {
                        Array.Copy(line_lightblue, 0, top, i * 80 * 4, 320);
                    }
                    else
                    {
                        calcv = i % (count / 20);
                        if ((calcv >= 0 && calcv < calcnum) || (calcv >= (count / 20 - calcnum) && calcv < (count / 20)))
                        {
                            Array.Copy(line_blue, 0, top, i * 80 * 4, 320);
                        }
                        else
                        {
                            Array.Copy(white_top, 0, top, i * 80 * 4, 320);
                        }
                    }
                }
            }
            // top holds exactly 80 * 4 * count bytes, which matches the render target's size.
            renderTarget.SetPixelBytes(top);

            // Wrapping in both directions repeats the tile over any area. Nearest-neighbour
            // sampling keeps the one-pixel lines from being blended when the brush is scaled.
            var checkerBoardBrush = new CanvasImageBrush(resourceCreator, renderTarget)
            {
                ExtendX = CanvasEdgeBehavior.Wrap,
                ExtendY = CanvasEdgeBehavior.Wrap,
                Interpolation = CanvasImageInterpolation.NearestNeighbor
            };
            return checkerBoardBrush;
        }

        /// <summary>
        /// An index outside the list is ignored silently. The row becomes an empty string, not
        /// null.
        /// </summary>
        private void PrintTextClear(int inRowIndex)
        {
            if (inRowIndex < 0 || inRowIndex >= PrintTextList.Count) return;
            PrintTextList[inRowIndex] = "";
        }

        /// <summary>
        /// Copies each row one place down, working from the end toward the selected row, so no row
        /// is overwritten before it is copied. The last row's text is dropped, the selected row
        /// becomes empty, and the length is unchanged. For example, rows A, B, C with index 1
        /// become A, "", B.
        /// </summary>
        private void PrintTextInsert(int inRowIndex)
        {
            if (inRowIndex < 0 || inRowIndex >= PrintTextList.Count) return;

            for (int i = PrintTextList.Count - 1; i > inRowIndex; i--)
            {
                PrintTextList[i] = PrintTextList[i - 1];
            }
            PrintTextClear(inRowIndex);
        }

        /// <summary>
        /// Copies each later row one place up and empties the last row, keeping the length. For
        /// example, rows A, B, C with index 0 become B, C, "".
        /// </summary>
        private void PrintTextDelete(int inRowIndex)
        {
            if (inRowIndex < 0 || inRowIndex >= PrintTextList.Count) return;

            for (int i = inRowIndex; i < PrintTextList.Count - 1; i++)
            {
                PrintTextList[i] = PrintTextList[i + 1];
            }
            PrintTextClear(PrintTextList.Count - 1);
        }

        /// <summary>
        /// Asks the user to pick a row if none is selected. Otherwise it clears the selected row
        /// after OK, and the selection is kept.
        /// </summary>
        public async void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            using (UctlDialogBox dialog = new UctlDialogBox(mainVM))
            {
                if (PrintSelectRowIndex < 0)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Clear_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectRow"), UctlDialogBox.Buttons.OK, true);
                    return;
                }

                // The prompt shows the 1-based row number between the two resource strings.
                if (UctlDialogBox.DialogResult.OK == await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Clear_"),
                    ResourceLoader.GetForViewIndependentUse().GetString("DoYouClearLine1") + (PrintSelectRowIndex + 1).ToString() + ResourceLoader.GetForViewIndependentUse().GetString("DoYouClearLine2"), UctlDialogBox.Buttons.OKCancel, true))
                {
                    PrintTextClear(PrintSelectRowIndex);
                }
            }
        }

        /// <summary>
        /// Empties every row of the current mode's list only. The other mode's list is untouched.
        /// </summary>
        public async void AllClearButton_Click(object sender, RoutedEventArgs e)
        {
            using (UctlDialogBox dialog = new UctlDialogBox(mainVM))
            {

                if (UctlDialogBox.DialogResult.OK == await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("AllClear__"),
                    ResourceLoader.GetForViewIndependentUse().GetString("DoYouClearAllLines"), UctlDialogBox.Buttons.OKCancel, true))
                {
                    for (int i = 0; i < PrintTextList.Count; i++)
                    {
                        PrintTextClear(i);
                    }
                    PrintSelectRowIndex = -1; //李初期化
                }
            }
        }

        /// <summary>
        /// The confirmation text adds the LineIsDeleted message, because inserting drops the last
        /// row.
        /// </summary>
        public async void InsertButton_Click(object sender, RoutedEventArgs e)
        {
            using (UctlDialogBox dialog = new UctlDialogBox(mainVM))
            {
                if (PrintSelectRowIndex < 0)
                {
                    _ = await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("InsertRow_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectRow"), UctlDialogBox.Buttons.OK, true);
                    return;
                }

                var result = await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("InsertRow_"),
                    ResourceLoader.GetForViewIndependentUse().GetString("DoYouInsertLine1") + (PrintSelectRowIndex + 1).ToString() + ResourceLoader.GetForViewIndependentUse().GetString("DoYouInsertLine2") + System.Environment.NewLine + ResourceLoader.GetForViewIndependentUse().GetString("LineIsDeleted"),
                    UctlDialogBox.Buttons.OKCancel, true);
                if (UctlDialogBox.DialogResult.OK == result)
                {
                    PrintTextInsert(PrintSelectRowIndex);
                }
            }
        }

        public async void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            using (UctlDialogBox dialog = new UctlDialogBox(mainVM))
            {
                if (PrintSelectRowIndex < 0)
                {
                    _ = await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("DeleteRow_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectRow"), UctlDialogBox.Buttons.OK, true);
                    return;

                }

                if (UctlDialogBox.DialogResult.OK == await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("DeleteRow_"),
                    ResourceLoader.GetForViewIndependentUse().GetString("DoYouDeleteLine1") + (PrintSelectRowIndex + 1).ToString() + ResourceLoader.GetForViewIndependentUse().GetString("DoYouDeleteLine2"),
                    UctlDialogBox.Buttons.OKCancel, true))
                {
                    PrintTextDelete(PrintSelectRowIndex);
                }
            }
        }

        /// <summary>
        /// Labels are inserted only into a list where every row is null or empty. If any row holds
        /// text, a message is shown and nothing changes.
        /// </summary>
        public async void InsertGraphscaleButton_Click(object sender, RoutedEventArgs e)
        {
            bool IsEnterd = false;
            for (int i = 0; i < PrintTextList.Count; i++)
            {
                if (!String.IsNullOrEmpty(PrintTextList[i]))
                {
                    IsEnterd = true;
                    break;
                }
            }
            if (IsEnterd)
            {
                using (UctlDialogBox dialog = new UctlDialogBox(mainVM))
                {

                    _ = await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("InsertGraphscale_"),
                        ResourceLoader.GetForViewIndependentUse().GetString("InsertGraphScale_Message"), UctlDialogBox.Buttons.OK, true);
                }
            }
            else
            {
                InsertGraphScale();
            }
        }

        /// <summary>
        /// For each graph of the selected sheet, reads the channel's view limits and writes numeric
        /// labels with units into empty rows, one label every 4 rows of the channel's area. This
        /// happens only when the area has GridView set.
        /// </summary>
        private void InsertGraphScale()
        {
            int selectIndex = mainVM.SelectedSheetNumber;
            if (selectIndex < 0 || selectIndex > Constant.SheetCount)
                return;

            if (mainVM.ScaleSetting.Sheet[selectIndex].Graph == null) return;

            RA3100Structure Parent;
            // Replay uses RA3100ForSaisei, matching the replay list that PrintTextList returns in
            // that state.
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                Parent = mainVM.MainControl.RA3100ForSaisei;
            }
            else
            {
                Parent = mainVM.MainControl.RA3100;
            }
            // Stops at the shorter of the sheet's graph array and GraphSetting.DivisionNumber.
            for (int i = 0; (i < (mainVM.ScaleSetting.Sheet[selectIndex].Graph.Length) && (i < mainVM.GraphSetting.DivisionNumber)); i++)
            {
                ScaleSetting.GraphInfo graph = mainVM.ScaleSetting.Sheet[selectIndex].Graph[i];
                int slotno = graph.Scale.SlotNo;
                int chno = graph.Scale.ChNo;
                Channel wch = null;
                // A slot or channel number out of range leaves wch null, so that graph is skipped.
                if (slotno >= 0 && slotno < Constant.SlotNum && chno >= 0 && chno < Parent.Slot[slotno].Module.ChannelNum)
                {
                    wch = Parent.Slot[slotno].Module.Channels[chno];
                }
                // チャンネルが存在する、且つ位置情報（GPS）チャンネルでないこと
                if (wch != null && wch.Type != 5 && wch.Type != 12 && wch.GetChannelVisibilityForYT())
                {
                    decimal Max;
                    decimal Min;
                    decimal Position;
                    decimal Range;
                    // Each value is converted to decimal through its string form. If
                    // Convert.ToDecimal rejects the text, for example exponent notation such as
                    // 1E-05, the fallback parses it as double first.
                    try
                    {
                        Max = Convert.ToDecimal(wch.ADCountToAnalogWithoutWaveInversion(wch.ViewMax).ToString());
                        Min = Convert.ToDecimal(wch.ADCountToAnalogWithoutWaveInversion(wch.ViewMin).ToString());
                        Position = Convert.ToDecimal(wch.ViewPosition.ToString());
                        Range = Convert.ToDecimal(wch.ViewRange.ToString());
                    }
                    catch (Exception)
                    {
                        Max = Convert.ToDecimal(Convert.ToDouble(wch.ADCountToAnalogWithoutWaveInversion(wch.ViewMax).ToString()));
                        Min = Convert.ToDecimal(Convert.ToDouble(wch.ADCountToAnalogWithoutWaveInversion(wch.ViewMin).ToString()));
                        Position = Convert.ToDecimal(Convert.ToDouble(wch.ViewPosition.ToString()));
                        Range = Convert.ToDecimal(Convert.ToDouble(wch.ViewRange.ToString()));
                    }
                    // CenterPos is the value written for j = 0 below. With Max 10, Min -10,
                    // Position 0.25 and Range 0.5, it is 0 - 20 * 0.25 / 0.5 = -10.
                    decimal CenterPos = (Max + Min) / 2 - ((Max - Min) * Position / Range);

                    // Any exception while building this channel's labels is swallowed. Rows
                    // already written stay, and the loop moves on to the next graph.
                    try
                    {
                        //YT表示のように最大グリッドチャネルを有効とした場合
                        Area subgroup = wch.AssignedArea;
                        if (subgroup != null)
                        {
                            if (subgroup.GridView)
                            {
                                // One label every 4 rows. With RowNumber 48, div is 48 / 4 + 1 =
                                // 13, so j runs from 0 to 12.
                                int lines = 4;
                                int div = (int)(Math.Floor((double)subgroup.RowNumber / (double)lines)) + 1;

                                //オフセットの変更
                                (int calcRangeFrom, int calcRangeTo) = CalculateSnappedRange((int)subgroup.RowNumber, (double)Position, (double)Range);
                                int onedivlinecount = calcRangeFrom;
                                int onedivlinecountto = calcRangeTo;
                                onedivlinecount += subgroup.RowRangeOffset;
                                // A negative lower bound is moved onto the 4-row grid. With
                                // RowNumber 48 and a bound of -2, totalLine is 47 and SiteralLine
                                // is (47 + 2) / 4 * 4 = 48, giving 47 - 48 - 1 = -2, and adding 4
                                // yields 2.
                                if (onedivlinecount < 0)
                                {
                                    //最下端でのY軸振幅を４の倍数線に調整
                                    int totalLine = subgroup.RowNumber - 1;
                                    int SiteralLine = (totalLine - onedivlinecount) / 4 * 4;
                                    onedivlinecount = totalLine - SiteralLine - 1;  // １個上に目盛を動かす
                                    if (onedivlinecount < 0)
                                    {
                                        onedivlinecount += 4;
                                    }
                                }
                                // The upper bound is capped at Constant.PrintTextLineCount - 1.
                                onedivlinecountto = Math.Min(onedivlinecountto + subgroup.RowRangeOffset, Constant.PrintTextLineCount - 1);
                                for (int j = 0; j < div; j++)
                                {
                                    // Label j is CenterPos plus j steps of (Max - Min) / (Range *
                                    // RowNumber / 4), followed by the channel's unit. With the
                                    // values above and 48 rows, the step is 20 / 6, about 3.33. It
                                    // goes to row RowRangeOffset + RowNumber - 1 - 4j. With offset
                                    // 0 and 48 rows, j = 0 to 12 maps to rows 47, 43 and so on
                                    // down to 3 and then -1, and -1 fails the check below.
                                    string scalestr = Utility.GetDisplayNumText((Max - Min) * j / (Range * subgroup.RowNumber / 4) + CenterPos, Constant.MeasuredValueDisplayFormat) + " " + wch.UnitText;
                                    int index = (subgroup.RowRangeOffset + subgroup.RowNumber - 1) - j * 4;
                                    // Written only when the index lies inside the list and inside
                                    // the shifted snapped range.
                                    if (index >= 0 && index < PrintTextList.Count && index >= onedivlinecount && index <= onedivlinecountto)
                                    {
                                        if (PrintTextList[index] == string.Empty) // 空行を上書きしないように
                                        {
                                            PrintTextList[index] = scalestr;
                                        }
                                    }
                                }
                                // When Position + Range / 2 reaches 1, one extra label, CenterPos
                                // + (Max - Min) / Range, goes into the row just above the area.
                                // This happens only if that index is not negative and the row is
                                // empty.
                                if ((Position + Range / 2) >= 1)
                                {
                                    int index = subgroup.RowRangeOffset - 1;
                                    if (index >= 0 && PrintTextList[index] == string.Empty)
                                    {
                                        string scalestr = Utility.GetDisplayNumText((Max - Min) / Range + CenterPos, Constant.MeasuredValueDisplayFormat) + " " + wch.UnitText;
                                        PrintTextList[index] = scalestr;
                                    }
                                }


                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Converts a view centre and height, both given as fractions of totalLines, into row
        /// indexes counted from the top. The upper edge snaps down and the lower edge snaps up to
        /// multiples of 4. With totalLines 48, centre 0.5 and range 0.3, the edges 31.2 and 16.8
        /// snap to 28 and 20, so From = 48 - 29 = 19 and To = 48 - 20 = 28. From is not clamped:
        /// centre 1 with range 1 gives From = 48 - 73 = -25, which InsertGraphScale adjusts.
        /// </summary>
        public static (int From, int To) CalculateSnappedRange(int totalLines, double centerRatio, double rangeRatio)
        {
            // 1. 中心と全幅から「上」と「下」の境界線の実数位置を求める
            double centerPos = totalLines * centerRatio;

            // 48 * 0.25 / 2 = 6.0 (半分の幅)
            double halfRange = (totalLines * rangeRatio) / 2.0;

            // 上境界: 30.0 + 6.0 = 36.0
            double upperRaw = centerPos + halfRange;
            // 下境界: 30.0 - 6.0 = 24.0
            double lowerRaw = centerPos - halfRange;

            // 2. 取り込み区間の計算（上は切り捨て、下は切り上げで「見切れ」を防ぐ）
            // 上境界は切り捨て（小さい方へ寄せる）
            int snappedUpper = (int)(Math.Floor(upperRaw / 4.0) * 4.0);
            // 下境界は切り上げ（大きい方へ寄せる）
            int snappedLower = (int)(Math.Ceiling(lowerRaw / 4.0) * 4.0);

            int offsetadd = 1; //ちょっとずらす
            // 3. 配列インデックスへの変換（48から減算）
            int calcRangeFrom = totalLines - (snappedUpper + offsetadd);
            // 下(To): 48 - 24 = 24
            int calcRangeTo = totalLines - snappedLower;
            // For example, centre 0 with range 1 gives a lower edge of -24 and To 72, which is cut
            // to 47 for 48 lines.
            if (calcRangeTo > totalLines - 1) calcRangeTo = totalLines - 1;
            return (calcRangeFrom, calcRangeTo);
        }

        public async void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            new Omniace.Models.Profile();
        }

        public async void ImportButton_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Opens the media-select dialog with SetCopyMode, through which SetCopyModeEvent is
        /// reached.
        /// </summary>
        public void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            FileControlDialog.OpenMediaSelectDialog(SetCopyMode);
        }

        /// <summary>
        /// Starts a page print only when mainVM is waiting for print and printing is not
        /// prohibited. It then sets PrintStatus to the header, annotation or footer state, using
        /// the Saisei variants in Replay. While a YT scroll print is running outside Replay, it
        /// sets ReqPrintAnotation for the selected page instead. In any other status the click does
        /// nothing.
        /// </summary>
        public void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            if (MainPageViewModel.PrintKeyStatusEnum.WaitForPrint == mainVM.PrintStatus && !mainVM.PrintProhibit)
            {
                if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                {
                    switch (PrintSelect)
                    {
                        case UctlSettingPrintDet.enPrintSelect.Header:
                            mainVM.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.HeaderPagePrintingSaisei;
                            break;

                        case UctlSettingPrintDet.enPrintSelect.Annotation:
                            mainVM.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.AnotationPagePrintingSaisei;
                            break;

                        case UctlSettingPrintDet.enPrintSelect.Footer:
                            mainVM.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.FooterPagePrintingSaisei;
                            break;
                    }
                }
                else
                {
                    switch (PrintSelect)
                    {
                        case UctlSettingPrintDet.enPrintSelect.Header:
                            mainVM.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.HeaderPagePrinting;
                            break;

                        case UctlSettingPrintDet.enPrintSelect.Annotation:
                            mainVM.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.AnotationPagePrinting;
                            break;

                        case UctlSettingPrintDet.enPrintSelect.Footer:
                            mainVM.PrintStatus = MainPageViewModel.PrintKeyStatusEnum.FooterPagePrinting;
                            break;
                    }
                }
            }
            else if (MainPageViewModel.PrintKeyStatusEnum.YTScrollMonitorPrinting == mainVM.PrintStatus || MainPageViewModel.PrintKeyStatusEnum.YTScrollRecordPrinting == mainVM.PrintStatus)
            {
                if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
                {
                    switch (PrintSelect)
                    {
                        case UctlSettingPrintDet.enPrintSelect.Header:
                            mainVM.ReqPrintAnotation = MainPageViewModel.PrintAnotationType.Header;
                            break;
                        case UctlSettingPrintDet.enPrintSelect.Annotation:
                            mainVM.ReqPrintAnotation = MainPageViewModel.PrintAnotationType.Anotation;
                            break;
                        case UctlSettingPrintDet.enPrintSelect.Footer:
                            mainVM.ReqPrintAnotation = MainPageViewModel.PrintAnotationType.Footer;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Raises change notifications for "PrintText" and PrintTextList, so bindings re-read
        /// PrintTextList and pick up the current mode's list. EditEnabled becomes true when the
        /// display state is Stop, or when it is Replay with a non-null, non-empty recording folder
        /// selected; otherwise it becomes false.
        /// </summary>
        private void Update()
        {
            RaisePropertyChanged("PrintText");
            RaisePropertyChanged("PrintTextList");
            EditEnabled = ((mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Stop) || (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay && mainVM.RecDataSelectedFolderName != null && mainVM.RecDataSelectedFolderName != string.Empty));
        }
    }
}
