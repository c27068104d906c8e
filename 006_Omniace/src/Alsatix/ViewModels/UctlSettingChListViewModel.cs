using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Composition;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

using Omniace.Models;
using Omniace.UserControls;
using Omniace.Modules;

namespace Omniace.ViewModels
{
    /// <summary>
    /// One instance serves one Pivot. The IsSaisei flag fixed at Initialize decides which RA3100
    /// structure is read and which set of _Saisei or _Monitor index fields is written, for every
    /// later rebuild and content build of this instance.
    /// </summary>
    public class UctlSettingChListViewModel : ViewModelBase
    {
        /// <summary>
        /// Must be assigned before any tab content is built: MakePivotItemContentSub and
        /// MakePivotItemContentSubSub run all dialog and control creation through it, because the
        /// build itself starts on a thread-pool task rather than on the UI thread.
        /// </summary>
        public CoreDispatcher Dispatcher; //BWMngr用に追加

        //MainPageViewModelの参照
        private MainPageViewModel ViewModel;

        //リプレイ画面用か
        private bool IsSaisei;

        #region SettingChListPivotSelectedIndex

        /// <summary>
        /// Position of the selected tab within PivotItems. MakePivotItemContent uses it to choose
        /// which tab to build, and UpdateEnabledAllChoiceAllReleaceButton compares it with the
        /// code-12 tab position.
        /// </summary>
        private int _SettingChListPivotSelectedIndex;
        /// <summary>
        /// 選択されているチャンネルリストのピボットIndex
        /// </summary>
        public int SettingChListPivotSelectedIndex
        {
            get { return _SettingChListPivotSelectedIndex; }
            set
            {
                SetProperty(ref _SettingChListPivotSelectedIndex, value);
                // Every write is pushed back to the shared view model so both agree; this needs
                // Initialize to have stored ViewModel first. When the change came from
                // ViewModel_PropertyChanged, the value written back is the one just read from the
                // view model.
                ViewModel.SettingChListPivotSelectedIndex = _SettingChListPivotSelectedIndex;
            }
        }

        #endregion

        #region PivotItems

        /// <summary>
        /// List position equals pivot index: 0 common, 1 converted values, 2 sheet and graph, then
        /// module tabs in the order MakePivotItems adds them. MakePivotItemContentSub indexes into
        /// it with a pivot index, and PivotItemsDispose walks it before each rebuild.
        /// </summary>
        private List<PivotItem> _PivotItems = new List<PivotItem>();
        /// <summary>
        /// チャンネルリスト（封筒型）のPivotItems
        /// </summary>
        public List<PivotItem> PivotItems
        {
            get { return _PivotItems; }
            set
            {
                // MakePivotItems always assigns a newly created list, so the reference differs and
                // the change notification is raised for the view.
                SetProperty(ref _PivotItems, value);
            }
        }

        #endregion

        #region 初期化

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="isSaisei"></param>
        public void Initialize(MainPageViewModel viewModel, bool isSaisei)
        {
            // Stored before MakePivotItems runs, because MakePivotItems reads MainControl through
            // it.
            ViewModel = viewModel;
            // From here on, view model notifications drive the button state and, for an IsSaisei
            // instance, full rebuilds of the tabs.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            //リプレイ画面用か
            IsSaisei = isSaisei;
            //ピボットを作成
            MakePivotItems();
        }

        /// <summary>
        /// ViewModelのプロパティ変更通知ハンドラー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Dispatches on the property name string; names not listed below are ignored.
            switch (e.PropertyName)
            {

                #region ViewModel.RecDataSelectedFolderName変更通知

                case "RecDataSelectedFolderName":
                    // Only the IsSaisei instance reacts to a new recording folder. The _Saisei
                    // positions are set to -1 first, so a module type missing from the new data
                    // keeps -1, and MakePivotItems then assigns fresh positions to the types that
                    // are present.
                    if (IsSaisei)
                    {
                        //---リプレイ---//
                        //ピボットIndexを初期化
                        InitSettingChListPivotIndexSaisei();
                        //ディレクトリ変更でつくることにしました
                        MakePivotItems();
                    }
                    break;

                #endregion

                #region ViewModel.VisibilitySettingKiroku変更通知

                case "VisibilitySettingKiroku":
                    // The unit-edit button shows only when all three hold: the Kiroku panel is
                    // visible, its pivot is on the channel list, and the channel list pivot is on
                    // the converted-value tab. In any other combination it is collapsed.
                    if (ViewModel.VisibilitySettingKiroku == Windows.UI.Xaml.Visibility.Visible
                    && ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList
                    && ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_ConvertValue)
                    {
                        ViewModel.SettingChListUnitEditButtonVisibility = Visibility.Visible;
                        // Visibility alone is not enough: whether the shown button can be pressed
                        // is settled separately by the GUI display state.
                        UpdateEnabledUnitEditButton();
                    }
                    else
                    {
                        ViewModel.SettingChListUnitEditButtonVisibility = Visibility.Collapsed;

                    }
                    break;

                #endregion

                #region ViewModel.KirokuPivotSelectedIndex変更通知

                case "KirokuPivotSelectedIndex":
                    // Same rule as the visibility case, minus the check on
                    // VisibilitySettingKiroku.
                    if(ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList && ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_ConvertValue)
                    {
                        ViewModel.SettingChListUnitEditButtonVisibility = Visibility.Visible;
                        UpdateEnabledUnitEditButton();
                    }
                    else
                    {
                        ViewModel.SettingChListUnitEditButtonVisibility = Visibility.Collapsed;
                    }
                    // AllChoice and AllRelease visibility depends only on whether the Kiroku pivot
                    // is on the channel list, regardless of which channel list tab is selected.
                    if (ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList)
                    {
                        ViewModel.SettingChListAllChoiceButtonVisibility = Visibility.Visible;
                        ViewModel.SettingChListAllReleaseButtonVisibility = Visibility.Visible;
                    }
                    else
                    {
                        ViewModel.SettingChListAllChoiceButtonVisibility = Visibility.Collapsed;
                        ViewModel.SettingChListAllReleaseButtonVisibility = Visibility.Collapsed;
                    }
                    break;

                #endregion

                #region ViewModel.SettingChListPivotSelectedIndex変更通知

                case "SettingChListPivotSelectedIndex":
                    // When an IsSaisei instance and a non-IsSaisei instance share the view model,
                    // only the one matching the current display state copies the index: the
                    // IsSaisei one while GUIDisplayState is Replay, the other one in any other
                    // state. Example: during Replay the non-IsSaisei instance keeps its own
                    // earlier index.
                    if ((IsSaisei && ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                        || (!IsSaisei && ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay))
                    {
                        //リプレイ画面でリプレイ状態かリプレイだなかったら
                        SettingChListPivotSelectedIndex = ViewModel.SettingChListPivotSelectedIndex;
                    }
                    // Runs after the copy because it reads the local
                    // SettingChListPivotSelectedIndex; an instance that skipped the copy therefore
                    // evaluates its own unchanged index.
                    UpdateEnabledAllChoiceAllReleaceButton();
                    //単位編集ボタンの表示を切り替え
                    if (ViewModel.SettingChListPivotSelectedIndex == Constant.SettingChListPivotIndex_ConvertValue)
                    {
                        // Unlike the two cases above, only the channel list pivot position is
                        // checked here, not the Kiroku pivot or panel visibility.
                        ViewModel.SettingChListUnitEditButtonVisibility = Windows.UI.Xaml.Visibility.Visible;
                        UpdateEnabledUnitEditButton();
                    }
                    else
                    {
                        ViewModel.SettingChListUnitEditButtonVisibility = Windows.UI.Xaml.Visibility.Collapsed;
                    }
                    break;

                    #endregion

            }
        }

        #endregion

        #region UI操作

        //スクロールバー同期
        private List<ScrollViewer> ScrollViewers = new List<ScrollViewer>();
        /// <summary>
        /// Sync groups of ScrollViewers kept at one vertical offset: ScrollViewers for the common
        /// and converted-value tabs, ScrollViewers_108 for the two RA30-108 tabs and
        /// ScrollViewers_109 for the two RA30-109 tabs. MakePivotItemContentSubSub adds to them and
        /// MakePivotItems clears them.
        /// </summary>
        private List<ScrollViewer> ScrollViewers_108 = new List<ScrollViewer>();
        private List<ScrollViewer> ScrollViewers_109 = new List<ScrollViewer>();

        /// <summary>
        /// スクロールバーの同期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Sv_ViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
        {
            // Takes the offset of the ScrollViewer that moved and applies it to every member of
            // the group, the sender included. Horizontal offset and zoom are passed as null, so
            // they stay as they are.
            var Pos = (sender as ScrollViewer).VerticalOffset;
            foreach (var Sv in ScrollViewers)
            {
                Sv.ChangeView(null, Pos, null);
            }
        }
        private void Sv109_ViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
        {
            // Same as Sv_ViewChanged, limited to the RA30-109 pair.
            var Pos = (sender as ScrollViewer).VerticalOffset;
            foreach (var Sv in ScrollViewers_109)
            {
                Sv.ChangeView(null, Pos, null);
            }
        }
        private void Sv108_ViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
        {
            // Same as Sv_ViewChanged, limited to the RA30-108 pair.
            var Pos = (sender as ScrollViewer).VerticalOffset;
            foreach (var Sv in ScrollViewers_108)
            {
                Sv.ChangeView(null, Pos, null);
            }
        }

        #endregion

        #region Pivotコンテンツの作成

        /// <summary>
        /// ピボットロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void SettingChListContainer_PivotItemLoaded(Pivot sender, PivotItemEventArgs args)
        {
            //コンバート画面表示が遅いのでバックグラウンド実行に変更
            var Task = System.Threading.Tasks.Task.Run(() =>
                {
                    //ピボットコンテンツを作成
                    MakePivotItemContent(SettingChListPivotSelectedIndex);
                });
        }

        /// <summary>
        /// First-build flags, one per tab kind: a tab's content is built only while its flag is
        /// true, and MakePivotItemContent clears it once that build finishes. MakePivotItems sets
        /// all of them back to true because it replaces every PivotItem with an empty one.
        /// </summary>
        bool firstCommon = true;
        bool firstConvert = true;
        bool firstGraph = true;
        bool first101 = true;
        bool first102 = true;
        bool first103 = true;
        bool first104 = true;
        bool first105 = true;
        bool first106 = true;
        bool first107 = true;
        bool first108_1 = true;
        bool first108_2 = true;
        bool first109_1 = true;
        bool first109_2 = true;
        bool first112 = true;
        bool first113 = true;

        /// <summary>
        /// チャンネルリストのピボットを作成
        /// </summary>
        private void MakePivotItems()
        {
            //後始末
            PivotItemsDispose();

            //ピボットコンテナのクリア
            var Items = new List<PivotItem>();

            //スクロールバー同期
            ScrollViewers.Clear();
            ScrollViewers_108.Clear();
            ScrollViewers_109.Clear();

            //度々問題を起こしてるみたいなので再構成時にフラグも初期化
            firstCommon = true;
            firstConvert = true;
            firstGraph = true;

            first101 = true;
            first102 = true;
            first103 = true;
            first104 = true;
            first105 = true;
            first106 = true;
            first107 = true;
            first108_1 = true;
            first108_2 = true;
            first109_1 = true;
            first109_2 = true;
            first112 = true;
            first113 = true;

            //モジュールがあるか
            bool exist1 = false;
            bool exist2 = false;
            bool exist3 = false;
            bool exist4 = false;
            bool exist5 = false;
            bool exist6 = false;
            bool exist7 = false;
            bool exist8 = false;
            bool exist9 = false;
            bool exist12 = false;
            bool exist13 = false;

            // Selects the structure this instance shows by IsSaisei; MakePivotItemContent repeats
            // the same choice when it builds content.
            RA3100Structure ra3100;
            Slot[] slots;
            if (IsSaisei)
            {
                ra3100 = ViewModel.MainControl.RA3100ForSaisei;
                slots = ViewModel.MainControl.RA3100ForSaisei.Slot;
            }
            else
            {
                ra3100 = ViewModel.MainControl.RA3100;
                slots = ViewModel.MainControl.RA3100.Slot;
            }

            //存在判断
            foreach (var slot in slots)
            {
                //RA30-101
                if (slot.Module.Type == 1)
                {
                    // A type counts as present if any slot of that type is Inserted or
                    // NewInserted; other statuses do not count. Several such slots still produce a
                    // single tab, whose content later lists each of them, and slot types not
                    // tested here get no tab.
                    exist1 = exist1 || (slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted);
                }
                //RA30-102
                if (slot.Module.Type == 2)
                {
                    exist2 = exist2 || (slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted);
                }
                //RA30-103
                if (slot.Module.Type == 3)
                {
                    exist3 = exist3 || (slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted);
                }
                //RA30-104
                if (slot.Module.Type == 4)
                {
                    exist4 = exist4 || (slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted);
                }
                //RA30-105
                if (slot.Module.Type == 5)
                {
                    exist5 = exist5 || (slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted);
                }
                //RA30-106
                if (slot.Module.Type == 6)
                {
                    exist6 = exist6 || (slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted);
                }
                //RA30-107
                if (slot.Module.Type == 7)
                {
                    exist7 = exist7 || (slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted);
                }
                //RA30-108
                if (slot.Module.Type == 8)
                {
                    exist8 = exist8 || (slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted);
                }
                //RA30-109
                if (slot.Module.Type == 9)
                {
                    exist9 = exist9 || (slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted);
                }
                //デジタル入出力シリーズ
                if (slot.Module.Type == 12)
                {
                    exist12 = exist12 || (slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted);
                }
                //イベント入力シリーズ
                if (slot.Module.Type == 13)
                {
                    exist13 = exist13 || (slot.Status == Slot.SlotStatus.Inserted || slot.Status == Slot.SlotStatus.NewInserted);
                }
            }

            // Positions 0 to 2 belong to the three fixed tabs, so the first module tab gets 3.
            // Example: with only RA30-101 and RA30-108 present, RA30-101 gets 3, RA30-108#1 gets 4
            // and RA30-108#2 gets 5, matching their places in Items. Types without an inserted
            // slot keep whatever value their index field already held.
            int newIndex = 2;

            //共通
            Items.Add(MakePivotItem(0, ResourceLoader.GetForViewIndependentUse().GetString("ChListCommon"), slots, ra3100));
            //換算値
            Items.Add(MakePivotItem(-1, ResourceLoader.GetForViewIndependentUse().GetString("ChListConvert"), slots, ra3100));
            //ｼｰﾄ＆ｸﾞﾗﾌ
            Items.Add(MakePivotItem(-2, ResourceLoader.GetForViewIndependentUse().GetString("Sheet__"), slots, ra3100));



            //RA30-101
            if (exist1)
            {
                // Each present type takes the next position. It is written to the _Saisei or
                // _Monitor field, so IsSaisei and non-IsSaisei instances keep separate layouts;
                // MakePivotItemContent reads these positions back through
                // Constant.Get_SettingChListPivotIndex.
                if (IsSaisei)
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_101_Saisei = newIndex;
                }
                else
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_101_Monitor = newIndex;
                }
                // The code given here is the same one MakePivotItemContent later passes for this
                // tab when it builds the content.
                Items.Add(MakePivotItem(1, "RA30-101", slots, ra3100));
            }
            //RA30-102
            if (exist2)
            {
                if (IsSaisei)
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_102_Saisei = newIndex;
                }
                else
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_102_Monitor = newIndex;
                }
                Items.Add(MakePivotItem(2, "RA30-102", slots, ra3100));
            }
            //RA30-103
            if (exist3)
            {
                if (IsSaisei)
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_103_Saisei = newIndex;
                }
                else
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_103_Monitor = newIndex;
                }
                Items.Add(MakePivotItem(3, "RA30-103", slots, ra3100));
            }
            //RA30-104
            if (exist4)
            {
                if (IsSaisei)
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_104_Saisei = newIndex;
                }
                else
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_104_Monitor = newIndex;
                }
                Items.Add(MakePivotItem(4, "RA30-104", slots, ra3100));
            }
            //RA30-105
            if (exist5)
            {
                if (IsSaisei)
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_105_Saisei = newIndex;
                }
                else
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_105_Monitor = newIndex;
                }
                Items.Add(MakePivotItem(5, "RA30-105", slots, ra3100));
            }
            //RA30-106
            if (exist6)
            {
                if (IsSaisei)
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_106_Saisei = newIndex;
                }
                else
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_106_Monitor = newIndex;
                }
                Items.Add(MakePivotItem(6, "RA30-106", slots, ra3100));
            }
            //RA30-107
            if (exist7)
            {
                if (IsSaisei)
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_107_Saisei = newIndex;
                }
                else
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_107_Monitor = newIndex;
                }
                Items.Add(MakePivotItem(7, "RA30-107", slots, ra3100));
            }
            //RA30-108_1
            if (exist8)
            {
                if (IsSaisei)
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_108_Saisei = newIndex;
                }
                else
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_108_Monitor = newIndex;
                }
                // RA30-108 yields two tabs with codes 81 and 82, both drawing on type-8 slots, and
                // they always take consecutive positions.
                Items.Add(MakePivotItem(81, "RA30-108#1", slots, ra3100));
                //RA30-108_2
                if (IsSaisei)
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_108_2_Saisei = newIndex;
                }
                else
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_108_2_Monitor = newIndex;
                }
                Items.Add(MakePivotItem(82, "RA30-108#2", slots, ra3100));
            }
            //RA30-109_1
            if (exist9)
            {
                if (IsSaisei)
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_109_Saisei = newIndex;
                }
                else
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_109_Monitor = newIndex;
                }
                // RA30-109 likewise yields two consecutive tabs, codes 91 and 92, both drawing on
                // type-9 slots.
                Items.Add(MakePivotItem(91, "RA30-109#1", slots, ra3100));
                //RA30-109_2
                if (IsSaisei)
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_109_2_Saisei = newIndex;
                }
                else
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_109_2_Monitor = newIndex;
                }
                Items.Add(MakePivotItem(92, "RA30-109#2", slots, ra3100));
            }
            //デジタル入出力シリーズ
            if (exist12)
            {
                if (IsSaisei)
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_112_Saisei = newIndex;
                }
                else
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_112_Monitor = newIndex;
                }
                Items.Add(MakePivotItem(12, "RA30-112", slots, ra3100));
            }
            //イベント入力シリーズ
            if (exist13)
            {
                if (IsSaisei)
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_113_Saisei = newIndex;
                }
                else
                {
                    newIndex++;
                    Constant.SettingChListPivotIndex_RA30_113_Monitor = newIndex;
                }
                Items.Add(MakePivotItem(13, "RA30-113", slots, ra3100));
            }

            // Assigning the new list replaces the whole tab set at once; the items carry no
            // content until each one is selected and built.
            PivotItems = Items;
        }

        /// <summary>
        /// Creates an item with only header, top margin and fixed height; its content is attached
        /// later by MakePivotItemContentSubSub.
        /// </summary>
        PivotItem MakePivotItem(int moduleType, string header, Slot[] slots, RA3100Structure ra3100)
        {
            //ピボットアイテム
            PivotItem pv = new PivotItem();
            pv.Header = header;

            //余白をつけて見た目をよくしてみる
            pv.Margin = new Thickness(0, 10, 0, 0);
            pv.Height = 580;
            return pv;
        }

        //スレッドから時短
        async void MakePivotItemContent(int selectedIndex)
        {
            // Runs on a thread-pool task. Only reads happen here; all control creation in the Sub
            // methods is marshalled through the Dispatcher.
            RA3100Structure ra3100;
            Slot[] slots;
            if (IsSaisei)
            {
                ra3100 = ViewModel.MainControl.RA3100ForSaisei;
                slots = ViewModel.MainControl.RA3100ForSaisei.Slot;
            }
            else
            {
                ra3100 = ViewModel.MainControl.RA3100;
                slots = ViewModel.MainControl.RA3100.Slot;
            }
            //共通
            if (selectedIndex == 0 && firstCommon)
            {
                // The flag is cleared only after the awaited build completes, so it stays true
                // while that build is still in progress.
                await MakePivotItemContentSub(0, 0, slots, ra3100);
                firstCommon = false;
            }
            //換算値
            if (selectedIndex == 1 && firstConvert)
            {
                // The converted-value tab sits at fixed position 1 and uses code -1.
                await MakePivotItemContentSub(1, -1, slots, ra3100);
                firstConvert = false;
            }
            //シート＆グラフ
            if (selectedIndex == 2 && firstGraph)
            {
                // The sheet and graph tab sits at fixed position 2 and uses code -2.
                await MakePivotItemContentSub(2, -2, slots, ra3100);
                firstGraph = false;
            }
            //RA30-101
            if (selectedIndex == Constant.Get_SettingChListPivotIndex(1, IsSaisei) && first101)
            {
                // Module tabs look up their position through Constant.Get_SettingChListPivotIndex
                // with the same code MakePivotItems used, and that position also selects the
                // PivotItem to fill.
                await MakePivotItemContentSub(Constant.Get_SettingChListPivotIndex(1, IsSaisei), 1, slots, ra3100);
                first101 = false;
            }
            //RA30-102
            if (selectedIndex == Constant.Get_SettingChListPivotIndex(2, IsSaisei) && first102)
            {
                await MakePivotItemContentSub(Constant.Get_SettingChListPivotIndex(2, IsSaisei), 2, slots, ra3100);
                first102 = false;
            }
            //RA30-103
            if (selectedIndex == Constant.Get_SettingChListPivotIndex(3, IsSaisei) && first103)
            {
                await MakePivotItemContentSub(Constant.Get_SettingChListPivotIndex(3, IsSaisei), 3, slots, ra3100);
                first103 = false;
            }
            //RA30-104
            if (selectedIndex == Constant.Get_SettingChListPivotIndex(4, IsSaisei) && first104)
            {
                await MakePivotItemContentSub(Constant.Get_SettingChListPivotIndex(4, IsSaisei), 4, slots, ra3100);
                first104 = false;
            }
            //RA30-105
            if (selectedIndex == Constant.Get_SettingChListPivotIndex(5, IsSaisei) && first105)
            {
                await MakePivotItemContentSub(Constant.Get_SettingChListPivotIndex(5, IsSaisei), 5, slots, ra3100);
                first105 = false;
            }
            //RA30-106
            if (selectedIndex == Constant.Get_SettingChListPivotIndex(6, IsSaisei) && first106)
            {
                await MakePivotItemContentSub(Constant.Get_SettingChListPivotIndex(6, IsSaisei), 6, slots, ra3100);
                first106 = false;
            }
            //RA30-107
            if (selectedIndex == Constant.Get_SettingChListPivotIndex(7, IsSaisei) && first107)
            {
                await MakePivotItemContentSub(Constant.Get_SettingChListPivotIndex(7, IsSaisei), 7, slots, ra3100);
                first107 = false;
            }
            //RA30-108_1
            if (selectedIndex == Constant.Get_SettingChListPivotIndex(81, IsSaisei) && first108_1)
            {
                // The two RA30-108 tabs are tracked separately, so selecting one builds only that
                // tab.
                await MakePivotItemContentSub(Constant.Get_SettingChListPivotIndex(81, IsSaisei), 81, slots, ra3100);
                first108_1 = false;
            }
            //RA30-108_2
            if (selectedIndex == Constant.Get_SettingChListPivotIndex(82, IsSaisei) && first108_2)
            {
                await MakePivotItemContentSub(Constant.Get_SettingChListPivotIndex(82, IsSaisei), 82, slots, ra3100);
                first108_2 = false;
            }
            //RA30-109_1
            if (selectedIndex == Constant.Get_SettingChListPivotIndex(91, IsSaisei) && first109_1)
            {
                await MakePivotItemContentSub(Constant.Get_SettingChListPivotIndex(91, IsSaisei), 91, slots, ra3100);
                first109_1 = false;
            }
            //RA30-109_2
            if (selectedIndex == Constant.Get_SettingChListPivotIndex(92, IsSaisei) && first109_2)
            {
                await MakePivotItemContentSub(Constant.Get_SettingChListPivotIndex(92, IsSaisei), 92, slots, ra3100);
                first109_2 = false;
            }
            //デジタル入出力
            if (selectedIndex == Constant.Get_SettingChListPivotIndex(12, IsSaisei) && first112)
            {
                await MakePivotItemContentSub(Constant.Get_SettingChListPivotIndex(12, IsSaisei), 12, slots, ra3100);
                first112 = false;
            }
            //イベント入力
            if (selectedIndex == Constant.Get_SettingChListPivotIndex(13, IsSaisei) && first113)
            {
                await MakePivotItemContentSub(Constant.Get_SettingChListPivotIndex(13, IsSaisei), 13, slots, ra3100);
                first113 = false;
            }
        }

        /// <summary>
        /// Wraps a content build in a progress dialog: it opens the dialog on the UI thread, waits
        /// briefly, builds the tab, then closes the dialog. pivotIndex picks the PivotItem,
        /// moduleType the controls and slot filter.
        /// </summary>
        async Task MakePivotItemContentSub(int pivotIndex, int moduleType, Slot[] slots, RA3100Structure ra3100)
        {
            // Assigned inside the dispatched lambda, so the null-conditional close at the end acts
            // only if that lambda ran and created the dialog.
            UctlMessageDialogBox mdb = null;
            //更新中ダイアログを表示
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                mdb = new UctlMessageDialogBox();
                mdb.Initialize(ViewModel);
                mdb.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("ChannelList"), ResourceLoader.GetForViewIndependentUse().GetString("Updating"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);
            });
            // The short pause comes between opening the dialog and the build that occupies the UI
            // thread, giving the dialog time to appear first.
            await System.Threading.Tasks.Task.Delay(100);

            //重いのでここでやる
            await MakePivotItemContentSubSub(PivotItems[pivotIndex], moduleType, slots, ra3100);

            //ダイアログを閉じる
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                mdb?.CloseDialog();
            });
        }

        /// <summary>
        /// Builds the whole tab on the UI thread: an inner StackPanel of one control per matching
        /// inserted slot inside a vertical ScrollViewer, plus one control built for slot -1 placed
        /// above it in an outer StackPanel that becomes the item's content. PivotItemsDispose
        /// relies on exactly this nesting.
        /// </summary>
        async Task MakePivotItemContentSubSub(PivotItem item, int moduleType, Slot[] slots, RA3100Structure ra3100)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {

                //ピボットのコンテナ
                StackPanel sp = new StackPanel();

                //共通のとき
                if (moduleType == 0)
                {
                    //入力モジュールがないときにデフォルトフォーカスコントローラーとして防油堤を設置
                    sp.Children.Add(new TextBox { Width = 0, Height = 0 });
                }

                //該当するモジュールのスロットのデータグリッド追加
                for (int i = 0; i < slots.Length; i++)
                {
                    // Codes 81 and 82 keep type-8 slots, 91 and 92 keep type-9 slots, codes 0, -1
                    // and -2 keep every slot, and any other code keeps slots whose type equals it.
                    // Example: code 82 over slots of types 8, 3, 8 keeps slots 0 and 2.
                    if (moduleType == 81 || moduleType == 82)
                    {
                        if (slots[i].Module.Type != 8) continue;
                    }
                    else if (moduleType == 91 || moduleType == 92)
                    {
                        if (slots[i].Module.Type != 9) continue;
                    }
                    else if (moduleType != 0 && moduleType != -1 && moduleType != -2 && slots[i].Module.Type != moduleType) continue;

                    // Only Inserted and NewInserted slots get a control, the same test
                    // MakePivotItems uses when deciding whether a tab exists.
                    if (slots[i].Status == Slot.SlotStatus.Inserted || slots[i].Status == Slot.SlotStatus.NewInserted)
                    {
                        SetDataGrid(sp, slots, moduleType, i, ra3100);
                    }
                }

                //縦のスクロールバー
                ScrollViewer sv = new ScrollViewer();
                sv.MaxHeight = 480;
                //共通のとき
                if (moduleType == 0 || moduleType == -1)
                {
                    // The common and converted-value panels join one sync group, so scrolling
                    // either one moves the other to the same offset.
                    ScrollViewers.Add(sv);
                    sv.ViewChanged += Sv_ViewChanged;
                }
                if (moduleType == 81 || moduleType == 82)
                {
                    ScrollViewers_108.Add(sv);
                    sv.ViewChanged += Sv108_ViewChanged;
                }
                if (moduleType == 91 || moduleType == 92)
                {
                    ScrollViewers_109.Add(sv);
                    sv.ViewChanged += Sv109_ViewChanged;
                }
                // For these codes the ScrollViewer also gets a wheel handler registered with
                // handledEventsToo set, so it still runs after SvContent_PointerWheelChanged on
                // the inner panel has marked the event handled. Codes -2, 1, 2, 3, 6, 7, 92, 12
                // and 13 get only the inner handler.
                if (moduleType == 0 || moduleType == -1 || moduleType == 4 || moduleType == 5 || moduleType == 81 || moduleType == 82 || moduleType == 91)
                {
                    sv.AddHandler(UIElement.PointerWheelChangedEvent, new PointerEventHandler(OnVerticalScrollEventHandled), true);
                }
                // Attached for every code: while the jog dial is in use, the wheel event is marked
                // handled at the inner panel.
                sp.PointerWheelChanged += SvContent_PointerWheelChanged;
                sv.Content = sp;

                //横のスクロールバー
                StackPanel sp2 = new StackPanel();
                // sp2 receives the slot -1 control first and the ScrollViewer second, so that
                // control stays above and outside the vertical scroll area.
                SetDataGrid(sp2, slots, moduleType, -1, ra3100);
                sp2.Children.Add(sv);
                item.Content = sp2;
            });

        }

        /// <summary>
        /// ホイールを回したときにJogdialモード中だったらスクロールしない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SvContent_PointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            // Jog dial use is read from MainControl.RA3100 in both IsSaisei and non-IsSaisei
            // instances.
            if (ViewModel.MainControl.RA3100.RA3100Event.GetJogdialUsing() == true)
            {
                //スクロールイベントをここで処理
                e.Handled = true;
            }
        }

        /// <summary>
        /// ホイールを回したときにJogdialモード中だったらスクロールしない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnVerticalScrollEventHandled(object sender, PointerRoutedEventArgs e)
        {
            // Clears the handled flag that SvContent_PointerWheelChanged set while the jog dial is
            // in use; when the dial is not in use, the flag is left as the event carried it.
            if (ViewModel.MainControl.RA3100.RA3100Event.GetJogdialUsing() == true)
            {
                //イベントをScrollViewerに伝播
                e.Handled = false;
            }
        }

        /// <summary>
        /// ディストリビューター作成
        /// </summary>
        /// <param name="container"></param>
        /// <param name="slots"></param>
        /// <param name="moduleType"></param>
        /// <param name="slotNo"></param>
        private void SetDataGrid(Panel container, Slot[] slots, int moduleType, int slotNo, RA3100Structure ra3100)
        {
            //共通のとき
            if (moduleType == 0)
            {
                //DG
                container.Children.Add(new Omniace.UserControls.UctlSettingChListCommon(ViewModel, slots, slotNo, IsSaisei));
            }
            //換算値
            else if (moduleType == -1)
            {
                //DG
                container.Children.Add(new Omniace.UserControls.UctlSettingChListConvertValue(ViewModel, slots, slotNo, IsSaisei));
            }
            //シート＆ｸﾞﾗﾌ
            else if (moduleType == -2)
            {
                //DG
                container.Children.Add(new Omniace.UserControls.UctlSettingChListGraph(ViewModel, slots, slotNo, IsSaisei));
            }
            //モジュールの種類によってDGを作る
            //RA30-101
            else if (moduleType == 1)
            {
                //DG
                container.Children.Add(new Omniace.UserControls.UctlSettingChListRA30_101(ViewModel, slots, slotNo, IsSaisei));
            }
            //RA30-102
            else if (moduleType == 2)
            {
                //DG
                container.Children.Add(new Omniace.UserControls.UctlSettingChListRA30_102(ViewModel, slots, slotNo, IsSaisei));
            }
            //RA30-103
            else if (moduleType == 3)
            {
                //DG
                container.Children.Add(new Omniace.UserControls.UctlSettingChListRA30_103(ViewModel, slots, slotNo, IsSaisei));
            }
            //RA30-104
            else if (moduleType == 4)
            {
                //DG
                container.Children.Add(new Omniace.UserControls.UctlSettingChListRA30_104(ViewModel, slots, slotNo, IsSaisei));
            }
            //RA30-105
            else if (moduleType == 5)
            {
                //DG
                container.Children.Add(new Omniace.UserControls.UctlSettingChListRA30_105(ViewModel, slots, slotNo, IsSaisei));
            }
            //RA30-106
            else if (moduleType == 6)
            {
                //DG
                container.Children.Add(new Omniace.UserControls.UctlSettingChListRA30_106(ViewModel, slots, slotNo, IsSaisei));
            }
            //RA30-107
            else if (moduleType == 7)
            {
                //DG
                container.Children.Add(new Omniace.UserControls.UctlSettingChListRA30_107(ViewModel, slots, slotNo, IsSaisei));
            }
            //RA30-108
            else if (moduleType == 81)
            {
                //DG
                //HV計測のみ設定する
                var meas = false;
                // For code 81 the control built with slot -1 is always added. For a real slot it
                // is added only when at least one channel's InputMode is something other than AD,
                // so a slot whose channels are all AD gets no control on this tab.
                if (slotNo == -1)
                {
                    //計測モジュールの場合はどうせどっかでるだろうから
                    meas = true;
                }
                else
                {
                    //その他モジュールは特定のスロット番号を与えられるので
                    foreach (var obj in slots[slotNo].Module.Channels)
                    {
                        // The cast holds because MakePivotItemContentSubSub passes only type-8
                        // slots for codes 81 and 82.
                        if (((ModuleRA30_108Channel)obj).InputMode != ModuleRA30_108Channel.InputModeEnum.AD)
                        {
                            meas = true;
                            break;
                        }
                    }
                }

                if (meas)
                {
                    container.Children.Add(new Omniace.UserControls.UctlSettingChListRA30_108Measure(ViewModel, slots, slotNo, IsSaisei));
                }
            }   //RA30-108
            else if (moduleType == 82)
            {
                //DG
                //ちゅうことでデジ入力のみ設定する
                var input = false;

                // Code 82 mirrors 81: a real slot gets its control only when at least one channel
                // is in AD mode. Example: channels AD, AD and one other mode give the slot a
                // control on both tabs; all AD gives it one on this tab only.
                if (slotNo == -1)
                {
                    //計測モジュールの場合はどうせどっかでるだろうから
                    input = true;
                }
                else
                {
                    //その他モジュールは特定のスロット番号を与えられるので
                    foreach (var obj in slots[slotNo].Module.Channels)
                    {
                        if (((ModuleRA30_108Channel)obj).InputMode == ModuleRA30_108Channel.InputModeEnum.AD)
                        {
                            input = true;
                            break;
                        }
                    }
                }

                if (input)
                {
                    container.Children.Add(new Omniace.UserControls.UctlSettingChListRA30_108Input(ViewModel, slots, slotNo, IsSaisei));
                }
            }
            //RA30-109
            else if (moduleType == 91)
            {
                //DG
                container.Children.Add(new Omniace.UserControls.UctlSettingChListRA30_109_1(ViewModel, slots, slotNo, IsSaisei));
            }
            //RA30-109
            else if (moduleType == 92)
            {
                //DG
                container.Children.Add(new Omniace.UserControls.UctlSettingChListRA30_109_2(ViewModel, slots, slotNo, IsSaisei));
            }
            //デジタル入出力
            else if (moduleType == 12)
            {
                //DG
                container.Children.Add(new Omniace.UserControls.UctlSettingChListRA30_112(ViewModel, slots, slotNo, IsSaisei));
            }
            //イベント入力
            else if (moduleType == 13)
            {
                //DG
                container.Children.Add(new Omniace.UserControls.UctlSettingChListRA30_113(ViewModel, slots, slotNo, IsSaisei));
            }

        }

        /// <summary>
        /// ピボット構成のリセット時にコンテナ内のオブジェクトのDisposeを実行
        /// </summary>
        private void PivotItemsDispose()
        {
            // Walks the nesting MakePivotItemContentSubSub builds: IDisposable children of the
            // item's outer StackPanel are disposed, and for the ScrollViewer in it, IDisposable
            // children of its inner StackPanel are disposed too. Items never selected have no
            // content and are skipped.
            foreach (var pi in PivotItems)
            {
                if (pi.Content as StackPanel != null)
                {
                    for (int i = 0; i < (pi.Content as StackPanel).Children.Count; i++)
                    {
                        if ((pi.Content as StackPanel).Children[i] as IDisposable != null)
                        {
                            ((pi.Content as StackPanel).Children[i] as IDisposable).Dispose();
                        }
                        if ((pi.Content as StackPanel).Children[i] as ScrollViewer != null)
                        {
                            var sv = (pi.Content as StackPanel).Children[i] as ScrollViewer;
                            // Expects the ScrollViewer's content to be a StackPanel, which
                            // MakePivotItemContentSubSub sets on every ScrollViewer it creates.
                            for (int i2 = 0; i2 < (sv.Content as StackPanel).Children.Count; i2++)
                            {
                                if ((sv.Content as StackPanel).Children[i2] as IDisposable != null)
                                {
                                    ((sv.Content as StackPanel).Children[i2] as IDisposable).Dispose();
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region 外部クラスからのコントロール

        /// <summary>
        /// チャンネルリスト内の単位編集ボタン有効化
        /// </summary>
        private void UpdateEnabledUnitEditButton()
        {
            // Only the Setting display state enables the unit-edit button; every other state,
            // Replay included, disables it.
            switch (ViewModel.GUIDisplayState)
            {
                case MainPageViewModel.GUIDisplayStateEnum.Setting:
                    ViewModel.SettingChListUnitEditButtonIsEnabled = true;
                    break;
                default:
                    ViewModel.SettingChListUnitEditButtonIsEnabled = false;
                    break;
            }
        }

        /// <summary>
        /// チャンネルリスト内のAllChoice・AllReleaseButtonの有効化
        /// </summary>
        private void UpdateEnabledAllChoiceAllReleaceButton()
        {

            //デジタル入出力のときは切る
            if (SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex(12, IsSaisei))
            {
                // Both buttons are disabled on the tab whose position
                // Constant.Get_SettingChListPivotIndex gives for code 12, and enabled on all other
                // tabs.
                ViewModel.SettingChListAllChoiceButtonIsEnabled = false;
                ViewModel.SettingChListAllReleaseButtonIsEnabled = false;
            }
            else
            {
                ViewModel.SettingChListAllChoiceButtonIsEnabled = true;
                ViewModel.SettingChListAllReleaseButtonIsEnabled = true;
            }
        }

        /// <summary>
        /// チャンネルリスト内ピボットの初期化
        /// </summary>
        private void InitSettingChListPivotIndexSaisei()
        {
            // Sets every _Saisei position to -1 ahead of a rebuild, so only module types present
            // in the new recording receive a position again; the _Monitor fields are left
            // untouched.
            Constant.SettingChListPivotIndex_RA30_101_Saisei = -1;
            Constant.SettingChListPivotIndex_RA30_102_Saisei = -1;
            Constant.SettingChListPivotIndex_RA30_103_Saisei = -1;
            Constant.SettingChListPivotIndex_RA30_104_Saisei = -1;
            Constant.SettingChListPivotIndex_RA30_105_Saisei = -1;
            Constant.SettingChListPivotIndex_RA30_106_Saisei = -1;
            Constant.SettingChListPivotIndex_RA30_107_Saisei = -1;
            Constant.SettingChListPivotIndex_RA30_108_Saisei = -1;
            Constant.SettingChListPivotIndex_RA30_108_2_Saisei = -1;
            Constant.SettingChListPivotIndex_RA30_109_Saisei = -1;
            Constant.SettingChListPivotIndex_RA30_109_2_Saisei = -1;
            Constant.SettingChListPivotIndex_RA30_112_Saisei = -1;
            Constant.SettingChListPivotIndex_RA30_113_Saisei = -1;
        }

        #endregion
    }
}
