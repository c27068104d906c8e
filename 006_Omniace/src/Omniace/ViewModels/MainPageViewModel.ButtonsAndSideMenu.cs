/*
 * Keeps the main page's bindable state for the record-destination buttons, the side menu, the
 * footer panels and the SSD, paper and lock status popups. Most setters store the value through
 * Prism's SetProperty, and many then update other properties or call helper methods from other
 * parts of the partial class. Printer, SSD and Memory act as mutually exclusive choices: checking
 * one clears the other two and sets SelectedRecordType. ChBtnChecked and YtSybPnlOpen keep each
 * other in step. UpdateSideMenu reads GUIDisplayState, DisplaySearchControl and CursorBtnChecked
 * to pick which side-menu parts are visible, and adds or removes the replay cursor manager's jog
 * dial handler to match.
 */
using Omniace.Models;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.AppService;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using static Omniace.Models.Constant;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        #region プロパティ

        #region タブカラー
        /// <summary>
        /// ディジタルタブ文字色
        /// </summary>
        public SolidColorBrush ChTabDegitalTxtColor
        {
            get => _ChTabDegitalTxtColor;
            // SetProperty stores the value and raises PropertyChanged only when the new value
            // differs from the stored one, so setting the same brush again does nothing.
            set => SetProperty(ref _ChTabDegitalTxtColor, value);
        }

        /// <summary>
        /// トリガータブ文字色
        /// </summary>
        public SolidColorBrush ChTabTrgTxtColor
        {
            get => _ChTabTrgTxtColor;
            set => SetProperty(ref _ChTabTrgTxtColor, value);
        }

        /// <summary>
        /// ツールタブ文字色
        /// </summary>
        public SolidColorBrush ChTabToolsTxtColor
        {
            get => _ChTabToolsTxtColor;
            set => SetProperty(ref _ChTabToolsTxtColor, value);
        }
        #endregion

        /// <summary>
        /// ピボットタブ選択項目
        /// </summary>
        public int ChPivotIndex
        {
            get => _ChPivotIndex;
            set => SetProperty(ref _ChPivotIndex, value);
        }

        /// <summary>
        /// 表示する波形(サイドメニュー内の下位タブで選択されたCH)のIndex
        /// </summary>
        public ObservableCollection<int> SideMenuChSelectedChannel
        {
            get => _SideMenuChSelectedChannel;
            set => SetProperty(ref _SideMenuChSelectedChannel, value);
        }

        /// <summary>
        /// 現在のディスプレイ状態
        /// </summary>
        public GUIDisplayStateEnum GUIDisplayState
        {
            get => _GUIDisplayState;
            set => SetProperty(ref _GUIDisplayState, value);
        }

        /// <summary>
        /// 現在の計測状態
        /// </summary>
        public MeasureStateEnum MeasureState
        {
            set
            {
                // preMeasureState changes only on a real state change, so setting the same state
                // twice keeps the earlier previous state instead of overwriting it with the
                // current one.
                if(_MeasureState != value)
                {
                    // This reads the getter before SetProperty stores the new value, so it
                    // captures the outgoing state.
                    preMeasureState = MeasureState;
                }
                SetProperty(ref _MeasureState, value);
            }
            get => _MeasureState;
        }

        /// <summary>
        /// 計測ボタン選択状態
        /// </summary>
        public bool MeasureBtnChecked
        {
            get => _MeasureBtnChecked;
            set => SetProperty(ref _MeasureBtnChecked, value);
        }

        /// <summary>
        /// 計測ボタンの使用可否
        /// </summary>
        public bool MeasureBtnIsenable
        {
            get => _MeasureBtnIsenable;
            set
            {
                // An equal value returns early, so no notification is raised; the property name is
                // passed as a string, so it must match the property name exactly.
                if (value == _MeasureBtnIsenable) return;
                _MeasureBtnIsenable = value;
                RaisePropertyChanged("MeasureBtnIsenable");
            }

        }

        /// <summary>
        /// 再生ボタン選択状態
        /// </summary>
        public bool SaiseiBtnChecked
        {
            get => _SaiseiBtnChecked;
            set => SetProperty(ref _SaiseiBtnChecked, value);
        }

        /// <summary>
        /// 再生ボタン使用可否
        /// </summary>
        public bool SaiseiBtnIsEnable
        {
            get => _SaiseiBtnIsEnable;
            set => SetProperty(ref _SaiseiBtnIsEnable, value);
        }
                       
        /// <summary>
        /// Enabled when at least one record destination is enabled, as worked out by
        /// UpdateRecordDeviceSelectorIsEnabled below.
        /// </summary>
        public bool RecordDeviceSelectorIsEnabled
        {
            get => _RecordDeviceSelectorIsEnabled;
            set => SetProperty(ref _RecordDeviceSelectorIsEnabled, value);
        }
        /// <summary>
        /// This recomputes the flag only when called; changing PrinterBtnIsEnabled, SsdBtnIsEnabled
        /// or MemoryBtnIsEnabled does not call it by itself. Example: printer false, SSD true,
        /// memory false gives true; all three false gives false.
        /// </summary>
        void UpdateRecordDeviceSelectorIsEnabled()
        {
            if (PrinterBtnIsEnabled || SsdBtnIsEnabled || MemoryBtnIsEnabled)
            {
                RecordDeviceSelectorIsEnabled = true;
            }
            else
            {
                RecordDeviceSelectorIsEnabled = false;
            }
        }

        /// <summary>
        /// プリンターボタン選択状態
        /// </summary>
        public bool PrinterBtnChecked
        {
            get => _PrinterBtnChecked;
            set 
            {
                // The new value is stored first, so every helper called below sees the updated
                // check state.
                SetProperty(ref _PrinterBtnChecked, value);
                 // Only checking makes Printer the destination. The other two flags are cleared
                 // through their fields, so their setters, notifications and update calls do not
                 // run from here. Unchecking leaves SelectedRecordType as it was.
                 if (true == value)
                {
                    // ON
                    _SsdBtnChecked = false;
                    _MemoryBtnChecked = false;
                    SelectedRecordType = RecordType.Printer;
                    UpdateDivSecKiroku();
                    UpdateDivSecSaisei();
                    UpdateInputDataType();
                    UpdateXyFftBtnIsEnabled();

                }
                // These four calls run on both check and uncheck, so the dependent controls are
                // refreshed even when no destination is left checked.
                NormalPPBtnEnableControl();
                UpdateThumbnailViewPoint();
                TrgSyncBtnControl();
                DivSecPresetBtnControl();


            }
        }

        /// <summary>
        /// プリンターボタンの使用可否
        /// </summary>
        public bool PrinterBtnIsEnabled
        {
            get => _PrinterBtnIsEnabled;
            set => SetProperty(ref _PrinterBtnIsEnabled, value);
        }

        /// <summary>
        /// SSD選択状態
        /// </summary>
        public bool SsdBtnChecked
        {
            get => _SsdBtnChecked;
            set
            {
                // Same pattern as PrinterBtnChecked: store first, then, only when checked, clear
                // the other two flags through their fields and select SSD.
                SetProperty(ref _SsdBtnChecked, value);

                if (true == value)
                {
                    // ON
                    _PrinterBtnChecked = false;
                    _MemoryBtnChecked = false;
                    // With SSD selected, a later VisibilityYT set to Visible can enable
                    // SheetBtnIsEnable.
                    SelectedRecordType = RecordType.SSD;
                    UpdateDivSecKiroku();
                    UpdateDivSecSaisei();
                    UpdateInputDataType();
                    UpdateXyFftBtnIsEnabled();

                }
                NormalPPBtnEnableControl();
                UpdateThumbnailViewPoint();
                TrgSyncBtnControl();
                DivSecPresetBtnControl();
            }
        }

        /// <summary>
        /// SSD使用可否
        /// </summary>
        public bool SsdBtnIsEnabled
        {
            get => _SsdBtnIsEnabled;
            set => SetProperty(ref _SsdBtnIsEnabled, value);
        }

        /// <summary>
        /// Mem選択状態
        /// </summary>
        public bool MemoryBtnChecked
        {
            get => _MemoryBtnChecked;
            set
            {
                // Same pattern as the other two destinations, with Memory as the selected record
                // type.
                SetProperty(ref _MemoryBtnChecked, value);

                if (true == value)
                {
                    // ON
                    _PrinterBtnChecked = false;
                    _SsdBtnChecked = false;
                    SelectedRecordType = RecordType.Memory;
                    UpdateDivSecKiroku();
                    UpdateDivSecSaisei();
                    UpdateInputDataType();
                    UpdateXyFftBtnIsEnabled();

                }
                // TrgSyncBtnControl runs before UpdateThumbnailViewPoint here, which is the
                // reverse of the Printer and SSD setters.
                NormalPPBtnEnableControl();
                TrgSyncBtnControl();
                UpdateThumbnailViewPoint();
                DivSecPresetBtnControl();
            }
        }

        /// <summary>
        /// Mem使用可否
        /// </summary>
        public bool MemoryBtnIsEnabled
        {
            get => _MemoryBtnIsEnabled;
            set => SetProperty(ref _MemoryBtnIsEnabled, value);
        }

        /// <summary>
        /// 本体行き先選択状態
        /// </summary>
        public RecordType SelectedRecordType
        {
            get => _SelectedRecordType;
            set => SetProperty(ref _SelectedRecordType, value);
        }

        /// <summary>
        /// 行先選択状態テキスト
        /// </summary>
        public string SelectedRecordTypeText
        {
            get => _SelectedRecordTypeText;
            set => SetProperty(ref _SelectedRecordTypeText, value);
        }
        /// <summary>
        /// Maps the current destination to its display text. A value not listed leaves
        /// SelectedRecordTypeText unchanged. Setting SelectedRecordType does not call this, so
        /// callers must run it after changing the destination.
        /// </summary>
        private void UpdateSelctedRecordTypeText()
        {
            switch (SelectedRecordType)
            {
                case RecordType.Printer:
                    SelectedRecordTypeText = "PRINTER";
                    break;
                case RecordType.SSD:
                    SelectedRecordTypeText = "SSD";
                    break;
                case RecordType.Memory:
                    SelectedRecordTypeText = "MEMORY";
                    break;
            }
        }

        /// <summary>
        /// 表示する時間
        /// </summary>
        public string DateText
        {
            get => _DateText;
            set => SetProperty(ref _DateText, value);
        }
        /// <summary>
        /// 選択中の記録条件設定名称
        /// </summary>
        public string SettingDateText
        {
            get => _SettingDateText;
            set => SetProperty(ref _SettingDateText, value);
        }

        /// <summary>
        /// CHボタンの選択状態
        /// </summary>
        public bool ChBtnChecked
        {
            get => _ChBtnChecked;
            set
            {
                // Stores the check state, then opens or closes the YT sub panel to match. Because
                // _ChBtnChecked already holds the new value, the YtSybPnlOpen setter finds the two
                // in step and does not set ChBtnChecked again, so the pair cannot loop.
                SetProperty(ref _ChBtnChecked, value);
                if (true == value)
                {
                    // ON
                    YtSybPnlOpen = true;
                }
                else
                {
                    // OFF
                    YtSybPnlOpen = false;
                }
                // Runs after the sub panel has updated YtGridWidth, so the right-side space is
                // worked out from the new layout.
                UpdateYTRighitSideSpace();
            }
        }

        /// <summary>
        /// 軸ボタンの選択状態
        /// </summary>
        public bool ScaleBtnChecked
        {
            get => _ScaleBtnChecked;
            set
            {
                // Toggling the axis button also recomputes the right-side space of the YT area, as
                // the CH button does.
                SetProperty(ref _ScaleBtnChecked, value);
                UpdateYTRighitSideSpace();
            }
        }

        /// <summary>
        /// 設定ボタンの選択状態
        /// </summary>
        public bool SettingBtnChecked
        {
            get => _SettingBtnChecked;
            set => SetProperty(ref _SettingBtnChecked, value);
        }

        /// <summary>
        /// 設定ボタンの使用可否
        /// </summary>
        public bool SettingBtnEnabled
        {
            get => _SettingBtnEnabled;
            set => SetProperty(ref _SettingBtnEnabled, value);
        }

        /// <summary>
        /// トリガ同期の状態
        /// </summary>
        public bool TrigSyncBtnChecked
        {
            get => _TrigSyncBtnChecked;
            set => SetProperty(ref _TrigSyncBtnChecked, value);
        }

        /// <summary>
        /// トリガ同期ボタンの使用可否
        /// </summary>
        public bool TrigSyncBtnEnabled
        {
            get => _TrigSyncBtnEnabled;
            set => SetProperty(ref _TrigSyncBtnEnabled, value);
        }

        /// <summary>
        /// カーソルボタンの選択状態
        /// </summary>
        public bool CursorBtnChecked
        {
            get => _CursorBtnChecked;
            set => SetProperty(ref _CursorBtnChecked, value);
        }

        /// <summary>
        /// カーソルボタンの使用可否
        /// </summary>
        public bool CursorBtnEnabled
        {
            get => _CursorBtnEnabled;
            set => SetProperty(ref _CursorBtnEnabled, value);
        }

        public bool CursorValueBtnChecked
        {
            get => _CursorValueBtnChecked;
            set => SetProperty(ref _CursorValueBtnChecked, value);
        }

        public bool CursorValueABtnChecked
        {
            get => _CursorValueABtnChecked;
            set => SetProperty(ref _CursorValueABtnChecked, value);
        }

        public bool CursorValueBBtnChecked
        {
            get => _CursorValueBBtnChecked;
            set => SetProperty(ref _CursorValueBBtnChecked, value);
        }

        public bool CursorValueABBtnChecked
        {
            get => _CursorValueABBtnChecked;
            set => SetProperty(ref _CursorValueABBtnChecked, value);
        }

        #region Visible
        public Visibility VisibilityTabCh
        {
            get => _VisibilityTabCh;
            set => SetProperty(ref _VisibilityTabCh, value);
        }

        public Visibility VisibilityTabDegital
        {
            get => _VisibilityTabDegital;
            set => SetProperty(ref _VisibilityTabDegital, value);
        }

        public Visibility VisibilityTabTrg
        {
            get => _VisibilityTabTrg;
            set => SetProperty(ref _VisibilityTabTrg, value);
        }

        public Visibility VisibilityTabTools
        {
            get => _VisibilityTabTools;
            set => SetProperty(ref _VisibilityTabTools, value);
        }

        public Visibility VisibilitySideMenuIndicator
        {
            get => _VisibilitySideMenuIndicator;
            set => SetProperty(ref _VisibilitySideMenuIndicator, value);
        }

        public Visibility VisibilitySideMenu
        {
            get => _VisibilitySideMenu;
            set => SetProperty(ref _VisibilitySideMenu, value);
        }

        public Visibility VisibilitySideMenuTrigSync
        {
            get => _VisibilitySideMenuTrigSync;
            set => SetProperty(ref _VisibilitySideMenuTrigSync, value);
        }

        public Visibility VisibilitySideMenuCursorBtn
        {
            get => _VisibilitySideMenuCursorBtn;
            set => SetProperty(ref _VisibilitySideMenuCursorBtn, value);
        }

        public Visibility VisibilitySideMenuSearchControl
        {
            get => _VisibilitySideMenuSearchControl;
            set => SetProperty(ref _VisibilitySideMenuSearchControl, value);
        }

        public Visibility VisibilitySideMenuCursorControl
        {
            get => _VisibilitySideMenuCursorControl;
            set => SetProperty(ref _VisibilitySideMenuCursorControl, value);
        }

        /// <summary>
        /// YT再生のサイドメニューが検索ボタンが押された場所を表示するかどうか
        /// </summary>
        public bool DisplaySearchControl
        {
            get => _DisplaySearchControl;
            set { SetProperty(ref _DisplaySearchControl, value); }
        }
        #endregion

        #region ポップアップ

        /// <summary>
        /// SSD残量_byte
        /// </summary>
        public long SSDRemaining
        {
            get => _SSDRemaining;
            set
            {
                // The percentage is computed only when the device reports a positive SSD size,
                // which also avoids dividing by zero. When the size is zero or less, the
                // percentage becomes 0 and the stored remaining value is left unchanged.
                if (0 < MainControl.RA3100.RA3100Status.SSDSize)
                {
                    // Example: 250 remaining of a 1000 size gives 250 / 1000 * 100 = 25 percent.
                    // The percentage is set before the remaining value is stored.
                    SSDRemainingPercent = (((double)value / (double)MainControl.RA3100.RA3100Status.SSDSize) * 100);
                    SetProperty(ref _SSDRemaining, value);
                }
                else
                {
                    SSDRemainingPercent = 0;
                }
            }
        }

        /// <summary>
        /// SSD残量(数値)
        /// </summary>
        public double SSDRemainingPercent
        {
            get => _SSDRemainingPercent;
            set
            {
                // The cast to int truncates, so 99.7 shows as "99%" and 0.4 shows as "0%". The
                // text is updated before the number is stored.
                SSDRemainingPercentText = string.Format("{0:0}%", (int)value);
                SetProperty(ref _SSDRemainingPercent, value);
            }
        }

        /// <summary>
        /// SSD残量(単位)
        /// </summary>
        public string SSDRemainingPercentText
        {
            get => _SSDRemaningPercentText;
            set => SetProperty(ref _SSDRemaningPercentText, value);
        }

        /// <summary>
        /// 登録ペーパー幅
        /// </summary>
        public long PaperSize { get; set; }

        /// <summary>
        /// 印画紙の送り長 mm
        /// </summary>
        public double UsedPaperLength
        {
            get => _UsedPaperLength;
            set
            {
                // A PaperSize of zero or less sets both remaining values to 0 instead of dividing
                // by it. The used length is stored in either case.
                if (0 < PaperSize)
                {
                    // Usage larger than PaperSize gives a negative rest, which Math.Max clamps to
                    // 0, so the remaining amount and percentage never go below zero.
                    double rest = (PaperSize - value);
                    // PaperRemaining holds one thousandth of the rest, so the percentage below
                    // multiplies by 100000 to undo that division and scale to percent.
                    PaperRemaining = Math.Max(rest, 0) / 1000;
                    // Example: PaperSize 30000 and used 12000 give rest 18000, PaperRemaining 18,
                    // and 18 / 30000 * 100000 = 60 percent, the same as 18000 / 30000 * 100.
                    PaperRemainingPercent = (PaperRemaining / PaperSize) * 100000;
                }
                else
                {
                    PaperRemaining = 0;
                    PaperRemainingPercent = 0;
                }
                SetProperty(ref _UsedPaperLength, value);
            }
        }

        public double PaperRemaining
        {
            get => _PaperRemaining;
            set 
            {
                SetProperty(ref _PaperRemaining, value);
            }
        }

        /// <summary>
        /// ペーパー残量(数値)
        /// </summary>
        public double PaperRemainingPercent
        {
            get => _PaperRemainingPercent;
            set
            {
                // Math.Floor rounds down before formatting, so 59.9 shows as "59%" and a value
                // just under 100 never shows as "100%".
                PaperRemainingPercentText = string.Format("{0:0}%", Math.Floor(value));
                SetProperty(ref _PaperRemainingPercent, value);
            }
        }

        /// <summary>
        /// ペーパー残量(単位)
        /// </summary>
        public string PaperRemainingPercentText
        {
            get => _PaperRemaningPercentText;
            set => SetProperty(ref _PaperRemaningPercentText, value);
        }

        /// <summary>
        /// キーロック状態
        /// </summary>
        public bool PanelKeyLockStatus
        {
            get => _PanelKeyLockStatus;
            set
            {
                // The color brush follows the lock flag: LockedColor when on, UnLockedColor when
                // off. A new brush is created on every set, so a bound color refreshes even if the
                // flag itself does not change.
                if (value)
                {
                    // 登録済み ON
                    PanelKeyLockColor = new SolidColorBrush(LockedColor);
                }
                else
                {
                    // 未登録 OFF
                    PanelKeyLockColor = new SolidColorBrush(UnLockedColor);
                }
                // The brush is updated before the flag is stored, so a listener on the flag
                // already sees the matching color.
                SetProperty(ref _PanelKeyLockStatus, value);
            }
        }


        public SolidColorBrush PanelKeyLockColor
        {
            get => _PanelKeyLockColor;
            set => SetProperty(ref _PanelKeyLockColor, value);
        }

        /// <summary>
        /// タッチパネルロック状態
        /// </summary>
        public bool TouchPanelLockStatus
        {
            get => _TouchPanelLockStatus;
            set
            {
                // Same as the key lock: the brush is rebuilt from LockedColor or UnLockedColor
                // before the flag is stored.
                if (value)
                {
                    // 登録済み
                    TouchPanelLockColor = new SolidColorBrush(LockedColor);
                }
                else
                {
                    // 未登録
                    TouchPanelLockColor = new SolidColorBrush(UnLockedColor);
                }
                SetProperty(ref _TouchPanelLockStatus, value);
            }
        }

        public SolidColorBrush TouchPanelLockColor
        {
            get => _TouchPanelLockColor;
            set => SetProperty(ref _TouchPanelLockColor, value);
        }

        public SolidColorBrush SSDRemainingColor
        {
            get => _SSDRemainingColor;
            set => SetProperty(ref _SSDRemainingColor, value);
        }

        public SolidColorBrush SSDReaminingBarColor
        {
            get => _SSDRemainingBarColor;
            set => SetProperty(ref _SSDRemainingBarColor, value);
        }

        public SolidColorBrush PaperRemainingColor
        {
            get => _PaperRemainingColor;
            set => SetProperty(ref _PaperRemainingColor, value);
        }

        public SolidColorBrush PaperRemainingBarColor
        {
            get => _PaperRemainingBarColor;
            set => SetProperty(ref _PaperRemainingBarColor, value);
        }

        /// <summary>
        /// SSD残量ステータス
        /// </summary>
        public bool SSDremainingStatus
        {
            get => _SSDRemainigStatus;
            set => SetProperty(ref _SSDRemainigStatus, value);
        }

        /// <summary>
        /// ペーパー残量ステータス
        /// </summary>
        public bool PaperRemainingStatus
        {
            get => _PaperRemainingStatus;
            set => SetProperty(ref _PaperRemainingStatus, value);
        }
        #endregion

        /// <summary>
        /// CHタブのタイトルバー文字色
        /// </summary>
        public SolidColorBrush TitleColor
        {
            get => _TitleColor;
            set
            {
                // For a brush this compares references, so a new brush with the same color still
                // counts as a change and raises TitleColor.
                if (value == _TitleColor) return;
                _TitleColor = value;
                RaisePropertyChanged("TitleColor");
            }
        }

        #region プライベートプロパティ

        /// <summary>
        /// バッファフォルダのパス
        /// </summary>
        public string DataFolderPath
        {
            get => _DataFolderPath;
            set
            {
                // String comparison by value; the same path set again raises no notification.
                if (value == _DataFolderPath) return;
                _DataFolderPath = value; 
                RaisePropertyChanged("DataFolderPath");
            }
        }

        /// <summary>
        /// Sets the six side-menu visibilities for the current display state and keeps the replay
        /// cursor manager's jog dial registration in line with the cursor control. Display states
        /// other than DisplayPager, Monitor and Replay fall through the switch and leave every
        /// visibility as it was.
        /// </summary>
        public void UpdateSideMenu()
        {
            switch (GUIDisplayState)
            {
                // The pager and monitor screens show the normal side menu with trigger sync and
                // the indicator, and hide the cursor, search and cursor-control parts.
                case GUIDisplayStateEnum.DisplayPager:
                case GUIDisplayStateEnum.Monitor:
                    VisibilitySideMenu = Visibility.Visible;
                    VisibilitySideMenuTrigSync = Visibility.Visible;
                    VisibilitySideMenuCursorBtn = Visibility.Collapsed;
                    VisibilitySideMenuIndicator = Visibility.Visible;
                    VisibilitySideMenuSearchControl = Visibility.Collapsed;
                    VisibilitySideMenuCursorControl = Visibility.Collapsed;
#pragma warning disable CA1416 // プラットフォームの互換性を検証
                    // Checking JogdialEnable first means the handler is removed only while it is
                    // registered, so the removal never runs twice. It is also skipped when no
                    // replay cursor manager has been set.
                    if (YtCursorManagerReplay != null && YtCursorManagerReplay.JogdialEnable)
                    {
                        // カーソルマネージャーのジョグダイヤルイベント登録が残ってたら削除
                        YtCursorManagerReplay.RemoveJogdialRotationEvent(this);
                    }
#pragma warning restore CA1416 // プラットフォームの互換性を検証
                    break;
                // Trigger sync is never shown during replay. The remaining parts depend on whether
                // the search control or the cursor control is active.
                case GUIDisplayStateEnum.Replay:
                    VisibilitySideMenuTrigSync = Visibility.Collapsed;
                    // The search view takes precedence over the cursor: when DisplaySearchControl
                    // is true, only the search control is shown, whatever CursorBtnChecked says.
                    if (DisplaySearchControl)
                    {
                        VisibilitySideMenuSearchControl = Visibility.Visible;
                        VisibilitySideMenu = Visibility.Collapsed;
                        VisibilitySideMenuCursorBtn = Visibility.Collapsed;
                        VisibilitySideMenuIndicator = Visibility.Collapsed;
                        VisibilitySideMenuCursorControl = Visibility.Collapsed;
#pragma warning disable CA1416 // プラットフォームの互換性を検証
                        if (YtCursorManagerReplay != null && YtCursorManagerReplay.JogdialEnable)
                        {
                            // カーソルマネージャーのジョグダイヤルイベント登録が残ってたら削除
                            YtCursorManagerReplay.RemoveJogdialRotationEvent(this);
                        }
#pragma warning restore CA1416 // プラットフォームの互換性を検証
                    }
                    else
                    {
                        VisibilitySideMenuSearchControl = Visibility.Collapsed;
                        // In cursor mode the cursor control replaces the side menu, the cursor
                        // button and the indicator.
                        if (CursorBtnChecked)
                        {
                            VisibilitySideMenu = Visibility.Collapsed;
                            VisibilitySideMenuCursorBtn = Visibility.Collapsed;
                            VisibilitySideMenuIndicator = Visibility.Collapsed;
                            VisibilitySideMenuCursorControl = Visibility.Visible;
#pragma warning disable CA1416 // プラットフォームの互換性を検証
                            // The handler is added only when it is not already registered, so
                            // calling UpdateSideMenu again while in cursor mode does not register
                            // this view model a second time.
                            if (YtCursorManagerReplay != null && !(YtCursorManagerReplay.JogdialEnable))
                            {
                                // カーソルマネージャーへのジョグダイヤルイベント登録
                                YtCursorManagerReplay.AddJogdialRotationEvent(this);
                            }
#pragma warning restore CA1416 // プラットフォームの互換性を検証
                        }
                        else
                        {
                            // With neither search nor cursor active, the normal replay side menu
                            // is shown and the cursor control is hidden.
                            VisibilitySideMenu = Visibility.Visible;
                            // This branch runs inside the Replay case, so GUIDisplayState is
                            // Replay here and the cursor button becomes visible.
                            if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                            {
                                VisibilitySideMenuCursorBtn = Visibility.Visible;
                            }
                            else
                            {
                                VisibilitySideMenuCursorBtn = Visibility.Collapsed;
                            }
                            // In viewer mode the indicator stays hidden, even on the normal replay
                            // side menu.
                            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
                            {
                                VisibilitySideMenuIndicator = Visibility.Collapsed;
                            }
                            else
                            {
                                VisibilitySideMenuIndicator = Visibility.Visible;
                            }
                            VisibilitySideMenuCursorControl = Visibility.Collapsed;

#pragma warning disable CA1416 // プラットフォームの互換性を検証
                            // Leaving cursor mode for the normal menu removes the jog dial handler
                            // if it is still registered.
                            if (YtCursorManagerReplay != null && YtCursorManagerReplay.JogdialEnable)
                            {
                                // カーソルマネージャーのジョグダイヤルイベント登録が残ってたら削除
                                YtCursorManagerReplay.RemoveJogdialRotationEvent(this);
                            }
#pragma warning restore CA1416 // プラットフォームの互換性を検証
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// YT波形エリアの可視不可視
        /// </summary>
        public Visibility VisibilityYT
        {
            set
            {
                // The sheet button is enabled only when the YT area is being shown and SSD is the
                // destination. Any other pairing disables it, including showing YT while Printer
                // or Memory is selected.
                if (Visibility.Visible == value
                 && RecordType.SSD == SelectedRecordType)
                {
                    SheetBtnIsEnable = true;
                }
                else
                {
                    SheetBtnIsEnable = false;
                }
                // The visibility is stored before the two button helpers run, so both see the new
                // value.
                SetProperty(ref _VisibilityYT, value);
                NormalPPBtnEnableControl();
                UpdateSheetChangeBtnIsEnable();
            }
            get => _VisibilityYT;
        }
        /// <summary>
        /// FFT波形エリアの可視不可視
        /// </summary>
        public Visibility VisibilityFFT
        {
            set
            {
                // NormalPPBtnEnableControl runs before SetProperty, so while it runs VisibilityFFT
                // still returns the previous visibility.
                NormalPPBtnEnableControl();
                SetProperty(ref _VisibilityFFT, value);
            }
            get =>_VisibilityFFT;
        }

        /// <summary>
        /// XY波形エリアの可視不可視
        /// </summary>
        public Visibility VisibilityXYBase
        {
            set
            {
                // As with VisibilityFFT, the helper runs before the new visibility is stored and
                // sees the old value of this property.
                NormalPPBtnEnableControl();
                SetProperty(ref _VisibilityXYBase, value);
            }
            get => _VisibilityXYBase;
        }

        /// <summary>
        /// フッターのメニュー部の可視不可視
        /// </summary>
        public Visibility VisibilityFotterMenu
        {
            get => _VisibilityFotterMenu;
            set => SetProperty(ref _VisibilityFotterMenu, value);
        }

        /// <summary>
        /// サムネイル部の可視不可視
        /// </summary>
        public Visibility VisibilityFotterThumbnail
        {
            get => _VisibilityFotterThumbnail;
            set => SetProperty(ref _VisibilityFotterThumbnail, value);
        }

        /// <summary>
        /// カーソル部の可視不可視
        /// </summary>
        public Visibility VisibilityFotterCursor
        {
            get => _VisibilityFotterCursor;
            set => SetProperty(ref _VisibilityFotterCursor, value);
        }

        /// <summary>
        /// 記録条件設定画面の可視不可視
        /// </summary>
        public Visibility VisibilityFotterCustom
        {
            get => _VisibilityFotterCustom;
            set
            {
                // Only showing the panel resets the preset; hiding it just stores the value.
                if (Visibility.Visible == value)
                {
                    // フォーカスを外さないと再設定できないので強制的に入れる
                    Models.SamplingTime samplingTime = new SamplingTime();
                    // The printer index is cast straight to SamplingTimeSelect, so the index must
                    // line up with that enum's numbering.
                    samplingTime.Value = (SamplingTime.SamplingTimeSelect)PrinterDivSecSelectedIndex;
                    DivsecPreset0 = samplingTime;
                }
                SetProperty(ref _VisibilityFotterCustom, value);
            }
        }

        /// <summary>
        /// 分割数記録条件ツールの可視不可視
        /// </summary>
        public Visibility VisibilityFotterDivSecPnl
        {
            get => _VisibilityFotterDivSecPnl;
            set
            {
                // The value is stored first, so the check below reads the new visibility through
                // the getter.
                SetProperty(ref _VisibilityFotterDivSecPnl, value);
                // Opening the panel copies the current destination's division index into
                // DivSecSelectedIndex. Closing it changes nothing, and a destination not listed
                // leaves the index as it was.
                if(VisibilityFotterDivSecPnl == Visibility.Visible)
                {
                    switch (SelectedRecordType)
                    {
                        case RecordType.Printer:
                            // A printer index of 26 is shown in the panel as 13, and any other
                            // printer index is copied unchanged. Example: printer index 26 gives
                            // 13, and printer index 5 gives 5.
                            if (26 == PrinterDivSecSelectedIndex)
                            {
                                DivSecSelectedIndex = 13;
                            }
                            else
                            {
                                DivSecSelectedIndex = PrinterDivSecSelectedIndex;
                            }
                            break;
                        case RecordType.SSD:
                            DivSecSelectedIndex = SsdDivSecSelectedIndex;
                            break;
                        case RecordType.Memory:
                            DivSecSelectedIndex = MemoryDivSecSelectedIndex;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// YT波形エリアグリッド横幅
        /// </summary>
        public double YtGridWidth
        {
            get => _YtGridWidth;
            set => SetProperty(ref _YtGridWidth, value); 
        }

        /// <summary>
        /// Ytエリアのサブパネルの状態(テキストボックスやCHチェックBOX割り当て)
        /// </summary>
        public bool YtSybPnlOpen
        {
            get => _YtSubPnlOpen;
            set
            {
                // The flag is stored before ChBtnChecked is synced, so when the CH button setter
                // sets this property back to the same value, SetProperty sees no change.
                SetProperty(ref _YtSubPnlOpen, value);
                // Opening the panel makes sure the CH button is checked and narrows the YT grid.
                // Closing it unchecks the button and widens the grid.
                if (true == value)
                {
                    // ON
                    if (ChBtnChecked != true)
                    {
                        // サブパネルだけON, CHボタンがONの場合があるのでその時の処理
                        ChBtnChecked = true;
                    }
                    // The open width is 632, which is 272 less than the closed width of 904 below
                    // and leaves room for the sub panel.
                    YtGridWidth = 632;
                }
                else
                {
                    // OFF
                    if (ChBtnChecked != false)
                    {
                        //　サブパネルだけOFF, CHボタンがONの場合があるのでその時の処理
                        ChBtnChecked = false;
                    }
                    // The closed width of 904 returns the YT grid to its full size once the sub
                    // panel is hidden.
                    YtGridWidth = 904;
                }
            }
        }
#endregion

        #region 記録中
        /// <summary>
        /// 記録中の表示
        /// </summary>
        public SolidColorBrush StateFrameBrush
        {
            get => _StateFrameBrush;
            set
            {
                SetProperty(ref _StateFrameBrush, value);
            }
        }

        public Visibility StateFrameVisibile
        {
            get => _StateFrameVisibile;
            set => SetProperty(ref _StateFrameVisibile, value);
        }

        #endregion        

        /// <summary>
        /// メモリブロックビューのTargetView番号
        /// </summary>
        public int MemoryBlockViewNo
        {
            get => _MemoryBlockViewNo;
            set => SetProperty(ref _MemoryBlockViewNo, value);
        }

        /// <summary>
        /// カーソルマネージャ(モニターファイル用)への参照
        /// </summary>
        public YTCursorManager YtCursorManagerMonitor { get; set; }

        /// <summary>
        /// カーソルマネージャ(リプレイファイル用)への参照
        /// </summary>
        public YTCursorManager YtCursorManagerReplay
        {
            // Read by UpdateSideMenu to add or remove the jog dial handler. It may be null, and
            // every use in that method checks for null first.
            get => _YtCursorManagerReplay;
            set
            {
                SetProperty(ref _YtCursorManagerReplay, value);
            }
        }

        #region YT

        /// <summary>
        /// YTカーソル 中心にもどすボタンの有効無効
        /// </summary>
        public bool YtIsEbabledCenterToCursor
        {
            get => _YtIsEbabledCenterToCursor;
            set => SetProperty(ref _YtIsEbabledCenterToCursor, value);
        }

        /// <summary>
        /// YTカーソル カーソルへ移動ボタンの有効無効
        /// </summary>
        public bool YtIsEbabledCursorToCenter
        {
            get => _YtIsEbabledCursorToCenter;
            set => SetProperty(ref _YtIsEbabledCursorToCenter, value);
        }

        /// <summary>
        /// YTカーソル　選択ボタン
        /// </summary>
        public bool YtIsEbabledCursorSelect
        {
            get => _YtIsEbabledCursorSelect;
            set => SetProperty(ref _YtIsEbabledCursorSelect, value);
        }

        /// <summary>
        /// YTカーソルボタン有効無効(CHレンジから呼出用)
        /// </summary>
        public bool YtIsEbabledCursorChSelect
        {
            get => _YtIsEbabledCursorChSelect;
            set => SetProperty(ref _YtIsEbabledCursorChSelect, value);
        }

        /// <summary>
        /// 軸 X軸レンジ
        /// </summary>
        public string YtXScale
        {
            get => _YtXScale;
            set => SetProperty(ref _YtXScale, value);
        }

        /// <summary>
        /// 軸 X軸分割
        /// </summary>
        public string YtXScaleDiv
        {
            get => _YtXScaleDiv;
            set => SetProperty(ref _YtXScaleDiv, value);
        }

        /// <summary>
        /// 軸 Y軸レンジ
        /// </summary>
        public string YtYScale
        {
            get => _YtYScale;
            set => SetProperty(ref _YtYScale, value);
        }

        /// <summary>
        /// カーソル操作対象チャンネル
        /// </summary>
        public string CursorTargetChannelString
        {
            get => _CursorTargetChannelString;
            set => SetProperty(ref _CursorTargetChannelString, value);
        }
        #endregion

        public int PenPos
        {
            get => _PenPos;
            set => SetProperty(ref _PenPos, value); 
        }

        #region Common

        /// <summary>
        /// YT記録画面イベント
        /// </summary>
        public bool YTRecordStandbyEvent { get; set; }
        /// <summary>
        /// YT記録終了イベント
        /// </summary>
        public bool YTRecordClosedEvent { get; set; }
        /// <summary>
        /// XY記録画面イベント
        /// </summary>
        public bool XYRecordCloedEvent { get; set; }
        /// <summary>
        /// FFT画面イベント
        /// </summary>
        public bool FFTRecordCloedEvent { get; set; }
        /// <summary>
        /// X軸目盛数
        /// </summary>
        public int DisplayRateX_Num
        {
            // Outside replay the getter always returns 1. The setter still stores the value, which
            // is returned once the display state is Replay. Example: after storing 4, the getter
            // returns 1 in Monitor and 4 in Replay.
            get =>( (GUIDisplayState != GUIDisplayStateEnum.Replay)? 1: _DisplayRateX_Num);
            // Assigning the field directly raises no PropertyChanged, so bindings do not refresh
            // when this value changes.
            set => _DisplayRateX_Num = value;
        }

        #endregion

        #endregion
    }

}
