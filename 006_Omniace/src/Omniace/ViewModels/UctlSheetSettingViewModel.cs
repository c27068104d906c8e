/*
 * Keeps the assignment of each instrument channel to a display sheet and mirrors it into the
 * per-sheet slot view models and into the main view model. ChSelectedSheetBase is the shared
 * state, one entry per slot/channel pair at index slot*MaxChNum+channel, holding -1 for
 * unavailable or inactive, 0 for a channel to be disabled, or a 1-based sheet number. Initialize
 * subscribes to events and then, outside viewer mode, hooks channel handlers, fills the display
 * state and computes the sheet layout. Every indexed write to ChSelectedSheetBase runs its
 * CollectionChanged handler, which refreshes each sheet's checkbox state and writes SheetNo back
 * to the channel in RA3100. UpdateSheetSetting sends activate or deactivate commands where the
 * selection and a channel's Active flag disagree.
 */
using Omniace.Modules;
using Omniace.Models;
using System;
using Prism.Commands;
using Prism.Windows.Mvvm;
using Windows.UI.Core;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using static Omniace.Models.ComRACentral;
using Windows.ApplicationModel.Resources;

namespace Omniace.ViewModels
{
    /// <summary>
    /// View model for the sheet-setting screen; Initialize must run after construction and before
    /// any handler or MakeSheetSetting call, because those read mainVM, RA3100 and
    /// sheetViewModelArray.
    /// </summary>
    public class UctlSheetSettingViewModel : ViewModelBase
    {
        /// <summary>
        /// Assigned in Initialize; event handlers and MakeSheetSetting read it without a null
        /// check.
        /// </summary>
        public MainPageViewModel mainVM;
        /// <summary>
        /// RA3100 is the structure currently shown, switched between live and replay in
        /// MainVM_PropertyChanged; the other two record which structures had
        /// Channel_PropertyChanged attached, so InitializeSheetSetting can detach them later.
        /// </summary>
        public RA3100Structure RA3100,RA3100ForSokutei,RA3100ForSaisei;
        /// <summary>
        /// Flat per-channel list whose index is slot*MaxChNum+channel; for example, with a MaxChNum
        /// of 8, slot 2 channel 3 sits at index 19.
        /// </summary>
        private ObservableCollection<int> _ChSelectedSheetBase = new ObservableCollection<int>();
        private ObservableCollection<string> _SlotText = new ObservableCollection<string>();
        private ObservableCollection<bool> _SlotIsEnable = new ObservableCollection<bool>();

        /// <summary>
        /// InitializeViewSheetSetting hands this exact instance to every sheet view model, and
        /// Initialize attaches the CollectionChanged handler to whichever instance is held at that
        /// moment.
        /// </summary>
        public ObservableCollection<int> ChSelectedSheetBase
        {
            get { return _ChSelectedSheetBase; }
            set
            {
                SetProperty(ref _ChSelectedSheetBase, value);
            }
        }
        /// <summary>
        /// One entry per slot: "---" for an empty slot, otherwise the module name.
        /// </summary>
        public ObservableCollection<string> SlotText
        {
            get { return _SlotText; }
            set
            {
                SetProperty(ref _SlotText, value);
            }
        }
        /// <summary>
        /// One entry per slot; true only for slots whose status is Inserted or NewInserted.
        /// </summary>
        public ObservableCollection<bool> SlotIsEnabled
        {
            get { return _SlotIsEnable; }
            set
            {
                SetProperty(ref _SlotIsEnable, value);
            }
        }
        /// <summary>
        /// Replaced by the caller's array in Initialize; the loops index it up to
        /// Constant.SheetCount, so that array needs at least that many elements.
        /// </summary>
        private UctlSettingSheetSlotViewModel[] sheetViewModelArray = new UctlSettingSheetSlotViewModel[Constant.SheetCount];
        /// <summary>
        /// UI dispatcher used to run MakeSheetSetting from ComRACentral_ModuleParamChanged, because
        /// that method writes collections bound to the UI.
        /// </summary>
        private CoreDispatcher Dispatcher { get; set; }
        private object settinglock = new object();
        public event EventHandler UpdateSheetSettingEvent;
        /// <summary>
        /// When false, MakeSheetSetting returns without doing anything.
        /// </summary>
        public bool MakeSheetEnable = true;
        private int _SelectedSettingSheet = 0;
        public int SelectedSettingSheet
        {
            get
            {
                return _SelectedSettingSheet;
            }
            set
            {
                // Raises PropertyChanged only on a real change, so assigning the same index twice
                // notifies once.
                if (value != this._SelectedSettingSheet)
                {
                    _SelectedSettingSheet = value;
                    this.RaisePropertyChanged();
                }
            }
        }
        /// <summary>
        /// Pre-fills the collections because InitializeViewSheetSetting and the handlers only
        /// assign by index, and an ObservableCollection index must already exist to be set.
        /// </summary>
        public UctlSheetSettingViewModel(CoreDispatcher dispatcher)
        {
            this.Dispatcher = dispatcher;
            for (int i = 0; i < Constant.SlotNum; i++)
            {
                SlotText.Add("");
                SlotIsEnabled.Add(false);
            }

            // These Adds run before Initialize attaches ChSelectedSheetBase_CollectionChanged, so
            // they do not reach that handler, which only reads NewStartingIndex.
            for (int j = 0; j < Constant.SlotNum * Constant.MaxChNum; j++)
            {
                ChSelectedSheetBase.Add(0);
            }
        }
        /// <summary>
        /// Recomputes the sheet layout from the current RA3100 whenever ComRACentral reports new
        /// module parameters, but not in Replay state, so that live parameters do not rebuild the
        /// layout while a recording is shown.
        /// </summary>
        private async void ComRACentral_ModuleParamChanged(object sender, EventArgs e)
        {
            // モジュールパラメータ受信によるダブル表示起動（送信確認、受信確認、BO受信）のため、この処理が動いているときはダブル表示起動時モジュール受信をしないように制御
            if (this.mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                // Marshalled onto the UI dispatcher because MakeSheetSetting writes
                // ChSelectedSheetBase and the sheet view models.
                await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    MakeSheetSetting(RA3100, this.mainVM.SaiseiBtnChecked);
                });
            }
        }

        /// <summary>
        /// チャンネルの変化の監視用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SheetNo changes matter here; any other channel property change is ignored.
            switch (e.PropertyName)
            {
                case nameof(Channel.SheetNo):
                    if (((Channel)sender).Active == true)
                    {
                        // チャンネルのActiveが有効の場合のみ、シートの再設定を行う
                        MakeSheetSetting(RA3100, this.mainVM.SaiseiBtnChecked);
                    }
                    break;
            }
        }

        /// <summary>
        /// The order matters: the collection handler is attached before any indexed write, so the
        /// writes made by InitializeViewSheetSetting and MakeSheetSetting also refresh the sheet
        /// view models and channel SheetNo values.
        /// </summary>
        public void Initialize(MainPageViewModel mainPageViewModel, UctlSettingSheetSlotViewModel[] sheetArray)
        {
            mainVM = mainPageViewModel;
            mainVM.MainControl.ComRACentral.ModuleParamChanged += ComRACentral_ModuleParamChanged;
            mainVM.PropertyChanged += MainVM_PropertyChanged;
            sheetViewModelArray = sheetArray;
            ChSelectedSheetBase.CollectionChanged += ChSelectedSheetBase_CollectionChanged;

            // In viewer mode the event subscriptions above stay in place, but no structure is
            // loaded and nothing is displayed.
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                return; //ビューワ起動時は処理しない
            }

            // false selects the live measurement structure, mainVM.MainControl.RA3100.
            this.InitializeSheetSetting(false);

            // Must come before InitializeViewSheetSetting, because every write it makes to
            // ChSelectedSheetBase runs the collection handler, which reads RA3100.Slot.
            this.RA3100 = mainVM.MainControl.RA3100;
            InitializeViewSheetSetting(mainVM.MainControl.RA3100);
            MakeSheetSetting(mainVM.MainControl.RA3100, false);
        }
        /// <summary>
        /// Raises UpdateSheetSettingEvent with empty arguments; virtual so that a subclass can
        /// change how it is raised.
        /// </summary>
        public virtual void UpdateSheetSettingEventCall()
        {
            UpdateSheetSettingEvent?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Reacts to two main view model properties: a display-state change switches RA3100 between
        /// the replay and live structures and refreshes only the display, while a new recording
        /// folder re-hooks the replay channels and, in Replay state, also rebuilds the sheet
        /// layout.
        /// </summary>
        private async void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.GUIDisplayState):
                    if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        // Assigned before InitializeViewSheetSetting, since the collection handler
                        // it triggers writes SheetNo back through RA3100.
                        this.RA3100 = mainVM.MainControl.RA3100ForSaisei;
                    }
                    else
                    {
                        this.RA3100 = mainVM.MainControl.RA3100;
                    }
                    InitializeViewSheetSetting(this.RA3100);
                    break;
                case nameof(MainPageViewModel.RecDataSelectedFolderName):
                    // Detaches the handlers from the old replay structure and attaches them to the
                    // structure mainVM now holds.
                    this.InitializeSheetSetting(true);

                    if (this.mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        InitializeViewSheetSetting(mainVM.MainControl.RA3100ForSaisei);
                        // forSaisei true tells mainVM.UpdateSheetSetting that the layout belongs
                        // to replay.
                        MakeSheetSetting(mainVM.MainControl.RA3100ForSaisei, true);
                    }

                    break;
            }
        }

        /// <summary>
        /// シート設定を設定する
        /// </summary>
        /// <param name="saisei"></param>
        private void InitializeSheetSetting(bool saisei)
        {

            //
            // 以前登録したチャンネルの変化検知イベントを削除する
            //
            RA3100Structure rA3100;

            // On the first call for a mode the cached field is still null, so nothing is detached.
            if (saisei)
            {
                rA3100 = this.RA3100ForSaisei;
            }
            else
            {
                rA3100 = this.RA3100ForSokutei;
            }
            if (rA3100 != null)
            {
                foreach (var slot in rA3100.Slot)
                {
                    foreach (var ch in slot.Module.Channels)
                    {
                        // Detaching before reattaching keeps a channel from carrying two
                        // subscriptions when this runs again on the same structure.
                        ch.PropertyChanged -= Channel_PropertyChanged;
                    }
                }
            }

            //
            // 新しく指定されたRA3100の値に読み替える
            //
            if (saisei)
            {
                // Takes whatever structure mainVM holds now, which may be a new object after a
                // recording folder is chosen.
                this.RA3100ForSaisei = this.mainVM.MainControl.RA3100ForSaisei;
                rA3100 = this.RA3100ForSaisei;
            }
            else
            {
                this.RA3100ForSokutei = this.mainVM.MainControl.RA3100;
                rA3100 = this.RA3100ForSokutei;
            }
            //
            // 新しく登録したチャンネルの変化検知イベントを登録する
            //
            if (rA3100 != null)
            {

                // Every slot is walked whatever its status, so each slot's Module and Channels are
                // dereferenced here.
                foreach (var slot in rA3100.Slot)
                {
                    foreach (var ch in slot.Module.Channels)
                    {
                        ch.PropertyChanged += Channel_PropertyChanged;
                    }
                }
            }
        }


        /// <summary>
        /// Fills the shared collections and each sheet's per-channel state from rA3100. An empty or
        /// non-inserted slot, or a channel index past the module's ChannelNum, shows "---" and is
        /// disabled. An inactive channel shows the OFF_ resource, and an active channel is checked
        /// only on its own sheet and shows the sheet title on the others.
        /// </summary>
        public void InitializeViewSheetSetting(RA3100Structure rA3100)
        {
            for (int i = 0; i < sheetViewModelArray.Length; i++)
            {
                // Every sheet view model receives the same three collection instances, so a change
                // made through one is seen by all.
                sheetViewModelArray[i].ChSelectedSheet = ChSelectedSheetBase;
                sheetViewModelArray[i].SlotText = SlotText;
                sheetViewModelArray[i].SlotIsEnabled = SlotIsEnabled;
            }

            for (int i = 0; i < Constant.SheetCount; i++)
            {
                // Counts are rebuilt below as the active channels are visited.
                sheetViewModelArray[i].SelectedChCount = 0;
            }

            for (int s = 0; s < Constant.SlotNum; s++)
            {
                Slot sl = rA3100.Slot[s];
                if (sl.Status != Slot.SlotStatus.Inserted && sl.Status != Slot.SlotStatus.NewInserted)
                {
                    // Any non-inserted status other than Uninserted still shows the module name,
                    // but the slot stays disabled.
                    if ((sl.Status == Slot.SlotStatus.Uninserted))
                    {
                        SlotText[s] = "---";
                    }
                    else
                    {
                        SlotText[s] = sl.Module.Name;
                    }
                    SlotIsEnabled[s] = false;
                    for (int num = 0; num < Constant.MaxChNum; num++)
                    {
                        // The write runs the collection handler, which sets the OFF_ text; the
                        // loop that follows runs after it and overwrites the text with "---".
                        ChSelectedSheetBase[s * Constant.MaxChNum + num] = -1;
                        for (int i = 0; i < Constant.SheetCount; i++)
                        {
                            sheetViewModelArray[i].ChIsChecked[s * Constant.MaxChNum + num] = false;
                            sheetViewModelArray[i].ChText[s * Constant.MaxChNum + num] = "---";
                            sheetViewModelArray[i].ChIsEnabled[s * Constant.MaxChNum + num] = false;
                        }
                    }
                }
                else
                {
                    SlotText[s] = sl.Module.Name;
                    SlotIsEnabled[s] = true;
                    for (int num = 0; num < Constant.MaxChNum; num++)
                    {
                        if (num >= sl.Module.ChannelNum)
                        {
                            ChSelectedSheetBase[s * Constant.MaxChNum + num] = -1;
                            for (int i = 0; i < Constant.SheetCount; i++)
                            {
                                sheetViewModelArray[i].ChIsChecked[s * Constant.MaxChNum + num] = false;
                                sheetViewModelArray[i].ChText[s * Constant.MaxChNum + num] = "---";
                                sheetViewModelArray[i].ChIsEnabled[s * Constant.MaxChNum + num] = false;
                            }

                        }
                        else
                        {
                            // Channels within ChannelNum that are not active are marked -1 and
                            // shown with the localized OFF_ text.
                            if (sl.Module.Channels[num].Active != true)
                            {
                                ChSelectedSheetBase[s * Constant.MaxChNum + num] = -1;
                                for (int i = 0; i < Constant.SheetCount; i++)
                                {
                                    sheetViewModelArray[i].ChIsChecked[s * Constant.MaxChNum + num] = false;
                                    sheetViewModelArray[i].ChText[s * Constant.MaxChNum + num] = ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
                                    sheetViewModelArray[i].ChIsEnabled[s * Constant.MaxChNum + num] = false;
                                }
                            }
                            else
                            {
                                // This write also runs the collection handler, which writes the
                                // same value back into the matching channel of RA3100; that may
                                // not be the rA3100 passed in.
                                ChSelectedSheetBase[s * Constant.MaxChNum + num] = sl.Module.Channels[num].SheetNo;
                                for (int i = 0; i < Constant.SheetCount; i++)
                                {
                                    // SheetNo is 1-based; for example SheetNo 2 checks sheet index
                                    // 1. A SheetNo of -1 or 0 matches no index, so every sheet
                                    // takes the title branch instead.
                                    if (i == (sl.Module.Channels[num].SheetNo - 1))
                                    {
                                        sheetViewModelArray[i].ChIsChecked[s * Constant.MaxChNum + num] = true;
                                        sheetViewModelArray[i].ChText[s * Constant.MaxChNum + num] = ResourceLoader.GetForViewIndependentUse().GetString("ON_");
                                        sheetViewModelArray[i].ChIsEnabled[s * Constant.MaxChNum + num] = true;

                                        // Here the weight comes from the module Type, whereas
                                        // MakeSheetSetting tests each channel's Type.
                                        if (sl.Module.Type == (int)Constant.ModuleType.RA30_105)
                                        {
                                            sheetViewModelArray[i].SelectedChCount += 8;
                                        }
                                        else
                                        {
                                            sheetViewModelArray[i].SelectedChCount++;
                                        }
                                    }
                                    else
                                    {
                                        sheetViewModelArray[i].ChIsChecked[s * Constant.MaxChNum + num] = false;
                                        // ((SheetNo-1)+1) equals SheetNo, so a channel on sheet 3
                                        // shows SheetTitleHeader followed by "3" on every other
                                        // sheet.
                                        sheetViewModelArray[i].ChText[s * Constant.MaxChNum + num] = Constant.SheetTitleHeader + ((sl.Module.Channels[num].SheetNo - 1) + 1).ToString();
                                        sheetViewModelArray[i].ChIsEnabled[s * Constant.MaxChNum + num] = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// シート設定画面でのチャンネルの並びの計算
        /// 読み出したモジュールのパラメータからシートごとの表示チャンネルを決め、その結果をMainVMに登録して、
        /// データ表示や、シートレイアウト表示のUI要素を作り出すためのデータを計算する
        /// </summary>
        /// <param name="rA3100"></param>
        public void MakeSheetSetting(RA3100Structure rA3100, bool forSaisei)
        {
            // Viewer mode sets this flag to false elsewhere, so the layout is never computed
            // there.
            if (MakeSheetEnable == false)
            { //ビューワ起動時は処理しない
                return;
            }

            // 各シートに何がどの順番で描画されれば良いかをSheetクラスに格納する
            Sheet[] sheetArray = new Sheet[Constant.SheetCount];
            // New Sheet objects are made on every call, so no channel list or count carries over
            // from an earlier layout.
            for (int i = 0; i < sheetArray.Length; i++)
            {
                sheetArray[i] = new Sheet();
            }

            for (int s = 0; s < Constant.SlotNum; s++)
            {
                // s,n でスロット番号・チャンネル番号を表す

                Slot sl = rA3100.Slot[s];
                // Channels of empty or otherwise non-inserted slots are left untouched and are
                // placed on no sheet.
                if (sl.Status == Slot.SlotStatus.Inserted || sl.Status == Slot.SlotStatus.NewInserted)
                {
                    // 挿入されているモジュールのみ

                    for (int num = 0; num < sl.Module.ChannelNum; num++)
                    {
                        // num はモジュールのチャンネル番号を表す

                        if (sl.Module.Channels[num].Active == true)
                        {
                            // -1 means not yet assigned; the number that
                            // mainVM.GetAddingSheetNumber picks is stored in SheetNo, so later
                            // calls keep the same sheet.
                            int j = sl.Module.Channels[num].SheetNo; // 1Originのシート番号

                            // シート番号がノータッチだったら自動決定

                            if (j == -1)
                            {
                                // 追加は後ろのものから次々と追加される
                                j = this.mainVM.GetAddingSheetNumber(sl.Module.Channels[num].Type, false);
                                sl.Module.Channels[num].SheetNo = j;
                            }

                            // This write runs the collection handler, which refreshes the
                            // per-sheet checkbox state for the channel and writes j back into
                            // RA3100's channel.
                            ChSelectedSheetBase[s * Constant.MaxChNum + num] = j; // チャンネル毎のシート表示番号の記録

                            // 0 marks a channel that is to be disabled, so it is placed on no sheet.
                            if (j == 0)
                            {
                                continue;
                            }

                            // モジュール：スロット内チャンネル番号 -> どのシートに表示するかの、List -> 対象のシートに順次追加していく
                            Sheet st = sheetArray[j - 1];
                            // Channels are appended in slot order and then channel order; slot 0
                            // channel 2 therefore comes before slot 1 channel 0 on the same sheet.
                            st.DisplayChannels[st.ChannelCount] = sl.Module.Channels[num];
                            st.ChannelCount++;
                        }
                        else
                        {
                            // Activeでないチャンネルは表示しない!
                            sl.Module.Channels[num].SheetNo = -1;
                            ChSelectedSheetBase[s * Constant.MaxChNum + num] = -1;
                        }
                    }//for num
                }

            }//for s

            // Replaces the counts that InitializeViewSheetSetting worked out, with the RA30-105
            // weight taken from channel Type.
            for (int i = 0; i < sheetViewModelArray.Length; i++)
            {
                Sheet st = sheetArray[i];
                sheetViewModelArray[i].SelectedChCount = 0;
                st.WaveCount = 0;

                for (int w = 0; w < st.ChannelCount; w++)
                {
                    // An RA30-105 (logic) module counts as 8 waveforms per channel and anything else as 1;
                    // two RA30-105 channels plus three others give 2*8 + 3 = 19.
                    if (st.DisplayChannels[w].Type == (int)Constant.ModuleType.RA30_105)
                    {
                        // ひずみは8波ずつカウント。
                        sheetViewModelArray[i].SelectedChCount += 8;
                        st.WaveCount += 8;
                    }
                    else
                    {
                        sheetViewModelArray[i].SelectedChCount++;
                        st.WaveCount++;
                    }
                }

            }

            // The sheets hold Channel references from rA3100, not copies made here.
            mainVM.UpdateSheetSetting(sheetArray, forSaisei);  // 計算結果をシートのUI要素作成時に反映する

        }

        /// <summary>
        /// ChSelectedSheetBaseコレクションに変化があったときに呼ばれる。
        /// （どのチャンネルがどのシート左右に表示される設定になっているのか、
        /// ユーザ受付が変更したときに呼ばれる）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChSelectedSheetBase_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            // Treats NewStartingIndex as the single element changed by an index assignment: a
            // value equal to i+1 checks sheet i, -1 disables the channel on all sheets, and any
            // other value, 0 included, shows that number in the sheet title, unchecked but still
            // enabled.
            for (int i = 0; i < sheetViewModelArray.Length; i++)
            {
                if (ChSelectedSheetBase[e.NewStartingIndex] == (i + 1))
                {
                    sheetViewModelArray[i].ChText[e.NewStartingIndex] = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("ON_");
                    sheetViewModelArray[i].ChIsChecked[e.NewStartingIndex] = true;
                    sheetViewModelArray[i].ChIsEnabled[e.NewStartingIndex] = true;
                }
                else if (ChSelectedSheetBase[e.NewStartingIndex] == -1)
                {
                    sheetViewModelArray[i].ChText[e.NewStartingIndex] = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("OFF_");
                    sheetViewModelArray[i].ChIsChecked[e.NewStartingIndex] = false;
                    sheetViewModelArray[i].ChIsEnabled[e.NewStartingIndex] = false;
                }
                else
                {
                    // For example, a value of 0 shows SheetTitleHeader followed by "0" on every
                    // sheet.
                    sheetViewModelArray[i].ChText[e.NewStartingIndex] = Constant.SheetTitleHeader + ChSelectedSheetBase[e.NewStartingIndex];
                    sheetViewModelArray[i].ChIsChecked[e.NewStartingIndex] = false;
                    sheetViewModelArray[i].ChIsEnabled[e.NewStartingIndex] = true;
                };
            }
            // シート設定用配列を書き換え
            int slotNo, chNo;
            // Splits the flat index back into slot and channel; with a MaxChNum of 8, index 19
            // gives slot 2 and channel 3.
            slotNo = e.NewStartingIndex / Constant.MaxChNum;
            chNo = e.NewStartingIndex % Constant.MaxChNum;
            // Reads the current RA3100, so that field must be set before any write to
            // ChSelectedSheetBase.
            Slot sl = RA3100.Slot[slotNo];
            if (sl.Status == Slot.SlotStatus.Inserted || sl.Status == Slot.SlotStatus.NewInserted)
            {
                // Entries past the module's channel count have no Channel object, so nothing is
                // written back for them.
                if (chNo < sl.Module.ChannelNum)
                {
                    sl.Module.Channels[chNo].SheetNo = ChSelectedSheetBase[e.NewStartingIndex];
                }
            }
        }


        /// <summary>
        /// Takes Sheet Setting at recdata link files and sends to UUT
        /// </summary>
        public async void UpdateSheetSetting()
        {
            // Compares each channel's selection with its Active flag and sends a command for each
            // disagreement: a positive sheet number on an inactive channel sends activation, 0 on
            // an active channel sends deactivation, and -1 is ignored. The layout is recomputed
            // only when nothing was sent.
            bool isChanged = false;

            // Counts and the channel index in mainVM.SheetSettingArray are zeroed; nothing in this
            // method fills them again.
            for (int j = 0; j < Constant.SheetCount; j++)
            {
                mainVM.SheetSettingArray[j].ChannelCount = 0;// 0にしてからActiveなモジュール
                mainVM.SheetSettingArray[j].WaveCount = 0;
                mainVM.SheetSettingArray[j].ChannelIndex = 0;
            }

            for (int slotNo = 0; slotNo < Constant.SlotNum; slotNo++)
            {
                Slot Slots = RA3100.Slot[slotNo];
                // Every slot is walked without a status check, so each slot's Module is
                // dereferenced.
                for (int chNo = 0; chNo < Slots.Module.ChannelNum; chNo++)
                {
                    Channel slot_ch = Slots.Module.Channels[chNo];
                    if (ChSelectedSheetBase[slotNo * Constant.MaxChNum + chNo] >= 0)
                    {
                        if (ChSelectedSheetBase[slotNo * Constant.MaxChNum + chNo] > 0)
                        {
                            if (slot_ch.Active != true)
                            {
                                isChanged = true;

                                // Each module type has its own command code and field count; the
                                // slot and channel are sent as numbers and the active state as its
                                // integer value.
                                switch (Slots.Module.Type)
                                {
                                    case (int)Constant.ModuleType.RA30_101:
                                        // チャンネル有効化送信
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M01,
                                             slotNo.ToString() + "," + chNo.ToString() + "," + (int)ChActiveState.Active + ",,,,");
                                        break;
                                    case (int)Constant.ModuleType.RA30_102:
                                        // チャンネル有効化送信
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M02,
                                             slotNo.ToString() + "," + chNo.ToString() + "," + (int)ChActiveState.Active + ",,,");
                                        break;
                                    case (int)Constant.ModuleType.RA30_103:
                                        // チャンネル有効化送信
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M03,
                                             slotNo.ToString() + "," + chNo.ToString() + "," + (int)ChActiveState.Active + ",,,");
                                        break;
                                    // RA30-105 sends "F" in place of the channel number, so each
                                    // of its channels that qualifies sends the same command text.
                                    case (int)Constant.ModuleType.RA30_105:
                                        // チャンネル有効化送信
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M05,
                                             slotNo.ToString() + ",F," + (int)ChActiveState.Active + ",,,,,,,");
                                        break;
                                    case (int)Constant.ModuleType.RA30_106:
                                        // チャンネル有効化送信
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M06,
                                             slotNo.ToString() + "," + chNo.ToString() + "," + (int)ChActiveState.Active + ",,,,,,,,");
                                        break;
                                    // Type codes 240 to 243 share command M99 and repeat the type
                                    // code as the third field.
                                    case 240:
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                             slotNo.ToString() + "," + chNo.ToString() + ",240," + (int)ChActiveState.Active + ",,,,,,,");
                                        break;
                                    case 241:
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                             slotNo.ToString() + "," + chNo.ToString() + ",241," + (int)ChActiveState.Active + ",,,,,,,");
                                        break;
                                    case 242:
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                             slotNo.ToString() + "," + chNo.ToString() + ",242," + (int)ChActiveState.Active + ",,,,,,,");
                                        break;
                                    case 243:
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                             slotNo.ToString() + "," + chNo.ToString() + ",243," + (int)ChActiveState.Active + ",,,,,,,");
                                        break;
                                    // RA30-112 sends nothing, but isChanged is already true, so
                                    // the recompute below is still skipped.
                                    case (int)Constant.ModuleType.RA30_112:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // 0 の場合、
                            if (slot_ch.Active == true)
                            {
                                isChanged = true;

                                switch (Slots.Module.Type)
                                {
                                    case (int)Constant.ModuleType.RA30_101:
                                        // チャンネル無効化送信
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M01,
                                            slotNo.ToString() + "," + chNo.ToString() + "," + (int)ChActiveState.InActive + ",,,,");
                                        break;
                                    case (int)Constant.ModuleType.RA30_102:
                                        // チャンネル無効化送信
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M02,
                                            slotNo.ToString() + "," + chNo.ToString() + "," + (int)ChActiveState.InActive + ",,,");
                                        break;
                                    case (int)Constant.ModuleType.RA30_103:
                                        // チャンネル無効化送信
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M03,
                                            slotNo.ToString() + "," + chNo.ToString() + "," + (int)ChActiveState.InActive + ",,,");
                                        break;
                                    case (int)Constant.ModuleType.RA30_105:

                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M05,
                                            slotNo.ToString() + ",F," + (int)ChActiveState.InActive + ",,,,,,,");
                                        break;
                                    case (int)Constant.ModuleType.RA30_106:

                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M06,
                                            slotNo.ToString() + "," + chNo.ToString() + "," + (int)ChActiveState.InActive + ",,,,,,,,");
                                        break;
                                    case 240:
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                            slotNo.ToString() + "," + chNo.ToString() + ",240," + (int)ChActiveState.InActive + ",,,,,,,");
                                        break;
                                    case 241:
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                            slotNo.ToString() + "," + chNo.ToString() + ",241," + (int)ChActiveState.InActive + ",,,,,,,");
                                        break;
                                    case 242:
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                            slotNo.ToString() + "," + chNo.ToString() + ",242," + (int)ChActiveState.InActive + ",,,,,,,");
                                        break;
                                    case 243:
                                        await mainVM.MainControl.ComRACentral.SendCmd(CommandCode.M99,
                                            slotNo.ToString() + "," + chNo.ToString() + ",243," + (int)ChActiveState.InActive + ",,,,,,,");
                                        break;
                                    case (int)Constant.ModuleType.RA30_112:
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            // When any command was sent the layout is not recomputed here; otherwise it is rebuilt
            // from the live structure, mainVM.MainControl.RA3100, not from the RA3100 field used
            // above.
            if (isChanged == false)
            {
                MakeSheetSetting(mainVM.MainControl.RA3100, false);
            }
        }//UpdateSheetSetting

    }



}
