/*
 * Holds the bindable inputs of a search, plus plain fields for the stop request and for the record
 * source and cursor positions captured when a search starts. The enums define the index values of
 * the selection properties. Search compares SearchModeSelectIndex, SearchAreaSelectIndex and
 * SearchFilterSelectIndex with the integer values of these enums, so their member order is part of
 * how the search behaves. ChannelSelectItem derives the relevant channel from the mode, and eight
 * BitPatternCh entries hold the pattern for the OR and AND searches.
 */
using System.ComponentModel;
using Prism.Mvvm;


namespace Omniace.Models
{
    public partial class Search : BindableBase
    {
        /// <summary>
        /// 検索に必要なパラメータ
        /// </summary>
        public class SearchParameters : BindableBase
        {
            #region 入力用カテゴリ

            #region 検索対象 / Search target

            // 検索対象
            private ViewModels.ChannelItem _ChannelSelectItem = new ViewModels.ChannelItem();


            /// <summary>
            /// 検索対象のチャンネル取得
            /// </summary>
            public ViewModels.ChannelItem ChannelSelectItem
            {
                // Returns the analog selection for analog modes and the logic selection for OR and
                // AND. Every other mode gets a new item with SlotNo -1 and the text "---", the
                // same text SearchExecute takes to mean no channel.
                get
                {
                    switch (SearchModeSelectIndex)
                    {
                        case (int)SearchModeEnum.Max:               /* アナログ - Max     /   1<->8 */
                        case (int)SearchModeEnum.Min:               /* アナログ - Min     /   1<->8 */
                        case (int)SearchModeEnum.Maximum:           /* アナログ - 極大    /   1<->8 */
                        case (int)SearchModeEnum.Minimum:           /* アナログ - 極小    /   1<->8 */
                        case (int)SearchModeEnum.Up:                /* アナログ - 立ち上り/   1<->8 */
                        case (int)SearchModeEnum.Down:              /* アナログ - 立ち下り/   1<->8 */
                        case (int)SearchModeEnum.WinIn:             /* アナログ - WinIn   /   1<->8 */
                        case (int)SearchModeEnum.WinOut:            /* アナログ - WinOut  /   1<->8 */
                            return AnalogChannelSelectItem;

                        case (int)SearchModeEnum.OR:                /* ビットパターン - OR          /   9,10 */
                        case (int)SearchModeEnum.AND:               /* ビットパターン - AND         /   9,10 */
                            return LogicChannelSelectItem;

                        case (int)SearchModeEnum.MinMax:            /* MinMax                       /   0 */
                        case (int)SearchModeEnum.Trigger:           /* トリガー - トリガー          /   11,12 */
                        case (int)SearchModeEnum.Mark:              /* トリガー - マーキング        /   11,12 */
                        default:
                            return new ViewModels.ChannelItem() { ChText = "---", SlotNo = -1 };
                    }
                }
            }

            /// <summary>
            /// ビュー対象 全選択チャンネル情報
            /// </summary>
            public ViewModels.ChannelItem AllChannelSelectItem
            {
                // SearchExecute checks this item for the MinMax mode; a missing item or one with
                // text "---" stops the search with Done_Err.
                get { return _AllChannelSelectItem; }
                set { SetProperty(ref _AllChannelSelectItem, value); }
            }
            private ViewModels.ChannelItem _AllChannelSelectItem = new ViewModels.ChannelItem();

            /// <summary>
            /// ビュー対象 アナログチャンネル情報
            /// </summary>
            public ViewModels.ChannelItem AnalogChannelSelectItem
            {
                // Channel for Max, Min, Maximum, Minimum, Up, Down, WinIn and WinOut; its
                // WaveInversion flag decides the direction and the threshold signs.
                get { return _AnalogChannelSelectItem; }
                set { SetProperty(ref _AnalogChannelSelectItem, value); }
            }
            private ViewModels.ChannelItem _AnalogChannelSelectItem = new ViewModels.ChannelItem();

            /// <summary>
            /// ビュー対象 ビットパターンチャンネル情報
            /// </summary>
            public ViewModels.ChannelItem LogicChannelSelectItem
            {
                // Logic channel read by the OR and AND searches; its values are masked bit by bit
                // against BitPatternChs.
                get { return _LogicChannelSelectItem; }
                set { SetProperty(ref _LogicChannelSelectItem, value); }
            }
            private ViewModels.ChannelItem _LogicChannelSelectItem = new ViewModels.ChannelItem();

            #endregion

            #region 共通

            /// <summary>
            /// カーソル連動
            /// </summary>
            /// <remarks>SearchUserControl.xaml.cs</remarks>
            public enum CursorInterlockingEnum
            {
                [Description("CursorInterlocking_OFF")]
                OFF = 0,

                [Description("CursorInterlocking_A")]
                A,

                [Description("CursorInterlocking_B")]
                B,
            }

            /// <summary>
            /// カーソル連動
            /// </summary>
            public int CursorInterlockingSelectIndex
            {
                // SetCursorInterlocking copies this value into the saved parameters ahead of the
                // other settings.
                get { return _CursorInterlockingSelectIndex; }
                set { SetProperty(ref _CursorInterlockingSelectIndex, value); }
            }
            private int _CursorInterlockingSelectIndex = 0;

            /// <summary>
            /// 検索範囲
            /// </summary>
            /// <remarks>SearchUserControl.xaml.cs</remarks>
            public enum SearchAreaEnum
            {
                [Description("SearchArea_All")]
                All = 0,

                [Description("SearchArea_Cursor")]
                Cursor,
            }

            /// <summary>
            /// 検索範囲
            /// </summary>
            public int SearchAreaSelectIndex
            {
                // 0 searches the whole recording. GetReadPoint treats any other value as a search
                // between the cursors.
                get { return _SearchAreaSelectIndex; }
                set { SetProperty(ref _SearchAreaSelectIndex, value); }
            }
            private int _SearchAreaSelectIndex = 0;

            /// <summary>
            /// 検索数
            /// </summary>
            public int SearchMaxNumber
            {
                // Number of hits at which a search stops; 1 by default and after a reset. The
                // capacity of the result array also limits it.
                get { return _SearchMaxNumber; }
                set { SetProperty(ref _SearchMaxNumber, value); }
            }
            private int _SearchMaxNumber = 1;

            /// <summary>
            /// 検索モード
            /// </summary>
            /// <remarks>SearchUserControl.xaml.cs</remarks>
            public enum SearchModeEnum
            {
                /// <summary>
                /// Member order fixes the integer values that SearchModeSelectIndex holds.
                /// Inserting or reordering members changes the meaning of every stored index and of
                /// the mode switches in Search.
                /// </summary>
                [Description("AnalogModuleSearchMode_Min-Max")]
                MinMax,

                [Description("AnalogModuleSearchMode_Max")]
                Max,

                [Description("AnalogModuleSearchMode_Min")]
                Min,

                [Description("AnalogModuleSearchMode_Maximum")]
                Maximum,

                [Description("AnalogModuleSearchMode_Minimum")]
                Minimum,

                [Description("AnalogModuleSearchMode_Up")]
                Up,

                [Description("AnalogModuleSearchMode_Down")]
                Down,

                [Description("AnalogModuleSearchMode_WinIn")]
                WinIn,

                [Description("AnalogModuleSearchMode_WinOut")]
                WinOut,

                [Description("LogicModuleSearchMode_OR")]
                OR,

                [Description("LogicModuleSearchMode_AND")]
                AND,

                [Description("AnalogModuleSearchMode_Trigger")]
                Trigger,

                [Description("AnalogModuleSearchMode_Mark")]
                Mark,
            }

            /// <summary>
            /// 検索モード
            /// </summary>
            public int SearchModeSelectIndex
            {
                // Compared as a plain int with SearchModeEnum casts throughout Search. 0 is
                // MinMax, so a new parameter set starts in that mode.
                get { return _SearchModeSelectIndex; }
                set { SetProperty(ref _SearchModeSelectIndex, value); }
            }
            private int _SearchModeSelectIndex = 0;

            /// <summary>
            /// ビュー対象 ビットパターン1情報
            /// </summary>
            public ViewModels.BitPatternCh BitPatternCh1
            {
                // BitPatternCh1 to BitPatternCh8 expose array entries 0 to 7 one by one for
                // binding. They return the same objects, so a change made through either path is
                // seen by both.
                get { return BitPatternChs[0]; }
            }

            /// <summary>
            /// ビュー対象 ビットパターン2情報
            /// </summary>
            public ViewModels.BitPatternCh BitPatternCh2
            {
                get { return BitPatternChs[1]; }
            }

            /// <summary>
            /// ビュー対象 ビットパターン3情報
            /// </summary>
            public ViewModels.BitPatternCh BitPatternCh3
            {
                get { return BitPatternChs[2]; }
            }

            /// <summary>
            /// ビュー対象 ビットパターン4情報
            /// </summary>
            public ViewModels.BitPatternCh BitPatternCh4
            {
                get { return BitPatternChs[3]; }
            }

            /// <summary>
            /// ビュー対象 ビットパターン5情報
            /// </summary>
            public ViewModels.BitPatternCh BitPatternCh5
            {
                get { return BitPatternChs[4]; }
            }

            /// <summary>
            /// ビュー対象 ビットパターン6情報
            /// </summary>
            public ViewModels.BitPatternCh BitPatternCh6
            {
                get { return BitPatternChs[5]; }
            }

            /// <summary>
            /// ビュー対象 ビットパターン7情報
            /// </summary>
            public ViewModels.BitPatternCh BitPatternCh7
            {
                get { return BitPatternChs[6]; }
            }

            /// <summary>
            /// ビュー対象 ビットパターン8情報
            /// </summary>
            public ViewModels.BitPatternCh BitPatternCh8
            {
                get { return BitPatternChs[7]; }
            }

            /// <summary>
            /// ビュー対象 ビットパターンチャネル情報
            /// </summary>
            public ViewModels.BitPatternCh[] BitPatternChs = { new ViewModels.BitPatternCh(), new ViewModels.BitPatternCh(), new ViewModels.BitPatternCh(), new ViewModels.BitPatternCh(), new ViewModels.BitPatternCh(), new ViewModels.BitPatternCh(), new ViewModels.BitPatternCh(), new ViewModels.BitPatternCh() };

            /// <summary>
            /// 応答フィルタ条件
            /// </summary>
            /// <remarks>SearchUserControl.xaml.cs</remarks>
            public enum SearchFilterEnum
            {
                /// <summary>
                /// Index 0 is OFF. GetSearchFilterCount turns the index into a sample count; index
                /// 3 (Sample50), for example, gives 50.
                /// </summary>
                [Description("SearchFilter_OFF")]
                OFF = 0,

                [Description("SearchFilter_Sample10")]
                Sample10,

                [Description("SearchFilter_Sample20")]
                Sample20,

                [Description("SearchFilter_Sample50")]
                Sample50,

                [Description("SearchFilter_Sample100")]
                Sample100,

                [Description("SearchFilter_Sample200")]
                Sample200,

                [Description("SearchFilter_Sample500")]
                Sample500,

                [Description("SearchFilter_Sample1000")]
                Sample1000,

                [Description("SearchFilter_Sample2000")]
                Sample2000,

                [Description("SearchFilter_Sample5000")]
                Sample5000,

                [Description("SearchFilter_Sample10000")]
                Sample10000,
            }

            /// <summary>
            /// 応答フィルタ条件
            /// </summary>
            public int SearchFilterSelectIndex
            {
                // The search routines cast this index to SearchFilterEnum.
                get { return _SearchFilterSelectIndex; }
                set { SetProperty(ref _SearchFilterSelectIndex, value); }
            }
            private int _SearchFilterSelectIndex = 0;

            /// <summary>
            /// 応答閾値
            /// </summary>
            public int SearchThresholdADCount
            {
                // Threshold of the level search in AD counts. The level search negates it for
                // inverted channels.
                get { return _SearchThresholdADCount; }
                set { SetProperty(ref _SearchThresholdADCount, value); }
            }
            private int _SearchThresholdADCount = 0;

            /// <summary>
            /// 応答上限閾値
            /// </summary>
            public int SearchUpperThresholdADCount
            {
                // Upper window threshold in AD counts. The window searches swap upper and lower
                // for inverted channels and then negate both.
                get { return _SearchUpperThresholdADCount; }
                set { SetProperty(ref _SearchUpperThresholdADCount, value); }
            }
            private int _SearchUpperThresholdADCount = 0;

            /// <summary>
            /// 応答下限閾値
            /// </summary>
            public int SearchLowerThresholdADCount
            {
                get { return _SearchLowerThresholdADCount; }
                set { SetProperty(ref _SearchLowerThresholdADCount, value); }
            }
            private int _SearchLowerThresholdADCount = 0;

            /// <summary>
            /// 応答ヒステリシス幅(設定値、対象: Level/Window)
            /// </summary>
            public double SearchHysteresis
            {
                // Percent of the channel's AD span from 0 to its maximum input range. A value of
                // 10 with a span of 20000 gives a margin of 2000 counts.
                get { return _SearchHysteresis; }
                set { SetProperty(ref _SearchHysteresis, value); }
            }
            private double _SearchHysteresis = 0;
            #endregion
            #endregion

            #region 管理用

            /// <summary>
            /// 停止（キャンセル）指示
            /// </summary>
            public bool StopFlag = false;

            /// <summary>
            /// 選択した記録データの種類
            /// </summary>
            public ViewModels.MainPageViewModel.RecordType SelectedRecordType = ViewModels.MainPageViewModel.RecordType.Printer;

            /// <summary>
            /// 選択したメモリブロック番号
            /// </summary>
            public int MemoryBlockViewNo = 0;

            /// <summary>
            /// カーソルＡ位置
            /// </summary>
            public long CursorAPos = 0;

            /// <summary>
            /// カーソルＢ位置
            /// </summary>
            public long CursorBPos = 0;

            #endregion
        }
    }
}
