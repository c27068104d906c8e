/*
 * Exposes the main page's print, search, Y-T grid and media-copy settings as bindable view-model
 * properties. Most print options are stored twice, once with a Monitor suffix and once with a
 * Saisei suffix. A routing property reads or writes the Saisei copy when GUIDisplayState is Replay
 * and the Monitor copy in every other state, so each mode keeps its own settings.
 * PrintHeaderEnableForGBM does not notify the UI; it sends its value to the device through
 * MainControl.ComRACentral. Each media-copy category visibility setter also sets a download button
 * and an import/export button from MediaSelectType, so MediaSelectType must already hold the
 * intended value when a category visibility is assigned.
 */
using MathNet.Numerics;
using Unity;
using Omniace.Models;
using static Omniace.Models.Constant;
using static Omniace.Models.Constant.GBMStructure;
using static Omniace.Models.RAPrinter;
using Prism.Events;
using Prism.Mvvm;
using Prism.Unity.Windows;
using Prism.Windows.Mvvm;
using System;
using Windows.UI;
using Windows.UI.Input.Inking;
using Windows.UI.Input.Inking.Analysis;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        #region Print
        /// <summary>
        /// Header printing switch for the device. The getter returns the last value assigned here,
        /// not a value read back from the device. No change notification is raised, so bindings on
        /// this property are not refreshed by this setter.
        /// </summary>
        public bool PrintHeaderEnableForGBM
        {
            get { return _PrintHeaderEnableForGBM; }
            set
            {
                _PrintHeaderEnableForGBM = value;
                // Runs on every assignment, even when the value is unchanged. Convert.ToInt64
                // turns true into 1 and false into 0 for the parameter write.
                MainControl.ComRACentral.WriteUIFParameter(GBMUIFParameter.HeadderPrintActive, Convert.ToInt64(value));
            }
        }
        /// <summary>
        /// Recomputes header printing from the caller's flags and the two Monitor header options.
        /// It then assigns the result through PrintHeaderEnableForGBM, so the result always reaches
        /// the device.
        /// </summary>
        public void UpdatePrintHeaderEnableForGBM(bool printerRecordActive, bool realTimePrintActive, bool forceDisable)
        {
            // Both active flags must be true, at least one header option must be on, and
            // forceDisable overrides all of them. Example: record true, real-time true, text off,
            // channel name on and forceDisable false gives true, which is written as 1. The same
            // inputs with forceDisable true give false, which is written as 0.
            PrintHeaderEnableForGBM = printerRecordActive && realTimePrintActive && (PrintHeaderTextEnableMonitor || PrintHeaderChannelNameEnableMonitor) && !forceDisable;
        }

        /// <summary>
        /// Routing property for the grid pattern. It uses the Saisei value while GUIDisplayState is
        /// Replay and the Monitor value otherwise. It raises no change under its own name, because
        /// only the backing property's SetProperty call notifies.
        /// </summary>
        public GridPatterTypeEnum PrintGridPattern
        {
            get
            {
                // The state is checked on each access, so a read and a later write can reach
                // different copies if GUIDisplayState changes between them.
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) return PrintGridPatternSaisei;
                else return PrintGridPatternMonitor;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) PrintGridPatternSaisei = value;
                else PrintGridPatternMonitor = value;
            }
        }
        /// <summary>
        /// Copy used outside Replay. SetProperty raises a change only when the value differs.
        /// </summary>
        public GridPatterTypeEnum PrintGridPatternMonitor { get => _PrintGridPatternMonitor; set => SetProperty(ref _PrintGridPatternMonitor, value); }
        /// <summary>
        /// Copy used in Replay.
        /// </summary>
        public GridPatterTypeEnum PrintGridPatternSaisei { get => _PrintGridPatternSaisei; set => SetProperty(ref _PrintGridPatternSaisei, value); }

        /// <summary>
        /// Whether the X axis is printed. It routes between Monitor and Saisei in the same way as
        /// PrintGridPattern.
        /// </summary>
        public bool PrintXAxsisEnable
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) return PrintXAxsisEnableSaisei;
                else return PrintXAxsisEnableMonitor;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) PrintXAxsisEnableSaisei = value;
                else PrintXAxsisEnableMonitor = value;
            }
        }
        public bool PrintXAxsisEnableMonitor { get => _PrintXAxsisEnableMonitor; set => SetProperty(ref _PrintXAxsisEnableMonitor, value); }
        public bool PrintXAxsisEnableSaisei { get => _PrintXAxsisEnableSaisei; set => SetProperty(ref _PrintXAxsisEnableSaisei, value); }

        /// <summary>
        /// Whether the date is printed. It uses the same Replay/Monitor routing.
        /// </summary>
        public bool PrintDateEnable
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) return PrintDateEnableSaisei;
                else return PrintDateEnableMonitor;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) PrintDateEnableSaisei = value;
                else PrintDateEnableMonitor = value;
            }
        }
        public bool PrintDateEnableMonitor { get => _PrintDateEnableMonitor; set => SetProperty(ref _PrintDateEnableMonitor, value); }
        public bool PrintDateEnableSaisei { get => _PrintDateEnableSaisei; set => SetProperty(ref _PrintDateEnableSaisei, value); }

        /// <summary>
        /// Whether the record name is printed. It uses the same Replay/Monitor routing.
        /// </summary>
        public bool PrintRecordNameEnable
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) return PrintRecordNameEnableSaisei;
                else return PrintRecordNameEnableMonitor;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) PrintRecordNameEnableSaisei = value;
                else PrintRecordNameEnableMonitor = value;
            }
        }
        public bool PrintRecordNameEnableMonitor { get => _PrintRecordNameEnableMonitor; set => SetProperty(ref _PrintRecordNameEnableMonitor, value); }
        public bool PrintRecordNameEnableSaisei { get => _PrintRecordNameEnableSaisei; set => SetProperty(ref _PrintRecordNameEnableSaisei, value); }

        /// <summary>
        /// Whether the trigger mark is printed. It uses the same Replay/Monitor routing.
        /// </summary>
        public bool PrintTriggerMarkEnable
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) return PrintTriggerMarkEnableSaisei;
                else return PrintTriggerMarkEnableMonitor;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) PrintTriggerMarkEnableSaisei = value;
                else PrintTriggerMarkEnableMonitor = value;
            }
        }
        public bool PrintTriggerMarkEnableMonitor { get => _PrintTriggerMarkEnableMonitor; set => SetProperty(ref _PrintTriggerMarkEnableMonitor, value); }
        public bool PrintTriggerMarkEnableSaisei { get => _PrintTriggerMarkEnableSaisei; set => SetProperty(ref _PrintTriggerMarkEnableSaisei, value); }

        /// <summary>
        /// Page number print setting. It uses the same Replay/Monitor routing.
        /// </summary>
        public PrintPageNumberType PrintPageNumber
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) return PrintPageNumberSaisei;
                else return PrintPageNumberMonitor;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) PrintPageNumberSaisei = value;
                else PrintPageNumberMonitor = value;
            }
        }
        public PrintPageNumberType PrintPageNumberMonitor { get => _PrintPageNumberMonitor; set => SetProperty(ref _PrintPageNumberMonitor, value); }
        public PrintPageNumberType PrintPageNumberSaisei { get => _PrintPageNumberSaisei; set => SetProperty(ref _PrintPageNumberSaisei, value); }

        /// <summary>
        /// Data speed print setting. It uses the same Replay/Monitor routing. The property has the
        /// same name as its enum type.
        /// </summary>
        public PrintDataSpeedType PrintDataSpeedType
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) return PrintDataSpeedTypeSaisei;
                else return PrintDataSpeedTypeMonitor;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) PrintDataSpeedTypeSaisei = value;
                else PrintDataSpeedTypeMonitor = value;
            }
        }
        public PrintDataSpeedType PrintDataSpeedTypeMonitor { get => _PrintDataSpeedTypeMonitor; set => SetProperty(ref _PrintDataSpeedTypeMonitor, value); }
        public PrintDataSpeedType PrintDataSpeedTypeSaisei { get => _PrintDataSpeedTypeSaisei; set => SetProperty(ref _PrintDataSpeedTypeSaisei, value); }

        /// <summary>
        /// Printing location of the date and record name, routed like the other options. Unlike the
        /// boolean and enum pairs, these location copies also notify the routing property's name.
        /// </summary>
        public int PrintDateRecordNamePrintingLocation
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) return PrintDateRecordNamePrintingLocationSaisei;
                else return PrintDateRecordNamePrintingLocationMonitor;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) PrintDateRecordNamePrintingLocationSaisei = value;
                else PrintDateRecordNamePrintingLocationMonitor = value;
            }
        }
        /// <summary>
        /// The explicit inequality test makes both the backing change and the extra notification
        /// happen only on a real change. Raising PrintDateRecordNamePrintingLocation lets bindings
        /// on the routing property refresh even when this copy was assigned directly.
        /// </summary>
        public int PrintDateRecordNamePrintingLocationMonitor { get => _PrintDateRecordNamePrintingLocationMonitor; set { if (_PrintDateRecordNamePrintingLocationMonitor != value) { SetProperty(ref _PrintDateRecordNamePrintingLocationMonitor, value); RaisePropertyChanged(nameof(PrintDateRecordNamePrintingLocation)); } } }
        /// <summary>
        /// Replay copy. It notifies the routing name even outside Replay; in that case the routing
        /// getter still returns the Monitor value.
        /// </summary>
        public int PrintDateRecordNamePrintingLocationSaisei { get => _PrintDateRecordNamePrintingLocationSaisei; set { if (_PrintDateRecordNamePrintingLocationSaisei != value) { SetProperty(ref _PrintDateRecordNamePrintingLocationSaisei, value); RaisePropertyChanged(nameof(PrintDateRecordNamePrintingLocation)); } } }

        /// <summary>
        /// Printing location of the trigger mark. It routes between Monitor and Saisei, and both
        /// copies notify this name.
        /// </summary>
        public int PrintTriggerMarkPrintingLocation
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) return PrintTriggerMarkPrintingLocationSaisei;
                else return PrintTriggerMarkPrintingLocationMonitor;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) PrintTriggerMarkPrintingLocationSaisei = value;
                else PrintTriggerMarkPrintingLocationMonitor = value;
            }
        }
        /// <summary>
        /// Example: changing from 0 to 2 raises PrintTriggerMarkPrintingLocationMonitor and then
        /// PrintTriggerMarkPrintingLocation. Assigning 2 again raises neither.
        /// </summary>
        public int PrintTriggerMarkPrintingLocationMonitor { get => _PrintTriggerMarkPrintingLocationMonitor; set { if (_PrintTriggerMarkPrintingLocationMonitor != value) { SetProperty(ref _PrintTriggerMarkPrintingLocationMonitor, value); RaisePropertyChanged(nameof(PrintTriggerMarkPrintingLocation)); } } }
        public int PrintTriggerMarkPrintingLocationSaisei { get => _PrintTriggerMarkPrintingLocationSaisei; set { if (_PrintTriggerMarkPrintingLocationSaisei != value) { SetProperty(ref _PrintTriggerMarkPrintingLocationSaisei, value); RaisePropertyChanged(nameof(PrintTriggerMarkPrintingLocation)); } } }

        /// <summary>
        /// Printing location of the X axis. It uses the same routing, and both copies notify this
        /// name on change.
        /// </summary>
        public int PrintXAxisPrintingLocation
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) return PrintXAxisPrintingLocationSaisei;
                else return PrintXAxisPrintingLocationMonitor;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) PrintXAxisPrintingLocationSaisei = value;
                else PrintXAxisPrintingLocationMonitor = value;
            }
        }
        /// <summary>
        /// Only a real change notifies, first under the copy's own name and then under
        /// PrintXAxisPrintingLocation.
        /// </summary>
        public int PrintXAxisPrintingLocationMonitor { get => _PrintXAxisPrintingLocationMonitor; set { if (_PrintXAxisPrintingLocationMonitor != value) { SetProperty(ref _PrintXAxisPrintingLocationMonitor, value); RaisePropertyChanged(nameof(PrintXAxisPrintingLocation)); } } }
        public int PrintXAxisPrintingLocationSaisei { get => _PrintXAxisPrintingLocationSaisei; set { if (_PrintXAxisPrintingLocationSaisei != value) { SetProperty(ref _PrintXAxisPrintingLocationSaisei, value); RaisePropertyChanged(nameof(PrintXAxisPrintingLocation)); } } }

        /// <summary>
        /// Printing location of the data speed. It uses the same routing, and both copies notify
        /// this name on change.
        /// </summary>
        public int PrintDataSpeedPrintingLocation
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) return PrintDataSpeedPrintingLocationSaisei;
                else return PrintDataSpeedPrintingLocationMonitor;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) PrintDataSpeedPrintingLocationSaisei = value;
                else PrintDataSpeedPrintingLocationMonitor = value;
            }
        }
        /// <summary>
        /// Only a real change notifies, first under the copy's own name and then under
        /// PrintDataSpeedPrintingLocation.
        /// </summary>
        public int PrintDataSpeedPrintingLocationMonitor { get => _PrintDataSpeedPrintingLocationMonitor; set { if (_PrintDataSpeedPrintingLocationMonitor != value) { SetProperty(ref _PrintDataSpeedPrintingLocationMonitor, value); RaisePropertyChanged(nameof(PrintDataSpeedPrintingLocation)); } } }
        public int PrintDataSpeedPrintingLocationSaisei { get => _PrintDataSpeedPrintingLocationSaisei; set { if (_PrintDataSpeedPrintingLocationSaisei != value) { SetProperty(ref _PrintDataSpeedPrintingLocationSaisei, value); RaisePropertyChanged(nameof(PrintDataSpeedPrintingLocation)); } } }

        /// <summary>
        /// Printing location of the page number. It uses the same routing, and both copies notify
        /// this name on change.
        /// </summary>
        public int PrintPageNumberPrintingLocation
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) return PrintPageNumberPrintingLocationSaisei;
                else return PrintPageNumberPrintingLocationMonitor;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) PrintPageNumberPrintingLocationSaisei = value;
                else PrintPageNumberPrintingLocationMonitor = value;
            }
        }
        /// <summary>
        /// Only a real change notifies, first under the copy's own name and then under
        /// PrintPageNumberPrintingLocation.
        /// </summary>
        public int PrintPageNumberPrintingLocationMonitor { get => _PrintPageNumberPrintingLocationMonitor; set { if (_PrintPageNumberPrintingLocationMonitor != value) { SetProperty(ref _PrintPageNumberPrintingLocationMonitor, value); RaisePropertyChanged(nameof(PrintPageNumberPrintingLocation)); } } }
        public int PrintPageNumberPrintingLocationSaisei { get => _PrintPageNumberPrintingLocationSaisei; set { if (_PrintPageNumberPrintingLocationSaisei != value) { SetProperty(ref _PrintPageNumberPrintingLocationSaisei, value); RaisePropertyChanged(nameof(PrintPageNumberPrintingLocation)); } } }

        /// <summary>
        /// Channel mark option pair. Unlike the other print options, no routing property over it
        /// appears here, so callers pick the Monitor or Saisei copy themselves.
        /// </summary>
        public bool PrintChMarkEnabledMonitor { get => _PrintChMarkEnabledMonitor; set => SetProperty(ref _PrintChMarkEnabledMonitor, value); }
        public bool PrintChMarkEnabledSaisei { get => _PrintChMarkEnabledSaisei; set => SetProperty(ref _PrintChMarkEnabledSaisei, value); }
        #endregion

        #region Search
        /// <summary>
        /// Plain auto-properties with no change notification. Bindings on them are not updated when
        /// code assigns them.
        /// </summary>
        public bool SearchThresholdActive { get; set; }
        public bool SearchLowerThresholdActive { get; set; }
        public bool SearchUpperThresholdActive { get; set; }
        #endregion

        #region YtGrid
        /// <summary>
        /// Stores the grid colour index and sets YTGridColor from it.
        /// </summary>
        public int YTGridColorIndex
        {
            get => _YTGridColorIndex;
            set
            {
                // Stored before the colour is chosen, so the index changes even when no colour
                // case matches.
                SetProperty(ref _YTGridColorIndex, value);
                // Only indexes 0, 1 and 2 map to a Constant grid colour. Any other value, such as
                // 3 or -1, leaves YTGridColor at its previous colour.
                switch (value)
                {
                    case 0:
                        YTGridColor = Constant.GridLineColor0;
                        break;
                    case 1:
                        YTGridColor = Constant.GridLineColor1;
                        break;
                    case 2:
                        YTGridColor = Constant.GridLineColor2;
                        break;
                }
            }
        }
        /// <summary>
        /// Normally set from YTGridColorIndex. A direct assignment is allowed, but the colour then
        /// no longer matches the stored index.
        /// </summary>
        public Windows.UI.Color YTGridColor { get => _YTGridColor; set => SetProperty(ref _YTGridColor, value); }
        public bool YTGridAuxiliaryLineEnable { get => _YTGridAuxiliaryLineEnable; set => SetProperty(ref _YTGridAuxiliaryLineEnable, value); }
        public bool YTTriggerLineEnable { get => _YTTriggerLineEnable; set => SetProperty(ref _YTTriggerLineEnable, value); }
        public bool YTMarkLineEnable { get => _YTMarkLineEnable; set => SetProperty(ref _YTMarkLineEnable, value); }
        public bool YTFollowCursorEnable { get => _YTFollowCursorEnable; set => SetProperty(ref _YTFollowCursorEnable, value); }
        public bool YTSearchResultLineEnable { get => _YTSearchResultLineEnable; set => SetProperty(ref _YTSearchResultLineEnable, value); }
        /// <summary>
        /// Read-only routing property for the X axis notation: Saisei in Replay, Monitor otherwise.
        /// Having no setter, it changes only through its two copies, and those notify only under
        /// their own names.
        /// </summary>
        public XAxisNotationEnum YTXAxisNotation
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay) return YTXAxisNotationSaisei;
                else return YTXAxisNotationMonitor;
            }
        }
        public XAxisNotationEnum YTXAxisNotationMonitor { get => _YTXAxisNotationMonitor; set => SetProperty(ref _YTXAxisNotationMonitor, value); }
        public XAxisNotationEnum YTXAxisNotationSaisei { get => _YTXAxisNotationSaisei; set => SetProperty(ref _YTXAxisNotationSaisei, value); }
        public int YTRightSideSpace { get => _YTRightSideSpace; set => SetProperty(ref _YTRightSideSpace, value); }
        #endregion

        #region MediaCopy
        public bool NoDataReplayDisableBtnIsEnable { get => _NoDataReplayDisableBtnIsEnable; set => SetProperty(ref _NoDataReplayDisableBtnIsEnable, value); }
        /// <summary>
        /// The record status visibility, title, text and progress ring are independent. Setting one
        /// does not reset the others.
        /// </summary>
        public Visibility RecordStatusVisibility { get => _RecordStatusVisibility; set => SetProperty(ref _RecordStatusVisibility, value); }
        public string RecordStatusTitle { get => _RecordStatusTitle; set => SetProperty(ref _RecordStatusTitle, value); }
        public string RecordStatusText { get => _RecordStatusText; set => SetProperty(ref _RecordStatusText, value); }
        public bool RecordStatusProgressRingIsActive { get => _RecordStatusProgressRingIsActive; set => SetProperty(ref _RecordStatusProgressRingIsActive, value); }
        public MediaCopyModeEnum MediaCopyMode { get => _MediaCopyMode; set => SetProperty(ref _MediaCopyMode, value); }
        public Visibility MediaCopyNoneVisibility { get => _MediaCopyNoneVisibility; set => SetProperty(ref _MediaCopyNoneVisibility, value); }
        public Visibility DownloadButtonVisibility { get => _DownloadButtonVisibility; set => SetProperty(ref _DownloadButtonVisibility, value); }
        public Visibility OpenExplorerButtonVisibility { get => _OpenExplorerButtonVisibility; set => SetProperty(ref _OpenExplorerButtonVisibility, value); }
        public Visibility ImportExportButtonVisibility { get => _ImportExportButtonVisibility; set => SetProperty(ref _ImportExportButtonVisibility, value); }

        /// <summary>
        /// Shows or hides the record category and sets its two button visibilities. That second
        /// step runs on every assignment, even when SetProperty finds the value unchanged, so
        /// assigning the current value again re-checks the buttons against the present
        /// MediaSelectType.
        /// </summary>
        public Visibility MediaCopyRecordVisibility
        {
            get => _MediaCopyRecordVisibility;
            set
            {
                SetProperty(ref _MediaCopyRecordVisibility, value);
                // When the category is hidden, both buttons are collapsed whatever the media type.
                // The chained assignment sets the import/export button first and then the download
                // button.
                if (value == Visibility.Collapsed)
                {
                    MediaCopyRecordVisibility_DownloadButton = MediaCopyRecordVisibility_ImportExportButton = Visibility.Collapsed;
                }
                else
                {
                    // This setter reads MediaSelectType only at assignment time. Example: with
                    // ViewerFTP, assigning Visible gives a visible download button and a collapsed
                    // import/export button; with any other media type the two are swapped.
                    if (MediaSelectType == SelectMediaTypeEnum.ViewerFTP)
                    {
                        MediaCopyRecordVisibility_DownloadButton = Visibility.Visible;
                        MediaCopyRecordVisibility_ImportExportButton = Visibility.Collapsed;
                    }
                    else
                    {
                        MediaCopyRecordVisibility_DownloadButton = Visibility.Collapsed;
                        MediaCopyRecordVisibility_ImportExportButton = Visibility.Visible;
                    }
                }
            }
        }
        /// <summary>
        /// Set by MediaCopyRecordVisibility. A value assigned here directly is overwritten on that
        /// property's next assignment.
        /// </summary>
        public Visibility MediaCopyRecordVisibility_DownloadButton { get => _MediaCopyRecordVisibility_DownloadButton; set => SetProperty(ref _MediaCopyRecordVisibility_DownloadButton, value); }
        public Visibility MediaCopyRecordVisibility_ImportExportButton { get => _MediaCopyRecordVisibility_ImportExportButton; set => SetProperty(ref _MediaCopyRecordVisibility_ImportExportButton, value); }

        /// <summary>
        /// Shows or hides the image category. Its buttons are set exactly as for the record
        /// category: both collapsed when hidden, otherwise download for ViewerFTP and import/export
        /// for other media.
        /// </summary>
        public Visibility MediaCopyImageVisibility
        {
            get => _MediaCopyImageVisibility;
            set
            {
                SetProperty(ref _MediaCopyImageVisibility, value);
                if (value == Visibility.Collapsed)
                {
                    // Collapsed category means both image buttons are collapsed, without reading
                    // MediaSelectType.
                    MediaCopyImageVisibility_DownloadButton = MediaCopyImageVisibility_ImportExportButton = Visibility.Collapsed;
                }
                else
                {
                    // Read at assignment time, so the image buttons follow the media type selected
                    // when this setter runs.
                    if (MediaSelectType == SelectMediaTypeEnum.ViewerFTP)
                    {
                        MediaCopyImageVisibility_DownloadButton = Visibility.Visible;
                        MediaCopyImageVisibility_ImportExportButton = Visibility.Collapsed;
                    }
                    else
                    {
                        MediaCopyImageVisibility_DownloadButton = Visibility.Collapsed;
                        MediaCopyImageVisibility_ImportExportButton = Visibility.Visible;
                    }
                }
            }
        }
        public Visibility MediaCopyImageVisibility_DownloadButton { get => _MediaCopyImageVisibility_DownloadButton; set => SetProperty(ref _MediaCopyImageVisibility_DownloadButton, value); }
        public Visibility MediaCopyImageVisibility_ImportExportButton { get => _MediaCopyImageVisibility_ImportExportButton; set => SetProperty(ref _MediaCopyImageVisibility_ImportExportButton, value); }

        /// <summary>
        /// The print text category has no button pair. Setting it changes only its own visibility.
        /// </summary>
        public Visibility MediaCopyPrintTextVisibility { get => _MediaCopyPrintTextVisibility; set => SetProperty(ref _MediaCopyPrintTextVisibility, value); }

        /// <summary>
        /// Shows or hides the config category. Its two buttons are set from MediaSelectType in the
        /// same way as the other categories.
        /// </summary>
        public Visibility MediaCopyConfigVisibility
        {
            get => _MediaCopyConfigVisibility;
            set
            {
                SetProperty(ref _MediaCopyConfigVisibility, value);
                if (value == Visibility.Collapsed)
                {
                    MediaCopyConfigVisibility_DownloadButton = MediaCopyConfigVisibility_ImportExportButton = Visibility.Collapsed;
                }
                else
                {
                    // ViewerFTP shows only the download button, and every other media type shows
                    // only the import/export button.
                    if (MediaSelectType == SelectMediaTypeEnum.ViewerFTP)
                    {
                        MediaCopyConfigVisibility_DownloadButton = Visibility.Visible;
                        MediaCopyConfigVisibility_ImportExportButton = Visibility.Collapsed;
                    }
                    else
                    {
                        MediaCopyConfigVisibility_DownloadButton = Visibility.Collapsed;
                        MediaCopyConfigVisibility_ImportExportButton = Visibility.Visible;
                    }
                }
            }
        }
        /// <summary>
        /// Set by MediaCopyConfigVisibility, which overwrites any value assigned here directly.
        /// </summary>
        public Visibility MediaCopyConfigVisibility_DownloadButton { get => _MediaCopyConfigVisibility_DownloadButton; set => SetProperty(ref _MediaCopyConfigVisibility_DownloadButton, value); }
        public Visibility MediaCopyConfigVisibility_ImportExportButton { get => _MediaCopyConfigVisibility_ImportExportButton; set => SetProperty(ref _MediaCopyConfigVisibility_ImportExportButton, value); }

        /// <summary>
        /// Csv button visibilities. MediaCopyCsvVisibility, declared after them, sets them.
        /// </summary>
        public Visibility MediaCopyCsvVisibility_DownloadButton { get => _MediaCopyCsvVisibility_DownloadButton; set => SetProperty(ref _MediaCopyCsvVisibility_DownloadButton, value); }
        public Visibility MediaCopyCsvVisibility_ImportExportButton { get => _MediaCopyCsvVisibility_ImportExportButton; set => SetProperty(ref _MediaCopyCsvVisibility_ImportExportButton, value); }

        /// <summary>
        /// Shows or hides the csv category and sets its two buttons. It re-checks MediaSelectType
        /// on every assignment, including when the same value is assigned again.
        /// </summary>
        public Visibility MediaCopyCsvVisibility
        {
            get => _MediaCopyCsvVisibility;
            set
            {
                SetProperty(ref _MediaCopyCsvVisibility, value);
                if (value == Visibility.Collapsed)
                {
                    MediaCopyCsvVisibility_DownloadButton = MediaCopyCsvVisibility_ImportExportButton = Visibility.Collapsed;
                }
                else
                {
                    // Example: with ViewerFTP, Visible gives download Visible and import/export
                    // Collapsed; any other media type gives the reverse.
                    if (MediaSelectType == SelectMediaTypeEnum.ViewerFTP)
                    {
                        MediaCopyCsvVisibility_DownloadButton = Visibility.Visible;
                        MediaCopyCsvVisibility_ImportExportButton = Visibility.Collapsed;
                    }
                    else
                    {
                        MediaCopyCsvVisibility_DownloadButton = Visibility.Collapsed;
                        MediaCopyCsvVisibility_ImportExportButton = Visibility.Visible;
                    }
                }
            }
        }
        /// <summary>
        /// Shows or hides the pdf category and sets its download and import/export buttons with the
        /// same rules as the other categories.
        /// </summary>
        public Visibility MediaCopyPdfVisibility
        {
            get => _MediaCopyPdfVisibility;
            set
            {
                SetProperty(ref _MediaCopyPdfVisibility, value);
                if (value == Visibility.Collapsed)
                {
                    // Hidden pdf category: both buttons collapsed, import/export first because of
                    // the chained assignment.
                    MediaCopyPdfVisibility_DownloadButton = MediaCopyPdfVisibility_ImportExportButton = Visibility.Collapsed;
                }
                else
                {
                    // MediaSelectType is read when this setter runs, so it should be set before
                    // the pdf visibility is assigned.
                    if (MediaSelectType == SelectMediaTypeEnum.ViewerFTP)
                    {
                        MediaCopyPdfVisibility_DownloadButton = Visibility.Visible;
                        MediaCopyPdfVisibility_ImportExportButton = Visibility.Collapsed;
                    }
                    else
                    {
                        MediaCopyPdfVisibility_DownloadButton = Visibility.Collapsed;
                        MediaCopyPdfVisibility_ImportExportButton = Visibility.Visible;
                    }
                }
            }
        }
        #endregion
    }
}
