/*
 * Holds the bindable state behind the main page: media-copy panel visibilities, record list data,
 * graph and scale settings, data-transfer settings, storage folders, background colours,
 * print-control values and sheet settings. Most setters go through Prism's SetProperty so bound
 * views are notified. Several getters pick between a monitor set and a replay set of values by
 * reading GUIDisplayState, so the result changes when the display state changes. SetCopyMode and
 * the background-colour setters write several properties at once, so the view always sees a
 * consistent group. ControlModeChange and CoreWindow_Activated react to outside events by updating
 * this shared state.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using Prism.Windows.Navigation;
using Windows.Storage;
using RA3100FileConverterWPF;
using Windows.ApplicationModel.Core;
using Windows.UI;
using Windows.UI.Core;
using System.Xml.Serialization;
using Windows.Storage.AccessCache;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Media;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Net;
using Windows.Networking;
using Windows.Networking.Sockets;
using Windows.Storage.Streams;
using Windows.Media.Playback;
using ICSharpCode.SharpZipLib.Zip;
using UwpGBM;
using Windows.Graphics.Printing;
using Windows.UI.Xaml.Printing;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Popups;
using Omniace.Models;
using Omniace.UserControls;
using DataGridSb = System.Text.StringBuilder;
using DataGridSimpleWkInf = Omniace.Models.SimpleRecordDataInfoForList;
namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase //代替bind Viewmodel
    {
        #region プロパティ

        public Visibility MediaCopyPdfVisibility_DownloadButton
        {
            get
            {
                return _MediaCopyPdfVisibility_DownloadButton;
            }
            set
            {
                // SetProperty stores the value and raises PropertyChanged only when the new value
                // differs from the stored one under the default equality comparer, so setting the
                // same Visibility twice does not notify the view again.
                SetProperty(ref _MediaCopyPdfVisibility_DownloadButton, value);
            }
        }
        public Visibility MediaCopyPdfVisibility_ImportExportButton
        {
            get
            {
                return _MediaCopyPdfVisibility_ImportExportButton;
            }
            set
            {
                SetProperty(ref _MediaCopyPdfVisibility_ImportExportButton, value);
            }
        }
        /// <summary>
        /// The type is an enum nested in the UctlSettingPrintDet user control, so this value is
        /// shared directly with that control's print-selection logic.
        /// </summary>
        public UserControls.UctlSettingPrintDet.enPrintSelect MediaCopyPrintSelect
        {
            get 
            {
                return _MediaCopyPrintSelect;
            }
            set
            {
                SetProperty(ref _MediaCopyPrintSelect, value);
            }
        }
        public Visibility ListUpdateVisibility
        {
            get
            {
                return _ListUpdateVisibility;
            }
            set
            {
                SetProperty(ref _ListUpdateVisibility, value);
            }
        }
        public bool ListUpdateEnable
        {
            get
            {
                return _ListUpdateEnable;
            }
            set
            {
                SetProperty(ref _ListUpdateEnable, value);
            }
        }
        public string ThisMachineName
        {
            get
            {
                return _ThisMachineName;
            }
            set
            {
                SetProperty(ref _ThisMachineName, value);
            }
        }

        public string MediaName
        {
            get
            {
                return _MediaName;
            }
            set
            {
                SetProperty(ref _MediaName, value);
            }
        }
        /// <summary>
        /// Sets all seven media-copy panel visibilities from one mode so that the view never shows
        /// a mix of states. Calling it with the mode already in effect rewrites the same values,
        /// and SetProperty-based setters then raise no change.
        /// </summary>
        public void SetCopyMode(MediaCopyModeEnum inMediaCopyMode)
        {
            // The mode is stored before the switch, so even a value that falls into the default
            // branch is remembered while the visibilities stay as they were.
            MediaCopyMode = inMediaCopyMode;
            switch (MediaCopyMode)
            {
                // Any enum value not listed below changes no visibility; the panels keep whatever
                // the previous call set.
                default:
                    break;
                // None shows only the "none" panel and collapses every other panel, including the
                // print-text one.
                case MediaCopyModeEnum.None:
                    {
                        MediaCopyNoneVisibility = Visibility.Visible;
                        MediaCopyRecordVisibility = Visibility.Collapsed;
                        MediaCopyImageVisibility = Visibility.Collapsed;
                        MediaCopyPrintTextVisibility = Visibility.Collapsed;
                        MediaCopyConfigVisibility = Visibility.Collapsed;
                        MediaCopyCsvVisibility = Visibility.Collapsed;
                        MediaCopyPdfVisibility = Visibility.Collapsed;
                    }
                    break;
                // Record, Image, Config, Csv and Pdf all produce the same pattern: everything
                // visible except the None and PrintText panels. For example, SetCopyMode(Csv)
                // leaves the Record, Image, Config, Csv and Pdf panels visible, not only the Csv
                // panel.
                case MediaCopyModeEnum.Record:
                    {
                        MediaCopyNoneVisibility = Visibility.Collapsed;
                        MediaCopyRecordVisibility = Visibility.Visible;
                        MediaCopyImageVisibility = Visibility.Visible;
                        MediaCopyPrintTextVisibility = Visibility.Collapsed;
                        MediaCopyConfigVisibility = Visibility.Visible;
                        MediaCopyCsvVisibility = Visibility.Visible;
                        MediaCopyPdfVisibility = Visibility.Visible;
                    }
                    break;
                case MediaCopyModeEnum.Image:
                    {
                        MediaCopyNoneVisibility = Visibility.Collapsed;
                        MediaCopyRecordVisibility = Visibility.Visible;
                        MediaCopyImageVisibility = Visibility.Visible;
                        MediaCopyPrintTextVisibility = Visibility.Collapsed;
                        MediaCopyConfigVisibility = Visibility.Visible;
                        MediaCopyCsvVisibility = Visibility.Visible;
                        MediaCopyPdfVisibility = Visibility.Visible;
                    }
                    break;
                // PrintText is the only mode that shows the print-text panel, and it hides every
                // other panel, so it is exclusive in the same way None is.
                case MediaCopyModeEnum.PrintText:
                    {
                        MediaCopyNoneVisibility = Visibility.Collapsed;
                        MediaCopyRecordVisibility = Visibility.Collapsed;
                        MediaCopyImageVisibility = Visibility.Collapsed;
                        MediaCopyPrintTextVisibility = Visibility.Visible;
                        MediaCopyConfigVisibility = Visibility.Collapsed;
                        MediaCopyCsvVisibility = Visibility.Collapsed;
                        MediaCopyPdfVisibility = Visibility.Collapsed;
                    }
                    break;
                case MediaCopyModeEnum.Config:
                    {
                        MediaCopyNoneVisibility = Visibility.Collapsed;
                        MediaCopyRecordVisibility = Visibility.Visible;
                        MediaCopyImageVisibility = Visibility.Visible;
                        MediaCopyPrintTextVisibility = Visibility.Collapsed;
                        MediaCopyConfigVisibility = Visibility.Visible;
                        MediaCopyCsvVisibility = Visibility.Visible;
                        MediaCopyPdfVisibility = Visibility.Visible;
                    }
                    break;
                case MediaCopyModeEnum.Csv:
                    {
                        MediaCopyNoneVisibility = Visibility.Collapsed;
                        MediaCopyRecordVisibility = Visibility.Visible;
                        MediaCopyImageVisibility = Visibility.Visible;
                        MediaCopyPrintTextVisibility = Visibility.Collapsed;
                        MediaCopyConfigVisibility = Visibility.Visible;
                        MediaCopyCsvVisibility = Visibility.Visible;
                        MediaCopyPdfVisibility = Visibility.Visible;
                    }
                    break;
                case MediaCopyModeEnum.Pdf:
                    {
                        MediaCopyNoneVisibility = Visibility.Collapsed;
                        MediaCopyRecordVisibility = Visibility.Visible;
                        MediaCopyImageVisibility = Visibility.Visible;
                        MediaCopyPrintTextVisibility = Visibility.Collapsed;
                        MediaCopyConfigVisibility = Visibility.Visible;
                        MediaCopyCsvVisibility = Visibility.Visible;
                        MediaCopyPdfVisibility = Visibility.Visible;
                    }
                    break;
            }
        }
        /// <summary>
        /// These counters are plain auto-properties and raise no PropertyChanged, so a bound view
        /// does not refresh when they change.
        /// </summary>
        public int MediaRecordDataCount { get; set; }
        public int ImageCount { get; set; }
        public int MediaImageCount { get; set; }
        public int MediaPrintCount { get; set; }


        /// <summary>
        /// Replacing the whole collection notifies through SetProperty; adding or removing items is
        /// reported by the ObservableCollection itself and does not pass through this setter.
        /// </summary>
        public ObservableCollection<SimpleRecordDataInfoForList> RecordDataInfos
        {
            get
            {
                return _RecordDataInfos;
            }
            set
            {
                SetProperty(ref _RecordDataInfos, value);
            }
        }

        public bool IsOutputBinaryDataHeaderFile
        {
            get
            {
                return _IsOutputBinaryDataHeaderFile;
            }
            set
            {
                SetProperty(ref _IsOutputBinaryDataHeaderFile, value);
            }
        }

        public bool IsOutputBinaryDataHeaderFileSaisei
        {
            get
            {
                return _IsOutputBinaryDataHeaderFileSaisei;
            }
            set
            {
                SetProperty(ref _IsOutputBinaryDataHeaderFileSaisei, value);
            }
        }

        // 20210903 モード切替処理
        public GraphSetting GraphSetting
        {
            get
            {
                // In the Replay state the replay set is returned; every other state, Record
                // included, gets the monitor set. The Comp set is never chosen here, so code that
                // needs it must read GraphSetting_Comp directly.
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return GraphSetting_Saisei;
                }
                else
                {
                    return GraphSetting_Monitor;
                }
            }
        }
        /// <summary>
        /// These setters assign the field without raising PropertyChanged, and GraphSetting has no
        /// setter, so a view bound to GraphSetting is not told when a mode-specific object is
        /// replaced.
        /// </summary>
        public GraphSetting GraphSetting_Monitor
        {
            get
            {
                return _GraphSetting_Monitor;
            }
            set
            {
                _GraphSetting_Monitor = value;
            }
        }

        public GraphSetting GraphSetting_Saisei
        {
            get
            {
                return _GraphSetting_Saisei;
            }
            set
            {
                _GraphSetting_Saisei = value;
            }
        }
        /// <summary>
        /// Comp has no display state that maps to it in the GraphSetting getter, so this property
        /// is its only route in or out.
        /// </summary>
        public GraphSetting GraphSetting_Comp
        {
            get
            {
                return _GraphSetting_Comp;
            }
            set
            {
                _GraphSetting_Comp = value;
            }
        }


        // 20210903 モード切替処理
        public ScaleSetting ScaleSetting
        {
            get
            {
                // Chooses between the replay and monitor scale settings in the same way
                // GraphSetting does, with Comp again reachable only through its own property.
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return ScaleSetting_Saisei;
                }
                else
                {
                    return ScaleSetting_Monitor;
                }
            }
        }

        public ScaleSetting ScaleSetting_Monitor
        {
            get
            {
                return _ScaleSetting_Monitor;
            }
            set
            {
                _ScaleSetting_Monitor = value;
            }
        }
        public ScaleSetting ScaleSetting_Saisei
        {
            get
            {
                return _ScaleSetting_Saisei;
            }
            set
            {
                _ScaleSetting_Saisei = value;
            }
        }
        public ScaleSetting ScaleSetting_Comp
        {
            get
            {
                return _ScaleSetting_Comp;
            }
            set
            {
                _ScaleSetting_Comp = value;
            }
        }
        /// <summary>
        /// Read-only, so callers share the single object held in the backing field and change its
        /// contents rather than swapping the instance.
        /// </summary>
        public SampleDataSend SampleDataSend
        {
            get
            {
                return _SampleDataSend;
            }
        }


        /// <summary>
        /// データ伝送をするかどうか.
        /// </summary>
        public bool DataTransferActive
        {
            // Only stores the flag and notifies; no transfer is started or stopped in this setter.
            get
            {
                return _DataTransferActive;
            }
            set
            {
                SetProperty(ref _DataTransferActive, value);
            }
        }
        public DataTransferModeEnum DataTransferMode
        {
            get
            {
                return _DataTransferMode;
            }
            set
            {
                SetProperty(ref _DataTransferMode, value);
            }
        }
        public bool DataTransferManualControl
        {
            get
            {
                return _DataTransferManualControl;
            }
            set
            {
                SetProperty(ref _DataTransferManualControl, value);
            }
        }
        public DataTransferTargetEnum DataTransferTarget
        {
            get
            {
                return _DataTransferTarget;
            }
            set
            {
                SetProperty(ref _DataTransferTarget, value);
            }
        }
        public DataTransferProtocolEnum DataTransferProtocol
        {
            get
            {
                return _DataTransferProtocol;
            }
            set
            {
                SetProperty(ref _DataTransferProtocol, value);
            }
        }
        /// <summary>
        /// SetProperty compares with IPAddress.Equals, so assigning a new instance holding the same
        /// address raises no change notification.
        /// </summary>
        public IPAddress DataTransferUdpDestinationIPAddress
        {
            get
            {
                return _DataTransferUdpDestinationIPAddress;
            }
            set
            {
                SetProperty(ref _DataTransferUdpDestinationIPAddress, value);
            }
        }
        /// <summary>
        /// The port is stored without any range check; keeping it within the UDP port range of 0 to
        /// 65535 is up to the code that sets it.
        /// </summary>
        public int DataTransferUdpDestinationPort
        {
            get
            {
                return _DataTransferUdpDestinationPort;
            }
            set
            {
                SetProperty(ref _DataTransferUdpDestinationPort, value);
            }
        }
        public DataTransferTransferDataEnum DataTransferTransferData
        {
            get
            {
                return _DataTransferTransferData;
            }
            set
            {
                SetProperty(ref _DataTransferTransferData, value);
            }
        }
        /// <summary>
        /// Stored as given with no validation, so zero or negative values reach whatever reads this
        /// setting unchanged.
        /// </summary>
        public int DataTransferThinningOut
        {
            get
            {
                return _DataTransferThinningOut;
            }
            set
            {
                SetProperty(ref _DataTransferThinningOut, value);
            }
        }
        public bool DataTransferTimeStamp
        {
            get
            {
                return _DataTransferTimeStamp;
            }
            set
            {
                SetProperty(ref _DataTransferTimeStamp, value);
            }
        }

        // GUIフォルダー

        public StorageFolder DataFolder
        {
            get
            {
                return _DataFolder;
            }

            set
            {
                // The early return skips the property-changed event when the same folder is
                // assigned again, so bound views do not reload on a no-op set.
                if (value == _DataFolder) return;
                _DataFolder = value;
                RaisePropertyChanged("DataFolder");
            }
        }


        public StorageFolder ParameterFolder
        {
            get
            {
                return _ParameterFolder;
            }

            set
            {
                // Same guard as DataFolder: an equal value leaves the field untouched and raises
                // nothing.
                if (value == _ParameterFolder) return;
                _ParameterFolder = value;
                RaisePropertyChanged("ParameterFolder");
            }
        }

        public StorageFolder SettingFolder
        {
            get
            {
                return _SettingFolder;
            }

            set
            {
                if (value == _SettingFolder) return;
                _SettingFolder = value;
                RaisePropertyChanged("SettingFolder");
            }
        }

        public StorageFolder RecordFolder
        {
            get
            {
                return _RecordFolder;
            }
            set
            {
                // Same guard as DataFolder, so re-assigning the current record folder raises
                // nothing.
                if (value == _RecordFolder) return;
                _RecordFolder = value;
                RaisePropertyChanged("RecordFolder");
            }
        }
        public bool RecoveryExeFlag
        {
            get
            {
                return _RecoveryExeFlag;
            }
            set
            {
                SetProperty(ref _RecoveryExeFlag, value);
            }
        }

        /// <summary>
        /// ビューワ先.
        /// </summary>
        public ObservableCollection<FTPClient.ViewerConnectParameter> ConnectionTargetList
        {
            get
            {
                return _ConnectionTargetList;
            }
            set
            {
                SetProperty(ref _ConnectionTargetList, value);
            }
        }
        /// <summary>
        /// The selected target is stored on its own; nothing here checks that it is an item of
        /// ConnectionTargetList.
        /// </summary>
        public FTPClient.ViewerConnectParameter ConnectionTarget
        {
            get
            {
                return _ConnectionTarget;
            }
            set
            {
                SetProperty(ref _ConnectionTarget, value);
            }
        }
        /// <summary>
        /// Plain auto-property with no notification, unlike most of the flags around it.
        /// </summary>
        public bool SelectedRA108Threshold { get; set; }

        public int BackgroundColor_Red_Record
        {
            get
            {
                return _BackgroundColor_Red_Record;
            }
            set
            {
                // Each channel setter rebuilds the full colour from all three stored channels, so
                // one channel can change without touching the others. The int is cast to byte; in
                // an unchecked context 300 becomes 44, so values outside 0 to 255 wrap instead of
                // failing.
                _BackgroundColor_Red_Record = value;
                RecordBackgroundColor = Windows.UI.Color.FromArgb(255, (byte)BackgroundColor_Red_Record, (byte)BackgroundColor_Green_Record, (byte)BackgroundColor_Blue_Record);
            }
        }
        public int BackgroundColor_Green_Record
        {
            get
            {
                return _BackgroundColor_Green_Record;
            }
            set
            {
                // Rebuilds RecordBackgroundColor but does not refresh BackgroundColorBrush; only
                // the Blue setter does that.
                _BackgroundColor_Green_Record = value;
                RecordBackgroundColor = Windows.UI.Color.FromArgb(255, (byte)BackgroundColor_Red_Record, (byte)BackgroundColor_Green_Record, (byte)BackgroundColor_Blue_Record);
            }
        }
        public int BackgroundColor_Blue_Record
        {
            get
            {
                return _BackgroundColor_Blue_Record;
            }
            set
            {
                _BackgroundColor_Blue_Record = value;
                RecordBackgroundColor = Windows.UI.Color.FromArgb(255, (byte)BackgroundColor_Red_Record, (byte)BackgroundColor_Green_Record, (byte)BackgroundColor_Blue_Record);
                // Only the Blue setter refreshes the brush, so code that sets all three record
                // channels should set Blue last for the shown brush to match. In the Replay state
                // this call re-applies the replay colour, not the record colour.
                UpdateReplayBackgroundColorBrush();
            }
        }

        public int BackgroundColor_Red_Replay
        {
            get
            {
                return _BackgroundColor_Red_Replay;
            }
            set
            {
                _BackgroundColor_Red_Replay = value;
                // Mirrors the record channels: the full replay colour is rebuilt from the three
                // stored channels, with the same byte wrap for out-of-range values.
                ReplayBackgroundColor = Windows.UI.Color.FromArgb(255, (byte)BackgroundColor_Red_Replay, (byte)BackgroundColor_Green_Replay, (byte)BackgroundColor_Blue_Replay);
            }
        }
        public int BackgroundColor_Green_Replay
        {
            get
            {
                return _BackgroundColor_Green_Replay;
            }
            set
            {
                _BackgroundColor_Green_Replay = value;
                ReplayBackgroundColor = Windows.UI.Color.FromArgb(255, (byte)BackgroundColor_Red_Replay, (byte)BackgroundColor_Green_Replay, (byte)BackgroundColor_Blue_Replay);
            }
        }
        public int BackgroundColor_Blue_Replay
        {
            get
            {
                return _BackgroundColor_Blue_Replay;
            }
            set
            {
                _BackgroundColor_Blue_Replay = value;
                ReplayBackgroundColor = Windows.UI.Color.FromArgb(255, (byte)BackgroundColor_Red_Replay, (byte)BackgroundColor_Green_Replay, (byte)BackgroundColor_Blue_Replay);
                // As on the record side, only the Blue channel refreshes the brush, so Red and
                // Green changes appear on screen only after Blue is set or the brush is refreshed
                // some other way.
                UpdateReplayBackgroundColorBrush();
            }
        }

        public SolidColorBrush BackgroundColorBrush
        {
            get
            {
                return _BackgroundColorBrush;
            }
            set
            {
                SetProperty(ref _BackgroundColorBrush, value);
            }
        }

        /// <summary>
        /// Creates a new brush on every call instead of changing the colour of the existing one, so
        /// SetProperty always sees a different object and raises a change.
        /// </summary>
        private void UpdateReplayBackgroundColorBrush()
        {
            // Replay uses the replay colour and Record uses the record colour, so the brush
            // follows the current display state and not which setter ran.
            if(GUIDisplayState == GUIDisplayStateEnum.Replay)
            {
                BackgroundColorBrush = new SolidColorBrush(ReplayBackgroundColor);
            }
            else if (GUIDisplayState == GUIDisplayStateEnum.Record)
            {
                BackgroundColorBrush = new SolidColorBrush(RecordBackgroundColor);
            }
            else
            {
                // Any other display state falls back to black, ignoring both stored colours.
                BackgroundColorBrush = new SolidColorBrush(Windows.UI.Colors.Black);
            }
        }

        /// <summary>
        /// プリンターのエラー状態を管理する.
        /// </summary>
        public bool PrinterError { get; set; }

        /// <summary>
        /// プリンターのエラーダイアログが開いているかどうか.
        /// </summary>
        public bool PrinterErrorDialogOpened { get; set; }
        /// <summary>
        /// アノテーションの印刷状態を管理する.
        /// </summary>
        public bool AnotationPrintStatus { get; set; }

        /// <summary>
        /// サンプリング周波数.
        /// </summary>
        public ObservableCollection<SamplingTime> MemorySamplingFreqList
        {
            // Getter only: the collection instance cannot be replaced from outside, but its items
            // can still be changed through it.
            get
            {
                return _MemorySamplingFreqList;
            }
        }

        /// <summary>
        /// サンプリング周波数.
        /// </summary>
        public ObservableCollection<SamplingTime> SsdSamplingFreqList
        {
            get
            {
                return _SsdSamplingFreqList;
            }
        }

        /// <summary>
        /// Only this class can assign the manager; outside code reads it but cannot swap it.
        /// </summary>
        public PortableStorageManager PortableStorageManager { get; private set; }

        /// <summary>
        /// メモリーシート設定.
        /// </summary>
        public Sheet SheetSetting { get; private set; }

        /// <summary>
        /// リプレイ時のシート設定.
        /// </summary>
        public Sheet SheetSettingReplay { get; private set; }

        public bool SheetChangeBtnIsEnable
        {
            get
            {
                return _SheetChangeBtnIsEnable;
            }
            set
            {
                SetProperty(ref _SheetChangeBtnIsEnable, value);
            }

        }

        /// <summary>
        /// Does nothing unless VisibilityYT is Visible, so in any other case the button state stays
        /// as it was.
        /// </summary>
        private void UpdateSheetChangeBtnIsEnable()
        {

            // Example: in the Replay state with RecDataSelectedFolderName null or "", the button
            // is disabled; in Replay with a folder chosen, or in any other display state, it is
            // enabled.
            if (VisibilityYT == Visibility.Visible)
            {
                // 再生モードでファイルを選んでいない時は
                if (GUIDisplayState == GUIDisplayStateEnum.Replay && (RecDataSelectedFolderName == null || RecDataSelectedFolderName == string.Empty))
                {
                    // ボタン無効
                    SheetBtnIsEnable = false;
                    // The return keeps the later line from re-enabling the button that was just
                    // disabled.
                    return;
                }

                // それ以外はボタン有効
                SheetBtnIsEnable = true;
            }
        }
        /// <summary>
        /// Despite the name this is a bool, so it holds an on/off choice and never holds the
        /// password text itself.
        /// </summary>
        public bool PDFPassword
        {
            get
            {
                return _PDFPassword;
            }
            set
            {
                SetProperty(ref _PDFPassword, value);
            }
        }
        /// <summary>
        /// Plain auto-properties with no change notification; views bound to them do not refresh on
        /// their own.
        /// </summary>
        public PrintCtrlType PenrecStartType { get; set; }
        public PrintCtrlType PenrecStopType { get; set; }
        public PrintCtrlType FeedStartType { get; set; }
        public PrintCtrlType FeedStopType { get; set; }
        
        public DMADataFormatChangedStatus DataFormatChangedStatus { get; set; }

        /// <summary>
        /// Plain auto-properties with no notification; their values are read and written directly
        /// by other code.
        /// </summary>
        public bool PointReadStatus { get; set; }
        public int PointReadCnt { get; set; }
        public bool SaiseiFromKirokuFlg { get; set; }
        // 20210815 GUI側のCsv保存時にGrid操作を行わないように制御する.
        public CsvOutput CsvOutput { get; set; }
        // 20220913 PDF保存時にGrid操作を行わないように制御する.
        public PDFOutput PdfOutput { get; set; }
        /// <summary>
        /// True while either CSV output or PDF output is running, so printing is blocked during
        /// both; a null output object counts as not running.
        /// </summary>
        public bool PrintProhibit
        {
            get
            {
                // The null check comes first so that the short-circuiting && never reads
                // DuringOutpu from a null CsvOutput.
                bool CsvOutput_Enable = (CsvOutput is not null) && CsvOutput.DuringOutpu;  // 20220913 統合した際に、条件式が全て1行になっていたため下記2行に分離
                bool PdfOutput_Enable = (PdfOutput is not null) && PdfOutput.DuringOutput;
                return (CsvOutput_Enable || PdfOutput_Enable);
            }
        }

        public INavigationService NavigationService { get; }

        private CoreWindowActivationState State { get; set; }
        /// <summary>
        /// Handles CoreWindow activation so the title colour follows window focus.
        /// </summary>
        private void CoreWindow_Activated(CoreWindow sender, Windows.UI.Core.WindowActivatedEventArgs args)
        {
            State = args.WindowActivationState;
            // Only Deactivated turns the title grey; both other activation states, code and
            // pointer activation, give white.
            if (State == CoreWindowActivationState.Deactivated)
            {
                TitleColor = new Windows.UI.Xaml.Media.SolidColorBrush(Windows.UI.Colors.Gray);
            }
            else
            {
                TitleColor = new Windows.UI.Xaml.Media.SolidColorBrush(Windows.UI.Colors.White);
            }
        }

        /// <summary>
        /// 制御モードが入れ替わった時の処理.
        /// </summary>
        /// <param name="controlMode"></param>
        public async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // The method contains no await, so it runs to completion synchronously and returns an
            // already finished Task.
            try
            {
                // Switching to USB or UDP control stops data transfer; any other mode leaves
                // DataTransferActive as it is. This unit has no USB or UDP control mode (only R&D
                // and MFG), so no mode here stops it.
                switch (controlMode)
                {
                    // Every control mode lands here, so the method currently changes no state.
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // Exceptions are swallowed and only written through Debug.Print, which is compiled
                // out of builds without DEBUG, so a failure here never reaches the caller.
                Debug.Print("★ [{0}:{1}] {2}", "MainPageViewModel", "ControlModeChange", e);
            }
        }

    }
    #endregion プロパティ
}
