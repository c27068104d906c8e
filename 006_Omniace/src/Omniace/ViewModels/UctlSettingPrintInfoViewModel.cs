/*
 * Mirrors the printer layout settings kept by a MainPageViewModel into bindable properties for a
 * print settings panel, and turns that panel's button presses into writes on the parent. A button
 * press reaches ExecuteChangeAnnotationType as a string, which writes either the parent's replay
 * set (Saisei suffix) or its monitor set (Monitor suffix), depending on the parent's
 * GUIDisplayState. The parent's PropertyChanged then reaches MainVM_PropertyChanged, which calls
 * Update while the printing pivot is showing, and Update rebuilds every local property from the
 * active set. Changes to the location and feed-length values go the other way, pushed to the
 * parent by this object's own PropertyChanged handler. Initialize must run before any command or
 * event, because each of them reads the parent reference it stores.
 */
using Omniace.Models;
using System;
using System.ComponentModel;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace Omniace.ViewModels
{
    public class UctlSettingPrintInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// Parent view model that holds both setting sets. It is assigned only in Initialize and
        /// read by every command, handler and Update, so nothing here works before Initialize has
        /// run.
        /// </summary>
        MainPageViewModel mainVM;//メインページ用ビューモデル
        #region 設定項目のプロパティ
        /// <summary>
        /// The four header booleans act as one radio group. Update derives them from two parent
        /// flags (text, channel name) so exactly one of them is true. For example, text=true with
        /// channel=false sets only PrintHeaderTextEnable, and both false sets only PrintHeaderOff.
        /// </summary>
        private bool _PrintHeaderTextEnable;
        public bool PrintHeaderTextEnable{
            get => _PrintHeaderTextEnable;
            set => SetProperty(ref _PrintHeaderTextEnable, value);
        }
        /// <summary>
        /// True only when the parent's header channel-name flag is on and its header text flag is
        /// off.
        /// </summary>
        private bool _PrintHeaderChannelNameEnable;
        public bool PrintHeaderChannelNameEnable{
            get => _PrintHeaderChannelNameEnable;
            set => SetProperty(ref _PrintHeaderChannelNameEnable, value);
        }
        /// <summary>
        /// True only when both parent header flags are on. ExecuteChangeAnnotationType's
        /// "HeaderTextChannelName" case is what sets that pair.
        /// </summary>
        private bool _PrintHeaderTextChannelNameEnable;
        public bool PrintHeaderTextChannelNameEnable{
            get => _PrintHeaderTextChannelNameEnable;
            set => SetProperty(ref _PrintHeaderTextChannelNameEnable, value);
        }
        /// <summary>
        /// True only when both parent header flags are off. The reset branch of Update also forces
        /// it true.
        /// </summary>
        private bool _PrintHeaderOff;
        public bool PrintHeaderOff
        {
            get => _PrintHeaderOff;
            set => SetProperty(ref _PrintHeaderOff, value);
        }
        /// <summary>
        /// This flag and PrintAnnotationOff are always assigned as complements from one parent
        /// flag, so exactly one of the two is true after Update.
        /// </summary>
        private bool _PrintAnnotationTextEnable;
        public bool PrintAnnotationTextEnable
        {
            get => _PrintAnnotationTextEnable;
            set => SetProperty(ref _PrintAnnotationTextEnable, value);
        }
        /// <summary>
        /// Complement of PrintAnnotationTextEnable. It is read back from the parent flag and is
        /// never written to the parent from here.
        /// </summary>
        private bool _PrintAnnotationOff;
        public bool PrintAnnotationOff
        {
            get => _PrintAnnotationOff;
            set => SetProperty(ref _PrintAnnotationOff, value);
        }
        /// <summary>
        /// The four footer booleans form a second radio group, decoded like the header group from
        /// the parent's footer text and footer scale flags. Text only, scale only, both, or neither
        /// selects exactly one of them.
        /// </summary>
        private bool _PrintFooterTextEnable;
        public bool PrintFooterTextEnable{
            get => _PrintFooterTextEnable;
            set => SetProperty(ref _PrintFooterTextEnable, value);
        }
        /// <summary>
        /// True only when the parent's footer scale flag is on and its footer text flag is off.
        /// </summary>
        private bool _PrintFooterScaleEnable;
        public bool PrintFooterScaleEnable{
            get => _PrintFooterScaleEnable;
            set => SetProperty(ref _PrintFooterScaleEnable, value);
        }
        /// <summary>
        /// True only when both parent footer flags are on, the pair written by the
        /// "FooterTextYAxisScale" command.
        /// </summary>
        private bool _PrintFooterTextScaleEnable;
        public bool PrintFooterTextScaleEnable
        {
            get => _PrintFooterTextScaleEnable;
            set => SetProperty(ref _PrintFooterTextScaleEnable, value);
        }
        /// <summary>
        /// True only when both parent footer flags are off. The no-folder replay reset also forces
        /// it true.
        /// </summary>
        private bool _PrintFooterOff;
        public bool PrintFooterOff
        {
            get => _PrintFooterOff;
            set => SetProperty(ref _PrintFooterOff, value);
        }
        /// <summary>
        /// Copied as-is from the active set's grid pattern. It changes only through Update, and the
        /// panel sets it on the parent with the Grid* command strings.
        /// </summary>
        private RAPrinter.GridPatterTypeEnum _PrintGridPattern;
        public RAPrinter.GridPatterTypeEnum PrintGridPattern{
            get => _PrintGridPattern;
            set=> SetProperty(ref _PrintGridPattern, value);
        }
        /// <summary>
        /// The four date/record-name booleans form a third radio group, decoded from the parent's
        /// date flag and record-name flag. For example, date=false with record name=true leaves
        /// only PrintRecordNameEnable true.
        /// </summary>
        private bool _PrintDateEnable;
        public bool PrintDateEnable
        {
            get => _PrintDateEnable;
            set => SetProperty(ref _PrintDateEnable, value);
        }
        /// <summary>
        /// True only when the parent's record-name flag is on and its date flag is off.
        /// </summary>
        private bool _PrintRecordNameEnable;
        public bool PrintRecordNameEnable
        {
            get => _PrintRecordNameEnable;
            set => SetProperty(ref _PrintRecordNameEnable, value);
        }
        /// <summary>
        /// True only when both the date flag and the record-name flag are on in the active set.
        /// </summary>
        private bool _PrintDateRecordNameEnable;
        public bool PrintDateRecordNameEnable
        {
            get => _PrintDateRecordNameEnable;
            set => SetProperty(ref _PrintDateRecordNameEnable, value);
        }
        /// <summary>
        /// True only when both the date flag and the record-name flag are off. The replay reset
        /// also forces it true.
        /// </summary>
        private bool _PrintDateRecordNameOFF;
        public bool PrintDateRecordNameOFF
        {
            get => _PrintDateRecordNameOFF;
            set => SetProperty(ref _PrintDateRecordNameOFF, value);
        }
        /// <summary>
        /// Single on/off mirror of the active set's trigger mark flag. It also gates
        /// PrintTriggerMarkPrintingLocationEnable.
        /// </summary>
        private bool _PrintTriggerMarkEnable;
        public bool PrintTriggerMarkEnable
        {
            get => _PrintTriggerMarkEnable;
            set => SetProperty(ref _PrintTriggerMarkEnable, value);
        }
        /// <summary>
        /// Single on/off mirror of the active set's X-axis flag. It also gates
        /// PrintXAxisPrintingLocationEnable.
        /// </summary>
        private bool _PrintXAxsisEnable;
        public bool PrintXAxsisEnable
        {
            get => _PrintXAxsisEnable;
            set => SetProperty(ref _PrintXAxsisEnable, value);
        }
        /// <summary>
        /// Mirrors the active set's data speed type. Any value other than OFF turns on
        /// PrintDataSpeedPrintingLocationEnable.
        /// </summary>
        private RAPrinter.PrintDataSpeedType _PrintDataSpeedType;
        public RAPrinter.PrintDataSpeedType PrintDataSpeedType{
            get => _PrintDataSpeedType;
            set => SetProperty(ref _PrintDataSpeedType, value);
        }

        /// <summary>
        /// Mirrors the active set's page number placement. Any value other than OFF turns on
        /// PrintPageNumberPrintingLocationEnable.
        /// </summary>
        private RAPrinter.PrintPageNumberType _PrintPageNumberType;
        public RAPrinter.PrintPageNumberType PrintPageNumberType
        {
            get => _PrintPageNumberType;
            set => SetProperty(ref _PrintPageNumberType, value);
        }
        /// <summary>
        /// The five ...PrintingLocationEnable flags say whether each item's location choice should
        /// be offered. Update derives each one from whether that item is printed at all, and the
        /// replay reset clears all five.
        /// </summary>
        private bool _PrintDateRecordNamePrintingLocationEnable;
        public bool PrintDateRecordNamePrintingLocationEnable
        {
            get => _PrintDateRecordNamePrintingLocationEnable;
            set => SetProperty(ref _PrintDateRecordNamePrintingLocationEnable, value);
        }
        /// <summary>
        /// Equals the active set's trigger mark flag after each Update.
        /// </summary>
        private bool _PrintTriggerMarkPrintingLocationEnable;
        public bool PrintTriggerMarkPrintingLocationEnable
        {
            get => _PrintTriggerMarkPrintingLocationEnable;
            set => SetProperty(ref _PrintTriggerMarkPrintingLocationEnable, value);
        }
        /// <summary>
        /// Equals the active set's X-axis flag after each Update.
        /// </summary>
        private bool _PrintXAxisPrintingLocationEnable;
        public bool PrintXAxisPrintingLocationEnable
        {
            get => _PrintXAxisPrintingLocationEnable;
            set => SetProperty(ref _PrintXAxisPrintingLocationEnable, value);
        }
        /// <summary>
        /// True unless the active set's data speed type is OFF.
        /// </summary>
        private bool _PrintDataSpeedPrintingLocationEnable;
        public bool PrintDataSpeedPrintingLocationEnable
        {
            get => _PrintDataSpeedPrintingLocationEnable;
            set => SetProperty(ref _PrintDataSpeedPrintingLocationEnable, value);
        }
        /// <summary>
        /// True unless the active set's page number type is OFF.
        /// </summary>
        private bool _PrintPageNumberPrintingLocationEnable;
        public bool PrintPageNumberPrintingLocationEnable
        {
            get => _PrintPageNumberPrintingLocationEnable;
            set => SetProperty(ref _PrintPageNumberPrintingLocationEnable, value);
        }
        /// <summary>
        /// The five location integers are loaded from the active set by Update. Each change is
        /// forwarded by this object's own PropertyChanged handler to the parent property of the
        /// same name, which has no Saisei or Monitor suffix.
        /// </summary>
        private int _PrintDateRecordNamePrintingLocation;
        public int PrintDateRecordNamePrintingLocation
        {
            get => _PrintDateRecordNamePrintingLocation;
            set => SetProperty(ref _PrintDateRecordNamePrintingLocation, value);
        }
        /// <summary>
        /// Forwarded to the parent's PrintTriggerMarkPrintingLocation whenever its value changes.
        /// </summary>
        private int _PrintTriggerMarkPrintingLocation;
        public int PrintTriggerMarkPrintingLocation
        {
            get => _PrintTriggerMarkPrintingLocation;
            set => SetProperty(ref _PrintTriggerMarkPrintingLocation, value);
        }
        /// <summary>
        /// Forwarded to the parent's PrintXAxisPrintingLocation whenever its value changes.
        /// </summary>
        private int _PrintXAxisPrintingLocation;
        public int PrintXAxisPrintingLocation
        {
            get => _PrintXAxisPrintingLocation;
            set => SetProperty(ref _PrintXAxisPrintingLocation, value);
        }
        /// <summary>
        /// Forwarded to the parent's PrintDataSpeedPrintingLocation whenever its value changes.
        /// </summary>
        private int _PrintDataSpeedPrintingLocation;
        public int PrintDataSpeedPrintingLocation
        {
            get => _PrintDataSpeedPrintingLocation;
            set => SetProperty(ref _PrintDataSpeedPrintingLocation, value);
        }

        /// <summary>
        /// Forwarded to the parent's PrintPageNumberPrintingLocation whenever its value changes.
        /// </summary>
        private int _PrintPageNumberPrintingLocation;
        public int PrintPageNumberPrintingLocation
        {
            get => _PrintPageNumberPrintingLocation;
            set => SetProperty(ref _PrintPageNumberPrintingLocation, value);
        }
        //フィード長
        private int _FeedLength = 30;
        /// <summary>
        /// Starts at 30, the same value the no-folder replay reset writes. Every change, including
        /// one made by Update, is forwarded to the parent's FeedLength.
        /// </summary>
        public int FeedLength {
            get => _FeedLength;
            set => SetProperty(ref _FeedLength, value);
        }
        //チャネル表示位置を変更可能か
        private Visibility _PrintChNamePositionVisibility= Visibility.Collapsed;
        /// <summary>
        /// Visible whenever the active set's header channel-name flag is on. That covers both
        /// "channel name only" and "text and channel name", because the header text flag is not
        /// checked.
        /// </summary>
        public Visibility PrintChNamePositionVisibility
        {
            get => _PrintChNamePositionVisibility;
            set => SetProperty(ref _PrintChNamePositionVisibility, value);
        }
        //チャネル表示位置
        private MainPageViewModel.ChNamePrintPositionEnum _ChNamePrintPosition;
        /// <summary>
        /// Loaded from the active set by Update, but never forwarded from here. The parent is
        /// changed only by the ChNamePosition* commands.
        /// </summary>
        public MainPageViewModel.ChNamePrintPositionEnum ChNamePrintPosition
        {
            get => _ChNamePrintPosition;
            set => SetProperty(ref _ChNamePrintPosition, value);
        }

        //チャネルマーク印刷
        private bool _PrintChMarkEnabled;
        /// <summary>
        /// Mirrors the active set's channel mark flag. It is not forwarded to the parent, which is
        /// changed only by the ChMark* commands.
        /// </summary>
        public bool PrintChMarkEnabled
        {
            get => _PrintChMarkEnabled;
            set => SetProperty(ref _PrintChMarkEnabled, value);
        }

        #endregion

        #region 印刷設定項目リボンボタンClickイベント
        /// <summary>
        /// Created lazily on first read and then reused, so the binding always gets the same
        /// command instance.
        /// </summary>
        private DelegateCommand<string> _ChangeAnnotationType;
        public DelegateCommand<string> ChangeAnnotationType
        {
            // The command has no can-execute predicate, so it is always enabled.
            get => _ChangeAnnotationType ?? (_ChangeAnnotationType = new DelegateCommand<string>(ExecuteChangeAnnotationType));
        }
        /// <summary>
        /// Each case writes the replay set when the parent is in Replay and the monitor set in
        /// every other state. A four-way choice is stored as two booleans: for example,
        /// "HeaderText" writes text=true and channel=false. No local property is set here; the
        /// panel refreshes only when the parent raises PropertyChanged and MainVM_PropertyChanged
        /// calls Update. A string that matches no case changes nothing.
        /// </summary>
        void ExecuteChangeAnnotationType(string AnnotationType)
        {
            switch (AnnotationType)
            {
                // The header cases write the text and channel-name pair: true/false, false/true,
                // true/true, false/false. Update decodes these pairs back into the four header
                // radio properties.
                case "HeaderText":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintHeaderTextEnableSaisei = true;
                        mainVM.PrintHeaderChannelNameEnableSaisei = false;
                    }
                    else
                    {
                        mainVM.PrintHeaderTextEnableMonitor = true;
                        mainVM.PrintHeaderChannelNameEnableMonitor = false;
                    }
                        break;
                case "HeaderChannelName":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintHeaderTextEnableSaisei = false;
                        mainVM.PrintHeaderChannelNameEnableSaisei = true;
                    }
                    else
                    {
                        mainVM.PrintHeaderTextEnableMonitor = false;
                        mainVM.PrintHeaderChannelNameEnableMonitor = true;
                    }
                    break;
                case "HeaderTextChannelName":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintHeaderTextEnableSaisei = true;
                        mainVM.PrintHeaderChannelNameEnableSaisei = true;
                    }
                    else
                    {
                        mainVM.PrintHeaderTextEnableMonitor = true;
                        mainVM.PrintHeaderChannelNameEnableMonitor = true;
                    }
                    break;
                // Clearing both flags is what makes Update select PrintHeaderOff and collapse
                // PrintChNamePositionVisibility.
                case "HeaderOFF":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintHeaderTextEnableSaisei = false;
                        mainVM.PrintHeaderChannelNameEnableSaisei = false;
                    }
                    else
                    {
                        mainVM.PrintHeaderTextEnableMonitor = false;
                        mainVM.PrintHeaderChannelNameEnableMonitor = false;
                    }
                    break;

                // Annotation has only one flag, so these two cases simply set it or clear it.
                case "AnnotationText":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintAnnotationTextEnableSaisei = true;
                    }
                    else
                    {
                        mainVM.PrintAnnotationTextEnableMonitor = true;
                    }
                    break;
                case "AnnotationOFF":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintAnnotationTextEnableSaisei = false;
                    }
                    else
                    {
                        mainVM.PrintAnnotationTextEnableMonitor = false;
                    }
                    break;

                // The footer cases mirror the header cases, using the footer text flag and the
                // Y-axis scale flag.
                case "FooterText":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintFooterTextEnableSaisei = true;
                        mainVM.PrintFooterScaleEnableSaisei= false;
                    }
                    else
                    {
                        mainVM.PrintFooterTextEnableMonitor = true;
                        mainVM.PrintFooterScaleEnableMonitor = false;
                    }
                    break;
                case "FooterYAxisScale":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintFooterTextEnableSaisei = false;
                        mainVM.PrintFooterScaleEnableSaisei = true;
                    }
                    else
                    {
                        mainVM.PrintFooterTextEnableMonitor = false;
                        mainVM.PrintFooterScaleEnableMonitor = true;
                    }
                    break;
                case "FooterTextYAxisScale":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintFooterTextEnableSaisei = true;
                        mainVM.PrintFooterScaleEnableSaisei = true;
                    }
                    else
                    {
                        mainVM.PrintFooterTextEnableMonitor = true;
                        mainVM.PrintFooterScaleEnableMonitor = true;
                    }
                    break;
                case "FooterOFF":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintFooterTextEnableSaisei = false;
                        mainVM.PrintFooterScaleEnableSaisei = false;
                    }
                    else
                    {
                        mainVM.PrintFooterTextEnableMonitor = false;
                        mainVM.PrintFooterScaleEnableMonitor = false;
                    }
                    break;

                // Each grid case stores one GridPatterTypeEnum value, which Update copies back
                // unchanged into PrintGridPattern.
                case "Grid10mm":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintGridPatternSaisei = RAPrinter.GridPatterTypeEnum.P10mm;
                    }
                    else
                    {
                        mainVM.PrintGridPatternMonitor = RAPrinter.GridPatterTypeEnum.P10mm;
                    }
                    break;

                case "Grid10mmSTD":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintGridPatternSaisei = RAPrinter.GridPatterTypeEnum.P10mmSTD;
                    }
                    else
                    {
                        mainVM.PrintGridPatternMonitor = RAPrinter.GridPatterTypeEnum.P10mmSTD;
                    }
                    break;
                case "Grid5mm":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintGridPatternSaisei = RAPrinter.GridPatterTypeEnum.P5mm;
                    }
                    else
                    {
                        mainVM.PrintGridPatternMonitor = RAPrinter.GridPatterTypeEnum.P5mm;
                    }
                    break;
                case "Grid5mmSTD":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintGridPatternSaisei = RAPrinter.GridPatterTypeEnum.P5mmSTD;
                    }
                    else
                    {
                        mainVM.PrintGridPatternMonitor = RAPrinter.GridPatterTypeEnum.P5mmSTD;
                    }
                    break;
                case "GridOFF":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintGridPatternSaisei = RAPrinter.GridPatterTypeEnum.OFF;
                    }
                    else
                    {
                        mainVM.PrintGridPatternMonitor = RAPrinter.GridPatterTypeEnum.OFF;
                    }
                    break;

                // The date and record-name cases encode the four choices as two flags. Any choice
                // except "DateRecordNameOFF" leaves at least one flag on, which enables the
                // date/record-name location choice in Update.
                case "DateON":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintDateEnableSaisei = true;
                        mainVM.PrintRecordNameEnableSaisei = false;
                    }
                    else
                    {
                        mainVM.PrintDateEnableMonitor = true;
                        mainVM.PrintRecordNameEnableMonitor = false;
                    }
                    break;
                case "RecordNameON":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintDateEnableSaisei = false;
                        mainVM.PrintRecordNameEnableSaisei = true;
                    }
                    else
                    {
                        mainVM.PrintDateEnableMonitor = false;
                        mainVM.PrintRecordNameEnableMonitor = true;
                    }
                    break;
                case "DateRecordNameON":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintDateEnableSaisei = true;
                        mainVM.PrintRecordNameEnableSaisei = true;
                    }
                    else
                    {
                        mainVM.PrintDateEnableMonitor = true;
                        mainVM.PrintRecordNameEnableMonitor = true;
                    }
                    break;
                case "DateRecordNameOFF":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintDateEnableSaisei = false;
                        mainVM.PrintRecordNameEnableSaisei = false;
                    }
                    else
                    {
                        mainVM.PrintDateEnableMonitor = false;
                        mainVM.PrintRecordNameEnableMonitor = false;
                    }
                    break;

                // Trigger mark on/off. The same flag decides
                // PrintTriggerMarkPrintingLocationEnable.
                case "TriggerMarkON":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintTriggerMarkEnableSaisei = true;
                    }
                    else
                    {
                        mainVM.PrintTriggerMarkEnableMonitor = true;
                    }
                    break;
                case "TriggerMarkOFF":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintTriggerMarkEnableSaisei = false;
                    }
                    else
                    {
                        mainVM.PrintTriggerMarkEnableMonitor = false;
                    }
                    break;

                // X-axis on/off. The same flag decides PrintXAxisPrintingLocationEnable.
                case "XAxsisON":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintXAxsisEnableSaisei = true;
                    }
                    else
                    {
                        mainVM.PrintXAxsisEnableMonitor = true;
                    }
                    break;
                case "XAxsisOFF":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintXAxsisEnableSaisei = false;
                    }
                    else
                    {
                        mainVM.PrintXAxsisEnableMonitor = false;
                    }
                    break;

                // Data speed is stored as an enum rather than a boolean, so location enabling in
                // Update tests it against OFF.
                case "DataSpeedTypeON":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintDataSpeedTypeSaisei = RAPrinter.PrintDataSpeedType.ON;
                    }
                    else
                    {
                        mainVM.PrintDataSpeedTypeMonitor = RAPrinter.PrintDataSpeedType.ON;
                    }
                    break;
                case "DataSpeedTypeOFF":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintDataSpeedTypeSaisei = RAPrinter.PrintDataSpeedType.OFF;
                    }
                    else
                    {
                        mainVM.PrintDataSpeedTypeMonitor = RAPrinter.PrintDataSpeedType.OFF;
                    }
                    break;


                // Only the channel-name position is set here. Whether the position choice is
                // visible depends on the header channel-name flag.
                case "ChNamePositionCenter":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintChNamePositionSaisei = MainPageViewModel.ChNamePrintPositionEnum.Center;
                    }
                    else
                    {
                        mainVM.PrintChNamePositionMonitor = MainPageViewModel.ChNamePrintPositionEnum.Center;
                    }
                    break;
                case "ChNamePositionZeroPoint":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintChNamePositionSaisei = MainPageViewModel.ChNamePrintPositionEnum.ZeroPoint;
                    }
                    else
                    {
                        mainVM.PrintChNamePositionMonitor = MainPageViewModel.ChNamePrintPositionEnum.ZeroPoint;
                    }
                    break;



                // Channel mark on/off, written to the active set and mirrored into
                // PrintChMarkEnabled by Update.
                case "ChMarkON":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintChMarkEnabledSaisei = true;
                    }
                    else
                    {
                        mainVM.PrintChMarkEnabledMonitor = true;
                    }
                    break;

                case "ChMarkOFF":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintChMarkEnabledSaisei = false;
                    }
                    else
                    {
                        mainVM.PrintChMarkEnabledMonitor = false;
                    }
                    break;

                // The page number cases pick Left, Center, Right or OFF. Any value except OFF
                // enables the page number location choice.
                case "PageNoLeft":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintPageNumberSaisei = RAPrinter.PrintPageNumberType.Left;
                    }
                    else
                    {
                        mainVM.PrintPageNumberMonitor = RAPrinter.PrintPageNumberType.Left;
                    }
                    break;

                case "PageNoCenter":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintPageNumberSaisei = RAPrinter.PrintPageNumberType.Center;
                    }
                    else
                    {
                        mainVM.PrintPageNumberMonitor = RAPrinter.PrintPageNumberType.Center;
                    }
                    break;

                case "PageNoRight":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintPageNumberSaisei = RAPrinter.PrintPageNumberType.Right;
                    }
                    else
                    {
                        mainVM.PrintPageNumberMonitor = RAPrinter.PrintPageNumberType.Right;
                    }
                    break;

                case "PageNoOff":
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        mainVM.PrintPageNumberSaisei = RAPrinter.PrintPageNumberType.OFF;
                    }
                    else
                    {
                        mainVM.PrintPageNumberMonitor = RAPrinter.PrintPageNumberType.OFF;
                    }
                    break;
            }
        }
        #endregion

        #region 初期化処理
        /// <summary>
        /// 初期化処理
        /// </summary>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            //親ビューモデルの受け取り
            mainVM = mainPageViewModel;
            //親ビューモデルからのイベントを受けるようにする
            mainVM.PropertyChanged += MainVM_PropertyChanged;
            //親ビューモデルへの更新イベントを受けるようにする
            this.PropertyChanged += UctlSettingPrintInfoViewModel_PropertyChanged;
        }
        #endregion

        #region 親ビューモデルからのイベント受信
        /// <summary>
        /// Refreshes the panel from the parent. Setting changes refresh it only while the panel is
        /// actually showing, and navigation changes also toggle the parent's initialize-button
        /// visibility.
        /// </summary>
        private void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Any change to a setting in either set, to the display state, or to the replay
                // folder triggers a full Update. The panel can be showing either set, and a
                // display-state or folder change can switch which branch of Update applies.
                case "PrintHeaderTextEnableMonitor":
                case "PrintHeaderChannelNameEnableMonitor":
                case "PrintAnnotationTextEnableMonitor":
                case "PrintFooterTextEnableMonitor":
                case "PrintFooterScaleEnableMonitor":
                case "PrintGridPatternMonitor":
                case "PrintDateEnableMonitor":
                case "PrintRecordNameEnableMonitor":
                case "PrintTriggerMarkEnableMonitor":
                case "PrintXAxsisEnableMonitor":
                case "PrintDataSpeedTypeMonitor":
                case "PrintHeaderTextEnableSaisei":
                case "PrintHeaderChannelNameEnableSaisei":
                case "PrintAnnotationTextEnableSaisei":
                case "PrintFooterTextEnableSaisei":
                case "PrintFooterScaleEnableSaisei":
                case "PrintGridPatternSaisei":
                case "PrintDateEnableSaisei":
                case "PrintRecordNameEnableSaisei":
                case "PrintTriggerMarkEnableSaisei":
                case "PrintXAxsisEnableSaisei":
                case "PrintDataSpeedTypeSaisei":
                // A change between Replay and another state makes Update switch from one set to
                // the other.
                case "GUIDisplayState":
                // This name decides whether the replay branch of Update shows stored values or
                // resets everything, so a change to it must trigger a refresh.
                case "RecDataSelectedFolderName":
                case "PrintDateRecordNamePrintingLocation":
                case "PrintTriggerMarkPrintingLocation":
                case "PrintXAxisPrintingLocation":
                case "PrintDataSpeedPrintingLocation":
                case "FeedLengthMonitor":
                case "FeedLengthSaisei":
                case "PrintChNamePositionMonitor":
                case "PrintChNamePositionSaisei":
                case "PrintChMarkEnabledMonitor":
                case "PrintChMarkEnabledSaisei":
                case "PrintPageNumberMonitor":
                case "PrintPageNumberSaisei":
                case "PrintPageNumberPrintingLocationMonitor":
                case "PrintPageNumberPrintingLocationSaisei":
                    //印刷設定画面が表示されているならば
                    if ((mainVM.VisibilitySettingKiroku == Visibility.Visible)
                        && (mainVM.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_Printer)
                        && (mainVM.SettingPrinterPivotSelectedIndex == Constant.SettingPrinterPivotIndex_Printing))
                    {
                        Update();
                    }
                    break;
                // Opening the settings view refreshes the panel only when both pivots are already
                // on the printing page.
                case "VisibilitySettingKiroku":
                    //印刷設定画面を開いたならば
                    if ((mainVM.VisibilitySettingKiroku == Visibility.Visible)
                        && (mainVM.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_Printer)
                        && (mainVM.SettingPrinterPivotSelectedIndex == Constant.SettingPrinterPivotIndex_Printing))
                    {
                        Update();
                    }
                    break;
                // Visibility is not checked here. Arriving on the printer pivot with the printing
                // tab selected shows the initialize button and refreshes, and any other pivot
                // hides that button.
                case "KirokuPivotSelectedIndex":
                    //印刷設定画面を開いたならば
                    if ((mainVM.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_Printer)
                        && (mainVM.SettingPrinterPivotSelectedIndex == Constant.SettingPrinterPivotIndex_Printing))
                    {
                        mainVM.SettingPrintInitializeButtonVisibility = Visibility.Visible;
                        Update();
                    }
                    else
                    {
                        mainVM.SettingPrintInitializeButtonVisibility = Visibility.Collapsed;
                    }
                    break;
                // Only the printer pivot index is checked here, so choosing the printing tab shows
                // the initialize button and refreshes even if the outer pivot is elsewhere.
                case "SettingPrinterPivotSelectedIndex":
                    //印刷設定画面を開いたならば
                    if (mainVM.SettingPrinterPivotSelectedIndex == Constant.SettingPrinterPivotIndex_Printing)
                    {
                        mainVM.SettingPrintInitializeButtonVisibility = Visibility.Visible;
                        Update();
                    }
                    else
                    {
                        mainVM.SettingPrintInitializeButtonVisibility = Visibility.Collapsed;
                    }
                    break;
            }
        }
        #endregion

        #region 親ビューモデルへの更新
        //印刷日時・フォルダ名印刷位置変更イベント
        private void UctlSettingPrintInfoViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards only the five location integers and FeedLength to the parent. The
            // radio-style booleans are never forwarded, because they change only through the
            // commands. Update itself sets these properties, so each value it changes is also
            // pushed back to the parent.
            switch (e.PropertyName)
            {
                // 各印刷表示領域への印刷位置を本体に入力
                case "PrintDateRecordNamePrintingLocation":
                    // Writes the parent property without a suffix; which set it lands in is for
                    // the parent to decide. If that raises a matching parent event while the panel
                    // is showing, Update runs again. The values then already match, so SetProperty
                    // raises nothing further.
                    mainVM.PrintDateRecordNamePrintingLocation = PrintDateRecordNamePrintingLocation;
                    break;
                case "PrintTriggerMarkPrintingLocation":
                    mainVM.PrintTriggerMarkPrintingLocation = PrintTriggerMarkPrintingLocation;
                    break;
                case "PrintXAxisPrintingLocation":
                    mainVM.PrintXAxisPrintingLocation = PrintXAxisPrintingLocation;
                    break;
                case "PrintDataSpeedPrintingLocation":
                    mainVM.PrintDataSpeedPrintingLocation = PrintDataSpeedPrintingLocation;
                    break;
                // FeedLength is forwarded the same way. The replay reset setting it to 30
                // therefore writes 30 to the parent as well, when the value was different.
                case "FeedLength":
                    mainVM.FeedLength = FeedLength;
                    break;
                // Page number location is forwarded like the other location values.
                case "PrintPageNumberPrintingLocation":
                    mainVM.PrintPageNumberPrintingLocation = PrintPageNumberPrintingLocation;
                    break;
            }
        }
        #endregion


        #region "更新処理"
        /// <summary>
        /// Rebuilds every panel property from the active set: the replay set when the parent is in
        /// Replay, otherwise the monitor set. With no replay folder selected, it resets to an
        /// all-off state instead. Each assignment goes through SetProperty, so only values that
        /// actually change raise events.
        /// </summary>
        private void Update()
        {
            // 再生中の場合
            if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // 再生対象のフォルダが無い場合
                if (mainVM.RecDataSelectedFolderName == String.Empty)
                {
                    // With no folder to replay, every radio group is forced onto its "off" choice
                    // and every single flag is cleared.
                    PrintHeaderTextEnable = false;// "印刷日時のみ"
                    PrintHeaderChannelNameEnable = false;// "チャネル名のみ"
                    PrintHeaderTextChannelNameEnable = false;// "印刷日時とチャネル名"
                    PrintHeaderOff = true;// "印刷しない"
                    // The channel-name position choice is hidden and its value set back to Center.
                    PrintChNamePositionVisibility = Visibility.Collapsed;
                    ChNamePrintPosition = MainPageViewModel.ChNamePrintPositionEnum.Center;

                    PrintAnnotationTextEnable = false;// "注釈を印刷する"
                    PrintAnnotationOff = true;// "印刷しない"

                    PrintFooterTextEnable = false;// "印刷日時のみ"
                    PrintFooterScaleEnable = false;// "Y軸目盛のみ"
                    PrintFooterTextScaleEnable = false;// "印刷日時とY軸目盛"
                    PrintFooterOff = true;// "印刷しない"

                    PrintGridPattern = RAPrinter.GridPatterTypeEnum.OFF;

                    PrintDateEnable = false;// "印刷日時のみ"
                    PrintRecordNameEnable = false;// "記録ファイル名のみ"
                    PrintDateRecordNameEnable = false;// "印刷日時と記録ファイル名"
                    PrintDateRecordNameOFF = true;// "印刷しない"

                    PrintTriggerMarkEnable = false;// "印刷する"

                    PrintXAxsisEnable = false;// "印刷する"

                    PrintDataSpeedType = RAPrinter.PrintDataSpeedType.OFF;// "印刷しない"

                    PrintPageNumberType = RAPrinter.PrintPageNumberType.OFF;

                    // All five location choices are disabled because nothing is set to print.
                    PrintDateRecordNamePrintingLocationEnable = false;
                    PrintTriggerMarkPrintingLocationEnable = false;
                    PrintXAxisPrintingLocationEnable = false;
                    PrintDataSpeedPrintingLocationEnable = false;
                    PrintPageNumberPrintingLocationEnable = false;

                    // The location values are still loaded from the replay set, so the stored
                    // choices reappear once a folder is selected. This happens even though their
                    // selectors are disabled.
                    PrintDateRecordNamePrintingLocation = mainVM.PrintDateRecordNamePrintingLocationSaisei;
                    PrintTriggerMarkPrintingLocation = mainVM.PrintTriggerMarkPrintingLocationSaisei;
                    PrintXAxisPrintingLocation = mainVM.PrintXAxisPrintingLocationSaisei;
                    PrintDataSpeedPrintingLocation = mainVM.PrintDataSpeedPrintingLocationSaisei;
                    PrintPageNumberPrintingLocation = mainVM.PrintPageNumberPrintingLocationSaisei;

                    // Fixed reset value, which also matches the field's starting value. It is
                    // forwarded to the parent through this object's PropertyChanged handler.
                    FeedLength = 30;

                    PrintChMarkEnabled = false;
                    // Return early so the replay-set copy below never runs for an empty folder.
                    return;
                }
                else
                {

                    // Decodes the two replay header flags into a single radio choice. For example,
                    // text=true and channel=true gives false, false, true, false across the four
                    // header properties.
                    PrintHeaderTextEnable = mainVM.PrintHeaderTextEnableSaisei && !mainVM.PrintHeaderChannelNameEnableSaisei;// "印刷日時"
                    PrintHeaderChannelNameEnable = !mainVM.PrintHeaderTextEnableSaisei && mainVM.PrintHeaderChannelNameEnableSaisei;// "指定チャネル名"
                    PrintHeaderTextChannelNameEnable = mainVM.PrintHeaderTextEnableSaisei && mainVM.PrintHeaderChannelNameEnableSaisei;// "印刷日時と指定チャネル名"
                    PrintHeaderOff = !mainVM.PrintHeaderTextEnableSaisei && !mainVM.PrintHeaderChannelNameEnableSaisei;// "印刷しない"
                    // Depends only on the channel-name flag, so it is visible for both
                    // channel-name choices.
                    PrintChNamePositionVisibility =( mainVM.PrintHeaderChannelNameEnableSaisei ? Visibility.Visible : Visibility.Collapsed);
                    ChNamePrintPosition = mainVM.PrintChNamePositionSaisei;


                    // Assigned as complements, so exactly one annotation choice is selected.
                    PrintAnnotationTextEnable = mainVM.PrintAnnotationTextEnableSaisei;// "注釈を印刷する"
                    PrintAnnotationOff = !mainVM.PrintAnnotationTextEnableSaisei;// "印刷しない"

                    // Footer decoding follows the same pattern as the header, using the footer
                    // text flag and the scale flag.
                    PrintFooterTextEnable = mainVM.PrintFooterTextEnableSaisei && !mainVM.PrintFooterScaleEnableSaisei;// "印刷日時のみ"
                    PrintFooterScaleEnable = !mainVM.PrintFooterTextEnableSaisei && mainVM.PrintFooterScaleEnableSaisei;// "Y軸目盛のみ"
                    PrintFooterTextScaleEnable = mainVM.PrintFooterTextEnableSaisei && mainVM.PrintFooterScaleEnableSaisei;// "印刷日時とY軸目盛"
                    PrintFooterOff = !mainVM.PrintFooterTextEnableSaisei && !mainVM.PrintFooterScaleEnableSaisei;// "印刷しない"

                    // Copied without any mapping.
                    PrintGridPattern = mainVM.PrintGridPatternSaisei;

                    // Date/record-name decoding: for example, date=true and record=false selects
                    // only PrintDateEnable.
                    PrintDateEnable = mainVM.PrintDateEnableSaisei && !mainVM.PrintRecordNameEnableSaisei;// "印刷日時のみ"
                    PrintRecordNameEnable = !mainVM.PrintDateEnableSaisei && mainVM.PrintRecordNameEnableSaisei;// "記録ファイル名のみ"
                    PrintDateRecordNameEnable = mainVM.PrintDateEnableSaisei && mainVM.PrintRecordNameEnableSaisei;// "印刷日時と記録ファイル名"
                    PrintDateRecordNameOFF = !mainVM.PrintDateEnableSaisei && !mainVM.PrintRecordNameEnableSaisei;// "印刷しない"

                    PrintTriggerMarkEnable = mainVM.PrintTriggerMarkEnableSaisei;// "印刷する"

                    PrintXAxsisEnable = mainVM.PrintXAxsisEnableSaisei;// "印刷する"

                    PrintDataSpeedType = mainVM.PrintDataSpeedTypeSaisei;// "印刷記録"

                    //各プロパティ変更に合わせて印刷位置が表示するか決める
                    // 注釈欄の印刷位置選択肢の表示有無を入力
                    PrintDateRecordNamePrintingLocationEnable = mainVM.PrintDateEnableSaisei || mainVM.PrintRecordNameEnableSaisei;
                    // Each location selector is enabled only when its item is printed. The
                    // date/record one (just above) uses OR, so it is on for any of the three
                    // non-off choices.
                    PrintTriggerMarkPrintingLocationEnable = mainVM.PrintTriggerMarkEnableSaisei;
                    PrintXAxisPrintingLocationEnable = mainVM.PrintXAxsisEnableSaisei;
                    // Data speed and page number are enums, so they are tested against OFF.
                    PrintDataSpeedPrintingLocationEnable = mainVM.PrintDataSpeedTypeSaisei != RAPrinter.PrintDataSpeedType.OFF;
                    PrintPageNumberPrintingLocationEnable = mainVM.PrintPageNumberSaisei != RAPrinter.PrintPageNumberType.OFF;
                    // 印刷位置末尾の表示
                    PrintDateRecordNamePrintingLocation = mainVM.PrintDateRecordNamePrintingLocationSaisei;
                    // Location values are loaded from the replay set and then forwarded to the
                    // parent by this object's PropertyChanged handler.
                    PrintTriggerMarkPrintingLocation = mainVM.PrintTriggerMarkPrintingLocationSaisei;
                    PrintXAxisPrintingLocation = mainVM.PrintXAxisPrintingLocationSaisei;
                    PrintDataSpeedPrintingLocation = mainVM.PrintDataSpeedPrintingLocationSaisei;

                    // Feed length is taken from the replay set, replacing the reset value of 30.
                    FeedLength = mainVM.FeedLengthSaisei;

                    // Channel mark flag taken from the replay set.
                    PrintChMarkEnabled = mainVM.PrintChMarkEnabledSaisei;

                    // Page number location is set before the page number type, and both come from
                    // the replay set.
                    PrintPageNumberPrintingLocation = mainVM.PrintPageNumberPrintingLocationSaisei;
                    PrintPageNumberType = mainVM.PrintPageNumberSaisei;
                }
            }
            // 停止中の場合
            else
            {

                // Every state other than Replay uses the monitor set. This branch has no
                // empty-folder check, so it always shows the stored values.
                PrintHeaderTextEnable = mainVM.PrintHeaderTextEnableMonitor && !mainVM.PrintHeaderChannelNameEnableMonitor;// "印刷日時"
                PrintHeaderChannelNameEnable = !mainVM.PrintHeaderTextEnableMonitor && mainVM.PrintHeaderChannelNameEnableMonitor;// "指定チャネル名"
                PrintHeaderTextChannelNameEnable = mainVM.PrintHeaderTextEnableMonitor && mainVM.PrintHeaderChannelNameEnableMonitor;// "印刷日時と指定チャネル名"
                PrintHeaderOff = !mainVM.PrintHeaderTextEnableMonitor && !mainVM.PrintHeaderChannelNameEnableMonitor;// "印刷しない"
                // As in the replay branch, only the channel-name flag decides visibility.
                PrintChNamePositionVisibility = (mainVM.PrintHeaderChannelNameEnableMonitor ? Visibility.Visible : Visibility.Collapsed);
                ChNamePrintPosition = mainVM.PrintChNamePositionMonitor;


                // Annotation text and annotation off are complements of one monitor flag.
                PrintAnnotationTextEnable = mainVM.PrintAnnotationTextEnableMonitor;// "注釈を印刷する"
                PrintAnnotationOff = !mainVM.PrintAnnotationTextEnableMonitor;// "印刷しない"

                // Footer radio choice decoded from the monitor footer text and scale flags.
                PrintFooterTextEnable = mainVM.PrintFooterTextEnableMonitor && !mainVM.PrintFooterScaleEnableMonitor;// "印刷日時のみ"
                PrintFooterScaleEnable = !mainVM.PrintFooterTextEnableMonitor && mainVM.PrintFooterScaleEnableMonitor;// "Y軸目盛のみ"
                PrintFooterTextScaleEnable = mainVM.PrintFooterTextEnableMonitor && mainVM.PrintFooterScaleEnableMonitor;// "印刷日時とY軸目盛"
                PrintFooterOff = !mainVM.PrintFooterTextEnableMonitor && !mainVM.PrintFooterScaleEnableMonitor;// "印刷しない"

                // Grid pattern copied unchanged from the monitor set.
                PrintGridPattern = mainVM.PrintGridPatternMonitor;

                // Date/record-name radio choice decoded from the two monitor flags.
                PrintDateEnable = mainVM.PrintDateEnableMonitor && !mainVM.PrintRecordNameEnableMonitor;// "印刷日時のみ"
                PrintRecordNameEnable = !mainVM.PrintDateEnableMonitor && mainVM.PrintRecordNameEnableMonitor;// "記録ファイル名のみ"
                PrintDateRecordNameEnable = mainVM.PrintDateEnableMonitor && mainVM.PrintRecordNameEnableMonitor;// "印刷日時と記録ファイル名"
                PrintDateRecordNameOFF = !mainVM.PrintDateEnableMonitor && !mainVM.PrintRecordNameEnableMonitor;// "印刷しない"

                PrintTriggerMarkEnable = mainVM.PrintTriggerMarkEnableMonitor;// "印刷する"

                PrintXAxsisEnable = mainVM.PrintXAxsisEnableMonitor;// "印刷する"

                PrintDataSpeedType = mainVM.PrintDataSpeedTypeMonitor;// "印刷記録"

                //各プロパティ変更に合わせて印刷位置が表示するか決める
                // 注釈欄の印刷位置選択肢の表示有無を入力
                PrintDateRecordNamePrintingLocationEnable = mainVM.PrintDateEnableMonitor || mainVM.PrintRecordNameEnableMonitor;
                // Location selectors are enabled from the monitor flags, following the same rules
                // as the replay branch.
                PrintTriggerMarkPrintingLocationEnable = mainVM.PrintTriggerMarkEnableMonitor;
                PrintXAxisPrintingLocationEnable = mainVM.PrintXAxsisEnableMonitor;
                PrintDataSpeedPrintingLocationEnable = mainVM.PrintDataSpeedTypeMonitor != RAPrinter.PrintDataSpeedType.OFF;
                PrintPageNumberPrintingLocationEnable = mainVM.PrintPageNumberMonitor != RAPrinter.PrintPageNumberType.OFF;
                // 印刷位置末尾の表示
                PrintDateRecordNamePrintingLocation = mainVM.PrintDateRecordNamePrintingLocationMonitor;
                // Location values come from the monitor set and are forwarded to the parent when
                // they change.
                PrintTriggerMarkPrintingLocation = mainVM.PrintTriggerMarkPrintingLocationMonitor;
                PrintXAxisPrintingLocation = mainVM.PrintXAxisPrintingLocationMonitor;
                PrintDataSpeedPrintingLocation = mainVM.PrintDataSpeedPrintingLocationMonitor;
                // Feed length comes from the monitor set and is forwarded to the parent's
                // FeedLength when it changes.
                FeedLength = mainVM.FeedLengthMonitor;
                PrintChMarkEnabled = mainVM.PrintChMarkEnabledMonitor;

                // Page number location is set before the page number type, as in the replay
                // branch.
                PrintPageNumberPrintingLocation = mainVM.PrintPageNumberPrintingLocationMonitor;
                PrintPageNumberType = mainVM.PrintPageNumberMonitor;
            }
        }
        #endregion
    }
}
