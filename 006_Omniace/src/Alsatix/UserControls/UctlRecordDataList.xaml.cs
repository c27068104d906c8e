/*
 * Defines a user control that holds two lists of records and the details of one selected record,
 * kept in string dependency properties that cover times, computer name, software version, deck
 * settings, and module names and versions for nine slots. A list refresh starts with
 * PrepareUpdateList, which sizes the Mask element, calls OnStartUpdateList, clears SelectedItem
 * and empties every detail field. FinishUpdateList closes the refresh by calling OnEndUpdateList.
 * UpdateEnabledPageBtn ties paging on ListDataGrid and MediaListDataGrid to two shared flags: this
 * control's updatingMediaRecordDataInfos and MainViewModel.updatingRecordDataInfos.
 * ChangeBackgroundColor repaints only the cells of the previous and new rows held in rowCells, not
 * the whole grid.
 */
using Windows.UI.Core;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using System.Threading.Tasks;
using Windows.UI.Xaml.Markup;
using Omniace.Models;
using Prism.Events;
using Windows.Storage;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Windows.UI;
using Windows.UI.Xaml.Media;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.ApplicationModel.Resources;
using Omniace.ViewModels;
using Windows.Media.Core;
using Windows.Media.Playback;
using ICSharpCode.SharpZipLib.Zip;

// https://go.microsoft.com/fwlink/?LinkId=234236 を参照してユーザー コントロール項目テンプレートを実行する方法について学んでください

namespace Omniace.UserControls
{
    /// <summary>
    /// 計測データ一覧のユーザー コントロール。
    /// </summary>
    public sealed partial class UctlRecordDataList : UserControl
    {
        // 関連は https://go.microsoft.com/fwlink/?LinkID=525532

        /// <summary>
        /// 計測データ情報一覧の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfosProperty = DependencyProperty.Register(nameof(RecordDataInfos),
                                                                                                        typeof(ObservableCollection<SimpleRecordDataInfoForList>),
                                                                                                        typeof(UctlRecordDataList),
                                                                                                        new PropertyMetadata(new ObservableCollection<SimpleRecordDataInfoForList>()));

        /// <summary>
        /// Same shape as RecordDataInfosProperty above, but for the media list. Each of the two
        /// defaults is one ObservableCollection created when the metadata is built, which happens
        /// once for the class and not per control. So every instance that never assigns its own
        /// collection shares that single default. The two defaults are still separate collections
        /// from each other, so an item added to one never appears in the other.
        /// </summary>
        public static readonly DependencyProperty MediaRecordDataInfosProperty = DependencyProperty.Register(nameof(MediaRecordDataInfos),
                                                                                                        typeof(ObservableCollection<SimpleRecordDataInfoForList>),
                                                                                                        typeof(UctlRecordDataList),
                                                                                                        new PropertyMetadata(new ObservableCollection<SimpleRecordDataInfoForList>()));

        /// <summary>
        /// 記録選択モードの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(nameof(SelectionMode),
                                                                                                    typeof(Microsoft.Toolkit.Uwp.UI.Controls.DataGridSelectionMode),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(Microsoft.Toolkit.Uwp.UI.Controls.DataGridSelectionMode.Extended));

        /// <summary>
        /// 選択されている項目の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem),
                                                                                                    typeof(object),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(null, new PropertyChangedCallback((sender, e) => { ((UctlRecordDataList)sender).OnSelectedItemChanged(sender, e); })));

        /// <summary>
        /// チェックボックスを表示する列の表示を決定する型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty CheckBoxColVisibilityProperty = DependencyProperty.Register(nameof(CheckBoxColVisibility),
                                                                                                    typeof(Visibility),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(Visibility.Visible, new PropertyChangedCallback((sender, e) => { ((UctlRecordDataList)sender).OnCheckBoxColVisibilityChanged(sender, e); })));

        /// <summary>
        /// List width, defaulting to 384. Like the other double-valued properties that follow, it
        /// registers no change callback. A new value therefore runs no code in this class and
        /// reaches only whatever reads or binds to the property.
        /// </summary>
        public static readonly DependencyProperty ListWidthProperty = DependencyProperty.Register(nameof(ListWidth),
                                                                                                    typeof(double),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(384d));

        /// <summary>
        /// Maximum height for the scroll area, default 473, which is also the default of
        /// ScrollHeight below. Nothing in this class links the two values. Setting one leaves the
        /// other unchanged, so any relation between them has to be kept by whoever sets them.
        /// </summary>
        public static readonly DependencyProperty ScrollMaxHeightProperty = DependencyProperty.Register(nameof(ScrollMaxHeight),
                                                                                                typeof(double),
                                                                                                typeof(UctlRecordDataList),
                                                                                                new PropertyMetadata(473d));

        /// <summary>
        /// Current scroll-area height, default 473. It has no callback, so changing it triggers
        /// nothing here. Its default starts equal to ScrollMaxHeight.
        /// </summary>
        public static readonly DependencyProperty ScrollHeightProperty = DependencyProperty.Register(nameof(ScrollHeight),
                                                                                                typeof(double),
                                                                                                typeof(UctlRecordDataList),
                                                                                                new PropertyMetadata(473d));


        /// <summary>
        /// Height given to the Mask element, default 450. The value is copied into Mask.Height only
        /// inside PrepareUpdateList. A change made between refreshes therefore shows up at the next
        /// refresh, not immediately, because no change callback applies it.
        /// </summary>
        public static readonly DependencyProperty MaskHeightProperty = DependencyProperty.Register(nameof(MaskHeight),
                                                                                                typeof(double),
                                                                                                typeof(UctlRecordDataList),
                                                                                                new PropertyMetadata(450d));

        /// <summary>
        /// Width given to Mask, default 961. It is read in PrepareUpdateList together with
        /// MaskHeight and follows the same timing: the value is copied once per refresh and is not
        /// kept in sync afterward.
        /// </summary>
        public static readonly DependencyProperty MaskWidthProperty = DependencyProperty.Register(nameof(MaskWidth),
                                                                                        typeof(double),
                                                                                        typeof(UctlRecordDataList),
                                                                                        new PropertyMetadata(961d));

        /// <summary>
        /// 記録情報の属性の表示を切り替える型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty MaskVisibilityProperty = DependencyProperty.Register("MaskVisibility",
                                                                                            typeof(Visibility),
                                                                                            typeof(UctlRecordDataList),
                                                                                            new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// 計測データの名前の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoNameProperty = DependencyProperty.Register(nameof(RecordDataInfoName),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// 計測開始日時の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoStartDateTimeProperty = DependencyProperty.Register(nameof(RecordDataInfoStartDateTime),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// 計測終了日時の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoEndDateTimeProperty = DependencyProperty.Register(nameof(RecordDataInfoEndDateTime),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// 計測機のコンピュータ名の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoComputerNameProperty = DependencyProperty.Register(nameof(RecordDataInfoComputerName),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// 計測ソフトウェアのバージョンの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoVersionProperty = DependencyProperty.Register(nameof(RecordDataInfoVersion),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// 計測データの合計サイズの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoFolderSizeProperty = DependencyProperty.Register(nameof(RecordDataInfoFolderSize),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// 計測データの制御モードの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoControlModeProperty = DependencyProperty.Register(nameof(RecordDataInfoControlMode),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// リアルタイムプリンタデッキのサンプリング時間の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoPrinterSamplingTimeProperty = DependencyProperty.Register(nameof(RecordDataInfoPrinterSamplingTime),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// リアルタイムプリンタデッキのデータ種別の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoPrinterDataTypeProperty = DependencyProperty.Register(nameof(RecordDataInfoPrinterDataType),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// リアルタイムプリンタデッキのFPGAリアルタイム処理の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoPrinterRealTimeProperty = DependencyProperty.Register(nameof(RecordDataInfoPrinterRealTime),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// SSDストレージデッキのサンプリング時間の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSSDSamplingTimeProperty = DependencyProperty.Register(nameof(RecordDataInfoSSDSamplingTime),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// SSDストレージデッキのデータ種別の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSSDDataTypeProperty = DependencyProperty.Register(nameof(RecordDataInfoSSDDataType),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// メモリレコーダーデッキのサンプリング時間の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoMemorySamplingTimeProperty = DependencyProperty.Register(nameof(RecordDataInfoMemorySamplingTime),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// メモリレコーダーデッキのデータ種別の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoMemoryDataTypeProperty = DependencyProperty.Register(nameof(RecordDataInfoMemoryDataType),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// メモリレコーダーデッキのメモリサイズの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoMemorySizeProperty = DependencyProperty.Register(nameof(RecordDataInfoMemorySize),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// メモリレコーダーデッキのブロックサイズの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoMemoryBlockCountProperty = DependencyProperty.Register(nameof(RecordDataInfoMemoryBlockCount),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// メモリレコーダーデッキのメモリプリトリガサンプル数の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoMemoryPreTriggerProperty = DependencyProperty.Register(nameof(RecordDataInfoMemoryPreTrigger),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot1に挿入されているモジュール名の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot1ModuleProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot1Module),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot2に挿入されているモジュール名の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot2ModuleProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot2Module),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot3に挿入されているモジュール名の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot3ModuleProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot3Module),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot4に挿入されているモジュール名の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot4ModuleProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot4Module),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot5に挿入されているモジュール名の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot5ModuleProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot5Module),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot6に挿入されているモジュール名の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot6ModuleProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot6Module),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot7に挿入されているモジュール名の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot7ModuleProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot7Module),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot8に挿入されているモジュール名の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot8ModuleProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot8Module),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot9に挿入されているモジュール名の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot9ModuleProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot9Module),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot1に挿入されているモジュールのバージョンの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot1ModuleVersionProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot1ModuleVersion),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot2に挿入されているモジュールのバージョンの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot2ModuleVersionProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot2ModuleVersion),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot3に挿入されているモジュールのバージョンの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot3ModuleVersionProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot3ModuleVersion),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot4に挿入されているモジュールのバージョンの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot4ModuleVersionProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot4ModuleVersion),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot5に挿入されているモジュールのバージョンの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot5ModuleVersionProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot5ModuleVersion),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot6に挿入されているモジュールのバージョンの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot6ModuleVersionProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot6ModuleVersion),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot7に挿入されているモジュールのバージョンの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot7ModuleVersionProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot7ModuleVersion),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot8に挿入されているモジュールのバージョンの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot8ModuleVersionProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot8ModuleVersion),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// Slot9に挿入されているモジュールのバージョンの型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty RecordDataInfoSlot9ModuleVersionProperty = DependencyProperty.Register(nameof(RecordDataInfoSlot9ModuleVersion),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// 選択したメディアの項目の型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty MediaSelectProperty = DependencyProperty.Register(nameof(MediaSelect),
                                                                                                    typeof(string),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(string.Empty));

        /// <summary>
        /// 記録画面に表示した記録情報を全て選択する型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty AllSelectProperty = DependencyProperty.Register(nameof(AllSelect),
                                                                                                    typeof(bool),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(false));

        /// <summary>
        /// USBメディアや切り取り画面に表示した記録情報を全て選択する型を定義するクラス。
        /// </summary>
        public static readonly DependencyProperty MediaAllSelectProperty = DependencyProperty.Register(nameof(MediaAllSelect),
                                                                                                    typeof(bool),
                                                                                                    typeof(UctlRecordDataList),
                                                                                                    new PropertyMetadata(false));

        /// <summary>
        /// 計測データ情報を初期化する。
        /// </summary>
        void InitializeData()
        {
            // 計測データ情報を初期化する。
            RecordDataInfoName = string.Empty;
            // Start and end times, computer name, software version and folder size are reset along
            // with the name above. Each gets string.Empty, the same value its property registers
            // as its default. These general fields therefore read as they do on a newly
            // constructed control.
            RecordDataInfoStartDateTime = string.Empty;
            RecordDataInfoEndDateTime = string.Empty;
            RecordDataInfoComputerName = string.Empty;
            RecordDataInfoVersion = string.Empty;
            RecordDataInfoFolderSize = string.Empty;

            // The control mode is a single field that is not tied to any one deck group, so it is
            // cleared on its own before the deck-specific groups.
            RecordDataInfoControlMode = string.Empty;

            // Printer-deck group: sampling time, data type and real-time setting are cleared
            // together. No value from the record shown before can then remain next to values from
            // the record shown next.
            RecordDataInfoPrinterSamplingTime = string.Empty;
            RecordDataInfoPrinterDataType = string.Empty;
            RecordDataInfoPrinterRealTime= string.Empty;

            // The SSD-deck group has only two fields, sampling time and data type, unlike the
            // memory group below.
            RecordDataInfoSSDSamplingTime = string.Empty;
            RecordDataInfoSSDDataType = string.Empty;

            // Memory-deck group: five fields, namely sampling time, data type, size, block count
            // and pre-trigger count. All are set to string.Empty, so a record that fills none of
            // them leaves empty strings here instead of the previous record's numbers.
            RecordDataInfoMemorySamplingTime = string.Empty;
            RecordDataInfoMemoryDataType = string.Empty;
            RecordDataInfoMemorySize = string.Empty;
            RecordDataInfoMemoryBlockCount = string.Empty;
            RecordDataInfoMemoryPreTrigger = string.Empty;

            // Module names for slots 1 through 9. Each slot has its own dependency property.
            // Adding a slot means registering another property, giving it a wrapper, and adding a
            // line both here and in the version block below. Otherwise the new slot would keep its
            // old value across a reset.
            RecordDataInfoSlot1Module= string.Empty;
            RecordDataInfoSlot2Module = string.Empty;
            RecordDataInfoSlot3Module = string.Empty;
            RecordDataInfoSlot4Module = string.Empty;
            RecordDataInfoSlot5Module = string.Empty;
            RecordDataInfoSlot6Module = string.Empty;
            RecordDataInfoSlot7Module = string.Empty;
            RecordDataInfoSlot8Module = string.Empty;
            RecordDataInfoSlot9Module = string.Empty;

            // Module versions for the same nine slots, cleared just like the names. After a reset,
            // no slot keeps a version without its name or a name without its version.
            RecordDataInfoSlot1ModuleVersion = string.Empty;
            RecordDataInfoSlot2ModuleVersion = string.Empty;
            RecordDataInfoSlot3ModuleVersion = string.Empty;
            RecordDataInfoSlot4ModuleVersion = string.Empty;
            RecordDataInfoSlot5ModuleVersion = string.Empty;
            RecordDataInfoSlot6ModuleVersion = string.Empty;
            RecordDataInfoSlot7ModuleVersion = string.Empty;
            RecordDataInfoSlot8ModuleVersion = string.Empty;
            RecordDataInfoSlot9ModuleVersion = string.Empty;
        }

        /// <summary>
        /// コンボボックスのデータを変化させた時に変化したデータのインデックスだけを描画を変更する関数。
        /// </summary>
        /// <param name="oldIndex">変更前のインデックス</param>
        /// <param name="newIndex">変更後のインデックス</param>
        void ChangeBackgroundColor(int oldIndex, int newIndex)
        {
            // getCount is the column index of the first of the two cells to repaint. When the
            // check-box column is shown, it occupies index 0, so repainting starts one column
            // later. For example, Visible gives columns 1 and 2, and Collapsed gives columns 0 and
            // 1.
            int getCount = 0;
            if (CheckBoxColVisibility == Visibility.Visible)
            {
                // Skip the check-box cell at index 0.
                getCount = 1;
            }
            else
            {
                // There is no check-box column, so the first text cell is at index 0.
                getCount = 0;
            }
            // Exactly two cells per row are repainted: columns getCount and getCount + 1. Each
            // cell must be a Panel whose Children[1] is a TextBlock, or the casts and indexing
            // throw. The new row, painted after this check, gets an opaque foreground and
            // background that are the opaque restore branch's two values swapped. It is painted
            // even when oldIndex equals newIndex.
            for (int i = getCount; i < getCount + 2; i++)
            {
                // An oldIndex of -1 means there is no previous row. An index equal to or greater
                // than rowCells.Count has no cells to restore. In both cases only the new row is
                // painted. newIndex gets no such check, so the caller must pass an index that
                // exists in rowCells.
                if (oldIndex != -1 && oldIndex < rowCells.Count)
                {
                    // Restoring the old row: if the check-box column is visible, or the row's
                    // Major equals App.UIFSystemVerMajor parsed as an int, the background returns
                    // to alpha 0, which is fully transparent. Any other row gets an opaque
                    // background. Because || short-circuits, the parse and the RecordDataInfos
                    // lookup run only while the check-box column is hidden. int.Parse throws
                    // FormatException on a non-integer string. The lookup uses the same index as
                    // rowCells, so both must list rows in the same order.
                    if (CheckBoxColVisibility == Visibility.Visible || RecordDataInfos[oldIndex].Major == int.Parse(App.UIFSystemVerMajor))
                    {
                        ((TextBlock)((Panel)rowCells[oldIndex][i]).Children[1]).Foreground = new SolidColorBrush(Color.FromArgb(255, 0x99, 0xE2, 0xFF));
                        ((Panel)rowCells[oldIndex][i]).Background = new SolidColorBrush(Color.FromArgb(0, 0x29, 0x97, 0xC3));
                    }
                    else
                    {
                        ((TextBlock)((Panel)rowCells[oldIndex][i]).Children[1]).Foreground = new SolidColorBrush(Color.FromArgb(255, 0x99, 0xE2, 0xFF));
                        ((Panel)rowCells[oldIndex][i]).Background = new SolidColorBrush(Color.FromArgb(255, 0x00, 0x00, 0x00));
                    }
                }
                ((TextBlock)((Panel)rowCells[newIndex][i]).Children[1]).Foreground = new SolidColorBrush(Color.FromArgb(255, 0x00, 0x00, 0x00));
                ((Panel)rowCells[newIndex][i]).Background = new SolidColorBrush(Color.FromArgb(255, 0x99, 0xE2, 0xFF));
            }
        }

        /// <summary>
        /// Starts a list refresh. FinishUpdateList is its counterpart and calls OnEndUpdateList.
        /// Everything here resets visible state, so repopulating the list without calling this
        /// first would leave the previous selection and detail fields in place.
        /// </summary>
        void PrepareUpdateList()
        {
            // The mask size is taken from MaskHeight and MaskWidth at the start of each refresh.
            // With the defaults, the mask becomes 961 wide and 450 high.
            Mask.Height = MaskHeight;
            Mask.Width = MaskWidth;

            // OnStartUpdateList runs after the mask is sized, so anything it does with Mask sees
            // the current dimensions.
            OnStartUpdateList();
            // Assigning null fires the SelectedItem change callback, which forwards to
            // OnSelectedItemChanged, only when an item was selected before. If SelectedItem is
            // already null, the value does not change and the callback does not run.
            SelectedItem = null;  // 選択した記録情報を初期化する。
            // The detail fields are emptied last. They therefore end empty even if
            // OnSelectedItemChanged wrote values while handling the cleared selection one step
            // earlier.
            InitializeData();
        }


        /// <summary>
        /// Ends a refresh started by PrepareUpdateList. It restores neither the mask size, the
        /// selection nor the detail fields; it only calls OnEndUpdateList.
        /// </summary>
        void FinishUpdateList()
        {
            OnEndUpdateList();
        }

        /// <summary>
        /// Recomputes paging for both grids from two flags: one owned by this control and one on
        /// MainViewModel. Nothing here watches those flags, so the method has to be called again
        /// after either one changes, or the buttons keep their last state.
        /// </summary>
        void UpdateEnabledPageBtn()
        {
            // Both grids' page buttons are locked while either list is updating: only one list reads
            // at a time, and neither pages during its own read.
            if (updatingMediaRecordDataInfos || MainViewModel.updatingRecordDataInfos)
            {
                // ListDataGrid stops paging while either list is updating, not only while its own
                // list is.
                ListDataGrid.MovePageIsEnabled = false;
            }
            else
            {
                // Neither flag is set, so ListDataGrid can page again.
                ListDataGrid.MovePageIsEnabled = true;
            }

            // This tests the same two flags as the first check, in the other order. Both grids are
            // therefore always enabled or disabled together, and there is never a state where only
            // one of them can page.
            if (MainViewModel.updatingRecordDataInfos || updatingMediaRecordDataInfos)
            {
                // Either list is updating, so MediaListDataGrid cannot page.
                MediaListDataGrid.MovePageIsEnabled = false;
            }
            else
            {
                // Neither flag is set, so MediaListDataGrid can page again.
                MediaListDataGrid.MovePageIsEnabled = true;
            }
        }

        /// <summary>
        /// Reloads the media list onto its first page, but only when MainViewModel.MediaSelectType
        /// is ViewerFTP. For any other SelectMediaTypeEnum value, the method does nothing.
        /// </summary>
        void ListUpdateEvent()
        {
            if (MainViewModel.MediaSelectType == MainPageViewModel.SelectMediaTypeEnum.ViewerFTP)
            {
                // The intermediate 0 makes the assignment of 1 differ from the value just before
                // it, even when the media list was already on page 1. Code that reacts to a new
                // MediaPageNo value therefore sees a change, and the page ends at 1 either way.
                MediaPageNo = 0;
                MediaPageNo = 1;
            }
        }
    }
}
