/*
 * Builds and maintains the row data for a channel-settings data grid that covers one slot of the
 * shared Slots array. The constructor builds one ChannelCommon row per module channel. A digital
 * I/O module gets a single placeholder row instead, and a negative slot number gives a header-only
 * grid with no rows. Main view model property changes refresh the rows from the Channel objects
 * and re-lock the columns, but only when the common-settings tab is selected and the
 * replay/non-replay state matches the isSaisei flag. Jog-dial handlers, the select/release-all
 * buttons and row edits write back into the Channel objects. BatchChange copies one value to every
 * batch-flagged channel in all slots and sends device commands when the Active value changes.
 * Dispose detaches the handlers the constructor attached to the main view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Graphics.Display;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using Windows.UI.Xaml.Controls.Primitives;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.UserControls;
using Omniace.Modules;

namespace Omniace.ViewModels
{
    /// <summary>
    /// One instance serves one slot's grid, and its Dispose must run before it is dropped because
    /// the constructor subscribes to events on the longer-lived main view model.
    /// </summary>
    public class UctlSettingChListCommonViewModel : ViewModelBase
    {
        #region メンバー変数
        /// <summary>
        /// Source of PropertyChanged and the select/release-all events, and of GUIDisplayState and
        /// MainControl, which the refresh, read-only and batch logic all read.
        /// </summary>
        private MainPageViewModel ViewModel = null;
        /// <summary>
        /// The dial handlers marshal their work through this dispatcher, and each non-digital row
        /// receives it as well.
        /// </summary>
        private CoreDispatcher Dispatcher = null;
        /// <summary>
        /// Shared slot array; SlotNo picks this grid's slot, while BatchChange walks indexes 0 to
        /// Constant.SlotNum - 1 over all of it.
        /// </summary>
        private Slot[] Slots = null;

        /// <summary>
        /// A negative value means a header-only instance: MakeDataGridData and UpdateView return
        /// early, and the button handlers skip work when it equals -1.
        /// </summary>
        private int SlotNo;
        /// <summary>
        /// Fixed at construction; selects which event pair is attached and detached, and whether
        /// property changes are honoured in Replay state or outside it.
        /// </summary>
        private bool IsSaisei = false;
        #endregion

        #region Standard列挙体
        /// <summary>
        /// Cell positions within a grid row. LoadedRow and UctlDataGrid_CellValueChanged index
        /// e.Row.Cells by these values, and BatchChange uses them as the target selector, so the
        /// order must match the grid's column order.
        /// </summary>
        public enum ColIndex
        {
            BundleCheck = 0,
            Ch,
            Module,
            Name,
            Active,
            Color,
            ViewPosition,
            ViewRange,
            ViewMax,
            ViewMin,
        }
        #endregion

        #region プロパティ
        //-----------------------------------------------
        // ChList
        //-----------------------------------------------
        private List<ChannelCommon> _Chs = null;
        /// <summary>
        /// Row i mirrors Slots[SlotNo].Module.Channels[i], because MakeDataGridData builds the rows
        /// in channel order and UpdateView copies by the same index. The list is replaced whole, so
        /// SetProperty raises one change.
        /// </summary>
        public List<ChannelCommon> Chs
        {
            get { return _Chs; }
            set { SetProperty(ref _Chs, value); }
        }

        //-----------------------------------------------
        // ActiveItems
        //-----------------------------------------------
        public List<ActiveItem> ActiveItems { get; set; } = new List<ActiveItem>()
                                                {
                                                    new ActiveItem() { Active = 0, ActiveText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_") },
                                                    new ActiveItem() { Active = 1, ActiveText = ResourceLoader.GetForViewIndependentUse().GetString("ON_") },
                                                };

        //-----------------------------------------------
        // ChannelColorItems
        //-----------------------------------------------
        public List<ChannelColorItem> ColorItems { get; set; } = new List<ChannelColorItem>()
                                                {
                                                    new ChannelColorItem() { ColorIndex = 0,  ColorText = "1" },
                                                    new ChannelColorItem() { ColorIndex = 1,  ColorText = "2" },
                                                    new ChannelColorItem() { ColorIndex = 2,  ColorText = "3" },
                                                    new ChannelColorItem() { ColorIndex = 3,  ColorText = "4" },
                                                    new ChannelColorItem() { ColorIndex = 4,  ColorText = "5" },
                                                    new ChannelColorItem() { ColorIndex = 5,  ColorText = "6" },
                                                    new ChannelColorItem() { ColorIndex = 6,  ColorText = "7" },
                                                    new ChannelColorItem() { ColorIndex = 7,  ColorText = "8" },
                                                    new ChannelColorItem() { ColorIndex = 8,  ColorText = "9" },
                                                    new ChannelColorItem() { ColorIndex = 9,  ColorText = "10" },
                                                    new ChannelColorItem() { ColorIndex = 10, ColorText = "11" },
                                                    new ChannelColorItem() { ColorIndex = 11, ColorText = "12" },
                                                    new ChannelColorItem() { ColorIndex = 12, ColorText = "13" },
                                                    new ChannelColorItem() { ColorIndex = 13, ColorText = "14" },
                                                    new ChannelColorItem() { ColorIndex = 14, ColorText = "15" },
                                                    new ChannelColorItem() { ColorIndex = 15, ColorText = "16" },
                                                    new ChannelColorItem() { ColorIndex = 16, ColorText = "17" },
                                                    new ChannelColorItem() { ColorIndex = 17, ColorText = "18" },
                                                };

        //-----------------------------------------------
        // HeadersVisibility
        //-----------------------------------------------
        private DataGridHeadersVisibility _HeaderVisibility;
        /// <summary>
        /// Column for the header-only instance (SlotNo &lt; 0) and None for every slot grid, so
        /// only the negative-slot instance shows column headers.
        /// </summary>
        public DataGridHeadersVisibility HeadersVisibility
        {
            get { return _HeaderVisibility; }
            set { SetProperty(ref _HeaderVisibility, value); }
        }

        //-----------------------------------------------
        // ChHeaderWidth
        //-----------------------------------------------
        private DataGridLength _ChHeaderWidth;
        /// <summary>
        /// Set to a fixed width of 80 every time MakeDataGridData runs, including for the
        /// header-only instance.
        /// </summary>
        public DataGridLength ChHeaderWidth
        {
            get { return _ChHeaderWidth; }
            set { SetProperty(ref _ChHeaderWidth, value); }
        }

        //-----------------------------------------------
        // ViewRangeLimit
        //-----------------------------------------------
        private double _ViewRangeUpperLimit = (double)Constant.YTChartViewRangeMax * 100;
        /// <summary>
        /// Multiplied by 100 to use the same scale as the row ViewRange values, which UpdateView
        /// and MakeDataGridData store as the channel value times 100.
        /// </summary>
        public double ViewRangeUpperLimit => _ViewRangeUpperLimit;

        /// <summary>
        /// Lower bound on the same times-100 scale as the upper limit above.
        /// </summary>
        private double _ViewRangeLowerLimit = (double)Constant.YTChartViewRangeMin * 100;
        public double ViewRangeLowerLimit => _ViewRangeLowerLimit;
        #endregion

        #region IsReadOnlyプロパティ
        //-----------------------------------------------
        // IsReadOnly
        //-----------------------------------------------
        //---- Group ----
        private bool _GroupColIsReadOnly;
        /// <summary>
        /// This and the seven flags below are all set to the same value by UpdateIsReadOnly: true
        /// while the GUI is in Record state, false otherwise.
        /// </summary>
        public bool GroupColIsReadOnly
        {
            get { return _GroupColIsReadOnly; }
            set { SetProperty(ref _GroupColIsReadOnly, value); }
        }

        //---- Name ----
        private bool _NameColIsReadOnly;
        public bool NameColIsReadOnly
        {
            get { return _NameColIsReadOnly; }
            set { SetProperty(ref _NameColIsReadOnly, value); }
        }

        //---- Active ----
        private bool _ActiveColIsReadOnly;
        public bool ActiveColIsReadOnly
        {
            get { return _ActiveColIsReadOnly; }
            set { SetProperty(ref _ActiveColIsReadOnly, value); }
        }

        //---- Color ----
        private bool _ColorColIsReadOnly;
        public bool ColorColIsReadOnly
        {
            get { return _ColorColIsReadOnly; }
            set { SetProperty(ref _ColorColIsReadOnly, value); }
        }

        //---- ViewPosition ----
        private bool _ViewPositionColIsReadOnly;
        public bool ViewPositionColIsReadOnly
        {
            get { return _ViewPositionColIsReadOnly; }
            set { SetProperty(ref _ViewPositionColIsReadOnly, value); }
        }

        //---- ViewRange ----
        private bool _ViewRangeColIsReadOnly;
        public bool ViewRangeColIsReadOnly
        {
            get { return _ViewRangeColIsReadOnly; }
            set { SetProperty(ref _ViewRangeColIsReadOnly, value); }
        }

        //---- ViewMax ----
        private bool _ViewMaxColIsReadOnly;
        public bool ViewMaxColIsReadOnly
        {
            get { return _ViewMaxColIsReadOnly; }
            set { SetProperty(ref _ViewMaxColIsReadOnly, value); }
        }

        //---- ViewMin ----
        private bool _ViewMinColIsReadOnly;
        public bool ViewMinColIsReadOnly
        {
            get { return _ViewMinColIsReadOnly; }
            set { SetProperty(ref _ViewMinColIsReadOnly, value); }
        }
        #endregion

        #region コンストラクター・デストラクタ相当
        /// <summary>
        /// コンストラクター
        /// </summary>
        public UctlSettingChListCommonViewModel(MainPageViewModel viewModel, CoreDispatcher dispatcher, Slot[] slots,
                                                int slotNo, bool isSaisei)
        {
            //-----------------------------------------------
            // プロパティ設定
            //-----------------------------------------------
            ViewModel = viewModel;
            // Stored before MakeDataGridData runs at the end of the constructor, because it and
            // UpdateView read these fields.
            Dispatcher = dispatcher;
            Slots = slots;
            SlotNo = slotNo;
            IsSaisei = isSaisei;

            //-----------------------------------------------
            // イベント設定
            //-----------------------------------------------
            ((BindableBase)ViewModel).PropertyChanged += ViewModel_PropertyChanged;

            // Both buttons' events go to the same two handlers either way; only the source event
            // pair differs. Dispose reads the stored IsSaisei to detach the same pair.
            if (isSaisei == true)
            {
                viewModel.SettingChListAllChoiceButtonClickEvent_Saisei     += ViewModel_SettingChListAllChoiceButtonClickEvent;
                viewModel.SettingChListAllReleaseButtonClickEvent_Saisei    += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            else
            {
                viewModel.SettingChListAllChoiceButtonClickEvent_Monitor    += ViewModel_SettingChListAllChoiceButtonClickEvent;
                viewModel.SettingChListAllReleaseButtonClickEvent_Monitor   += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }

            //-----------------------------------------------
            // 画面設定
            //-----------------------------------------------
            MakeDataGridData();

            // Runs after MakeDataGridData so the initial column lock follows the GUI state at
            // construction.
            UpdateIsReadOnly();
        }

        /// <summary>
        /// デストラクター相当
        /// </summary>
        public void Dispose()
        {
            //-----------------------------------------------
            // イベント設定の解除
            //-----------------------------------------------
            if (ViewModel != null)
            {
                ((BindableBase)ViewModel).PropertyChanged -= ViewModel_PropertyChanged;
                // Mirrors the constructor's choice; detaching the other pair would leave these
                // handlers attached and keep this instance reachable from the main view model.
                if (IsSaisei == true)
                {
                    ViewModel.SettingChListAllChoiceButtonClickEvent_Saisei -= ViewModel_SettingChListAllChoiceButtonClickEvent;
                    ViewModel.SettingChListAllReleaseButtonClickEvent_Saisei -= ViewModel_SettingChListAllReleaceButtonClickEvent;
                }
                else
                {
                    ViewModel.SettingChListAllChoiceButtonClickEvent_Monitor -= ViewModel_SettingChListAllChoiceButtonClickEvent;
                    ViewModel.SettingChListAllReleaseButtonClickEvent_Monitor -= ViewModel_SettingChListAllReleaceButtonClickEvent;
                }
            }

            // Chs is null for the header-only instance, because MakeDataGridData returns before
            // assigning it.
            if (Chs != null)
            {
                for (int i1 = 0; i1 < Chs.Count; i1++)
                {
                    // Each row is released here as well, since the rows hold callbacks into this
                    // instance and references to the main view model.
                    Chs[i1]?.Dispose();
                }
            }
        }
        #endregion

        #region Vieweイベントハンドラー
        /// <summary>
        /// プロパティ変更時のハンドラー
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //---------------------------------------
            // 再生情報画面設定
            //---------------------------------------
            if ((IsSaisei == true) && (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
            {
                // The three cases below repeat in the non-replay block. A replay instance ignores
                // every change while the GUI is not in Replay state, and a non-replay instance
                // ignores every change during Replay.
                switch (e.PropertyName)
                {
                    // When the settings screen is shown, the rows refresh only if both pivot
                    // levels already point at the channel-list common tab.
                    case nameof(ViewModel.VisibilitySettingKiroku):
                        //-------------------------------------------
                        // 画面設定時
                        //-------------------------------------------
                        if ((ViewModel.VisibilitySettingKiroku == Visibility.Visible) &&
                            (ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList) &&
                            (ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_Common))
                        {
                            UpdateView();

                            UpdateIsReadOnly();
                        }
                        break;

                    // Visibility is not checked on this path; selecting the channel-list page
                    // refreshes as long as its inner pivot is already on the common tab.
                    case nameof(ViewModel.KirokuPivotSelectedIndex):
                        //-------------------------------------------
                        // [記録情報]中の[記録CH設定]中の[共通設定]
                        // を選択時
                        //
                        // [記録情報]画面選択時
                        //-------------------------------------------
                        if ((ViewModel.KirokuPivotSelectedIndex   == Constant.SettingKirokuPivotIndex_ChList) &&
                            (ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_Common))
                        {
                            UpdateView();

                            UpdateIsReadOnly();
                        }
                        break;

                    // Only the inner pivot is checked here, so switching to the common tab
                    // refreshes even if the outer pivot index has not changed.
                    case nameof(ViewModel.SettingChListPivotSelectedIndex):
                        //-------------------------------------------
                        // [記録情報]中の[記録CH設定]中の[共通設定]
                        // を選択時
                        //-------------------------------------------
                        if (ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_Common)
                        {
                            UpdateView();

                            UpdateIsReadOnly();
                        }
                        break;
                }
            }

            //-----------------------------------------------
            // 再生情報以外（モニタリング情報や最終情報等）
            //-----------------------------------------------
            if ((IsSaisei == false) &&
                (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay))
            {
                switch (e.PropertyName)
                {
                    case nameof(ViewModel.VisibilitySettingKiroku):
                        //-------------------------------------------
                        // 画面設定時
                        //-------------------------------------------
                        if ((ViewModel.VisibilitySettingKiroku == Visibility.Visible) &&
                            (ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList) &&
                            (ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_Common))
                        {
                            UpdateView();

                            UpdateIsReadOnly();
                        }
                        break;

                    case nameof(ViewModel.KirokuPivotSelectedIndex):
                        //-------------------------------------------
                        // [記録情報]中の[記録CH設定]中の[共通設定]
                        // を選択時
                        //
                        // [記録情報]画面選択時
                        //-------------------------------------------
                        if ((ViewModel.KirokuPivotSelectedIndex   == Constant.SettingKirokuPivotIndex_ChList) &&
                            (ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_Common))
                        {
                            UpdateView();

                            UpdateIsReadOnly();
                        }
                        break;

                    case nameof(ViewModel.SettingChListPivotSelectedIndex):
                        //-------------------------------------------
                        // [記録情報]中の[記録CH設定]中の[共通設定]
                        // を選択時
                        //-------------------------------------------
                        if (ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_Common)
                        {
                            UpdateView();

                            UpdateIsReadOnly();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// [全CH解除]ボタン押下時に発生するイベントのハンドラー
        /// </summary>
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object sender, EventArgs e)
        {
            // Acts only while the common tab is selected and this instance has a slot. Only this
            // slot's channels are affected, not other slots.
            if ((ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_Common) &&
                (SlotNo != -1))
            {
                var slot = Slots[SlotNo];

                //-------------------------------------------
                // デジタルモジュールの場合は、処理なしで終了
                //-------------------------------------------
                if (slot.Module.Type == ModuleTestModule.TypeID)
                {
                    // The digital I/O module has no batch flags to clear, matching its blanked
                    // grid row.
                    return ;
                }    

                // Only the Channel objects are changed; the row checkboxes pick up the flag on the
                // next UpdateView, which copies IsBatchChange into each row.
                foreach (var channel in slot.Module.Channels)
                {
                    channel.IsBatchChange = false;
                }
            }
        }

        /// <summary>
        /// [全CH選択]ボタン押下時に発生するイベントのハンドラー
        /// </summary>
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object sender, EventArgs e)
        {
            if ((ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_Common) &&
                (SlotNo != -1))
            {
                // Same guard as the release handler: common tab selected and a slot assigned.
                var slot = Slots[SlotNo];

                //-------------------------------------------
                // デジタルモジュールの場合は、処理なしで終了
                //-------------------------------------------
                if (slot.Module.Type == ModuleTestModule.TypeID)
                {
                    return ;
                }    

                foreach (var channel in slot.Module.Channels)
                {
                    // For RA30-105 channels, eight per-sub-channel batch flags on the derived
                    // ModuleRA30_105Channel are also raised, in addition to the channel-level
                    // flag.
                    channel.IsBatchChange = true;

                    //-------------------------------------------
                    // RA30-105の場合は、チャネル毎に設定
                    //-------------------------------------------
                    if (channel.Type == ModuleRA30_105.TypeID)
                    {
                        //---------------------------
                        // 一括変更フラグ
                        //---------------------------
                        ((ModuleRA30_105Channel)channel).ChannelCh1IsBatchChange = true;
                        ((ModuleRA30_105Channel)channel).ChannelCh2IsBatchChange = true;
                        ((ModuleRA30_105Channel)channel).ChannelCh3IsBatchChange = true;
                        ((ModuleRA30_105Channel)channel).ChannelCh4IsBatchChange = true;
                        ((ModuleRA30_105Channel)channel).ChannelCh5IsBatchChange = true;
                        ((ModuleRA30_105Channel)channel).ChannelCh6IsBatchChange = true;
                        ((ModuleRA30_105Channel)channel).ChannelCh7IsBatchChange = true;
                        ((ModuleRA30_105Channel)channel).ChannelCh8IsBatchChange = true;
                    }

                }
            }
        }

        /// <summary>
        /// DIAL回転時に発生するイベントのハンドラー
        /// </summary>
        private void ViewMax_JogdialRotationChanged1(object sender, JogdialRotationChangedEventArgs e)
        {
            // The four wrappers fix the channel index (0 to 3) so that one shared body can serve
            // the input box's two-argument handler slot; LoadedRow picks the wrapper by row index.
            ViewMax_JogdialRotationChanged(sender, e, 0);
        }
        private void ViewMax_JogdialRotationChanged2(object sender, JogdialRotationChangedEventArgs e)
        {
            ViewMax_JogdialRotationChanged(sender, e, 1);
        }
        private void ViewMax_JogdialRotationChanged3(object sender, JogdialRotationChangedEventArgs e)
        {
            ViewMax_JogdialRotationChanged(sender, e, 2);
        }
        private void ViewMax_JogdialRotationChanged4(object sender, JogdialRotationChangedEventArgs e)
        {
            ViewMax_JogdialRotationChanged(sender, e, 3);
        }
        /// <summary>
        /// Async void with the whole body inside Dispatcher.RunAsync, so the channel edit and the
        /// grid refresh happen on the dispatcher's thread, not on the thread that raised the dial
        /// event.
        /// </summary>
        private async void ViewMax_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e, int chNo)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                //-------------------------------------------
                // 入力値を算出
                //-------------------------------------------
                decimal input = Slots[SlotNo].Module.Channels[chNo].ViewMax;

                // The step is the channel's fine AD-count increment unless the dial reports coarse
                // mode, which swaps in the coarse increment.
                int AdCountValue = Slots[SlotNo].Module.Channels[chNo].GetAdCountValueFineAdjustment();
                if (e.Mode == JogdialMode.CoarseAdjustment)
                {
                    AdCountValue = Slots[SlotNo].Module.Channels[chNo].GetAdCountValueCoarseAdjustment();
                }

                // Worked example: ViewMax 1000 AD counts, fine step 5, Delta -2 gives 1000 + (-2 *
                // 5) = 990. The value is written without clamping here; the row limits are
                // recomputed in UpdateView.
                decimal changeValue = input + (e.Delta * AdCountValue);

                //-------------------------------------------
                // 表示を更新
                //-------------------------------------------
                Slots[SlotNo].Module.Channels[chNo].ViewMax = changeValue;

                // Refreshes every row from the channels first, then lets the channel update its
                // own view with the new ViewMax.
                UpdateView();

                Slots[SlotNo].Module.Channels[chNo].UpdateView();

                //-------------------------------------------
                // 一括変更
                //-------------------------------------------
                if (Slots[SlotNo].Module.Channels[chNo].IsBatchChange)
                {
                    // The batch receives the analog display value, not AD counts. BatchChange
                    // converts it back per channel, so each flagged channel gets the same
                    // displayed value in its own count scale.
                    BatchChange(ColIndex.ViewMax, ConvertViewMaxValueToDisplayValue(Slots[SlotNo].Module.Channels[chNo]));
                }
            });
        }

        /// <summary>
        /// DIAL回転時に発生するイベントのハンドラー
        /// </summary>
        private void ViewMin_JogdialRotationChanged1(object sender, JogdialRotationChangedEventArgs e)
        {
            ViewMin_JogdialRotationChanged(sender, e, 0);
        }
        private void ViewMin_JogdialRotationChanged2(object sender, JogdialRotationChangedEventArgs e)
        {
            ViewMin_JogdialRotationChanged(sender, e, 1);
        }
        private void ViewMin_JogdialRotationChanged3(object sender, JogdialRotationChangedEventArgs e)
        {
            ViewMin_JogdialRotationChanged(sender, e, 2);
        }
        private void ViewMin_JogdialRotationChanged4(object sender, JogdialRotationChangedEventArgs e)
        {
            ViewMin_JogdialRotationChanged(sender, e, 3);
        }
        /// <summary>
        /// Same flow as the ViewMax dial body, but applied to ViewMin.
        /// </summary>
        private async void ViewMin_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e, int chNo)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                //-------------------------------------------
                // 入力値を算出
                //-------------------------------------------
                decimal input = Slots[SlotNo].Module.Channels[chNo].ViewMin;

                int AdCountValue = Slots[SlotNo].Module.Channels[chNo].GetAdCountValueFineAdjustment();
                if (e.Mode == JogdialMode.CoarseAdjustment)
                {
                    AdCountValue = Slots[SlotNo].Module.Channels[chNo].GetAdCountValueCoarseAdjustment();
                }

                // Worked example: ViewMin -200, coarse step 50, Delta 3 gives -200 + 150 = -50.
                decimal changeValue = input + (e.Delta * AdCountValue);

                //-------------------------------------------
                // 表示を更新
                //-------------------------------------------
                Slots[SlotNo].Module.Channels[chNo].ViewMin = changeValue;

                UpdateView();

                Slots[SlotNo].Module.Channels[chNo].UpdateView();

                //-------------------------------------------
                // 一括変更
                //-------------------------------------------
                if (Slots[SlotNo].Module.Channels[chNo].IsBatchChange)
                {
                    // As with ViewMax, the converted display value is passed so each target
                    // channel re-derives its own count.
                    BatchChange(ColIndex.ViewMin, ConvertViewMinValueToDisplayValue(Slots[SlotNo].Module.Channels[chNo]));
                }
            });
        }
        #endregion

        #region データロードイベントハンドラー
        /// <summary>
        /// セル値変更時のハンドラー
        /// </summary>
        public void UctlDataGrid_CellValueChanged(object sender, UctlDataGridCellEventArgs e)
        {
            // Color要素に変更があった場合のみ実行。
            if (e.Cell.ColumnIndex == (int)ColIndex.Color)
            {
                // 画面に反映
                ((Panel)e.Cell).Background = new SolidColorBrush(RA3100Structure.ConvertChannelColor(((ComboBox)e.EditingElement).SelectedIndex));
            }
        }

        /// <summary>
        /// Called for each grid row as it loads. The module type of this instance's slot decides
        /// whether cells are blanked or whether the input boxes get their dial and after-edit
        /// hooks. Every row of one grid therefore gets the same treatment.
        /// </summary>
        public void UctlDataGrid_LoadedRow(object sender, UctlDataGridRowEventArgs e)
        {
            // Read from the slot rather than the row, so the row's own ChannelCommon plays no part
            // in choosing the branch.
            int type = Slots[SlotNo].Module.Type;

            //---------------------------------------
            // RA30-105の場合
            //---------------------------------------
            if (type == ModuleRA30_105.TypeID)
            {
                //---------------------------
                // ViewMax/ViewMinを未指定状態
                //---------------------------
                ((Panel)e.Row.Cells[(int)ColIndex.ViewMax]).Children.Clear();
                ((Panel)e.Row.Cells[(int)ColIndex.ViewMax]).Background = Constant.DataGridDisableCelColor;
                
                ((Panel)e.Row.Cells[(int)ColIndex.ViewMin]).Children.Clear();
                ((Panel)e.Row.Cells[(int)ColIndex.ViewMin]).Background = Constant.DataGridDisableCelColor;

                // RA30-105 rows return before the wiring below, so none of their input boxes,
                // ViewPosition and ViewRange included, receive dial handlers or after-edit
                // callbacks from this method.
                return;
            }

            //---------------------------------------
            // デジタル入出力モジュールの場合
            //---------------------------------------
            if (type == ModuleTestModule.TypeID)
            {
                //---------------------------
                // Ch/Module以外を未指定状態
                //---------------------------
                for (int cnt1 = 0; cnt1 < e.Row.Cells.Count; cnt1++)
                {
                    // Only the Ch and Module columns keep content for the digital I/O module. Every other cell is
                    // emptied and greyed.
                    if ((cnt1 != (int)ColIndex.Ch) && (cnt1 != (int)ColIndex.Module))
                    {
                        ((Panel)e.Row.Cells[cnt1]).Children.Clear();
                        ((Panel)e.Row.Cells[cnt1]).Background = Constant.DataGridDisableCelColor;
                    }
                }

                // The wiring below reads Children[0] of cells that were just cleared, so the
                // digital row must return here.
                return;
            }

            // The row index picks one of four fixed dial handlers, each bound to channel index 0
            // to 3. Rows past index 3 keep the box's own dial handler.
            var rowIndex = e.Row.Cells[(int)ColIndex.BundleCheck].RowIndex;

            // The row index also serves as the index into Chs for the after-edit callbacks below,
            // relying on rows loading in the same order MakeDataGridData built them.
            switch (rowIndex)
            {
                // Row 0 maps to channel index 0. The cases for rows 1 to 3 follow the same pattern
                // with indexes 1 to 3.
                case 0:
                    ((UctlInputValueBox)((Panel)e.Row.Cells[(int)ColIndex.ViewMax]).Children[0]).JogdialRotationChangedHandler = ViewMax_JogdialRotationChanged1;
                    ((UctlInputValueBox)((Panel)e.Row.Cells[(int)ColIndex.ViewMin]).Children[0]).JogdialRotationChangedHandler = ViewMin_JogdialRotationChanged1;
                    break;

                case 1:
                    ((UctlInputValueBox)((Panel)e.Row.Cells[(int)ColIndex.ViewMax]).Children[0]).JogdialRotationChangedHandler = ViewMax_JogdialRotationChanged2;
                    ((UctlInputValueBox)((Panel)e.Row.Cells[(int)ColIndex.ViewMin]).Children[0]).JogdialRotationChangedHandler = ViewMin_JogdialRotationChanged2;
                    break;

                case 2:
                    ((UctlInputValueBox)((Panel)e.Row.Cells[(int)ColIndex.ViewMax]).Children[0]).JogdialRotationChangedHandler = ViewMax_JogdialRotationChanged3;
                    ((UctlInputValueBox)((Panel)e.Row.Cells[(int)ColIndex.ViewMin]).Children[0]).JogdialRotationChangedHandler = ViewMin_JogdialRotationChanged3;
                    break;

                case 3:
                    ((UctlInputValueBox)((Panel)e.Row.Cells[(int)ColIndex.ViewMax]).Children[0]).JogdialRotationChangedHandler = ViewMax_JogdialRotationChanged4;
                    ((UctlInputValueBox)((Panel)e.Row.Cells[(int)ColIndex.ViewMin]).Children[0]).JogdialRotationChangedHandler = ViewMin_JogdialRotationChanged4;
                    break;
            }

            //---------------------------
            // ViewPosition設定
            //---------------------------
            ((UctlInputValueBox)((Panel)e.Row.Cells[(int)ColIndex.ViewPosition]).Children[0]).InputValuePanelAfterProc = Chs[e.Row.Cells[(int)ColIndex.BundleCheck].RowIndex].ViewPosition_InputValuePanelAfterProc;
            ((UctlInputValueBox)((Panel)e.Row.Cells[(int)ColIndex.ViewRange]).Children[0]).InputValuePanelAfterProc    = Chs[e.Row.Cells[(int)ColIndex.BundleCheck].RowIndex].ViewRange_InputValuePanelAfterProc;
            ((UctlInputValueBox)((Panel)e.Row.Cells[(int)ColIndex.ViewMax]).Children[0]).InputValuePanelAfterProc      = Chs[e.Row.Cells[(int)ColIndex.BundleCheck].RowIndex].ViewMax_InputValuePanelAfterProc;
            ((UctlInputValueBox)((Panel)e.Row.Cells[(int)ColIndex.ViewMin]).Children[0]).InputValuePanelAfterProc      = Chs[e.Row.Cells[(int)ColIndex.BundleCheck].RowIndex].ViewMin_InputValuePanelAfterProc;
        }
        #endregion

        #region 表示更新
        /// <summary>
        /// 表示更新
        /// </summary>
        private void UpdateView()
        {
            //---------------------------------------
            // ヘッダ欄指定時は、処理なし
            //---------------------------------------
            if (SlotNo < 0)
            {
                // A header-only instance has no rows and no slot to read.
                return;
            }

            //---------------------------------------
            // データグリッド更新
            //---------------------------------------
            for (int i1 = 0; i1 < Chs.Count; i1++)
            {
                //---------------------------
                // デジタルモジュールの場合は、処理なし
                //---------------------------
                if (Slots[SlotNo].Module.Type != ModuleTestModule.TypeID)
                {
                    // Suspended is raised before the fields are copied and lowered after, the same
                    // bracket MakeDataGridData uses while it fills a new row.
                    Chs[i1].Suspended = true;

                    // Each field is copied from the Channel at the same index, so the row shows
                    // the model's current state, including changes made by batches or by other
                    // grids.
                    Chs[i1].Group           = Slots[SlotNo].Module.Channels[i1].Group;
                    Chs[i1].IsBatchChange   = Slots[SlotNo].Module.Channels[i1].IsBatchChange;
                    Chs[i1].Name            = Slots[SlotNo].Module.Channels[i1].Name;
                    // The bool becomes 0 or 1, which matches the Active keys of ActiveItems: true
                    // selects the ON_ item and false the OFF_ item.
                    Chs[i1].Active          = Convert.ToInt32(Slots[SlotNo].Module.Channels[i1].Active);
                    Chs[i1].ColorIndex      = Slots[SlotNo].Module.Channels[i1].ChannelColorIndex;
                    // The value is scaled by 100 and goes through its string form before becoming
                    // a double, so the row keeps the printed digits of the single-precision result
                    // instead of its widened binary value.
                    Chs[i1].ViewPosition    = double.Parse((Slots[SlotNo].Module.Channels[i1].ViewPosition * 100).ToString());
                    Chs[i1].ViewRange       = double.Parse((Slots[SlotNo].Module.Channels[i1].ViewRange * 100).ToString());
                    // ViewMax/ViewMin are shown as analog values derived from AD counts and
                    // truncated to the measured-value setting format.
                    Chs[i1].ViewMax         = Utility.Truncate(ConvertViewMaxValueToDisplayValue(Slots[SlotNo].Module.Channels[i1]), Constant.MeasuredValueSettingFormat);
                    Chs[i1].ViewMin         = Utility.Truncate(ConvertViewMinValueToDisplayValue(Slots[SlotNo].Module.Channels[i1]), Constant.MeasuredValueSettingFormat);
                    // Recomputed only after both ViewMax and ViewMin are set, since the limits
                    // depend on the new pair.
                    Chs[i1].UpdateViewMaxMinLimit();

                    // Lowered only after every field and the limits are in place.
                    Chs[i1].Suspended = false;
                }
            }
        }
        #endregion

        #region ViewからのCH設定
        /// <summary>
        /// データグリッド用のデータを作成
        /// </summary>
        private void MakeDataGridData()
        {
            // Set before the slot check, so the header-only grid gets the same width.
            ChHeaderWidth = new DataGridLength(80);

            // Negative slot: show column headers only and leave Chs unset.
            if (SlotNo < 0)
            {
                HeadersVisibility      = DataGridHeadersVisibility.Column;
                return ;
            }

            // Slot grids hide headers; their columns rely on the header-only instance's header
            // row.
            HeadersVisibility      = DataGridHeadersVisibility.None;

            //-----------------------------------------------
            // 録画CH設定
            //-----------------------------------------------
            List<ChannelCommon> data = new List<ChannelCommon>();

            //---------------------------------------
            // デジタルモジュールの場合
            //---------------------------------------
            if (Slots[SlotNo].Module.Type == ModuleTestModule.TypeID)
            {
                // A digital I/O slot gets one placeholder row with no Channel, Dispatcher or batch
                // callback. LoadedRow then blanks all of its cells except Ch and Module.
                ChannelCommon ch = new ChannelCommon()
                {
                    UpdateView = UpdateView,

                    Suspended = true,

                    MainViewModel = ViewModel,
                    MainControl = ViewModel.MainControl,

                    // ヘッダー情報
                    TitleText     = "Slot" + (SlotNo + 1) + " " + Slots[SlotNo].Module.Name,
                    ModuleName    = Slots[SlotNo].Module.Name,
                    SlotNoForView = (SlotNo + 1).ToString(),
                    ChNoForView = "1",
                    ChNumberText  = Channel.MakeChNumberText((SlotNo + 1).ToString(), "1"),
                    SlotIndex     = SlotNo,
                    ChIndex       = 0,
                };
                ch.Suspended = false;

                // The placeholder is the only row, so UpdateView's loop runs once and copies
                // nothing for this module type.
                data.Add(ch);
            }
            else
            {
                // One row per channel, in array order; UpdateView and the button handlers rely on
                // this index alignment.
                foreach (var channel in Slots[SlotNo].Module.Channels)
                {
                    // Each row gets callbacks back into this instance: UpdateView to refresh all
                    // rows, and BatchChenge (sic) to spread an edited value. It also holds the
                    // Channel itself for direct writes.
                    ChannelCommon ch = new ChannelCommon()
                    {
                        UpdateView = UpdateView,
                        BatchChenge = BatchChange,

                        Suspended = true,

                        MainViewModel = ViewModel,
                        MainControl = ViewModel.MainControl,
                        Dispatcher = Dispatcher,
                        Channel = channel,

                        // ヘッダー情報
                        TitleText     = "Slot" + (SlotNo + 1) + " " + Slots[SlotNo].Module.Name,
                        ModuleName    = Slots[SlotNo].Module.Name,
                        SlotNoForView = (SlotNo + 1).ToString(),
                        ChNoForView = channel.ChNoForView,
                        ChNumberText  = Channel.MakeChNumberText((SlotNo + 1).ToString(), channel.ChNoForView),
                        SlotIndex     = SlotNo,
                        ChIndex       = channel.No,

                        Group        = channel.Group,
                        IsBatchChange = channel.IsBatchChange,
                        Name         = channel.Name,
                        Active       = Convert.ToInt32(channel.Active),
                        ColorIndex   = channel.ChannelColorIndex,
                        ViewPosition = double.Parse((channel.ViewPosition * 100).ToString()),
                        ViewRange    = double.Parse((channel.ViewRange * 100).ToString()),
                        ViewMax      = Utility.Truncate(ConvertViewMaxValueToDisplayValue(channel), Constant.MeasuredValueSettingFormat),
                        ViewMin      = Utility.Truncate(ConvertViewMinValueToDisplayValue(channel), Constant.MeasuredValueSettingFormat),
                    };

                    // Called after ViewMax and ViewMin are set in the initializer, mirroring the
                    // order in UpdateView.
                    ch.UpdateViewMaxMinLimit();

                    // Cleared only once the row is fully filled, as in UpdateView.
                    ch.Suspended = false;

                    data.Add(ch);
                }
            }

            // Assigned once after the loop, so bindings see one complete list rather than a
            // growing one.
            Chs = data;
        }

        /// <summary>
        /// Async void; callers do not wait for it. It raises the record-prohibited setting to 1,
        /// shows a progress dialog, writes the value into every batch-flagged channel of every
        /// slot, then closes the dialog and sets the parameter back to 0.
        /// </summary>
        private async void BatchChange(ColIndex target, object value)
        {
            // Raised before any channel is touched; the matching write of 0 at the end lowers it
            // again.
            ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 1));

            // The dialog opens in progress-ring mode and stays up across the awaited device
            // commands below; CloseDialog after the loops takes it down.
            var _uctlMessageDialogBox = new UctlMessageDialogBox();
            _uctlMessageDialogBox.Initialize(ViewModel);
            _uctlMessageDialogBox.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("ChannelList"),
                                             ResourceLoader.GetForViewIndependentUse().GetString("BatchProcessing"),
                                             false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);
            // The batch covers every slot, not only the one shown here. Any channel in any
            // slot other than a digital I/O one that has IsBatchChange set receives the value.
            for (int i = 0; i < Constant.SlotNum; i++)
            {
                // Digital I/O slots are skipped, as in the row building and the button handlers.
                if (Slots[i].Module.Type == ModuleTestModule.TypeID)
                    continue;

                // Loops over every channel of every other slot, so a value edited in one grid also
                // reaches flagged channels shown in other grids.
                for (int j = 0; j < Slots[i].Module.Channels.Length; j++)
                {
                    var channel = Slots[i].Module.Channels[j];
                    // Only channels whose batch flag is set receive the value; the channel the
                    // value came from is included if its own flag is set.
                    if (channel.IsBatchChange == true)
                    {
                        switch (target)
                        {
                            // Name, Color and the view values are written straight into the model.
                            // Active is different: only device commands are sent for it.
                            case ColIndex.Name:
                                channel.Name = (string)value;
                                break;
                            case ColIndex.Active:
                                // Commands are sent only when the requested state differs from the
                                // channel's current Active value; the loop below never starts
                                // while the GUI is in Record state.
                                if ((bool)value != channel.Active)
                                {
                                    ComRACentral.CmdResult result = null;

                                    // 録画中は切らない
                                    while (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                    {
                                        // The requested state is sent as "1" for on and "0" for
                                        // off.
                                        var res = (bool)value ? "1" : "0";
                                        // Each module type has its own command code and field
                                        // count. Example: turning on channel index 0 of slot index
                                        // 2 on an RA30-101 sends M01 with "3,1,1,,,,", since slot
                                        // and channel are sent 1-based.
                                        switch (channel.Type)
                                        {
                                            case (int)Constant.ModuleType.RA30_101:
                                                result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M01, (i + 1) + "," + (j + 1) + "," + res + ",,,,");
                                                break;
                                            case (int)Constant.ModuleType.RA30_102:
                                                result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M02, (i + 1) + "," + (j + 1) + "," + res + ",,,");
                                                break;
                                            case (int)Constant.ModuleType.RA30_103:
                                                result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M03, (i + 1) + "," + (j + 1) + "," + res + ",,,");    
                                                break;
                                            case (int)Constant.ModuleType.RA30_104:
                                                result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M04, (i + 1) + "," + (j + 1) + "," + res + ",,,,,,");   
                                                break;
                                            case (int)Constant.ModuleType.RA30_105:
                                                // This type and RA30_108 send the channel's
                                                // ChNoForView instead of j + 1, so the device
                                                // numbering for these types follows the displayed
                                                // channel number, not the array position.
                                                result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05, (i + 1) + "," + channel.ChNoForView + "," + res + ",,,,,,,");
                                                break;
                                            case (int)Constant.ModuleType.RA30_106:
                                                result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M06, (i + 1) + "," + (j + 1) + "," + res + ",,,,,,,,");
                                                break;
                                            case (int)Constant.ModuleType.RA30_107:
                                                result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M07, (i + 1) + "," + (j + 1) + "," + res + ",,,,");     
                                                break;
                                            case (int)Constant.ModuleType.RA30_108:
                                                result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M08, (i + 1) + "," + channel.ChNoForView + "," + res + ",,,,,");     
                                                break;
                                            case (int)Constant.ModuleType.RA30_109:
                                                result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M09, (i + 1) + "," + (j + 1) + "," + res + ",,,,,,,");     
                                                break;
                                            case (int)Constant.ModuleType.RA30_113:
                                                result = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M13, (i + 1) + "," + (j + 1) + "," + res + ",,,"); 
                                                break;
                                            // An unlisted module type returns from BatchChange at
                                            // once, so the remaining channels are not processed
                                            // and the steps after the loops (closing the dialog,
                                            // writing 0) are not reached.
                                            default:
                                                return;
                                        }

                                        // A 200 ms pause follows every send, whether or not it is
                                        // retried.
                                        await Task.Delay(200);
                                        // Only a NAK carrying the BSY code repeats the send. Any
                                        // other reply, or a null result, ends the loop. The Record
                                        // check in the loop condition is made again before each
                                        // retry.
                                        if (!(result?.Ret == ComRACentral.CmdResult.Result.NAK && result.CmdCode == ComRACentral.CommandCode.BSY))
                                        {
                                            break;
                                        }
                                    }

                                    // Cleared so the next flagged channel starts without the
                                    // previous reply.
                                    result = null;
                                }
                                break;
                            // Color and the later view cases unbox by exact type. Here the boxed
                            // value must be an int; a different numeric type throws
                            // InvalidCastException.
                            case ColIndex.Color:
                                channel.ChannelColorIndex = (int)value;
                                break;
                            case ColIndex.ViewPosition:
                                // The boxed value must be a float here. The scale matches whatever
                                // the caller passes, since no times-100 conversion is applied at
                                // this point.
                                channel.ViewPosition = (float)value;
                                channel.UpdateView();
                                break;
                            case ColIndex.ViewRange:
                                // Same float unboxing rule as ViewPosition, followed by the
                                // channel's own view refresh.
                                channel.ViewRange = (float)value;
                                channel.UpdateView();
                                break;
                            case ColIndex.ViewMax:
                                // Needs a boxed double in analog display units, which the dial
                                // handlers supply; it is turned into this channel's AD counts
                                // before assignment.
                                channel.ViewMax = ConvertDisplayValueToViewMaxValue(channel, (double)value);
                                channel.UpdateView();
                                break;
                            case ColIndex.ViewMin:
                                // Same conversion as ViewMax, so each channel gets the display
                                // value in its own count scale and inversion sign.
                                channel.ViewMin = ConvertDisplayValueToViewMinValue(channel, (double)value);
                                channel.UpdateView();
                                break;
                        }
                    }
                }
            }

            // Reached only when every flagged channel was processed without hitting the default
            // branch.
            _uctlMessageDialogBox.CloseDialog();

            // Lowers the record-prohibited setting raised at the start of the batch.
            ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(ComRACentral.RecordProhibitedActiveTarget.Setting, 0));
        }

        /// <summary>
        /// YTChartの値をダイアログ表示用の値に変換します。
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        private double ConvertViewMaxValueToDisplayValue(Channel ch)
        {
            // Converts the stored AD count to an analog value, ignoring wave inversion, for
            // display in the row and for passing into batches.
            return ch.ADCountToAnalogWithoutWaveInversion(ch.ViewMax);
        }

        /// <summary>
        /// YTChartの値をダイアログ表示用の値に変換します。
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        private double ConvertViewMinValueToDisplayValue(Channel ch)
        {
            // Same conversion as for ViewMax, applied to ViewMin.
            return ch.ADCountToAnalogWithoutWaveInversion(ch.ViewMin);
        }

        /// <summary>
        /// ダイアログ表示用の値をYTChartの値に変換します。
        /// </summary>
        /// <param name="ch"></param>
        /// <param name="viewMax"></param>
        /// <returns></returns>
        private decimal ConvertDisplayValueToViewMaxValue(Channel ch, double viewMax)
        {
            // Converts the analog value to an AD count and negates it when the channel is
            // wave-inverted. Example: a display value that maps to 500 counts is stored as -500 on
            // an inverted channel.
            return ch.AnalogToADCountForView(viewMax) * (ch.WaveInversion ? -1 : 1);
        }

        /// <summary>
        /// ダイアログ表示用の値をYTChartの値に変換します。
        /// </summary>
        /// <param name="ch"></param>
        /// <param name="viewMin"></param>
        /// <returns></returns>
        private decimal ConvertDisplayValueToViewMinValue(Channel ch, double viewMin)
        {
            // Same conversion and sign rule as for ViewMax, applied to ViewMin.
            return ch.AnalogToADCountForView(viewMin) * (ch.WaveInversion ? -1 : 1);
        }

        /// <summary>
        /// 変更可能状態を更新将することで変更可能状態を更新するメソッドです。
        /// </summary>
        private void UpdateIsReadOnly()
        {
            // All eight columns lock together while the GUI is in Record state and unlock
            // otherwise. This runs at construction and after every refresh triggered by a property
            // change, but not after dial or batch edits.
            GroupColIsReadOnly          = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record;
            NameColIsReadOnly           = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record;
            ActiveColIsReadOnly         = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record;
            ColorColIsReadOnly          = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record;
            ViewPositionColIsReadOnly   = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record;
            ViewRangeColIsReadOnly      = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record;
            ViewMaxColIsReadOnly        = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record;
            ViewMinColIsReadOnly        = ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record;
        }
        #endregion
    }
}
