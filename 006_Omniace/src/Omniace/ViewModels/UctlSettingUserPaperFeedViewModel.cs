/*
 * Edits one of six feed-speed presets, keeping separate copies for replay and for the other
 * display state. The constructor records the main view model, the preset number and the display
 * state. It then reads the matching preset from MainVM and hands it to the base Initialize to
 * build the item buttons. OKBtnClick turns the checked item, speed value and unit back into a new
 * SamplingTime and stores it into the same preset it was read from. Replay presets also refresh
 * their button caption, while the other presets clear their button's checked state instead.
 */
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using Windows.UI.Core;
using Omniace.Models;
using Prism.Commands;
using Windows.UI.Xaml;

namespace Omniace.ViewModels
{
    /// <summary>
    /// ユーザー単位設定ページのビューモデル
    /// </summary>
    public class UctlSettingUserPaperFeedViewModel : IUctlSettingUserPaperFeedViewModel
    {
        /// <summary>
        /// 初期化を行います
        /// </summary>
        /// <param name="mainVM">メインページのビューモデルです</param>
        public UctlSettingUserPaperFeedViewModel(MainPageViewModel mainVM, CoreDispatcher dispatcher, int selectUserNumber, MainPageViewModel.GUIDisplayStateEnum guiDisplayState)
        {
            //初期化処理
            MainVM = mainVM;
            Dispatcher = dispatcher;

            // Marks this view model as the per-user preset variant; the sampling-period variant
            // sets it false.
            ForKey = true;
            SelectUserNumber = selectUserNumber;
            // These must be set before Initialize, which selects the preset from SelectUserNumber
            // and GUIDisplayState.
            GUIDisplayState = guiDisplayState;

            //ユーザー単位選択ページのビューモデルを初期化します
            this.Initialize();
        }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        private void Initialize()
        {
            SamplingTime samplingTime;

            // Numbers 1 to 6 choose a preset; Replay reads the Saisei copy and any other display
            // state reads the Monitor copy, so user 2 while monitoring loads DivsecPreset2Monitor.
            switch (SelectUserNumber)
            {
                case 1:
                    samplingTime = GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay ? MainVM.DivsecPreset1Saisei : MainVM.DivsecPreset1Monitor;
                    break;

                case 2:
                    samplingTime = GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay ? MainVM.DivsecPreset2Saisei : MainVM.DivsecPreset2Monitor;
                    break;

                case 3:
                    samplingTime = GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay ? MainVM.DivsecPreset3Saisei : MainVM.DivsecPreset3Monitor;
                    break;

                case 4:
                    samplingTime = GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay ? MainVM.DivsecPreset4Saisei : MainVM.DivsecPreset4Monitor;
                    break;

                case 5:
                    samplingTime = GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay ? MainVM.DivsecPreset5Saisei : MainVM.DivsecPreset5Monitor;
                    break;

                case 6:
                    samplingTime = GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay ? MainVM.DivsecPreset6Saisei : MainVM.DivsecPreset6Monitor;
                    break;

                // Any other number starts from a fresh SamplingTime, and OKBtnClick stores nothing
                // for it.
                default:
                    samplingTime = new SamplingTime();
                    break;
            }
            // The title is just the preset number, so preset 3 shows as "3".
            Title = SelectUserNumber.ToString();
            Initialize(samplingTime);
        }

        public override void OKBtnClick()
        {
            // A fresh object is built, so nothing in MainVM changes until the switch below. If no
            // item is checked, its Value keeps whatever SamplingTime's constructor gives.
            SamplingTime samplingTime = new SamplingTime();

            // The first checked flag wins. The last position maps to USER and any other position
            // casts back to the enum, so item 7 becomes (SamplingTimeSelect)7, the reverse of the
            // mapping in the base Initialize.
            for (int slot = 0; slot < ItemIsChecked.Count; slot++)
            {
                if (ItemIsChecked[slot])
                {
                    //インデックスの最期の値はユーザー設定
                    if (slot == ItemIsChecked.Count - 1)
                    {
                        samplingTime.Value = SamplingTime.SamplingTimeSelect.USER;
                    }
                    else
                    {
                        samplingTime.Value = (SamplingTime.SamplingTimeSelect)slot;
                    }
                    break;
                }
            }

            samplingTime.AnySpeed.SpeedValue = SpeedValue;
            // The unit comes from the mm/s flag, not from SpeedUnit; the two are kept in step by
            // their setters.
            samplingTime.AnySpeed.SpeedUnit = CheckedUnit_mm_s ? AnySpeed.Unit.mm_s : AnySpeed.Unit.mm_min;

            // The preset is written back to the same copy Initialize read, chosen again from
            // GUIDisplayState and SelectUserNumber; numbers outside 1 to 6 fall through both
            // switches without storing.
            if (GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
            {
                switch (SelectUserNumber)
                {
                    case 1:
                        MainVM.DivsecPreset1Saisei = samplingTime;
                        // The caption is recomputed from the stored preset so the replay button
                        // shows the new speed.
                        MainVM.DivsecPresetText1 = MainVM.DivsecPreset1Saisei.GetFeedSpeedStringForBtn();
                        break;

                    case 2:
                        MainVM.DivsecPreset2Saisei = samplingTime;
                        MainVM.DivsecPresetText2 = MainVM.DivsecPreset2Saisei.GetFeedSpeedStringForBtn();
                        break;

                    case 3:
                        MainVM.DivsecPreset3Saisei = samplingTime;
                        MainVM.DivsecPresetText3 = MainVM.DivsecPreset3Saisei.GetFeedSpeedStringForBtn();
                        break;

                    case 4:
                        MainVM.DivsecPreset4Saisei = samplingTime;
                        MainVM.DivsecPresetText4 = MainVM.DivsecPreset4Saisei.GetFeedSpeedStringForBtn();
                        break;

                    case 5:
                        MainVM.DivsecPreset5Saisei = samplingTime;
                        MainVM.DivsecPresetText5 = MainVM.DivsecPreset5Saisei.GetFeedSpeedStringForBtn();
                        break;

                    case 6:
                        MainVM.DivsecPreset6Saisei = samplingTime;
                        MainVM.DivsecPresetText6 = MainVM.DivsecPreset6Saisei.GetFeedSpeedStringForBtn();
                        break;
                }
            }
            else
            {
                switch (SelectUserNumber)
                {
                    case 1:
                        MainVM.DivsecPreset1Monitor = samplingTime;
                        // Monitor presets get no caption update here; their button is unchecked
                        // instead.
                        MainVM.DivsecPresetBtnChecked1 = false;
                        break;

                    case 2:
                        MainVM.DivsecPreset2Monitor = samplingTime;
                        MainVM.DivsecPresetBtnChecked2 = false;
                        break;

                    case 3:
                        MainVM.DivsecPreset3Monitor = samplingTime;
                        MainVM.DivsecPresetBtnChecked3 = false;
                        break;

                    case 4:
                        MainVM.DivsecPreset4Monitor = samplingTime;
                        MainVM.DivsecPresetBtnChecked4 = false;
                        break;

                    case 5:
                        MainVM.DivsecPreset5Monitor = samplingTime;
                        MainVM.DivsecPresetBtnChecked5 = false;
                        break;

                    case 6:
                        MainVM.DivsecPreset6Monitor = samplingTime;
                        MainVM.DivsecPresetBtnChecked6 = false;
                        break;
                }
            }
        }
    }
}
