/*
 * Detects whether the settings held for Saisei differ from their Comp counterparts, and holds the
 * bindable state for the channel selector, the A/B cursor buttons, the cursor readouts, the
 * dialogs and the Div/sec presets of the main page view model. Each CheckSaiseiDataChanged_ method
 * compares one area value by value and returns true at the first difference, or false when
 * everything matches. Picking a cursor channel is a round trip. CursorChSelectBtnClick fills the
 * selector from the replay or monitor Yt cursor manager and subscribes a handler. Setting
 * VisibilityChSelect to Collapsed raises ChSelectCallBackEvent, and the handler writes the choice
 * back, refreshes the footer text and raises CursorTargetUpdate.
 */
using static Omniace.Models.ComRACentral;
using Microsoft.Graphics.Canvas;
using Unity;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.Modules;
using Prism.Mvvm;
using Prism.Unity.Windows;
using Prism.Windows.Navigation;
using RA3100FileConverterWPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI;
using Windows.UI.Input.Inking;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using UwpGBM;
using path = System.IO.Path;
using directory = System.IO.Directory;
using Windows.Networking;
using System.Net.NetworkInformation;
using Microsoft.Graphics.Canvas.Geometry;
using System.Collections.ObjectModel;
using Windows.Storage.AccessCache;

namespace Omniace.ViewModels {
    public partial class MainPageViewModel : Prism.Windows.Mvvm.ViewModelBase {





        /// <summary>
        /// Compares four RecordDataInfo fields of the two structures. The footer thumbnail state
        /// comes from FooterThumbnailforSaisei and the FooterThumbnailforComp_ fields of this
        /// class, not from inCompData. Both RecordDataInfo objects must be non-null, or the first
        /// comparison throws.
        /// </summary>
        private bool CheckSaiseiDataChanged_Kiroku(Models.RA3100Structure inSaiseiData, Models.RA3100Structure inCompData) {

            if (inSaiseiData.RecordDataInfo.BaseName != inCompData.RecordDataInfo.BaseName) return true;
            if (inSaiseiData.RecordDataInfo.IsAutoNumbering != inCompData.RecordDataInfo.IsAutoNumbering) return true;
            if (inSaiseiData.RecordDataInfo.AutoNumberingNo != inCompData.RecordDataInfo.AutoNumberingNo) return true;
            if (inSaiseiData.RecordDataInfo.MemoryIsEndlessModeUI != inCompData.RecordDataInfo.MemoryIsEndlessModeUI) return true;

            // Both channels null counts as equal and exactly one null as changed. When both are
            // set, only No is compared, so two different Channel instances with the same No, for
            // example 3 and 3, count as unchanged.
            if ((FooterThumbnailforSaisei.TargetChannel == null) && (FooterThumbnailforComp_TargetChannel != null)) return true;
            if (FooterThumbnailforSaisei.TargetChannel != null) {
                if (FooterThumbnailforComp_TargetChannel == null) return true;
                if (FooterThumbnailforSaisei.TargetChannel.No != FooterThumbnailforComp_TargetChannel.No) return true;
            }
            // The slot number is compared even when both target channels are null, so a slot
            // change alone still reports a change.
            if (FooterThumbnailforSaisei.TargetChannelSlotNo != FooterThumbnailforComp_TargetChannelSlotNo) return true;

            if (ThumbnailSelectScaleIndexForSaisei != FooterThumbnailforComp_Scale) return true;
            if (FooterThumbnailforSaisei.OutputPPDataEnable != FooterThumbnailforComp_Output) return true;

            return false;
        }

        /// <summary>
        /// Both sides of every pair live on the same XY object, so only its own Saisei and Comp
        /// members are compared. With an empty Chart array the loop is skipped, and the two
        /// top-level flags decide the result.
        /// </summary>
        private bool CheckSaiseiDataChanged_XyBase(XY inXYData) {
            if (inXYData.MeasureActiveSaisei != inXYData.MeasureActiveComp) return true;
            if (inXYData.DotLineSaisei != inXYData.DotLineComp) return true;

            for (int i = 0; i < inXYData.Chart.Length; i++) {
                if (inXYData.Chart[i]._ScaleVisibleSaisei != inXYData.Chart[i]._ScaleVisibleComp) return true;
                if (inXYData.Chart[i]._VisibleSaisei != inXYData.Chart[i]._VisibleComp) return true;
                if ((inXYData.Chart[i].SaiseiXCh == null) && (inXYData.Chart[i].CompXCh != null)) return true;
                if (inXYData.Chart[i].SaiseiXCh != null) {
                    if (inXYData.Chart[i].CompXCh == null) return true;
                    // Slot numbers are checked only inside this non-null branch. If both X
                    // channels are null, differing X slot numbers, for example 0 and 2, do not
                    // count as a change.
                    if (inXYData.Chart[i].SaiseiXSlotNo != inXYData.Chart[i].CompXSlotNo) return true;
                    if (inXYData.Chart[i].SaiseiXCh.No != inXYData.Chart[i].CompXCh.No) return true;
                }
                // The Y channel follows the same null rules as X. Its slot number is likewise
                // ignored when both Y channels are null.
                if ((inXYData.Chart[i].SaiseiYCh == null) && (inXYData.Chart[i].CompYCh != null)) return true;
                if (inXYData.Chart[i].SaiseiYCh != null) {
                    if (inXYData.Chart[i].CompYCh == null) return true;
                    if (inXYData.Chart[i].SaiseiYSlotNo != inXYData.Chart[i].CompYSlotNo) return true;
                    if (inXYData.Chart[i].SaiseiYCh.No != inXYData.Chart[i].CompYCh.No) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The two FFT settings blocks are compared with the same field list. FftSetting1 is
        /// checked fully before FftSetting2. All four setting objects must be non-null.
        /// </summary>
        private bool CheckSaiseiDataChanged_FFT(FFT inFFTData) {
            if (inFFTData.MeasureActiveSaisei != inFFTData.MeasureActiveComp) return true;

            if (inFFTData.FftSetting1Saisei.NumGraphDisplay != inFFTData.FftSetting1Comp.NumGraphDisplay) return true;
            if (inFFTData.FftSetting1Saisei.SamplingPoints != inFFTData.FftSetting1Comp.SamplingPoints) return true;
            if (inFFTData.FftSetting1Saisei.Window != inFFTData.FftSetting1Comp.Window) return true;
            if (inFFTData.FftSetting1Saisei.AVG != inFFTData.FftSetting1Comp.AVG) return true;
            if (inFFTData.FftSetting1Saisei.NumAdditions != inFFTData.FftSetting1Comp.NumAdditions) return true;
            if (inFFTData.FftSetting1Saisei.Analyze != inFFTData.FftSetting1Comp.Analyze) return true;
            if (inFFTData.FftSetting1Saisei.XAxis != inFFTData.FftSetting1Comp.XAxis) return true;
            if (inFFTData.FftSetting1Saisei.YAxis != inFFTData.FftSetting1Comp.YAxis) return true;
            if (inFFTData.FftSetting1Saisei.ManualScale != inFFTData.FftSetting1Comp.ManualScale) return true;
            if (inFFTData.FftSetting1Saisei.ManualScaleUpperLimit != inFFTData.FftSetting1Comp.ManualScaleUpperLimit) return true;
            if (inFFTData.FftSetting1Saisei.ManualScaleLowerLimit != inFFTData.FftSetting1Comp.ManualScaleLowerLimit) return true;
            // Unlike the XY check, both slot numbers are compared here whether or not the matching
            // channel is set.
            if (inFFTData.FftSetting1Saisei.Ch1SlotNo != inFFTData.FftSetting1Comp.Ch1SlotNo) return true;
            if (inFFTData.FftSetting1Saisei.Ch2SlotNo != inFFTData.FftSetting1Comp.Ch2SlotNo) return true;
            if (inFFTData.FftSetting1Saisei.Peak != inFFTData.FftSetting1Comp.Peak) return true;
            // Channels use the null rule of the other checks: both null is equal, one null is
            // changed, and otherwise only No is compared.
            if ((inFFTData.FftSetting1Saisei.Ch1 == null) && (inFFTData.FftSetting1Comp.Ch1 != null)) return true;
            if (inFFTData.FftSetting1Saisei.Ch1 != null) {
                if (inFFTData.FftSetting1Comp.Ch1 == null) return true;
                if (inFFTData.FftSetting1Saisei.Ch1.No != inFFTData.FftSetting1Comp.Ch1.No) return true;
            }
            if ((inFFTData.FftSetting1Saisei.Ch2 == null) && (inFFTData.FftSetting1Comp.Ch2 != null)) return true;
            if (inFFTData.FftSetting1Saisei.Ch2 != null) {
                if (inFFTData.FftSetting1Comp.Ch2 == null) return true;
                if (inFFTData.FftSetting1Saisei.Ch2.No != inFFTData.FftSetting1Comp.Ch2.No) return true;
            }
            // Repeats the FftSetting1 checks field for field on the second settings pair, so a new
            // field added to one block has to be added to both.
            if (inFFTData.FftSetting2Saisei.NumGraphDisplay != inFFTData.FftSetting2Comp.NumGraphDisplay) return true;
            if (inFFTData.FftSetting2Saisei.SamplingPoints != inFFTData.FftSetting2Comp.SamplingPoints) return true;
            if (inFFTData.FftSetting2Saisei.Window != inFFTData.FftSetting2Comp.Window) return true;
            if (inFFTData.FftSetting2Saisei.AVG != inFFTData.FftSetting2Comp.AVG) return true;
            if (inFFTData.FftSetting2Saisei.NumAdditions != inFFTData.FftSetting2Comp.NumAdditions) return true;
            if (inFFTData.FftSetting2Saisei.Analyze != inFFTData.FftSetting2Comp.Analyze) return true;
            if (inFFTData.FftSetting2Saisei.XAxis != inFFTData.FftSetting2Comp.XAxis) return true;
            if (inFFTData.FftSetting2Saisei.YAxis != inFFTData.FftSetting2Comp.YAxis) return true;
            if (inFFTData.FftSetting2Saisei.ManualScale != inFFTData.FftSetting2Comp.ManualScale) return true;
            if (inFFTData.FftSetting2Saisei.ManualScaleUpperLimit != inFFTData.FftSetting2Comp.ManualScaleUpperLimit) return true;
            if (inFFTData.FftSetting2Saisei.ManualScaleLowerLimit != inFFTData.FftSetting2Comp.ManualScaleLowerLimit) return true;
            if (inFFTData.FftSetting2Saisei.Ch1SlotNo != inFFTData.FftSetting2Comp.Ch1SlotNo) return true;
            if (inFFTData.FftSetting2Saisei.Ch2SlotNo != inFFTData.FftSetting2Comp.Ch2SlotNo) return true;
            if (inFFTData.FftSetting2Saisei.Peak != inFFTData.FftSetting2Comp.Peak) return true;
            if ((inFFTData.FftSetting2Saisei.Ch1 == null) && (inFFTData.FftSetting2Comp.Ch1 != null)) return true;
            if (inFFTData.FftSetting2Saisei.Ch1 != null) {
                if (inFFTData.FftSetting2Comp.Ch1 == null) return true;
                if (inFFTData.FftSetting2Saisei.Ch1.No != inFFTData.FftSetting2Comp.Ch1.No) return true;
            }
            if ((inFFTData.FftSetting2Saisei.Ch2 == null) && (inFFTData.FftSetting2Comp.Ch2 != null)) return true;
            if (inFFTData.FftSetting2Saisei.Ch2 != null) {
                if (inFFTData.FftSetting2Comp.Ch2 == null) return true;
                if (inFFTData.FftSetting2Saisei.Ch2.No != inFFTData.FftSetting2Comp.Ch2.No) return true;
            }

            return false;
        }

        /// <summary>
        /// Every comparison reads Saisei and Comp fields of this class. The order of the checks
        /// does not change the result, only how early the method returns true.
        /// </summary>
        private bool CheckSaiseiDataChanged_Print() {
            if (PrintHeaderTextEnableSaisei != PrintHeaderTextEnableComp) return true;
            if (PrintHeaderChannelNameEnableSaisei != PrintHeaderChannelNameEnableComp) return true;
            if (PrintAnnotationTextEnableSaisei != PrintAnnotationTextEnableComp) return true;
            if (PrintChNamePositionSaisei != PrintChNamePositionComp) return true;

            if (PrintFooterTextEnableSaisei != PrintFooterTextEnableComp) return true;
            if (PrintFooterScaleEnableSaisei != PrintFooterScaleEnableComp) return true;

            // Each of presets 1 to 6 is compared twice: first by its Value selector, then by its
            // AnySpeed.SpeedValue below. A preset whose Value is unchanged but whose speed value
            // differs still counts as changed. AnySpeed must be non-null on both sides.
            if (DivsecPreset1Saisei.Value != DivsecPreset1Comp.Value) return true;
            if (DivsecPreset2Saisei.Value != DivsecPreset2Comp.Value) return true;
            if (DivsecPreset3Saisei.Value != DivsecPreset3Comp.Value) return true;
            if (DivsecPreset4Saisei.Value != DivsecPreset4Comp.Value) return true;
            if (DivsecPreset5Saisei.Value != DivsecPreset5Comp.Value) return true;
            if (DivsecPreset6Saisei.Value != DivsecPreset6Comp.Value) return true;

            if (DivsecPreset1Saisei.AnySpeed.SpeedValue != DivsecPreset1Comp.AnySpeed.SpeedValue) return true;
            if (DivsecPreset2Saisei.AnySpeed.SpeedValue != DivsecPreset2Comp.AnySpeed.SpeedValue) return true;
            if (DivsecPreset3Saisei.AnySpeed.SpeedValue != DivsecPreset3Comp.AnySpeed.SpeedValue) return true;
            if (DivsecPreset4Saisei.AnySpeed.SpeedValue != DivsecPreset4Comp.AnySpeed.SpeedValue) return true;
            if (DivsecPreset5Saisei.AnySpeed.SpeedValue != DivsecPreset5Comp.AnySpeed.SpeedValue) return true;
            if (DivsecPreset6Saisei.AnySpeed.SpeedValue != DivsecPreset6Comp.AnySpeed.SpeedValue) return true;

            if (PrintGridPatternSaisei != PrintGridPatternComp) return true;
            if (PrintXAxsisEnableSaisei != PrintXAxsisEnableComp) return true;

            if (PrintDateEnableSaisei != PrintDateEnableComp) return true;
            if (PrintRecordNameEnableSaisei != PrintRecordNameEnableComp) return true;
            if (PrintTriggerMarkEnableSaisei != PrintTriggerMarkEnableComp) return true;
            if (PrintDataSpeedTypeSaisei != PrintDataSpeedTypeComp) return true;

            if (PrintDateRecordNamePrintingLocationSaisei != PrintDateRecordNamePrintingLocationComp) return true;
            if (PrintTriggerMarkPrintingLocationSaisei != PrintTriggerMarkPrintingLocationComp) return true;
            if (PrintXAxisPrintingLocationSaisei != PrintXAxisPrintingLocationComp) return true;
            if (PrintDataSpeedPrintingLocationSaisei != PrintDataSpeedPrintingLocationComp) return true;

            // FeedLength and the page number settings are the last checks, so false is returned
            // only after every print value has matched.
            if (FeedLengthSaisei != FeedLengthComp) return true;
            if (PrintChMarkEnabledSaisei != PrintChMarkEnabledComp) return true;
            if (PrintPageNumberSaisei != PrintPageNumberComp) return true;
            if (PrintPageNumberPrintingLocationSaisei != PrintPageNumberPrintingLocationComp) return true;

            return false;
        }

        /// <summary>
        /// Only indices of the Saisei list are visited. Entries beyond the end of inCompData count
        /// as a change only when they are not empty. For example, Saisei ["A", ""] against Comp
        /// ["A"] gives false, and Saisei ["A", "B"] against Comp ["A"] gives true.
        /// </summary>
        private bool CheckSaiseiDataChanged_PrintText(ObservableCollection<string> inSaiseiData, ObservableCollection<string> inCompData) {
            for (int i = 0; i < inSaiseiData.Count; i++) {
                if (i < inCompData.Count) {
                    if (inSaiseiData[i] != inCompData[i]) return true;
                } else {
                    if (inSaiseiData[i] != string.Empty) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the bool from GraphSetting.CompareTo unchanged, so callers treat whatever that
        /// method reports as true as a change. saisei must not be null.
        /// </summary>
        private bool CheckSaiseiDataChanged_GraphSetting(GraphSetting saisei, GraphSetting comp) {
            return saisei.CompareTo(comp);
        }

        /// <summary>
        /// Returns the bool from ScaleSetting.CompareTo unchanged, as the GraphSetting check does.
        /// saisei must not be null.
        /// </summary>
        private bool CheckSaiseiDataChanged_ScaleSetting(ScaleSetting saisei, ScaleSetting comp) {
            return saisei.CompareTo(comp);
        }


        /// <summary>
        /// Covers the remaining single values: the binary header output flag, the YT axis notation
        /// and the sampling display mode.
        /// </summary>
        private bool CheckSaiseiDataChanged_Other() {
            if (IsOutputBinaryDataHeaderFileSaisei != IsOutputBinaryDataHeaderFileComp) return true;
            if (YTXAxisNotationSaisei != YTXAxisNotationComp) return true;
            if (SamplingDisplayModeSaisei != SamplingDisplayModeComp) return true;
            return false;
        }




        /// <summary>
        /// A differing item count is reported at once, which also keeps the indexed loop from
        /// reading past the end of comp.ViewItems. Items are then matched by position on Type,
        /// SlotNo and ChNo. The same items in another order, for example [Ch1, Ch2] against [Ch2,
        /// Ch1], count as changed.
        /// </summary>
        private bool CheckSaiseiDataChanged_DigitalView(Models.DigitalView saisei, Models.DigitalView comp) {
            if (saisei.ViewItems.Count != comp.ViewItems.Count) return true;
            for (int i=0;i< saisei.ViewItems.Count; i++) {
                var SaiseiItem = saisei.ViewItems[i];
                var CompItem = comp.ViewItems[i];

                if (SaiseiItem.Type != CompItem.Type) return true;
                if (SaiseiItem.SlotNo != CompItem.SlotNo) return true;
                if (SaiseiItem.ChNo != CompItem.ChNo) return true;
            }
            return false;
        }

















        /// <summary>
        /// Brings an older record's setting files up to the current format: they are read and
        /// saved again in the record folder (GetSettingParameterAndReflect).
        /// </summary>
        public async Task<CmdResult> UpdateFile(SimpleRecordDataInfoForList info) {
            // The CmdResult is awaited and handed back as is, so the caller sees whatever
            // GetSettingParameterAndReflect reports.
            return await GetSettingParameterAndReflect(info);
        }

        /// <summary>
        /// A plain auto-property: assigning a new FFT object raises no property-changed
        /// notification.
        /// </summary>
        public FFT FFT {
            get;
            set;
        }

        Visibility _VisibilityFFTSetting = Visibility.Collapsed;
        public Visibility VisibilityFFTSetting {
            get { return _VisibilityFFTSetting; }
            set {
                SetProperty(ref _VisibilityFFTSetting, value);
            }
        }

        /// <summary>
        /// Every assignment of Collapsed calls EndChSelect after the value is stored, even when the
        /// selector was already collapsed. Handlers therefore see the new visibility. Closing the
        /// selector is what hands the user's choice to the subscriber.
        /// </summary>
        Visibility _VisibilityChSelect = Visibility.Collapsed;
        public Visibility VisibilityChSelect {
            get { return _VisibilityChSelect; }
            set {
                SetProperty(ref _VisibilityChSelect, value);
                if(value == Visibility.Collapsed) {
                    EndChSelect();
                }

            }
        }

        /// <summary>
        /// Stored without notification; CursorChSelectBtnClick sets it to Fft before the selector
        /// is shown.
        /// </summary>
        ChSelectModeEnum _ChSelectMode = ChSelectModeEnum.Default;
        public ChSelectModeEnum ChSelectMode {
            get { return _ChSelectMode; }
            set { _ChSelectMode = value; }
        }

        /// <summary>
        /// The slot array the selector offers. It is taken from the Saisei or the live RA3100
        /// model, and no notification is raised on change.
        /// </summary>
        Models.Slot[] _ChSelectSlots;
        public Models.Slot[] ChSelectSlots {
            get { return _ChSelectSlots; }
            set { _ChSelectSlots = value; }
        }

        /// <summary>
        /// Holds a 1-based slot number: the cursor flow adds 1 to the managers' TargetChannelSlotNo
        /// on the way in and subtracts 1 on the way out.
        /// </summary>
        public int ChSelectSelectedSlotNo {
            get { return _ChSelectSelectedSlotNo; }
            set {
                SetProperty(ref _ChSelectSelectedSlotNo, value);
            }
        }

        public Channel ChSelectSelectedCh {
            get { return _ChSelectSelectedCh; }
            set {
                SetProperty(ref _ChSelectSelectedCh, value);
            }
        }

        /// <summary>
        /// Subscribers attach before the selector is shown and detach in their own handler, so each
        /// opening reaches only the code that opened it.
        /// </summary>
        public event EventHandler ChSelectCallBackEvent;
        /// <summary>
        /// Raises ChSelectCallBackEvent synchronously with empty arguments. The null check lets the
        /// selector be closed when nobody is subscribed.
        /// </summary>
        private void EndChSelect() {
            if (ChSelectCallBackEvent != null) {
                ChSelectCallBackEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Each set builds a new BitmapImage before storing the flag. Because SetProperty compares
        /// references, CursorA is re-raised even when the flag value does not change.
        /// </summary>
        bool _CursorA_BtnChecked = false;
        public bool CursorA_BtnChecked {
            get { return _CursorA_BtnChecked; }
            set {
                var img = new BitmapImage(new Uri("ms-appx:///image/cursor-a.png"));
                // false selects the off image, and any true value keeps the on image created
                // above.
                if (value == false) {
                    img = new BitmapImage(new Uri("ms-appx:///image/cursor-a-off.png"));
                }
                CursorA = img;
                SetProperty(ref _CursorA_BtnChecked, value);
            }
        }

        bool _CursorB_BtnChecked = false;
        public bool CursorB_BtnChecked {
            get { return _CursorB_BtnChecked; }
            set {
                var img = new BitmapImage(new Uri("ms-appx:///image/cursor-b.png"));
                if (value == false) {
                    img = new BitmapImage(new Uri("ms-appx:///image/cursor-b-off.png"));
                }
                CursorB = img;
                SetProperty(ref _CursorB_BtnChecked, value);
            }
        }

        /// <summary>
        /// The A-B button drives CursorC, not a property named after AB.
        /// </summary>
        bool _CursorAB_BtnChecked = false;
        public bool CursorAB_BtnChecked {
            get { return _CursorAB_BtnChecked; }
            set {
                var img = new BitmapImage(new Uri("ms-appx:///image/cursor-a-b.png"));
                if (value == false) {
                    img = new BitmapImage(new Uri("ms-appx:///image/cursor-a-b-off.png"));
                }
                CursorC = img;
                SetProperty(ref _CursorAB_BtnChecked, value);
            }
        }

        /// <summary>
        /// The starting image is the off variant, matching the default false state of
        /// CursorA_BtnChecked.
        /// </summary>
        BitmapImage _CursorA = new BitmapImage(new Uri("ms-appx:///image/cursor-a-off.png"));
        public BitmapImage CursorA {
            get { return _CursorA; }
            set {
                SetProperty(ref _CursorA, value);
            }
        }

        BitmapImage _CursorB = new BitmapImage(new Uri("ms-appx:///image/cursor-b-off.png"));
        public BitmapImage CursorB {
            get { return _CursorB; }
            set {
                SetProperty(ref _CursorB, value);
            }
        }

        BitmapImage _CursorC = new BitmapImage(new Uri("ms-appx:///image/cursor-a-b-off.png"));
        public BitmapImage CursorC {
            get { return _CursorC; }
            set {
                SetProperty(ref _CursorC, value);
            }
        }

        /// <summary>
        /// Raised after a newly chosen cursor channel has been written to the active Yt cursor
        /// manager.
        /// </summary>
        public event EventHandler CursorTargetUpdate;

        /// <summary>
        /// SaiseiBtnChecked picks the replay or the monitor cursor manager together with the
        /// matching slot array. The managers hold a 0-based slot number and the selector a 1-based
        /// one, so TargetChannelSlotNo 0 shows as slot 1.
        /// </summary>
        public void CursorChSelectBtnClick() {
            if(SaiseiBtnChecked == true) {
                ChSelectSlots = MainControl.RA3100ForSaisei.Slot;
                ChSelectSelectedSlotNo = YtCursorManagerReplay.TargetChannelSlotNo + 1;
                ChSelectSelectedCh = YtCursorManagerReplay.TargetChannel;
            } else {
                ChSelectSlots = MainControl.RA3100.Slot;
                ChSelectSelectedSlotNo = YtCursorManagerMonitor.TargetChannelSlotNo + 1;
                ChSelectSelectedCh = YtCursorManagerMonitor.TargetChannel;
            }
            ChSelectMode = ChSelectModeEnum.Fft;
            // The handler is attached before VisibilityChSelect becomes Visible, so the later
            // collapse that ends the selection reaches it.
            ChSelectCallBackEvent += MainPageViewModel_CursorChSelectCallBackEvent;
            //　ユーザが選択したときにイベント呼び出し

            VisibilityChSelect = Visibility.Visible;
        }

        public int SelectedCursorSlotNo { get; set; }
        public Channel SelectedCursorChannel { get; set; }

        /// <summary>
        /// Detaches itself first so it runs once per opening. It then writes the chosen slot and
        /// channel into the manager that SaiseiBtnChecked selects at this moment.
        /// </summary>
        private void MainPageViewModel_CursorChSelectCallBackEvent(object sender, EventArgs e) {
            ChSelectCallBackEvent -= MainPageViewModel_CursorChSelectCallBackEvent;

            if (SaiseiBtnChecked == true) {
                // Converts back to the managers' 0-based numbering: picking slot 2 stores
                // TargetChannelSlotNo 1.
                YtCursorManagerReplay.TargetChannelSlotNo = ChSelectSelectedSlotNo - 1;
                YtCursorManagerReplay.TargetChannel = ChSelectSelectedCh;
            } else {
                YtCursorManagerMonitor.TargetChannelSlotNo = ChSelectSelectedSlotNo - 1;
                YtCursorManagerMonitor.TargetChannel = ChSelectSelectedCh;
            }
            // Kept for the cursor managers the Y-T chart builds again with its canvas (UctlYt CreateResources).
            SelectedCursorChannel = ChSelectSelectedCh;
            // The footer channel text is refreshed before CursorTargetUpdate listeners run.
            UpdateFooterCursorChString();
            CursorTargetUpdate?.Invoke(this, EventArgs.Empty);
        }

        BitmapImage _FftCursorImg = new BitmapImage(new Uri("ms-appx:///Image/cursor.png"));
        public BitmapImage FftCursorImg {
            get { return _FftCursorImg; }
            set {
                SetProperty(ref _FftCursorImg, value);
            }
        }

        /// <summary>
        /// Starts in mode A, and changes to it raise no notification.
        /// </summary>
        public FftCursorManager.CursorMoveMode FftCursorMode { get; set; } = FftCursorManager.CursorMoveMode.A;

        BitmapImage _YtCursorImg = new BitmapImage(new Uri("ms-appx:///Image/cursor.png"));
        public BitmapImage YtCursorImg {
            get { return _YtCursorImg; }
            set {
                SetProperty(ref _YtCursorImg, value);
            }
        }




        /// <summary>
        /// The footer X cursor texts start collapsed.
        /// </summary>
        Visibility _YtFooterCursor_XTextVisibilty = Visibility.Collapsed;
        public Visibility YtFooterCursorXTextVisibilty {
            get { return _YtFooterCursor_XTextVisibilty; }
            set {
                SetProperty(ref _YtFooterCursor_XTextVisibilty, value);
            }
        }

        /// <summary>
        /// The X readout of cursor A is split across two strings, while the Y readout has a single
        /// string and a per-line list.
        /// </summary>
        public string YtCursorA_XText1 {
            get { return _YtCursorA_XText1; }
            set {
                SetProperty(ref _YtCursorA_XText1, value);
            }
        }

        public string YtCursorA_XText2 {
            get { return _YtCursorA_XText2; }
            set {
                SetProperty(ref _YtCursorA_XText2, value);
            }
        }

        public string YtCursorA_YText {
            get { return _YtCursorA_YText; }
            set {
                SetProperty(ref _YtCursorA_YText, value);
            }
        }

        /// <summary>
        /// SetProperty notifies only when a different list instance is assigned. After editing a
        /// list in place, call CausesChanged_YtCursor_YTextList.
        /// </summary>
        public List<string> YtCursorA_YTextList {
            get { return _YtCursorA_YTextList; }
            set {
                SetProperty(ref _YtCursorA_YTextList, value);
            }
        }

        /// <summary>
        /// Raises change notifications for the A, B and AB Y lists together, even if only one of
        /// them was edited.
        /// </summary>
        public void CausesChanged_YtCursor_YTextList() {
            RaisePropertyChanged("YtCursorA_YTextList");
            RaisePropertyChanged("YtCursorB_YTextList");
            RaisePropertyChanged("YtCursorAB_YTextList");
        }


        public string YtCursorB_XText1 {
            get { return _YtCursorB_XText1; }
            set {
                SetProperty(ref _YtCursorB_XText1, value);
            }
        }

        public string YtCursorB_XText2 {
            get { return _YtCursorB_XText2; }
            set {
                SetProperty(ref _YtCursorB_XText2, value);
            }
        }

        public string YtCursorB_YText {
            get { return _YtCursorB_YText; }
            set {
                SetProperty(ref _YtCursorB_YText, value);
            }
        }

        public List<string> YtCursorB_YTextList {
            get { return _YtCursorB_YTextList; }
            set {
                SetProperty(ref _YtCursorB_YTextList, value);
            }
        }

        public string YtCursorAB_XText1 {
            get { return _YtCursorAB_XText1; }
            set {
                SetProperty(ref _YtCursorAB_XText1, value);
            }
        }

        public string YtCursorAB_XText2 {
            get { return _YtCursorAB_XText2; }
            set {
                SetProperty(ref _YtCursorAB_XText2, value);
            }
        }

        public string YtCursorAB_YText {
            get { return _YtCursorAB_YText; }
            set {
                SetProperty(ref _YtCursorAB_YText, value);
            }
        }

        public List<string> YtCursorAB_YTextList {
            get { return _YtCursorAB_YTextList; }
            set {
                SetProperty(ref _YtCursorAB_YTextList, value);
            }
        }

        /// <summary>
        /// The .zenkaku2hankaku() call binds to the ": " literal only, because member access binds
        /// tighter than +. The resource text is used as loaded, and it is read once when the view
        /// model is built.
        /// </summary>
        string _YtCursor_MaxText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("DataGrid_Max") + ": ".zenkaku2hankaku();
        public string YtCursor_MaxText {
            get { return _YtCursor_MaxText; }
            set {
                SetProperty(ref _YtCursor_MaxText, value);
            }
        }

        string _YtCursor_MinText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("DataGrid_Min") + ": ".zenkaku2hankaku();
        public string YtCursor_MinText {
            get { return _YtCursor_MinText; }
            set {
                SetProperty(ref _YtCursor_MinText, value);
            }
        }

        string _YtCursor_AVGText = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("DataGrid_Avg") + ": ".zenkaku2hankaku();
        public string YtCursor_AVGText {
            get { return _YtCursor_AVGText; }
            set {
                SetProperty(ref _YtCursor_AVGText, value);
            }
        }

        /// <summary>
        /// Default texts for the shared dialog, which callers overwrite before showing it.
        /// </summary>
        string _DialogTitle = "OMNIACE";
        public string DialogTitle {
            get { return _DialogTitle; }
            set {
                SetProperty(ref _DialogTitle, value);
            }
        }

        string _DialogText = "";
        public string DialogText {
            get { return _DialogText; }
            set {
                SetProperty(ref _DialogText, value);
            }
        }

        string _DialogBoxCancelBtnText = "Cancel";
        public string DialogBoxCancelBtnText {
            get { return _DialogBoxCancelBtnText; }
            set {
                SetProperty(ref _DialogBoxCancelBtnText, value);
            }
        }

        string _DialogBoxOKBtnText = "OK";
        public string DialogBoxOKBtnText {
            get { return _DialogBoxOKBtnText; }
            set {
                SetProperty(ref _DialogBoxOKBtnText, value);
            }
        }

        int _DialogBoxXyClearFlg = 0;
        public int DialogBoxXyClearFlg {
            get { return _DialogBoxXyClearFlg; }
            set {
                SetProperty(ref _DialogBoxXyClearFlg, value);
            }
        }

        bool _DialogBoxXyClearChecked = false;
        public bool DialogBoxXyClearChecked {
            get { return _DialogBoxXyClearChecked; }
            set {
                SetProperty(ref _DialogBoxXyClearChecked, value);
            }
        }


        bool _PrintKyoucyo = false;
        public bool PrintKyoucyo {
            get { return _PrintKyoucyo; }
            set {
                SetProperty(ref _PrintKyoucyo, value);
            }
        }

        int _PrintMaskMode = 0;
        public int PrintMaskMode {
            get { return _PrintMaskMode; }
            set {
                SetProperty(ref _PrintMaskMode, value);
            }
        }

        bool _DivsecPresetBtnEnable = true;
        public bool DivsecPresetBtnEnable {
            get { return _DivsecPresetBtnEnable; }
            set {
                SetProperty(ref _DivsecPresetBtnEnable, value);
            }
        }

        /// <summary>
        /// The setter updates the label from DivSecList[(int)value.Value] before storing the value.
        /// value must not be null, and its Value must be a valid index into DivSecList.
        /// </summary>
        SamplingTime _DivsecPreset0 = new SamplingTime(SamplingTime.SamplingTimeSelect.S100kHz);
        public SamplingTime DivsecPreset0 {
            get { return _DivsecPreset0; }
            set {
                DivsecPresetText0 = DivSecList[(int)value.Value];
                SetProperty(ref _DivsecPreset0, value);
            }
        }

        /// <summary>
        /// The field initializer does not pass through the DivsecPreset0 setter, so this starting
        /// text is a literal and is not read from DivSecList.
        /// </summary>
        string _DivsecPresetText0 = "● 1ms/Div";
        public string DivsecPresetText0 {
            get { return _DivsecPresetText0; }
            set {
                SetProperty(ref _DivsecPresetText0, value);
            }
        }


        /// <summary>
        /// The Saisei or the Monitor text is read and written according to GUIDisplayState at call
        /// time. _DivsecPresetText1 is written only so that SetProperty can raise the notification.
        /// Whether that notification fires depends on the last value set here in either state, not
        /// on the field the getter returns.
        /// </summary>
        public string DivsecPresetText1 {
            get {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) {
                    return DivsecPresetText1Saisei;
                } else {
                    return DivsecPresetText1Monitor;
                }
            }
            set {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) {
                    DivsecPresetText1Saisei = value;
                } else {
                    DivsecPresetText1Monitor = value;
                }
                SetProperty(ref _DivsecPresetText1, value);
            }
        }


        /// <summary>
        /// Uses the same routing by GUIDisplayState as DivsecPresetText1, applied to the second
        /// preset's Saisei and Monitor texts.
        /// </summary>
        public string DivsecPresetText2 {
            get {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) {
                    return DivsecPresetText2Saisei;
                } else {
                    return DivsecPresetText2Monitor;
                }
            }
            set {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) {
                    DivsecPresetText2Saisei = value;
                } else {
                    DivsecPresetText2Monitor = value;
                }
                SetProperty(ref _DivsecPresetText2, value);
            }
        }




    }
}
