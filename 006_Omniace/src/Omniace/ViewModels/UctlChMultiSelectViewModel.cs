/*
 * Keeps the state of a multi-channel picker in flat, parallel observable collections. There is one
 * entry per slot for its caption and enabled flag, and one entry per channel for its caption,
 * checked flag and enabled flag, with each channel at index slot * Constant.MaxChNum + channel.
 * Initialize must run first, since it stores the parent view model and sizes every collection.
 * UpdateComposition then refreshes captions and enabled flags from the RA3100ForSaisei slot array.
 * UpdateSelected, SelectedCh, SelectedSlot, AllOn and AllOff change only checked flags, and
 * GetSelectedChs maps the checked indices back to Channel objects of that same slot array.
 */
using Omniace.Models;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Windows.ApplicationModel.Resources;

namespace Omniace.ViewModels
{
    /// <summary>
    /// Until Initialize has run every collection is empty, so any index-based method here throws an
    /// ArgumentOutOfRangeException.
    /// </summary>
    public class UctlChMultiSelectViewModel : ViewModelBase
    {
        /// <summary>
        /// 呼び出した親ViewModel
        /// </summary>
        private MainPageViewModel ViewModel;

        /// <summary>タイトル</summary>
        private string _Title;
        /// <summary>タイトル</summary>
        public string Title
        {
            get { return _Title; }
            set { SetProperty(ref _Title, value); }
        }


        #region "スロット変数"

        /// <summary>
        /// スロット表示文字のリスト
        /// </summary>
        private ObservableCollection<string> _SlotText =
            new ObservableCollection<string>();

        /// <summary>
        /// スロット表示文字
        /// </summary>
        public ObservableCollection<string> SlotText
        {
            get { return _SlotText; }
            set { SetProperty(ref _SlotText, value); }
        }

        /// <summary>
        /// スロットの有効状態が格納されたリスト
        /// </summary>
        private ObservableCollection<bool> _SlotIsEnable =
            new ObservableCollection<bool>();

        /// <summary>
        /// スロットの有効状態
        /// </summary>
        public ObservableCollection<bool> SlotIsEnabled
        {
            get { return _SlotIsEnable; }
            set { SetProperty(ref _SlotIsEnable, value); }
        }
        #endregion

        #region "chボタン変数"


        /// <summary>
        /// チャンネル表示文字のリスト
        /// </summary>
        private ObservableCollection<string> _ChText =
            new ObservableCollection<string>();
        /// <summary>
        /// チャンネル表示文字
        /// </summary>
        public ObservableCollection<string> ChText
        {
            get { return _ChText; }
            set { SetProperty(ref _ChText, value); }
        }


        /// <summary>
        /// チャンネルチェック状態のリスト
        /// </summary>
        private ObservableCollection<bool> _ChIsChecked =
            new ObservableCollection<bool>();
        /// <summary>
        /// チャンネルチェック状態
        /// </summary>
        public ObservableCollection<bool> ChIsChecked
        {
            get { return _ChIsChecked; }
            set { SetProperty(ref _ChIsChecked, value); }
        }


        /// <summary>
        /// チャンネル有効状態リスト
        /// </summary>
        private ObservableCollection<bool> _ChIsEnabled =
            new ObservableCollection<bool>();
        /// <summary>
        /// チャンネル有効状態
        /// </summary>
        public ObservableCollection<bool> ChIsEnabled
        {
            get { return _ChIsEnabled; }
            set { SetProperty(ref _ChIsEnabled, value); }
        }

        #endregion

        /// <summary>
        /// 初期設定を行う
        /// </summary>
        /// <param name="mainViewModel">親となるMainPageのViewModel</param>
        public void Initialize(MainPageViewModel mainViewModel)
        {
            // The stored parent is dereferenced by UpdateComposition, SelectedSlot and
            // GetSelectedChs, so those need Initialize to have run.
            ViewModel = mainViewModel;
            // Entries are appended rather than replaced, so the slot * Constant.MaxChNum + channel
            // scheme holds only when this runs once on the empty collections.
            for (int slotNo = 0; slotNo < Constant.SlotNum; slotNo++)
            {
                SlotText.Add("---");
                SlotIsEnabled.Add(false);
            }
            // Reserves a full block of Constant.MaxChNum entries per slot, even for slots whose
            // module has fewer channels, so every slot's block starts at slot * Constant.MaxChNum.
            for (int chNo = 0; chNo < Constant.SlotNum * Constant.MaxChNum; chNo++)
            {
                ChIsChecked.Add(false);
                ChIsEnabled.Add(false);
                ChText.Add("---");
            }
        }

        /// <summary>
        /// [OK]押下時の処理を行う
        /// </summary>
        public void UpdateComposition()
        {
            // Only captions and enabled flags change here and ChIsChecked keeps its values. For a
            // slot that is neither Inserted nor NewInserted, that slot's channel entries are not
            // written and keep what they held before.
            for (int slotNo = 0; slotNo < Constant.SlotNum; slotNo++)
            {

                Slot slot = ViewModel.MainControl.RA3100ForSaisei.Slot[slotNo];

                // Slots that are neither inserted nor newly inserted are shown but disabled; only
                // an Uninserted slot shows the placeholder instead of a module name.
                if (slot.Status != Slot.SlotStatus.Inserted && slot.Status != Slot.SlotStatus.NewInserted)
                {
                    if (slot.Status == Slot.SlotStatus.Uninserted)
                    {
                        SlotText[slotNo] = "---";
                    }
                    else
                    {
                        SlotText[slotNo] = slot.Module.Name;
                    }
                    SlotIsEnabled[slotNo] = false;
                }
                else
                {
                    SlotText[slotNo] = slot.Module.Name;

                    // The RA30-112 (external I/O, no channels) keeps its slot disabled and its
                    // channels untouched.
                    if (slot.Module.Type != (int)Constant.ModuleType.RA30_112)
                    {
                        SlotIsEnabled[slotNo] = true;
                        // Only the first ChannelNum entries of the slot's block are written, and
                        // the rest of the block keeps its earlier values. Each written channel is
                        // enabled only when the module reports it Active, and its caption is reset
                        // to OFF.
                        for (int chNo = 0; chNo < slot.Module.ChannelNum; chNo++)
                        {
                            ChIsEnabled[slotNo * Constant.MaxChNum + chNo] =
                                slot.Module.Channels[chNo].Active;
                            ChText[slotNo * Constant.MaxChNum + chNo] =
                                "OFF";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 予め選択されたCHの初期設定を行う
        /// </summary>
        /// <param name="selectedChs">選択されたCH</param>
        public void UpdateSelected(List<Modules.Channel> selectedChs)
        {
            // Only sets flags to true, so channels missing from the list keep their current state
            // and a channel listed twice just sets the same entry again. ch.SlotNo is used as a
            // zero-based slot index, the same as slotNo in the other methods.
            foreach (Modules.Channel ch in selectedChs)
            {
                ChIsChecked[ch.SlotNo * Constant.MaxChNum + ch.No] = true;
            }
        }

        public void SelectedCh(int slot, int ch)
        {
            // A disabled channel is never checked through this path, and nothing here clears a
            // flag.
            if (ChIsEnabled[slot * Constant.MaxChNum + ch])
            {
                ChIsChecked[slot * Constant.MaxChNum + ch] = true;
            }
        }

        public void SelectedSlot(int slot)
        {
            // Channels at or beyond the module's ChannelNum are skipped, so the unused tail of the
            // slot's block is never checked.
            for (int ch = 0; ch < Constant.MaxChNum; ch++)
            {
                // チャンネルが存在 かつ チャンネル指定（ショートカットとの競合回避） 
                if (ch < ViewModel.MainControl.RA3100ForSaisei.Slot[slot].Module.ChannelNum
                    && (ChIsChecked[slot * Constant.MaxChNum + ch] == false))
                {
                    SelectedCh(slot, ch);
                }
            }
        }

        public void AllOff()
        {
            // The loop is bounded by the shorter collection so it cannot index past either one.
            // Disabled channels keep their checked state.
            for (int i = 0; i < System.Math.Min(ChIsEnabled.Count, ChIsChecked.Count); i++)
            {
                if (ChIsEnabled[i])
                {
                    ChIsChecked[i] = false;
                }
            }
        }

        public void AllOn()
        {
            // Uses the same bounds as AllOff, and only enabled channels become checked.
            for (int i = 0; i < System.Math.Min(ChIsEnabled.Count, ChIsChecked.Count); i++)
            {
                if (ChIsEnabled[i])
                {
                    ChIsChecked[i] = true;
                }
            }
        }

        /// <summary>
        /// 選択されたチャンネルのリストを取得する
        /// </summary>
        /// <returns>選択されたチャンネルのリスト</returns>
        public List<Modules.Channel> GetSelectedChs()
        {
            List<Modules.Channel> channels = new List<Modules.Channel>();
            // Walks the indices in ascending order, so the result lists channels by slot and then
            // by channel number. With nothing checked it returns an empty list.
            for (int i = 0; i < ChIsChecked.Count; i++)
            {
                if (ChIsChecked[i])
                {
                    // The index is slot * MaxChNum + channel; for example index 9 gives slot 2,
                    // channel 1.
                    int slot = i / Constant.MaxChNum;
                    int ch = i - (slot * Constant.MaxChNum);
                    channels.Add(ViewModel.MainControl.RA3100ForSaisei.Slot[slot].Module.Channels[ch]);
                }
            }

            return channels;
        }
    }
}
