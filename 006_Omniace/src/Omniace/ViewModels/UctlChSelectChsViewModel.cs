/*
 * Drives one row of four channel radio buttons for a single slot in a one-channel picker. The
 * chosen slot and channel are not held here but in MainPageViewModel (ChSelectSelectedSlotNo and
 * ChSelectSelectedCh), which every row shares. A click writes them, and each row, having
 * subscribed to the main view model's PropertyChanged in Initialize, recomputes its own checked
 * flags and captions when they change. MainViewModel and SlotNo have to be assigned before
 * Initialize, and Initialize calls Update before GetSlotText because that is where the slot array
 * is loaded. The per-channel properties are reached by reflection through names built as "Ch" +
 * number + "IsEnabled", "IsChecked" or "Text", so those property names must keep that pattern.
 */
using System.ComponentModel;
using Prism.Windows.Mvvm;

using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Omniace.Modules;
using Omniace.Models;

namespace Omniace.ViewModels
{
    /// <summary>
    /// The code indexes slots with SlotNo - 1, so a SlotNo of 1 addresses the first element of the
    /// slot array.
    /// </summary>
    public class UctlChSelectChsViewModel : ViewModelBase
    {
        /// <summary>
        /// Shared parent view model; most methods read it without a null check, so it must be set
        /// before Initialize.
        /// </summary>
        public MainPageViewModel MainViewModel;
        /// <summary>
        /// Snapshot of MainViewModel.ChSelectSlots taken by Update; it is not refreshed until
        /// Update runs again.
        /// </summary>
        private Slot[] slots;
        /// <summary>
        /// Matches the four Ch1 to Ch4 property sets that UpdateChEnable reaches through
        /// reflection.
        /// </summary>
        private static readonly int ChNum = 4;

        /// <summary>
        /// チャンネルボタンなどを格納したユーザーコントロールの参照
        /// </summary>
        public Control ChControl { get; set; }  

        /// <summary>
        /// SlotNo 0～21
        /// </summary>
        public int SlotNo { get; set; }

        #region "チャンネル有効状態"

        /// <summary>Ch1の有効状態を表す変数</summary>
        private bool _Ch1IsEnabled = new bool();
        /// <summary>Ch1の有効状態</summary>
        public bool Ch1IsEnabled
        {
            get { return _Ch1IsEnabled; }
            set { SetProperty(ref _Ch1IsEnabled, value); }
        }

        /// <summary>Ch2の有効状態を表す変数</summary>
        private bool _Ch2IsEnabled = new bool();
        /// <summary>Ch2の有効状態</summary>
        public bool Ch2IsEnabled
        {
            get { return _Ch2IsEnabled; }
            set { SetProperty(ref _Ch2IsEnabled, value); }
        }

        /// <summary>Ch3の有効状態を表す変数</summary>
        private bool _Ch3IsEnabled = new bool();
        /// <summary>Ch3の有効状態を表す</summary>
        public bool Ch3IsEnabled
        {
            get { return _Ch3IsEnabled; }
            set { SetProperty(ref _Ch3IsEnabled, value); }
        }

        /// <summary>Ch4の有効状態を表す変数</summary>
        private bool _Ch4IsEnabled = new bool();
        /// <summary>Ch4の有効状態を表す</summary>
        public bool Ch4IsEnabled
        {
            get { return _Ch4IsEnabled; }
            set { SetProperty(ref _Ch4IsEnabled, value); }
        }
        #endregion
        #region "チャンネルチェック状態"

        /// <summary>Ch1のチェック状態を表す変数</summary>
        private bool _Ch1IsChecked = new bool();
        /// <summary>Ch1のチェック状態</summary>
        public bool Ch1IsChecked
        {
            get { return _Ch1IsChecked; }
            set { SetProperty(ref _Ch1IsChecked, value); }
        }

        /// <summary>Ch2のチェック状態を表す変数</summary>
        private bool _Ch2IsChecked = new bool();
        /// <summary>Ch2のチェック状態</summary>
        public bool Ch2IsChecked
        {
            get { return _Ch2IsChecked; }
            set { SetProperty(ref _Ch2IsChecked, value); }
        }

        /// <summary>Ch3のチェック状態を表す変数</summary>
        private bool _Ch3IsChecked = new bool();
        /// <summary>Ch3のチェック状態を表す</summary>
        public bool Ch3IsChecked
        {
            get { return _Ch3IsChecked; }
            set { SetProperty(ref _Ch3IsChecked, value); }
        }

        /// <summary>Ch4のチェック状態を表す変数</summary>
        private bool _Ch4IsChecked = new bool();
        /// <summary>Ch4のチェック状態を表す</summary>
        public bool Ch4IsChecked
        {
            get { return _Ch4IsChecked; }
            set { SetProperty(ref _Ch4IsChecked, value); }
        }
        #endregion
        #region "チャンネルボタン文字情報"

        /// <summary>Ch1の表示文字を表す変数</summary>
        private string _Ch1Text;
        /// <summary>Ch1の表示文字</summary>
        public string Ch1Text
        {
            get { return _Ch1Text; }
            set { SetProperty(ref _Ch1Text, value); }
        }

        /// <summary>Ch2の表示文字を表す変数</summary>
        private string _Ch2Text;
        /// <summary>Ch2の表示文字</summary>
        public string Ch2Text
        {
            get { return _Ch2Text; }
            set { SetProperty(ref _Ch2Text, value); }
        }

        /// <summary>Ch3の表示文字を表す変数</summary>
        private string _Ch3Text;
        /// <summary>Ch3の表示文字を表す</summary>
        public string Ch3Text
        {
            get { return _Ch3Text; }
            set { SetProperty(ref _Ch3Text, value); }
        }

        /// <summary>Ch4の表示文字を表す変数</summary>
        private string _Ch4Text;
        /// <summary>Ch4の表示文字を表す</summary>
        public string Ch4Text
        {
            get { return _Ch4Text; }
            set { SetProperty(ref _Ch4Text, value); }
        }

        private string _SlotText;
        public string SlotText
        {
            get { return _SlotText; }
            set { SetProperty(ref _SlotText, value); }
        }
        #endregion

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // Update must come first because it loads slots, which GetSlotText indexes, and sets
            // the enabled flags before the first caption pass.
            Update();

            //Setting Modeイベントハンドラに関連付け
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
           
            // Runs only here, so the slot caption is not recomputed on later Updates. For a module
            // named "None", GetSlotText also overwrites some channel captions.
            SlotText = GetSlotText(SlotNo);

            
        }

        /// <summary>
        /// モジュール情報を更新
        /// </summary>
        public void Update()
        {
            // The enabled flags are computed before UpdateIsChecked, which then rewrites the
            // checked flags and captions.
            slots = MainViewModel.ChSelectSlots;
            UpdateChEnable();
            UpdateIsChecked();
        }

        /// <summary>
        /// ViewModelのプロパティが変更された場合のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Becoming visible reruns the full Update, which re-reads the slot array and the
            // enabled flags. A change of the shared selection reruns only UpdateIsChecked, because
            // the selection affects checked flags and captions but not enabled flags.
            switch (e.PropertyName)
            {
                case "VisibilityChSelect":
                    if (MainViewModel.VisibilityChSelect == Visibility.Visible)
                    {
                        //Visibility.Visibleになる時があるので、Updateを追加
                        Update();
                    }
                    break;

                case "VisibilityThumbnailChSelect":
                    if (MainViewModel.VisibilityThumbnailChSelect == Visibility.Visible)
                    {
                        //Visibility.Visibleになる時があるので、Updateを追加
                        Update();
                    }
                    break;


                case "ChSelectSelectedSlotNo":
                    //スロットモードではViewとModelが連動しているためIsChcekedを更新する必要がある
                    UpdateIsChecked();

                    break;

                case "ChSelectSelectedCh":
                    //スロットモードではViewとModelが連動しているためIsChcekedを更新する必要がある
                    UpdateIsChecked();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// ボタンを押したとき実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Ch1_Click(object sender, RoutedEventArgs e)
        {
            // Ch.No is zero-based, so Ch1 matches No 0, while UpdateChannel takes a one-based
            // channel number. Clicking the channel already selected in this slot acts as a toggle.
            // The radio button is unchecked by hand, since a radio button does not uncheck itself
            // on click, and the shared selection is cleared.
            RadioButton rb = (RadioButton)sender;

            if (MainViewModel.ChSelectSelectedSlotNo == SlotNo &&
                MainViewModel.ChSelectSelectedCh != null &&
                MainViewModel.ChSelectSelectedCh.No == 0)
            {
                rb.IsChecked = false;
                ClearChannel();
            }
            else
            {
                UpdateChannel(SlotNo, 1);
            }
        }

        /// <summary>
        /// ボタンを押したとき実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Ch2_Click(object sender, RoutedEventArgs e)
        {
            // Same toggle as Ch1_Click for the second button, with No 1 here and channel 2 passed
            // to UpdateChannel.
            RadioButton rb = (RadioButton)sender;

            if (MainViewModel.ChSelectSelectedSlotNo == SlotNo &&
                MainViewModel.ChSelectSelectedCh != null &&
                MainViewModel.ChSelectSelectedCh.No == 1)
            {
                rb.IsChecked = false;
                ClearChannel();
            }
            else
            {
                UpdateChannel(SlotNo, 2);
            }
        }

        /// <summary>
        /// ボタンを押したとき実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Ch3_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern for the third button: No 1 becomes No 2 here and UpdateChannel gets
            // channel 3.
            RadioButton rb = (RadioButton)sender;

            if (MainViewModel.ChSelectSelectedSlotNo == SlotNo &&
                MainViewModel.ChSelectSelectedCh != null &&
                MainViewModel.ChSelectSelectedCh.No == 2)
            {
                rb.IsChecked = false;
                ClearChannel();
            }
            else
            {
                UpdateChannel(SlotNo, 3);
            }
        }

        /// <summary>
        /// ボタンを押したとき実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Ch4_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern for the fourth button: No 3 here, and UpdateChannel gets channel 4.
            RadioButton rb = (RadioButton)sender;

            if (MainViewModel.ChSelectSelectedSlotNo == SlotNo &&
                MainViewModel.ChSelectSelectedCh != null &&
                MainViewModel.ChSelectSelectedCh.No == 3)
            {
                rb.IsChecked = false;
                ClearChannel();
            }
            else
            {
                UpdateChannel(SlotNo, 4);
            }
        }

        /// <summary>
        /// チャンネルボタンの表示文字を取得する
        /// </summary>
        /// <param name="slotNo"></param>
        /// <param name="chNo"></param>
        /// <returns></returns>
        private string GetChText(int slotNo, int chNo)
        {
            // Returns an empty string when there is no parent view model, and also whenever the
            // channel is judged not enabled for the current mode.
            if (MainViewModel == null)
            {
                return string.Empty;
            }

            bool IsEnabled = false;
            int activeNum = slots[SlotNo - 1].Module.ChannelNum;

            // Full mode reuses the ChNIsEnabled flag, so UpdateChEnable must already have run.
            // ActiveOn and Fft instead compare the one-based chNo with the module's ChannelNum,
            // and Fft also needs FftChartEnabled. Example: with ChannelNum 2 in ActiveOn mode,
            // chNo 1 and 2 get captions and chNo 3 and 4 get an empty string.
            switch (MainViewModel.ChSelectMode)
            {
                case MainPageViewModel.ChSelectModeEnum.Full:
                    IsEnabled = (bool)typeof(UctlChSelectChsViewModel).GetProperty(("Ch" + chNo) + "IsEnabled").GetValue(this);
                    break;
                case MainPageViewModel.ChSelectModeEnum.ActiveOn:
                    if (chNo > activeNum)
                    {
                        IsEnabled = false;
                    }
                    else
                    {
                        IsEnabled = true;
                    }
                    break;
                case MainPageViewModel.ChSelectModeEnum.Fft:
                    if (chNo > activeNum || slots[SlotNo - 1].Module.FftChartEnabled == false)
                    {
                        IsEnabled = false;
                    }
                    else
                    {
                        IsEnabled = true;
                    }
                    break;
            }

            string str = string.Empty;

            if (IsEnabled)
            {
                // Guards the zero-based Channels index chNo - 1 against modules with fewer
                // channels.
                if (slots[slotNo - 1].Module.ChannelNum < chNo)
                {
                    return str;
                }
                string chNoForView = slots[slotNo - 1].Module.Channels[chNo - 1].ChNoForView;
                string chName = slots[slotNo - 1].Module.Channels[chNo - 1].Name;

                str = CreateChText(chNoForView, chName);
            }

            return str;
        }

        private string CreateChText(string chNo, string chName)
        {
            // Joins the view number and the channel name as "CH" + ChNoForView + " " + Name.
            return "CH" + chNo + " " + chName;
        }


        private void UpdateChannel(int slotNo, int chNo)
        {
            if (MainViewModel == null) { return; }

            // The slot number is written before the channel, and both go to the shared view model.
            // When it reports these changes, every row's handler reruns UpdateIsChecked.
            MainViewModel.ChSelectSelectedSlotNo = slotNo;
            // chNo is one-based here, so chNo - 1 indexes Channels.
            MainViewModel.ChSelectSelectedCh = slots[slotNo - 1].Module.Channels[chNo - 1];
        }

        private void ClearChannel()
        {
            if (MainViewModel == null) { return; }

            // A slot number of -1 matches no row's SlotNo, so every row then takes the all-off
            // branch of UpdateIsChecked.
            MainViewModel.ChSelectSelectedCh = null;
            MainViewModel.ChSelectSelectedSlotNo = -1;
        }

        /// <summary>
        /// 全チャンネルのIsChecked状態を更新
        /// </summary>
        private void UpdateIsChecked()
        {
            // This branch covers any row other than the selected one, and every row when no
            // channel is selected. It unchecks all four buttons and sets each caption to "---"
            // when the module lacks that channel or the slot is neither Inserted nor NewInserted,
            // and to "OFF" otherwise.
            if (MainViewModel.ChSelectSelectedSlotNo != SlotNo
                || MainViewModel.ChSelectSelectedCh == null)
            {
                Ch1IsChecked = false;
                Ch2IsChecked = false;
                Ch3IsChecked = false;
                Ch4IsChecked = false;

                //空の時は全部Offにする
                for (int chNo = 0; chNo < Constant.MaxChNum; chNo++)
                {
                    if (chNo >= slots[SlotNo - 1].Module.ChannelNum ||
                        ((slots[SlotNo - 1].Status != Slot.SlotStatus.Inserted) &&
                        (slots[SlotNo - 1].Status != Slot.SlotStatus.NewInserted)))
                    {
                        typeof(UctlChSelectChsViewModel).GetProperty(("Ch" + (chNo + 1)) + "Text").SetValue(this, "---");
                    }
                    else
                    {
                        typeof(UctlChSelectChsViewModel).GetProperty(("Ch" + (chNo + 1)) + "Text").SetValue(this, "OFF");
                    }
                }

                return;
            }

            // Only the selected button is set to checked here; the other three IsChecked flags are
            // not reset in this branch.
            typeof(UctlChSelectChsViewModel).GetProperty(("Ch" + (MainViewModel.ChSelectSelectedCh.No + 1)) + "IsChecked").SetValue(this, true);

            if (MainViewModel.ChSelectSelectedSlotNo == SlotNo)
            {
                // Captions on the selected row are "ON" for the chosen channel, "OFF" for the
                // other existing channels and "---" for missing ones. Example: ChannelNum 2 with
                // No 1 selected gives OFF, ON, ---, ---.
                for (int chNo = 0; chNo < Constant.MaxChNum; chNo++)
                {
                    if (chNo >= slots[SlotNo - 1].Module.ChannelNum ||
                        ((slots[SlotNo - 1].Status != Slot.SlotStatus.Inserted) &&
                        (slots[SlotNo - 1].Status != Slot.SlotStatus.NewInserted)))
                    {
                        typeof(UctlChSelectChsViewModel).GetProperty(("Ch" + (chNo + 1)) + "Text").SetValue(this, "---");
                    }
                    else
                    {
                        if (MainViewModel.ChSelectSelectedCh.No == chNo)
                        {
                            typeof(UctlChSelectChsViewModel).GetProperty(("Ch" + (chNo + 1)) + "Text").SetValue(this, "ON");
                        }
                        else
                        {
                            typeof(UctlChSelectChsViewModel).GetProperty(("Ch" + (chNo + 1)) + "Text").SetValue(this, "OFF");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 全チャンネルのText状態を更新
        /// </summary>
        private void UpdateChText()
        {
            // Builds the four captions from GetChText with one-based channel numbers 1 to 4.
            Ch1Text = GetChText(SlotNo, 1);
            Ch2Text = GetChText(SlotNo, 2);
            Ch3Text = GetChText(SlotNo, 3);
            Ch4Text = GetChText(SlotNo, 4);
        }

        /// <summary>
        /// TreeView表示のためのスロットパネル用TextBoxに代入するための値を返します
        /// </summary>
        /// <param name="no"></param>
        /// <returns></returns>
        private string GetSlotText(int no)
        {
            // A module named "None" is shown as "---", and its channel captions at or beyond
            // ChannelNum are also set to "---". Any other name is returned as it is.
            string name = slots[no - 1].Module.Name;
            if (name == "None")
            {
                name = "---";
                
                //空の時は全部Invisibleにする
                for (int chNo = 0; chNo < Constant.MaxChNum; chNo++)
                {
                    if (chNo >= slots[SlotNo - 1].Module.ChannelNum)
                    {
                        typeof(UctlChSelectChsViewModel).GetProperty(("Ch" + (chNo + 1)) + "Text").SetValue(this, "---");
                    }
                }
            }

            return name;
        }

        /// <summary>
        /// チャンネルボタンの有効状態を更新
        /// </summary>
        private void UpdateChEnable()
        {
            // Full enables every existing channel, ActiveOn also needs the channel's Active flag,
            // and Fft further needs the module's FftChartEnabled. The chNo >= activeNum test is
            // evaluated first, so Channels[chNo] is never read past ChannelNum. Example:
            // ChannelNum 3 with the second channel inactive gives, in ActiveOn, Ch1 on, Ch2 off,
            // Ch3 on and Ch4 off.
            int activeNum = slots[SlotNo - 1].Module.ChannelNum;

            // A mode other than these three leaves all four enabled flags unchanged.
            switch (MainViewModel.ChSelectMode)
            {
                case MainPageViewModel.ChSelectModeEnum.Full:

                    for (int chNo = 0; chNo < ChNum; chNo++)
                    {
                        if (chNo >= activeNum)
                        {
                            typeof(UctlChSelectChsViewModel).GetProperty(("Ch" + (chNo + 1)) + "IsEnabled").SetValue(this, false);
                        }
                        else
                        {
                            typeof(UctlChSelectChsViewModel).GetProperty(("Ch" + (chNo + 1)) + "IsEnabled").SetValue(this, true);
                        }
                    }
                    break;
                case MainPageViewModel.ChSelectModeEnum.ActiveOn:
                    for (int chNo = 0; chNo < ChNum; chNo++)
                    {
                        if (chNo >= activeNum || !(slots[SlotNo - 1].Module.Channels[chNo].Active))
                        {
                            typeof(UctlChSelectChsViewModel).GetProperty(("Ch" + (chNo + 1)) + "IsEnabled").SetValue(this, false);
                        }
                        else
                        {
                            typeof(UctlChSelectChsViewModel).GetProperty(("Ch" + (chNo + 1)) + "IsEnabled").SetValue(this, true);
                        }
                    }
                    break;
                case MainPageViewModel.ChSelectModeEnum.Fft:
                    for (int chNo = 0; chNo < ChNum; chNo++)
                    {
                        if (chNo >= activeNum ||
                            slots[SlotNo - 1].Module.FftChartEnabled == false ||
                            slots[SlotNo - 1].Module.Channels[chNo].Active == false)
                        {
                            typeof(UctlChSelectChsViewModel).GetProperty(("Ch" + (chNo + 1)) + "IsEnabled").SetValue(this, false);
                        }
                        else
                        {
                            typeof(UctlChSelectChsViewModel).GetProperty(("Ch" + (chNo + 1)) + "IsEnabled").SetValue(this, true);
                        }
                    }
                    break;
            }


        }
    }
}
