/*
 * Keeps one row of the channel list view in two-way sync with a Channel model, or with one bit of
 * an RA30_105 channel chosen by BitIndex, through four combo boxes: sheet, graph area, wave
 * display and wave inversion. Model changes arrive in Channel_PropertyChanged, which refreshes the
 * matching view-model property while Suspended is true. View-side changes go through the property
 * setters into the *Changed handlers, which write back to the Channel via the Set* methods only
 * while Suspended is false. When the row is marked for batch change, those handlers also raise
 * BatchChenge. Suspended starts true, so nothing is written back until an initializer or handler
 * clears it.
 */
using Omniace.Models;
using Omniace.Modules;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;

namespace Omniace.ViewModels
{
    /// <summary>
    /// 局一覧の一部の表示を表す
    /// </summary>
    public class ChannelGraph : BindableBase
    {
        /// <summary>
        /// 一括変更通知のデリゲート
        /// </summary>
        public delegate void BatchChengeDelegate(UctlSettingChListGraphViewModel.ColIndex tartget, object value);

        /// <summary>
        /// 一括変更通知
        /// </summary>
        public BatchChengeDelegate BatchChenge;

        /// <summary>
        /// ディスパッチャ
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; } = null;

        /// <summary>
        /// メインページビューモデル
        /// </summary>
        public MainPageViewModel MainViewModel { get; set; } = null;

        /// <summary>
        /// データモデルを返す。データバインディング用
        /// </summary>
        public GraphSetting GraphSetting
        {
            // The graph setting is never read here; it is only handed on to the channel when an
            // area name is assigned in SetGraph.
            get { return _GraphSetting; }
            set { _GraphSetting = value; }
        }

        /// <summary>
        /// データモデルを返す。データバインディング用
        /// </summary>
        public Channel Channel
        {
            get { return _Channel; }
            // The setter moves the PropertyChanged subscription from the old channel to the new
            // one, so only the current channel's changes reach the handler. It does not refresh
            // the view-model properties from the new channel.
            set 
            {
                if (_Channel != null)
                {
                    _Channel.PropertyChanged -= Channel_PropertyChanged;
                }

                _Channel = value;
                if (_Channel != null)
                {
                    _Channel.PropertyChanged += Channel_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Each case refreshes the view-model property that mirrors the changed model property.
        /// Suspended is held true around the refresh so the setter's *Changed handler does not
        /// write the same value back to the Channel. Property names that no case lists are ignored.
        /// The sheet, area and batch cases run on the calling thread; the other cases go through
        /// Dispatcher.
        /// </summary>
        private async void Channel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Channel.SheetNo):
                    // The sheet combo holds only the sheets currently offered, so SheetNo is
                    // mapped to a position in ItemsSource. For example, with items for sheets 1
                    // and 3 and Channel.SheetNo 3, the loop sets SheetNoIndex to 1. If no item
                    // matches, the index is left unchanged.
                    if (SheetComboBox is not null)
                    {
                        List<SheetItem> sheetItems
                            = (List<SheetItem>)SheetComboBox.ItemsSource;
                        // SheetNoIndexChanged has no Suspended check of its own, but the SheetNo
                        // it sets returns early from SheetNoChanged while this flag is true.
                        Suspended = true;
                        for (int i = 0; i < sheetItems.Count; i++)
                        {
                            if (sheetItems[i].SheetNo == Channel.SheetNo)
                            {
                                SheetNoIndex = i;
                            }
                        }
                        // The flag ends false here whatever it was before, so write-back becomes
                        // enabled after any model sheet change.
                        Suspended=false;
                    }
                    break;
                case nameof(Channel.AssignedAreaName):
                // A Channel may be the RA30_105 subtype, whose per-bit area names are raised under
                // these separate names.
                case nameof(ModuleRA30_105Channel.ChannelCh1AssignedAreaName):
                case nameof(ModuleRA30_105Channel.ChannelCh2AssignedAreaName):
                case nameof(ModuleRA30_105Channel.ChannelCh3AssignedAreaName):
                case nameof(ModuleRA30_105Channel.ChannelCh4AssignedAreaName):
                case nameof(ModuleRA30_105Channel.ChannelCh5AssignedAreaName):
                case nameof(ModuleRA30_105Channel.ChannelCh6AssignedAreaName):
                case nameof(ModuleRA30_105Channel.ChannelCh7AssignedAreaName):
                case nameof(ModuleRA30_105Channel.ChannelCh8AssignedAreaName):
                // SettingUnit is listed because it decides, in GetGraphNo, whether the per-bit
                // name or the channel-wide name applies.
                case nameof(ModuleRA30_105Channel.SettingUnit):
                    if (GraphComboBox is not null)
                    {
                        Suspended = true;
                        GraphSetting.AreaName modelArea
                            = GetGraphNo(Channel, BitIndex);
                        List<GraphItem> graphItems
                            = (List<GraphItem>)GraphComboBox.ItemsSource;
                        // Uses the same position lookup as the sheet case, comparing AreaName
                        // values against the GraphItem entries of the graph combo.
                        for (int i = 0; i < graphItems.Count; i++)
                        {
                            if (graphItems[i].GraphNo == modelArea)
                            {
                                GraphNoIndex = i;
                            }
                        }
                        Suspended = false;
                    }
                    break;
                case nameof(Channel.ChannelVisibility):
                // GetWaveDisp returns the per-bit visibility for RA30_105 channels without
                // checking SettingUnit, so all eight bit names are refreshed here.
                case nameof(ModuleRA30_105Channel.ChannelCh1Visibility):
                case nameof(ModuleRA30_105Channel.ChannelCh2Visibility):
                case nameof(ModuleRA30_105Channel.ChannelCh3Visibility):
                case nameof(ModuleRA30_105Channel.ChannelCh4Visibility):
                case nameof(ModuleRA30_105Channel.ChannelCh5Visibility):
                case nameof(ModuleRA30_105Channel.ChannelCh6Visibility):
                case nameof(ModuleRA30_105Channel.ChannelCh7Visibility):
                case nameof(ModuleRA30_105Channel.ChannelCh8Visibility):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        WaveDisp = GetWaveDisp(Channel, BitIndex);
                        Suspended = false;
                    });
                    break;
                case nameof(Channel.WaveInversion):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        WaveInversion = GetWaveInversion(Channel);
                        Suspended = false;
                    });
                    break;
                // nameof on this class's own property still yields the plain string
                // "IsBatchChange", which is the name of the Channel property of the same name.
                case nameof(IsBatchChange):
                case nameof(ModuleRA30_105Channel.ChannelCh1IsBatchChange):
                case nameof(ModuleRA30_105Channel.ChannelCh2IsBatchChange):
                case nameof(ModuleRA30_105Channel.ChannelCh3IsBatchChange):
                case nameof(ModuleRA30_105Channel.ChannelCh4IsBatchChange):
                case nameof(ModuleRA30_105Channel.ChannelCh5IsBatchChange):
                case nameof(ModuleRA30_105Channel.ChannelCh6IsBatchChange):
                case nameof(ModuleRA30_105Channel.ChannelCh7IsBatchChange):
                case nameof(ModuleRA30_105Channel.ChannelCh8IsBatchChange):
                    // The IsBatchChange setter always calls IsBatchChangeChanged, which returns at
                    // once while Suspended is true, so the model value is not echoed back.
                    Suspended = true;
                    IsBatchChange
                        = GetIsBatchChange(Channel, BitIndex);
                    Suspended = false;
                    break;
                case nameof(Channel.Active):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        // Active is stored as 1 or 0. UpdateSheetComboItem then rebuilds the sheet
                        // list and the enabled state of all four combo boxes from it.
                        Active = Channel.Active ? 1 : 0;
                        UpdateSheetComboItem();
                        Suspended = false;
                    });
                    break;
            }
        }

        /// <summary>
        /// スロットのインデックス
        /// </summary>
        public int SlotIndex { get; set; } = 0;

        /// <summary>
        /// チャネルのインデックス
        /// </summary>
        public int ChIndex { get; set; } = 0;

        /// <summary>
        /// ビットのインデックス
        /// </summary>
        public int BitIndex { get; set; } = 0;

        /// <summary>
        /// モジュール名
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// スロット名（表示用）
        /// </summary>
        public string SlotNoForView { get; set; }
        /// <summary>
        /// Ch名（表示用）
        /// </summary>
        public string ChNoForView { get; set; }
        /// <summary>
        /// Bit名（表示用）
        /// </summary>
        public string BitNoForView { get; set; }

        /// <summary>
        /// ch.ViewModelでのチャネル略称
        /// </summary>
        public string ChNumberText { get; set; }


        /// <summary>
        /// コンボ項目(局番号)
        /// </summary>
        private SheetItem[] sheets
            = new SheetItem[]{
                new SheetItem{SheetNo=0, SheetNoText=ResourceLoader.GetForViewIndependentUse().GetString("SHEET0_")},
                new SheetItem{SheetNo=1, SheetNoText=ResourceLoader.GetForViewIndependentUse().GetString("SHEET1_")},
                new SheetItem{SheetNo=2, SheetNoText=ResourceLoader.GetForViewIndependentUse().GetString("SHEET2_")},
                new SheetItem{SheetNo=3, SheetNoText=ResourceLoader.GetForViewIndependentUse().GetString("SHEET3_")},
            };

        /// <summary>
        /// 一括変更対象か
        /// </summary>
        public bool IsBatchChange
        {
            get { return _IsBacthChange; }
            set
            {
                // IsBatchChangeChanged runs even when SetProperty finds the value unchanged, so
                // assigning the same value while not suspended still writes through to the
                // Channel.
                SetProperty(ref _IsBacthChange, value);
                IsBatchChangeChanged();
            }
        }

        /// <summary>
        /// Active
        /// </summary>
        public int Active
        {
            get { return _Active; }
            set
            {
                // Active has no change handler. UpdateSheetComboItem and SheetNoIndexChanged read
                // it by comparing against 1.
                SetProperty(ref _Active, value);
            }
        }

        /// <summary>
        /// 局番号の値
        /// </summary>
        public int SheetNo
        {
            get { return _SheetNo; }
            set
            {
                // This is a sheet number, not a list position. SheetNoChanged copies it to
                // Channel.SheetNo.
                SetProperty(ref _SheetNo, value);
                SheetNoChanged();
            }
        }

        /// <summary>
        /// 局番号のインデックス
        /// </summary>
        public int SheetNoIndex
        {
            get { return _SheetNoIndex; }
            set
            {
                // This is a position in the current SheetComboBox.ItemsSource. SheetNoIndexChanged
                // turns it into a SheetNo, which then flows on to the Channel.
                SetProperty(ref _SheetNoIndex, value);
                SheetNoIndexChanged();
            }
        }

        /// <summary>
        /// グラフ番号の値
        /// </summary>
        public GraphSetting.AreaName Graph
        {
            get { return _Graph; }
            set
            {
                SetProperty(ref _Graph, value);
                GraphChanged();
            }
        }

        /// <summary>
        /// グラフ番号のインデックス
        /// </summary>
        public int GraphNoIndex
        {
            get { return _GraphNoIndex; }
            set
            {
                // This is a position in GraphComboBox.ItemsSource. GraphNoIndexChanged converts it
                // to Graph, and GraphChanged then writes it to the Channel.
                SetProperty(ref _GraphNoIndex, value);
                GraphNoIndexChanged();
            }
        }

        /// <summary>
        /// 波形表示の値
        /// </summary>
        public int WaveDisp
        {
            get { return _WaveDisp; }
            set
            {
                // WaveDispChanged treats 1 as visible and every other value as hidden.
                SetProperty(ref _WaveDisp, value);
                WaveDispChanged();
            }
        }

        /// <summary>
        /// 波形反転の値
        /// </summary>
        public int WaveInversion
        {
            get { return _WaveInversion; }
            set
            {
                // WaveInversionChanged treats 1 as inverted and every other value as not inverted.
                SetProperty(ref _WaveInversion, value);
                WaveInversionChanged();
            }
        }


        /// <summary>
        /// 局番号数値コンボボックスへの弱参照
        /// </summary>
        /// <remarks>
        /// これ持ってたら使い回しできないので
        /// テンプレートとかでstyle持たせないとだめ
        /// </remarks>
        public ComboBox SheetComboBox
        {
            get
            {
                return _SheetComboBox;
            }
            set
            {
                // Null is accepted. The handlers cast ItemsSource to List<SheetItem>, which is the
                // type UpdateSheetComboItem always assigns, and DisplayMemberPath makes the box
                // show SheetNoText.
                _SheetComboBox = value;
                if (value is not null)
                {
                    _SheetComboBox.DisplayMemberPath
                        = nameof(SheetItem.SheetNoText);
                }
            }
        }

        /// <summary>
        /// グラフ番号数値コンボボックスへの弱参照
        /// </summary>
        /// <remarks>
        /// これ持ってたら使い回しできないので
        /// テンプレートとかでstyle持たせないとだめ
        /// </remarks>
        public ComboBox GraphComboBox
        {
            get
            {
                return _GraphComboBox;
            }
            set
            {
                // The ItemsSource of this box is cast to List<GraphItem> by the handlers, so
                // whatever fills it has to use that type.
                _GraphComboBox = value;
                if (value is not null)
                {
                    _GraphComboBox.DisplayMemberPath
                        = nameof(GraphItem.GraphNoText);
                }
            }
        }

        /// <summary>
        /// 波形表示ボックスへの弱参照
        /// </summary>
        /// <remarks>
        /// これ持ってたら使い回しできないので
        /// テンプレートとかでstyle持たせないとだめ
        /// </remarks>
        public ComboBox WaveDispComboBox
        {
            get
            {
                return _WaveDispComboBox;
            }
            set
            {
                // This box is dereferenced without a null check in UpdateSheetComboItem once
                // SheetComboBox is set.
                _WaveDispComboBox = value;
                if (value is not null)
                {
                    _WaveDispComboBox.DisplayMemberPath
                        = nameof(WaveDispItem.WaveDispText);
                }
            }
        }

        /// <summary>
        /// 波形反転へボックスへの弱参照
        /// </summary>
        /// <remarks>
        /// これ持ってたら使い回しできないので
        /// テンプレートとかでstyle持たせないとだめ
        /// </remarks>
        public ComboBox WaveInversionComboBox
        {
            get
            {
                return _WaveInversionComboBox;
            }
            set
            {
                // Like the wave display box, this has to be assigned before UpdateSheetComboItem
                // runs with a non-null SheetComboBox.
                _WaveInversionComboBox = value;
                if (value is not null)
                {
                    _WaveInversionComboBox.DisplayMemberPath
                        = nameof(WaveInversionItem.WaveInversionText);
                }
            }
        }
        /// <summary>
        /// 局番号数値コンボボックスへの弱参照
        /// </summary>
        /// <remarks>
        /// これ持ってたら使い回しできないので
        /// テンプレートとかでstyle持たせないとだめ
        /// </remarks>
        private ComboBox _SheetComboBox = null;

        /// <summary>
        /// グラフ番号数値コンボボックスへの弱参照
        /// </summary>
        /// <remarks>
        /// これ持ってたら使い回しできないので
        /// テンプレートとかでstyle持たせないとだめ
        /// </remarks>
        private ComboBox _GraphComboBox = null;

        /// <summary>
        /// 波形表示コンボボックスへの弱参照
        /// </summary>
        /// <remarks>
        /// これ持ってたら使い回しできないので
        /// テンプレートとかでstyle持たせないとだめ
        /// </remarks>
        private ComboBox _WaveDispComboBox = null;

        /// <summary>
        /// 波形反転コンボボックスへの弱参照
        /// </summary>
        /// <remarks>
        /// これ持ってたら使い回しできないので
        /// テンプレートとかでstyle持たせないとだめ
        /// </remarks>
        private ComboBox _WaveInversionComboBox = null;

        /// <summary>
        /// サスペンドフラグ
        /// (データモデルの変更をリダイレクトするか)
        /// </summary>
        public bool Suspended { get; set; } = true;

        /// <summary>
        /// 変数
        /// </summary>
        #region MyRegion
        private GraphSetting _GraphSetting = null;
        /// <summary>
        /// Change this only through the Channel property, so the event subscription stays paired
        /// with the referenced channel.
        /// </summary>
        private Channel _Channel = null;

        private bool _IsBacthChange = false;

        private int _Active = 0;

        /// <summary>
        /// _SheetNo is a sheet number; _SheetNoIndex below is a position in the sheet combo's
        /// current item list.
        /// </summary>
        private int _SheetNo = 0;
        private int _SheetNoIndex = 0;

        /// <summary>
        /// Until a value is assigned, this holds the enum's default value.
        /// </summary>
        private GraphSetting.AreaName _Graph;
        private int _GraphNoIndex = 0;

        private int _WaveDisp = 0;

        private int _WaveInversion = 0;

        #endregion Variables

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ChannelGraph()
        {
        }

        /// <summary>
        /// Requires Channel to be non-null. The flag is held true while Active and the combo items
        /// are set, then cleared, which enables write-back from then on.
        /// </summary>
        private void InitializeSheetCombo()
        {
            Suspended = true;

            Active = Channel.Active ? 1 : 0;

            // コンボボックスの設定
            UpdateSheetComboItem();
            Suspended = false;
        }

        /// <summary>
        /// Loads the initial display value for this row's bit with write-back suppressed, then
        /// leaves Suspended false.
        /// </summary>
        private void InitializeWaveDisp()
        {
            Suspended = true;
            WaveDisp = GetWaveDisp(Channel, BitIndex);
            Suspended = false;
        }

        /// <summary>
        /// Loads the initial inversion value with write-back suppressed, then leaves Suspended
        /// false.
        /// </summary>
        private void InitializeWaveInversion()
        {
            Suspended = true;
            WaveInversion = GetWaveInversion(Channel);
            Suspended = false;
        }

        /// <summary>
        /// 一括変更対象フラグの取得
        /// </summary>
        /// <param name="ch">チャンネルクラス</param>
        /// <param name="index">チャンネル内のbit index</param>
        /// <returns></returns>
        public static bool GetIsBatchChange(Channel ch,
                                            int index)
        {
            // Starts from the channel-wide flag. For an RA30_105 channel, index 0 to 7 selects the
            // Ch1 to Ch8 flag, so index 2 gives ChannelCh3IsBatchChange. Other channel types, and
            // indexes outside 0 to 7, keep the channel-wide value.
            bool ret = ch.IsBatchChange;
            if (ch is ModuleRA30_105Channel)
            {
                switch (index)
                {
                    case 0:
                        ret = (ch as ModuleRA30_105Channel).ChannelCh1IsBatchChange;
                        break;
                    case 1:
                        ret = (ch as ModuleRA30_105Channel).ChannelCh2IsBatchChange;
                        break;
                    case 2:
                        ret = (ch as ModuleRA30_105Channel).ChannelCh3IsBatchChange;
                        break;
                    case 3:
                        ret = (ch as ModuleRA30_105Channel).ChannelCh4IsBatchChange;
                        break;
                    case 4:
                        ret = (ch as ModuleRA30_105Channel).ChannelCh5IsBatchChange;
                        break;
                    case 5:
                        ret = (ch as ModuleRA30_105Channel).ChannelCh6IsBatchChange;
                        break;
                    case 6:
                        ret = (ch as ModuleRA30_105Channel).ChannelCh7IsBatchChange;
                        break;
                    case 7:
                        ret = (ch as ModuleRA30_105Channel).ChannelCh8IsBatchChange;
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// グラフ番号の取得
        /// </summary>
        /// <param name="ch">チャンネルクラス</param>
        /// <param name="index">チャンネル内のbit index</param>
        /// <returns></returns>
        public static GraphSetting.AreaName GetGraphNo(Channel ch,
                                                       int index)
        {
            // The per-bit area is used only when the RA30_105 SettingUnit is _1bit. With any other
            // unit, every bit of the channel reports the channel-wide AssignedAreaName.
            GraphSetting.AreaName ret = ch.AssignedAreaName;
            if (ch is ModuleRA30_105Channel)
            {
                if ((ch as ModuleRA30_105Channel).SettingUnit
                    == ModuleRA30_105Channel.SettingUnitEnum._1bit)
                {
                    switch (index)
                    {
                        case 0:
                            ret = (ch as ModuleRA30_105Channel).ChannelCh1AssignedAreaName;
                            break;
                        case 1:
                            ret = (ch as ModuleRA30_105Channel).ChannelCh2AssignedAreaName;
                            break;
                        case 2:
                            ret = (ch as ModuleRA30_105Channel).ChannelCh3AssignedAreaName;
                            break;
                        case 3:
                            ret = (ch as ModuleRA30_105Channel).ChannelCh4AssignedAreaName;
                            break;
                        case 4:
                            ret = (ch as ModuleRA30_105Channel).ChannelCh5AssignedAreaName;
                            break;
                        case 5:
                            ret = (ch as ModuleRA30_105Channel).ChannelCh6AssignedAreaName;
                            break;
                        case 6:
                            ret = (ch as ModuleRA30_105Channel).ChannelCh7AssignedAreaName;
                            break;
                        case 7:
                            ret = (ch as ModuleRA30_105Channel).ChannelCh8AssignedAreaName;
                            break;
                    }
                }
            }
            return ret;

        }

        /// <summary>
        /// 波形表示の取得
        /// </summary>
        /// <param name="ch">チャンネルクラス</param>
        /// <param name="index">チャンネル内のbit index</param>
        /// <returns></returns>
        public static int GetWaveDisp(Channel ch, int index)
        {
            // Convert.ToInt32 of a bool gives 1 for true and 0 for false, matching WaveDisp's
            // 1-means-visible rule. Unlike GetGraphNo, the per-bit value is used here whatever
            // SettingUnit is.
            int ret = Convert.ToInt32(ch.ChannelVisibility);
            if (ch is ModuleRA30_105Channel)
            {
                switch (index)
                {
                    case 0:
                        ret = Convert.ToInt32((ch as ModuleRA30_105Channel).ChannelCh1Visibility);
                        break;
                    case 1:
                        ret = Convert.ToInt32((ch as ModuleRA30_105Channel).ChannelCh2Visibility);
                        break;
                    case 2:
                        ret = Convert.ToInt32((ch as ModuleRA30_105Channel).ChannelCh3Visibility);
                        break;
                    case 3:
                        ret = Convert.ToInt32((ch as ModuleRA30_105Channel).ChannelCh4Visibility);
                        break;
                    case 4:
                        ret = Convert.ToInt32((ch as ModuleRA30_105Channel).ChannelCh5Visibility);
                        break;
                    case 5:
                        ret = Convert.ToInt32((ch as ModuleRA30_105Channel).ChannelCh6Visibility);
                        break;
                    case 6:
                        ret = Convert.ToInt32((ch as ModuleRA30_105Channel).ChannelCh7Visibility);
                        break;
                    case 7:
                        ret = Convert.ToInt32((ch as ModuleRA30_105Channel).ChannelCh8Visibility);
                        break;
                }
            }
            return ret;

        }

        /// <summary>
        /// 波形反転の取得
        /// </summary>
        /// <param name="ch">チャンネルクラス</param>
        /// <returns></returns>
        public static int GetWaveInversion(Channel ch)
        {
            // Inversion has no per-bit form, so all bits of a channel share the same value.
            return Convert.ToInt32(ch.WaveInversion);
        }


        /// <summary>
        /// 廃棄
        /// </summary>
        public void Dispose()
        {
            // Removes the handler so the channel no longer holds a delegate to this object or
            // calls it. The Channel reference itself is left in place.
            if (Channel is not null)
            {
                Channel.PropertyChanged -= Channel_PropertyChanged;
            }
        }

        /// <summary>
        /// 一括変更対象フラグの設定
        /// </summary>
        /// <param name="value"></param>
        public void SetIsBatchChange(bool value)
        {
            // Mirrors GetIsBatchChange. For an RA30_105 channel, a BitIndex outside 0 to 7 writes
            // nothing.
            if (Channel is ModuleRA30_105Channel)
            {
                switch (BitIndex)
                {
                    case 0:
                        (Channel as ModuleRA30_105Channel).ChannelCh1IsBatchChange
                            = value;
                        break;
                    case 1:
                        (Channel as ModuleRA30_105Channel).ChannelCh2IsBatchChange
                            = value;
                        break;
                    case 2:
                        (Channel as ModuleRA30_105Channel).ChannelCh3IsBatchChange
                            = value;
                        break;
                    case 3:
                        (Channel as ModuleRA30_105Channel).ChannelCh4IsBatchChange
                            = value;
                        break;
                    case 4:
                        (Channel as ModuleRA30_105Channel).ChannelCh5IsBatchChange
                            = value;
                        break;
                    case 5:
                        (Channel as ModuleRA30_105Channel).ChannelCh6IsBatchChange
                            = value;
                        break;
                    case 6:
                        (Channel as ModuleRA30_105Channel).ChannelCh7IsBatchChange
                            = value;
                        break;
                    case 7:
                        (Channel as ModuleRA30_105Channel).ChannelCh8IsBatchChange
                            = value;
                        break;
                }
            }
            else
            {
                Channel.IsBatchChange = value;
            }

        }

        /// <summary>
        /// グラフ番号の設定
        /// </summary>
        /// <param name="value"></param>
        public void SetGraph(GraphSetting.AreaName value)
        {
            // Uses the same condition as GetGraphNo. BitIndex + 1 maps BitIndex 0 to 7 onto the
            // Ch1 to Ch8 numbering the getters use, so BitIndex 0 targets Ch1.
            if ((Channel is ModuleRA30_105Channel)
                && ((Channel as ModuleRA30_105Channel).SettingUnit == ModuleRA30_105Channel.SettingUnitEnum._1bit))
            {
                (Channel as ModuleRA30_105Channel).SetChannelAssignedAreaName(BitIndex + 1, value, GraphSetting);
            }
            else
            {
                Channel.SetAssignedAreaName(value, GraphSetting);
            }

        }

        /// <summary>
        /// 波形表示の設定
        /// </summary>
        /// <param name="value"></param>
        public void SetWaveDisp(bool value)
        {
            // The per-bit property is written whatever SettingUnit is, matching GetWaveDisp.
            if (Channel is ModuleRA30_105Channel)
            {
                switch (BitIndex)
                {
                    case 0:
                        (Channel as ModuleRA30_105Channel).ChannelCh1Visibility
                            = value;
                        break;
                    case 1:
                        (Channel as ModuleRA30_105Channel).ChannelCh2Visibility
                            = value;
                        break;
                    case 2:
                        (Channel as ModuleRA30_105Channel).ChannelCh3Visibility
                            = value;
                        break;
                    case 3:
                        (Channel as ModuleRA30_105Channel).ChannelCh4Visibility
                            = value;
                        break;
                    case 4:
                        (Channel as ModuleRA30_105Channel).ChannelCh5Visibility
                            = value;
                        break;
                    case 5:
                        (Channel as ModuleRA30_105Channel).ChannelCh6Visibility
                            = value;
                        break;
                    case 6:
                        (Channel as ModuleRA30_105Channel).ChannelCh7Visibility
                            = value;
                        break;
                    case 7:
                        (Channel as ModuleRA30_105Channel).ChannelCh8Visibility
                            = value;
                        break;
                }

            }
            else
            {
                Channel.ChannelVisibility = value;
            }

        }


        /// <summary>
        /// SheetComboBoxのitemをこの局に設定されているArea数に応じて選べる局数を調整する
        /// </summary>
        public void UpdateSheetComboItem()
        {

            // With a SheetComboBox present, the method also uses the graph, wave display and wave
            // inversion boxes. When Active is 1 it further reads MainViewModel and Channel, so all
            // of these must be set.
            if (SheetComboBox == null)
            {
                return;
            }


            // A new list is built on every call and assigned as ItemsSource, which replaces the
            // previous item set entirely.
            List<SheetItem> tmp_sheets = new List<SheetItem>();


            ObservableCollection<Sheet> ss;

            if (Active == 1)
            {
                // The replay display state reads its own sheet settings, so the capacity check
                // below counts the waves of whichever set is on screen.
                if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                {
                    ss = MainViewModel.SheetSettingArrayReplay;
                }
                else
                {
                    ss = MainViewModel.SheetSettingArray;
                }

                //Sheetの表示チャンネル数がオーバーしてはならないので、オーバーしているかチェック
                int channelNum = 0;
                // An RA30_105 row adds eight waves to a sheet, and any other type adds one.
                if (Channel.Type == (uint)Constant.ModuleType.RA30_105)
                {
                    channelNum = 8;
                }
                else
                {
                    channelNum = 1;
                }
                int selectedSheetNo = Channel.SheetNo;
                // Sheet i in ss is offered as sheets[i + 1], so SheetNo 0 never appears in the
                // active list. For a limit of N waves, an RA30_105 row fits a sheet holding at
                // most N − 8 waves. The row's current sheet is always kept, even when full, so its
                // selection stays valid.
                for (int i = 0; i < Constant.SheetCount; i++)
                {
                    if ((ss[i].WaveCount <= Constant.YTChartWaveNum - channelNum)
                        || (selectedSheetNo == i + 1))
                    {
                        tmp_sheets.Add(sheets[i + 1]);
                    }
                }

                // A SheetNo of -1 shows the first sheet with room as the selection. This method
                // does not write that choice to Channel.SheetNo.
                if (selectedSheetNo == -1)
                {
                    for (int i = 0; i < Constant.SheetCount; i++)
                    {
                        if (ss[i].WaveCount <= Constant.YTChartWaveNum - channelNum)
                        {
                            selectedSheetNo = i + 1;
                            break;
                        }
                    }
                }
                // The previous flag is restored rather than cleared, so a caller that already set
                // Suspended, such as the Active refresh, stays suspended until it finishes.
                bool wasSuspended = Suspended;
                Suspended = true;
                // The list is assigned before the selection, so the selection can be found in it.
                // The selected object is the same sheets entry that was added to the list.
                SheetComboBox.ItemsSource = tmp_sheets;
                // sheets is indexed by SheetNo, which runs 0 to 3, so selectedSheetNo must stay in
                // that range; if it is still -1 because no sheet had room, nothing is selected.
                SheetComboBox.SelectedItem = (selectedSheetNo < 0) ? null : sheets[selectedSheetNo];
                // An active row enables every editable column. The inversion box is handled
                // separately just below.
                SheetComboBox.IsEnabled = true;
                GraphComboBox.IsEnabled = true;
                WaveDispComboBox.IsEnabled = true;
                // The logic module (RA30-105) never gets the inversion dropdown enabled, even when the
                // row is active. (Another model's CT_AILS/CT_MESC modules do not exist here.)
                if (Channel.Type == (uint)Constant.ModuleType.RA30_105)
                {
                    WaveInversionComboBox.IsEnabled = false;
                }
                else
                {
                    WaveInversionComboBox.IsEnabled = true;

                }
                Suspended = wasSuspended;

            }
            else
            {
                // An inactive row gets a single "---" placeholder item with SheetNo 0, and all
                // four boxes are disabled. SheetNoIndexChanged ignores selections while Active is
                // not 1, so the placeholder is never written to the Channel.
                SheetItem[] tmp_SheetNoNull = new SheetItem[1]
                                                { new SheetItem{SheetNo=0,
                                                    SheetNoText="---"    }};
                tmp_sheets.Add(tmp_SheetNoNull[0]);
                bool wasSuspended = Suspended;
                Suspended = true;
                SheetComboBox.ItemsSource = tmp_sheets;
                SheetComboBox.SelectedItem = tmp_SheetNoNull[0];
                SheetComboBox.IsEnabled = false;
                GraphComboBox.IsEnabled = false;
                WaveDispComboBox.IsEnabled = false;
                WaveInversionComboBox.IsEnabled = false;
                Suspended = wasSuspended;

            }
        }

        /// <summary>
        /// 波形反転の設定
        /// </summary>
        /// <param name="value"></param>
        public void SetWaveInversion(bool value)
        {
            // Always writes the channel-wide flag, whatever the BitIndex.
            Channel.WaveInversion = value;
        }
        /// <summary>
        /// Writes the flag through to the Channel or bit only. No BatchChenge is raised for this
        /// column.
        /// </summary>
        private void IsBatchChangeChanged()
        {
            if (Suspended == true)
            {
                return;
            }
            if (Channel == null)
            {
                return;
            }
            SetIsBatchChange(IsBatchChange);

        }
        /// <summary>
        /// The Channel is updated before the batch notification is raised, so the owner sees this
        /// row's new sheet already applied.
        /// </summary>
        private void SheetNoChanged()
        {
            if (Suspended == true)
            {
                return;
            }
            if (Channel == null)
            {
                return;
            }
            Channel.SheetNo = SheetNo;
            if (IsBatchChange == true)
            {
                BatchChenge(UctlSettingChListGraphViewModel.ColIndex.Sheet, SheetNo);
            }
        }

        /// <summary>
        /// SheetNoIndexプロパティが変更されたら呼び出される変更通知ハンドラ
        /// </summary>
        private void SheetNoIndexChanged()
        {
            // There is no Suspended check here. Suspension takes effect one step later, in
            // SheetNoChanged. An index of -1 or past the end, as a combo gives when nothing is
            // selected, is ignored.
            if (SheetComboBox == null)
            {
                return;
            }
            List<SheetItem> sheetItems = (List<SheetItem>)SheetComboBox.ItemsSource;
            if ((SheetNoIndex < 0) || (sheetItems.Count <= SheetNoIndex))
            {
                return;
            }
            if (Active == 1)
            {
                SheetNo = sheetItems[SheetNoIndex].SheetNo;
            }

        }
        /// <summary>
        /// Graphプロパティが変更されたら呼び出される変更通知ハンドラ
        /// </summary>
        private void GraphChanged()
        {
            // The graph is written through SetGraph, so the per-bit or channel-wide rule is
            // applied before the batch notification.
            if (Suspended == true)
            {
                return;
            }
            if (Channel == null)
            {
                return;
            }
            SetGraph(Graph);
            if (IsBatchChange == true)
            {
                BatchChenge(UctlSettingChListGraphViewModel.ColIndex.Graph, Graph);
            }

        }

        /// <summary>
        /// GraphNoIndexプロパティが変更されたら呼び出される変更通知ハンドラ
        /// </summary>
        private void GraphNoIndexChanged()
        {
            // Unlike the sheet index, this is not gated on Active, so any in-range position
            // updates Graph.
            if (GraphComboBox == null)
            {
                return;
            }
            List<GraphItem> graphItems
                = (List<GraphItem>)GraphComboBox.ItemsSource;
            if ((GraphNoIndex < 0) || (graphItems.Count <= GraphNoIndex))
            {
                return;
            }
            Graph = graphItems[GraphNoIndex].GraphNo;
        }





        /// <summary>
        /// 波形表示プロパティが変更されたら呼び出される変更通知ハンドラ
        /// </summary>
        private void WaveDispChanged()
        {
            // The int is reduced to a bool before it is written and before it is passed to the
            // batch notification.
            if (Suspended == true)
            {
                return;
            }
            if (Channel == null)
            {
                return;
            }
            SetWaveDisp(WaveDisp == 1);
            if (IsBatchChange == true)
            {
                BatchChenge(UctlSettingChListGraphViewModel.ColIndex.WaveDisp, (WaveDisp == 1));
            }
        }

        /// <summary>
        /// 波形反転プロパティが変更されたら呼び出される変更通知ハンドラ
        /// </summary>
        private void WaveInversionChanged()
        {
            // Works like WaveDispChanged, except the value always goes to the channel-wide
            // inversion flag.
            if (Suspended == true)
            {
                return;
            }
            if (Channel == null)
            {
                return;
            }
            SetWaveInversion(WaveInversion == 1);
            if (IsBatchChange == true)
            {
                BatchChenge(UctlSettingChListGraphViewModel.ColIndex.WaveInversion, (WaveInversion == 1));
            }
        }


    }
}
