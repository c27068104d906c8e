/*
 * Backs the channel-list grid for one slot's module: it builds one row object per module channel,
 * copies model values into those rows, locks or unlocks the mode columns by GUI state, and applies
 * batch edits to channels marked for batch change. The constructor stores the main view model,
 * dispatcher, slots and slot number. It then subscribes to main-page property changes and to
 * either the _Saisei or the _Monitor pair of select-all and release-all events, chosen by
 * isSaisei; Dispose must detach exactly that pair. Row objects are handed UpdateView and
 * BatchChange as callbacks, so one row can start a batch run over every type-5 slot, during which
 * a progress dialog is shown and the record-prohibited flag is raised.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using static Omniace.Models.ComRACentral;
using static Omniace.Models.Constant;
using static Omniace.Modules.Channel;
using static Omniace.Modules.ModuleRA30_105Channel;

namespace Omniace.ViewModels
{
    #region "初期化処理"

    public partial class UctlSettingChListRA30_105ViewModel : ViewModelBase
    {
        #region フィールド

        //変更をUI スレッドに送信 
        public CoreDispatcher Dispatcher;
        //MainPageのViewModel
        public MainPageViewModel ViewModel;
        //スロット
        private Slot[] Slots;
        //Slot No
        private int SlotNo;
        //再生時はtrue
        private bool IsSaisei;
        //105チャンネルリスト表示時はtrue
        private bool Is105;

        //DataGridヘッダーの表示状態
        private DataGridHeadersVisibility _HeaderVisibility;
        //ヘッダーChカラムの幅
        private DataGridLength _ChHeaderWidth;
        //タイトルテキスト
        private string _TitleText;
        //DataGridコンテンツ
        private List<ChannelRA30_105> _Chs;

        #endregion

        #region プロパティ

        //DataGridヘッダーの表示状態
        public DataGridHeadersVisibility HeadersVisibility
        {
            // Like the other bound properties here, the setter goes through Prism's SetProperty,
            // which stores the value and raises PropertyChanged only when it differs from the
            // current one.
            get => _HeaderVisibility;
            set => SetProperty(ref _HeaderVisibility, value);
        }

        //ヘッダーChカラムの幅
        public DataGridLength ChHeaderWidth
        {
            get => _ChHeaderWidth;
            set => SetProperty(ref _ChHeaderWidth, value);
        }

        //タイトルテキスト
        public string TitleText
        {
            get => _TitleText;
            set => SetProperty(ref _TitleText, value);
        }

        //DataGridコンテンツ
        public List<ChannelRA30_105> Chs
        {
            // Replaced as a whole list by MakeDataGridData; rows are looked up by grid row
            // position, so list order must match row order.
            get => _Chs;
            set => SetProperty(ref _Chs, value);
        }

        //選択チャンネルのDataGrid操作可否
        private bool _InputModeColIsReadOnly = true;

        //選択チャンネルのDataGrid操作可否を示すプロパティです。
        public bool InputModeColIsReadOnly
        {
            // Starts true, so the column stays locked until the constructor's UpdateIsReadOnly
            // call; that method and later refreshes always set all three flags together.
            get => _InputModeColIsReadOnly;
            set { SetProperty(ref _InputModeColIsReadOnly, value); }
        }

        //選択チャンネルのDataGrid操作可否
        private bool _VoltModeColIsReadOnly = true;

        //選択チャンネルのDataGrid操作可否を示すプロパティです。
        public bool VoltModeColIsReadOnly
        {
            get => _VoltModeColIsReadOnly;
            set { SetProperty(ref _VoltModeColIsReadOnly, value); }
        }

        //選択チャンネルのDataGrid操作可否
        private bool _ContactModeColIsReadOnly = true;

        //選択チャンネルのDataGrid操作可否を示すプロパティです。
        public bool ContactModeColIsReadOnly
        {
            get => _ContactModeColIsReadOnly;
            set { SetProperty(ref _ContactModeColIsReadOnly, value); }
        }

        //入力モードコンボボックスのリスト
        public List<InputModeRA30_105> InputModeItems { get; set; } = new List<InputModeRA30_105>()
        {
            new InputModeRA30_105()
            {
                // These two entries are what the input-mode ComboBox offers;
                // DataGrid105_CellValueChanged casts SelectedItem back to InputModeRA30_105 to
                // read InputMode, so the ComboBox must hold these items. Texts are read from the
                // app's resource strings when the instance is constructed.
                InputMode = InputModeEnum.Voltage,
                InputModeText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-105InputModeEnum_VolteMode")
            },
            new InputModeRA30_105()
            {
                InputMode = InputModeEnum.Contact,
                InputModeText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-105InputModeEnum_ContactMode")
            }
        };

        //電圧モードコンボボックスのリスト
        public List<VolteModeRA30_105> VolteModeItems { get; set; } = new List<VolteModeRA30_105>()
        {
            new VolteModeRA30_105()
            {
                // Labels here and in the contact list are fixed literal strings, unlike the
                // input-mode texts, which come from resources.
                VolteMode = VolteModeEnum.V1_4V,
                VolteModeText = "1.4 V"
            },
            new VolteModeRA30_105()
            {
                VolteMode = VolteModeEnum.V2_5V,
                VolteModeText = "2.5 V"
            },
            new VolteModeRA30_105()
            {
                VolteMode = VolteModeEnum.V4_0V,
                VolteModeText = "4.0 V"
            }
        };

        //接点モードコンボボックスのリスト
        public List<ContactModeRA30_105> ContactModeItems { get; set; } = new List<ContactModeRA30_105>()
        {
            new ContactModeRA30_105()
            {
                ContactMode = ContactModeEnum.R2k,
                ContactModeText = "2 kΩ"
            },
            new ContactModeRA30_105()
            {
                ContactMode = ContactModeEnum.R5k,
                ContactModeText = "5 kΩ"
            },
            new ContactModeRA30_105()
            {
                ContactMode = ContactModeEnum.R9k,
                ContactModeText = "9 kΩ"
            }
        };

        //一括入力（8/1ビット単位）のリスト
        public List<SettingUnitRA30_105> SettingUnitItems { get; set; } = new List<SettingUnitRA30_105>()
        {
            new SettingUnitRA30_105()
            {
                // The per-row choice of batch-entry granularity; BatchChange writes the chosen
                // SettingUnitEnum into the model.
                SettingUnit = SettingUnitEnum._8bit,
                SettingUnitText = "8 ch"
            },
            new SettingUnitRA30_105()
            {
                SettingUnit = SettingUnitEnum._1bit,
                SettingUnitText = "1 ch"
            }
        };

        #endregion

        #region デストラクタ、コンストラクタ

        //デストラクタ
        public void Dispose()
        {
            //イベント 
            if (ViewModel != null)
            {
                // Detaches the same handlers the constructor attached, with IsSaisei choosing the
                // same event pair; a handler left attached keeps this instance referenced by
                // MainPageViewModel and still reacting to its events.
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                if (IsSaisei)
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
            //DataGridコンテンツ
            if (Chs != null)
            {
                // Chs is null for the system-information view, hence the check; each row is
                // disposed, skipping null entries.
                for (var i = 0; i < Chs.Count; i++)
                {
                    Chs[i]?.Dispose();
                }
            }
        }

        //コンストラクタ
        public UctlSettingChListRA30_105ViewModel(MainPageViewModel viewModel, CoreDispatcher dispatcher, Slot[] slots, int slotNo, bool isSaisei)
        {
            //スロット等初期化
            ViewModel = viewModel;
            // The fields must be set before MakeDataGridData runs, because it reads Slots, SlotNo,
            // Dispatcher and ViewModel.MainControl.
            Dispatcher = dispatcher;
            Slots = slots;
            SlotNo = slotNo;
            IsSaisei = isSaisei;
            //プロパティ変更時
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // The same choice is repeated in Dispose; the two must stay in step or a handler is
            // never detached.
            if (isSaisei)
            {
                //一括ボタン
                viewModel.SettingChListAllChoiceButtonClickEvent_Saisei += ViewModel_SettingChListAllChoiceButtonClickEvent;
                viewModel.SettingChListAllReleaseButtonClickEvent_Saisei += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            else
            {
                //一括ボタン
                viewModel.SettingChListAllChoiceButtonClickEvent_Monitor += ViewModel_SettingChListAllChoiceButtonClickEvent;
                viewModel.SettingChListAllReleaseButtonClickEvent_Monitor += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            //DataGrid作成
            MakeDataGridData();
            //テキスト入力の無効と有効の切り替え
            UpdateIsReadOnly();
        }
        #endregion
    }

    #endregion

    #region "イベント処理"

    public partial class UctlSettingChListRA30_105ViewModel : ViewModelBase
    {
        //列
        public enum ColIndex
        {
            /// <summary>
            /// The values double as cell positions, since cells are read as
            /// row.Cells[(int)ColIndex.X]; the order must match the grid's column order, e.g.
            /// InputMode is cell 2 and DispAmp cell 5. GetHashCode on these members returns the
            /// same integer as the cast.
            /// </summary>
            BundleCheck = 0, //一括チェック
            Ch, //チャンネル
            InputMode, //入力モード
            VolteMode, //電圧モード
            ContactMode, //接点モード
            DispAmp, //振幅値
            SettingUnit, //一括入力
        }
    }

    #endregion

    #region "公開処理"

    public partial class UctlSettingChListRA30_105ViewModel : ViewModelBase
    {
        //DataGridを開いた時のイベント
        public void DataGrid105_LoadedRow(object sender, UctlDataGridRowEventArgs e)
        {
            // The row's position comes from the BundleCheck cell's RowIndex and indexes Chs, so
            // the row's current InputMode decides which mode column is usable when the row
            // appears.
            UpdateCell((UctlDataGrid)sender, e.Row, Chs[e.Row.Cells[ColIndex.BundleCheck.GetHashCode()].RowIndex].InputMode);
            // The DispAmp cell's first child is cast to an input box, and the cast fails if it is
            // anything else. Its after-input hook is set to the matching row's
            // DispAmp_InputValuePanelAfterProc.
            var coll = ((UctlInputValueBox)e.Row.Cells[(int)ColIndex.DispAmp].Children[0]);
            coll.InputValuePanelAfterProc = Chs[e.Row.Cells[ColIndex.BundleCheck.GetHashCode()].RowIndex].DispAmp_InputValuePanelAfterProc;
        }

        //DataGridの入力をBusinessに反映
        //RA60は略
        public void DataGrid105_CellValueChanged(object sender, UctlDataGridCellEventArgs e)
        {
            // Edits are acted on only in Monitor, the same state in which UpdateIsReadOnly unlocks
            // the mode columns.
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor)
            {
                return;
            }

            if (((UctlDataGrid)sender).Rows == null)
            {
                return;
            }

            //入力モード
            if (e.Cell.ColumnIndex == ColIndex.InputMode.GetHashCode())
            {
                // Only an input-mode change is handled here: the new selection recolours that row
                // at once, switching which of the voltage and contact columns is usable. The
                // editing element is taken to be a ComboBox whose selected item comes from
                // InputModeItems.
                UpdateCell((UctlDataGrid)sender, ((UctlDataGrid)sender).Rows[e.Cell.RowIndex],
                    ((InputModeRA30_105)((ComboBox)e.EditingElement).SelectedItem).InputMode);
            }
        }
    }

    #endregion

    #region "内部処理"

    public partial class UctlSettingChListRA30_105ViewModel : ViewModelBase
    {
        //MainPageのViewModelのPropertyChanged
        //IsSaisei引数でイベント受入れ判断
        //MainPageで再生⇔記録切り替えるとき単独でIsSaayが変更になる
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An instance built with isSaisei true reacts only in the Replay state, and one built
            // with false reacts only outside it.
            if ((IsSaisei && ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            || (!IsSaisei && ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay))
            {
                switch (e.PropertyName)
                {
                    case nameof(ViewModel.VisibilitySettingKiroku):

                        // Refreshes when the settings page becomes visible with the channel-list
                        // tab selected, and with the inner pivot at the index
                        // Get_SettingChListPivotIndex returns for 5 in the current state.
                        if (ViewModel.VisibilitySettingKiroku == Visibility.Visible
                        && ViewModel.KirokuPivotSelectedIndex == SettingKirokuPivotIndex_ChList
                        && ViewModel.SettingChListPivotSelectedIndex == Get_SettingChListPivotIndex(5, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
                        {
                            //表示更新
                            UpdateView();
                            //テキスト入力の無効と有効の切り替え
                            UpdateIsReadOnly();
                        }
                        break;

                    case nameof(ViewModel.KirokuPivotSelectedIndex):

                        // Same test without the visibility check, for switching to the
                        // channel-list tab while this list's pivot is already selected.
                        if (ViewModel.KirokuPivotSelectedIndex == SettingKirokuPivotIndex_ChList
                        && ViewModel.SettingChListPivotSelectedIndex == Get_SettingChListPivotIndex(5, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
                        {
                            //表示更新
                            UpdateView();
                            //テキスト入力の無効と有効の切り替え
                            UpdateIsReadOnly();
                        }
                        break;

                    case nameof(ViewModel.SettingChListPivotSelectedIndex):
                        //ページ切り替え
                        if (ViewModel.SettingChListPivotSelectedIndex == Get_SettingChListPivotIndex(5, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
                        {
                            //表示更新
                            UpdateView();
                            //テキスト入力の無効と有効の切り替え
                            UpdateIsReadOnly();
                        }
                        break;
                }
            }
        }

        //リスト画面の一括解除ボタンのイベント
        //MainPageの再生用ボタンと記録画面用のボタンそれぞれにイベントを持つ。
        //再生と記録で入力できるタブが違うので、ボタンも違う
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object sender, EventArgs e)
        {
            // Acts only while this list's pivot is selected and a real slot is shown. The pivot
            // index is computed from the current GUI state, not from IsSaisei.
            if (ViewModel.SettingChListPivotSelectedIndex == Get_SettingChListPivotIndex(5, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) && SlotNo != -1)
            {
                var slot = Slots[SlotNo];
                // Only a type-5 module is touched, and only IsBatchChange is written on each
                // channel.
                if (slot.Module.Type == 5)
                {
                    foreach (Channel ch in slot.Module.Channels)
                    {
                        ch.IsBatchChange = false;
                    }
                }
            }
        }

        //リスト画面の一括選択ボタンのイベント
        //MainPageの再生用ボタンと記録画面用のボタンそれぞれにイベントを持つ。
        //再生と記録で入力できるタブが違うので、ボタンも違う
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object sender, EventArgs e)
        {
            if (ViewModel.SettingChListPivotSelectedIndex == Get_SettingChListPivotIndex(5, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) && SlotNo != -1)
            {
                var slot = Slots[SlotNo];
                // Every channel of a type-5 module is cast to ModuleRA30_105Channel below; a
                // channel of another class makes the cast throw.
                if (slot.Module.Type == 5)
                {
                    foreach (Channel ch in slot.Module.Channels)
                    {
                        ch.IsBatchChange = true;
                        var ch105 = (ModuleRA30_105Channel)ch;
                        //8個のIsBatchChangeの設定が必ず必要
                        //全部のボックスが一括入力の対象のため。
                        ch105.ChannelCh1IsBatchChange = true;
                        ch105.ChannelCh2IsBatchChange = true;
                        ch105.ChannelCh3IsBatchChange = true;
                        ch105.ChannelCh4IsBatchChange = true;
                        ch105.ChannelCh5IsBatchChange = true;
                        ch105.ChannelCh6IsBatchChange = true;
                        ch105.ChannelCh7IsBatchChange = true;
                        ch105.ChannelCh8IsBatchChange = true;
                    }
                }
            }
        }

        //表示更新
        private void UpdateView()
        {
            // The system-information view has no rows to refresh.
            if (SlotNo < 0)
            {
                return;
            }
            // Only type-5 rows are backed by ModuleRA30_105Channel. Other types, including the
            // single type-12 row that has no Channel, are left as they are.
            if (Slots[SlotNo].Module.Type == 5)
            {
                for (var i = 0; i < Chs.Count; i++)
                {
                    // Suspended is raised before the fields are copied from the model and lowered
                    // afterwards, for every row.
                    Chs[i].Suspended = true;
                    Chs[i].IsBatchChange = ((ModuleRA30_105Channel)Chs[i].Channel).IsBatchChange;
                    Chs[i].InputMode = ((ModuleRA30_105Channel)Chs[i].Channel).InputMode;
                    Chs[i].VolteMode = ((ModuleRA30_105Channel)Chs[i].Channel).VolteMode;
                    Chs[i].ContactMode = ((ModuleRA30_105Channel)Chs[i].Channel).ContactMode;
                    Chs[i].SettingUnit = ((ModuleRA30_105Channel)Chs[i].Channel).SettingUnit;
                    //電圧(V) × 100 = 振幅(%)
                    Chs[i].DispAmp = double.Parse((((ModuleRA30_105Channel)Chs[i].Channel).DispAmp * 100).ToString());
                    Chs[i].Suspended = false;
                }
            }
        }

        //DataGridを作る
        //modelを変更する時、DataGridを作り直す必要がある（TwoWayにしてもならない）
        private void MakeDataGridData()
        {
            // The Ch column width is set for every slot, including the system-information view.
            ChHeaderWidth = new DataGridLength(60);

            //-1はシステム情報の場合
            if (SlotNo < 0)
            {
                // The system-information view shows only column headers and leaves Chs unassigned.
                HeadersVisibility = DataGridHeadersVisibility.Column;
                return;
            }

            HeadersVisibility = DataGridHeadersVisibility.None;

            //スロットの型
            var type = Slots[SlotNo].Module.Type;
            if (type == 5)
            {
                Is105 = true;
            }
            // E.g. SlotNo 0 gives "Slot1 " followed by the module name; the slot number shown is
            // one-based.
            TitleText = "Slot" + (SlotNo + 1) + " " + Slots[SlotNo].Module.Name;

            var chs = new List<ChannelRA30_105>();

            //AXD30の場合
            if (Slots[SlotNo].Module.Type == 12)
            {
                //チャンネルナンバー
                var chContent = new ChannelRA30_105()
                {
                    UpdateView = UpdateView,
                    Suspended = true,
                    MainControl = ViewModel.MainControl,
                    SlotNoForView = (SlotNo + 1).ToString(),
                    SlotIndex = SlotNo,
                    ChNoForView = "1",
                };
                // Module type 12 gets one row labelled channel 1 with ChIndex 0. It has no
                // Channel, no BatchChenge callback and no Dispatcher, so it carries no model
                // values.
                chContent.ChNumberText = MakeChNumberText(chContent.SlotNoForView, chContent.ChNoForView);
                chContent.ChIndex = 0;
                chContent.Suspended = false;
                chs.Add(chContent);
            }
            else
            {
                //スロットのチャンネル分の繰り返し
                foreach (var item in Slots[SlotNo].Module.Channels)
                {
                    // Every other module gets one row per channel, in channel order, which keeps
                    // row positions equal to Chs indexes.
                    var chContent = new ChannelRA30_105()
                    {
                        UpdateView = UpdateView,
                        BatchChenge = BatchChange,
                        Suspended = true,
                        MainControl = ViewModel.MainControl,
                        Dispatcher = Dispatcher,
                        Channel = item,
                        SlotNoForView = (SlotNo + 1).ToString(),
                        SlotIndex = SlotNo,
                        ChNoForView = item.ChNoForView,
                    };
                    chContent.ChNumberText = MakeChNumberText(chContent.SlotNoForView, chContent.ChNoForView);
                    // ChIndex takes the channel's No, while the label built above uses
                    // ChNoForView.
                    chContent.ChIndex = item.No;
                    chContent.IsBatchChange = item.IsBatchChange;
                    chContent.Group = item.Group;
                    if (Is105)
                    {
                        // Mode values and amplitude are copied only for type 5, whose channels are
                        // cast to ModuleRA30_105Channel; e.g. a model DispAmp of 0.25 shows as 25.
                        chContent.InputMode = ((ModuleRA30_105Channel)item).InputMode;
                        chContent.VolteMode = ((ModuleRA30_105Channel)item).VolteMode;
                        chContent.ContactMode = ((ModuleRA30_105Channel)item).ContactMode;
                        chContent.SettingUnit = ((ModuleRA30_105Channel)item).SettingUnit;
                        //電圧(V) × 100 = 振幅(%)
                        chContent.DispAmp = double.Parse((((ModuleRA30_105Channel)item).DispAmp * 100).ToString());
                    }
                    // Suspended was set in the initializer and is cleared only once all fields are
                    // filled.
                    chContent.Suspended = false;
                    chs.Add(chContent);
                }
            }

            // Assigned once, after the list is complete, so the bound grid sees a single
            // replacement.
            Chs = chs;
        }

        //GUI表示状態に合わせて、DataGridのコンポートの編集の可否を切り替える
        private void UpdateIsReadOnly()
        {
            // The three mode columns are editable only in Monitor; in Replay, Record or any other
            // state all three are read-only.
            InputModeColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
            VoltModeColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
            ContactModeColIsReadOnly = ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Monitor;
        }

        //入力モード変更時のセルの背景色
        //入力モードに対応しない列はディセーブル色にし、ComboBoxを非表示にする
        private void UpdateCell(UctlDataGrid dataGrid, UctlDataGridRow row, InputModeEnum inputMode)
        {
            // An input mode other than Voltage or Contact leaves the row unchanged.
            switch (inputMode)
            {
                // The usable column gets a transparent background (alpha 0) and the other gets the
                // disabled colour. The other column's ComboBox is collapsed and its hit testing
                // turned off, so that cell takes no clicks.
                case InputModeEnum.Voltage:
                    //電圧入力モード
                    row.Cells[(int)ColIndex.VolteMode].Background = new Windows.UI.Xaml.Media.SolidColorBrush(Windows.UI.Color.FromArgb(0, 0, 0, 0));
                    row.Cells[(int)ColIndex.ContactMode].Background = DataGridDisableCelColor;
                    foreach (var item in row.Cells[(int)ColIndex.VolteMode].Children)
                    {
                        if (item is ComboBox)
                        {
                            ((ComboBox)item).Visibility = Visibility.Visible;
                        }
                    }
                    foreach (var item in row.Cells[(int)ColIndex.ContactMode].Children)
                    {
                        if (item is ComboBox)
                        {
                            ((ComboBox)item).Visibility = Visibility.Collapsed;
                        }
                    }
                    row.Cells[(int)ColIndex.VolteMode].IsHitTestVisible = true;
                    row.Cells[(int)ColIndex.ContactMode].IsHitTestVisible = false;
                    return;
                // Mirror image of the voltage case.
                case InputModeEnum.Contact:
                    //接点入力モード
                    row.Cells[(int)ColIndex.VolteMode].Background = DataGridDisableCelColor;
                    row.Cells[(int)ColIndex.ContactMode].Background = new Windows.UI.Xaml.Media.SolidColorBrush(Windows.UI.Color.FromArgb(0, 0, 0, 0));
                    foreach (var item in row.Cells[(int)ColIndex.VolteMode].Children)
                    {
                        if (item is ComboBox)
                        {
                            ((ComboBox)item).Visibility = Visibility.Collapsed;
                        }
                    }
                    foreach (var item in row.Cells[(int)ColIndex.ContactMode].Children)
                    {
                        if (item is ComboBox)
                        {
                            ((ComboBox)item).Visibility = Visibility.Visible;
                        }
                    }
                    row.Cells[(int)ColIndex.VolteMode].IsHitTestVisible = false;
                    row.Cells[(int)ColIndex.ContactMode].IsHitTestVisible = true;
                    return;
            }
        }

        //一括入力等の反映
        //BatchChangeを参照するChannelRA30_105のコールバック
        //RA60は略
        private async void BatchChange(ColIndex target, object value)
        {
            // While the batch runs, recording is marked prohibited for the Setting target, and the
            // flag is cleared again at the end. An exception ends the batch; the dialog is still
            // closed and the closing write is still made.
            ViewModel.MainControl.ComRACentral.WriteUIFParameter(
                GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(
                    RecordProhibitedActiveTarget.Setting, 1));

            // Declared outside the try so that finally can close whatever dialog was created; it
            // stays null if construction fails.
            UctlMessageDialogBox msgDlg = null;
            try
            {
                msgDlg = new UctlMessageDialogBox();
                msgDlg.Initialize(ViewModel);
                msgDlg.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("ChannelList"),
                                        ResourceLoader.GetForViewIndependentUse().GetString("BatchProcessing"),
                                        false,
                                        UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);

                // Walks all SlotNum slots, not only this view's slot, so a batch edit reaches
                // batch-selected channels of every type-5 module.
                for (var i = 0; i < SlotNum; i++)
                {
                    //リスト表示切り替えの用にtype取得
                    var slotType = Slots[i].Module.Type;
                    if (slotType == 5)
                    {
                        for (var j = 0; j < Slots[i].Module.Channels.Length; j++)
                        {
                            var ch = Slots[i].Module.Channels[j];
                            //一括選択されているチャンネルのみ処理
                            if (ch.IsBatchChange == true)
                            {
                                // Reset for each channel; it is only read inside the retry loops.
                                ComRACentral.CmdResult cmdResult = null;
                                switch (target)
                                {
                                    case ColIndex.InputMode:
                                        //一括入力
                                        //記録モード以外の時、ビジーの間は再送する
                                        while (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                        {
                                            // Each pass sends one M05 and waits 200 ms. The loop
                                            // repeats only when a reply is both NAK and BSY, and
                                            // it stops once the GUI is in Record; if the GUI is
                                            // already in Record, nothing is sent. E.g. BSY, BSY,
                                            // then any other reply gives three sends and 600 ms of
                                            // waiting.
                                            cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05, (i + 1) + "," + ch.ChNoForView + ",," + ((int)value) + ",,,,,,");
                                            await Task.Delay(200);
                                            if (cmdResult == null || cmdResult.Ret != ComRACentral.CmdResult.Result.NAK ||
                                                cmdResult.CmdCode != ComRACentral.CommandCode.BSY)
                                            {
                                                break;
                                            }
                                        }
                                        break;
                                    case ColIndex.VolteMode:
                                        // The voltage range is sent only to channels whose model
                                        // input mode is Voltage; other channels are skipped
                                        // without notice.
                                        if (((ModuleRA30_105Channel)ch).InputMode == InputModeEnum.Voltage)
                                        {
                                            //電圧入力モード
                                            //記録モード以外の時、ビジーの間は再送する
                                            while (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                            {
                                                cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05, (i + 1) + "," + ch.ChNoForView + ",,," + ((int)value) + ",,,,,");
                                                await Task.Delay(200);
                                                if (cmdResult == null || cmdResult.Ret != ComRACentral.CmdResult.Result.NAK ||
                                                    cmdResult.CmdCode != ComRACentral.CommandCode.BSY)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        break;
                                    case ColIndex.ContactMode:
                                        // The contact threshold is sent only to channels whose
                                        // model input mode is Contact.
                                        if (((ModuleRA30_105Channel)ch).InputMode == InputModeEnum.Contact)
                                        {
                                            //接点入力モード
                                            //記録モード以外の時、ビジーの間は再送する
                                            while (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                            {
                                                // The M05 parameter position selects which setting
                                                // changes: input mode is the 4th field, voltage range
                                                // the 5th, contact threshold the 6th. The first field
                                                // is the 1-based slot number and the second is the
                                                // channel number as displayed, e.g. slot index 2,
                                                // channel "3", value 1 gives "3,3,,,,1".
                                                cmdResult = await ViewModel.MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M05, (i + 1) + "," + ch.ChNoForView + ",,,," + ((int)value));
                                                await Task.Delay(200);
                                                if (cmdResult == null || cmdResult.Ret != ComRACentral.CmdResult.Result.NAK ||
                                                    cmdResult.CmdCode != ComRACentral.CommandCode.BSY)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        break;
                                    // Setting unit and amplitude are written straight into the
                                    // channel model; no command is sent for either.
                                    case ColIndex.SettingUnit:
                                        ((ModuleRA30_105Channel)ch).SettingUnit = (SettingUnitEnum)value;
                                        break;
                                    case ColIndex.DispAmp:
                                        ((ModuleRA30_105Channel)ch).DispAmp = (double)value;
                                        break;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                // The null check covers a failure before or during the dialog's construction.
                msgDlg?.CloseDialog();

                // Pairs with the write before the try: the same target, with 0 in place of 1.
                ViewModel.MainControl.ComRACentral.WriteUIFParameter(
                GBMStructure.GBMUIFParameter.RecordProhibitedActive,
                ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(
                    RecordProhibitedActiveTarget.Setting, 0));
            }
        }
    }

    #endregion
}
