/*
 * Keeps two parallel copies of main-window state, a Saisei set used when GUIDisplayState is Replay
 * and a Monitor set used in every other state, and exposes routing properties that read or write
 * whichever copy matches the current state. Six division presets per copy hold SamplingTime
 * values; assigning one derives its button caption, and each caption setter raises PropertyChanged
 * for the matching routing text property so bindings refresh. The six checked flags and
 * DivsecPresetOnBtnIndex together record which monitor preset button is selected, and
 * ResetDivsecPresetBtn and SetDivsecPresetBtnFromNo move that selection as a group. Feed and
 * annotation handlers turn button presses into request values in ReservedPenRecFeed, PrintStatus
 * and ReqPrintAnotation. The thumbnail sample counters clamp view, FFT and current counts against
 * the whole and current counts, so the whole count must be set before the counts limited by it.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Core;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Graphics.Display;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.System;
using Windows.System.Threading;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

using Omniace.Models;
using Omniace.ViewModels;


using ICSharpCode.SharpZipLib.Zip;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : Prism.Windows.Mvvm.ViewModelBase
    {

        /// <summary>
        /// モニタ用と再生用でのメインウィンドウGUI部を切り替えます。
        /// </summary>
        public string DivsecPresetText3
        {
            // Reads the Saisei caption only in Replay; every other GUIDisplayState value falls
            // through to the Monitor caption.
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return DivsecPresetText3Saisei;
                }
                else
                {
                    return DivsecPresetText3Monitor;
                }
            }
            // Writing goes to the copy for the current mode, and that copy's setter already raises
            // "DivsecPresetText3", so the UI refreshes even if the SetProperty call below finds no
            // change.
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    DivsecPresetText3Saisei = value;
                }
                else
                {
                    DivsecPresetText3Monitor = value;
                }

                // The getter never reads _DivsecPresetText3; this call only raises a notification
                // for this property when the value differs from the last one written through this
                // setter.
                SetProperty(ref _DivsecPresetText3, value);
            }
        }

        /// <summary>
        /// モニタ用と再生用でのメインウィンドウGUI部を切り替えます。
        /// </summary>
        public string DivsecPresetText4
        {
            // Same Replay/Monitor routing as DivsecPresetText3, for button 4.
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return DivsecPresetText4Saisei;
                }
                else
                {
                    return DivsecPresetText4Monitor;
                }
            }
            // Writes only the current mode's copy; the other mode's caption for button 4 is left
            // as it was.
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    DivsecPresetText4Saisei = value;
                }
                else
                {
                    DivsecPresetText4Monitor = value;
                }

                // Raises a notification only when the value differs from the last one passed
                // through this setter, not from the mode copy.
                SetProperty(ref _DivsecPresetText4, value);
            }
        }

        /// <summary>
        /// モニタ用と再生用でのメインウィンドウGUI部を切り替えます。
        /// </summary>
        public string DivsecPresetText5
        {
            // Returns the Saisei caption in Replay and the Monitor caption otherwise, for button
            // 5.
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return DivsecPresetText5Saisei;
                }
                else
                {
                    return DivsecPresetText5Monitor;
                }
            }
            // Routing depends on GUIDisplayState at the moment of the write, so a value written
            // before a mode change stays in the old mode's copy.
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    DivsecPresetText5Saisei = value;
                }
                else
                {
                    DivsecPresetText5Monitor = value;
                }

                // The mode copy's setter has already raised "DivsecPresetText5"; this adds a
                // notification tied to _DivsecPresetText5.
                SetProperty(ref _DivsecPresetText5, value);
            }
        }

        /// <summary>
        /// モニタ用と再生用でのメインウィンドウGUI部を切り替えます。
        /// </summary>
        public string DivsecPresetText6
        {
            // Same routing for button 6; Replay reads the Saisei caption.
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return DivsecPresetText6Saisei;
                }
                else
                {
                    return DivsecPresetText6Monitor;
                }
            }
            // Writes go only to the copy for the mode active now.
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    DivsecPresetText6Saisei = value;
                }
                else
                {
                    DivsecPresetText6Monitor = value;
                }

                // Change notification keyed on _DivsecPresetText6, which the getter does not read.
                SetProperty(ref _DivsecPresetText6, value);
            }
        }

        /// <summary>
        /// Visibility of the monitor-side preset area; the setter notifies only when the value
        /// changes.
        /// </summary>
        public Visibility DivsecPresetVisibilityMonitor
        {
            get { return _DivsecPresetVisibilityMonitor; }
            set { SetProperty(ref _DivsecPresetVisibilityMonitor, value); }
        }

        /// <summary>
        /// Visibility of the Saisei-side preset area; it is independent of
        /// DivsecPresetVisibilityMonitor, so both can be visible at once.
        /// </summary>
        public Visibility DivsecPresetVisibilitySaisei
        {
            get { return _DivsecPresetVisibilitySaisei; }
            set { SetProperty(ref _DivsecPresetVisibilitySaisei, value); }
        }


        /// <summary>
        /// Monitor preset 1; assigning it updates its caption and, if button 1 is the selected one,
        /// drops that selection.
        /// </summary>
        public SamplingTime DivsecPreset1Monitor
        {
            get { return _DivsecPreset1Monitor; }
            set
            {
                // Updates the caption first, which also raises "DivsecPresetText1" so the routing
                // text binding refreshes.
                DivsecPresetText1Monitor = value.GetFeedSpeedStringForBtn();

                // If button 1 is selected, all six checked flags are cleared and the index goes to
                // 0, so a preset whose value has just changed is no longer shown as active. For
                // example, with index 1 selected, assigning a new preset leaves index 0 and all
                // flags false.
                if (DivsecPresetOnBtnIndex == 1)
                {//ボタン1は現在選択されていたので、送りを更新
                    ResetDivsecPresetBtn(true);
                }
                // The new value is stored after the selection reset, so anything reacting to the
                // reset still sees the previous preset value.
                SetProperty(ref _DivsecPreset1Monitor, value);
            }
        }

        /// <summary>
        /// Monitor caption for button 1, produced from DivsecPreset1Monitor.
        /// </summary>
        public string DivsecPresetText1Monitor
        {
            get { return _DivsecPresetText1Monitor; }
            set
            {
                SetProperty(ref _DivsecPresetText1Monitor, value);
                // Always raised, even if SetProperty found no change, so a binding to the routing
                // property re-reads whichever copy the current mode selects.
                RaisePropertyChanged("DivsecPresetText1");
            }
        }

        /// <summary>
        /// Monitor preset 2; a change drops the selection only when button 2 is the one selected.
        /// </summary>
        public SamplingTime DivsecPreset2Monitor
        {
            get { return _DivsecPreset2Monitor; }
            set
            {
                // The caption comes from the SamplingTime's own formatting for button labels.
                DivsecPresetText2Monitor = value.GetFeedSpeedStringForBtn();

                // Index 2 means button 2 is active; ResetDivsecPresetBtn(true) clears all flags
                // and sets the index to 0.
                if (DivsecPresetOnBtnIndex == 2)
                {//ボタン2は現在選択されていたので、送りを更新
                    ResetDivsecPresetBtn(true);
                }
                SetProperty(ref _DivsecPreset2Monitor, value);
            }
        }

        /// <summary>
        /// Monitor caption for button 2.
        /// </summary>
        public string DivsecPresetText2Monitor
        {
            get { return _DivsecPresetText2Monitor; }
            set
            {
                SetProperty(ref _DivsecPresetText2Monitor, value);
                // Tells bindings on the routing property for button 2 to re-read.
                RaisePropertyChanged("DivsecPresetText2");
            }
        }

        /// <summary>
        /// Monitor preset 3, with the same caption update and selection reset as presets 1 and 2.
        /// </summary>
        public SamplingTime DivsecPreset3Monitor
        {
            get { return _DivsecPreset3Monitor; }
            set
            {
                DivsecPresetText3Monitor = value.GetFeedSpeedStringForBtn();

                // Only a change to the selected preset resets the selection; changes to the other
                // presets leave it in place.
                if (DivsecPresetOnBtnIndex == 3)
                {//ボタン3は現在選択されていたので、送りを更新
                    ResetDivsecPresetBtn(true);
                }
                SetProperty(ref _DivsecPreset3Monitor, value);
            }
        }

        /// <summary>
        /// Monitor caption for button 3; its notification reaches DivsecPresetText3 above.
        /// </summary>
        public string DivsecPresetText3Monitor
        {
            get { return _DivsecPresetText3Monitor; }
            set
            {
                SetProperty(ref _DivsecPresetText3Monitor, value);
                RaisePropertyChanged("DivsecPresetText3");
            }
        }
        /// <summary>
        /// Monitor preset 4; selection is reset only when DivsecPresetOnBtnIndex is 4.
        /// </summary>
        public SamplingTime DivsecPreset4Monitor
        {
            get { return _DivsecPreset4Monitor; }
            set
            {
                DivsecPresetText4Monitor = value.GetFeedSpeedStringForBtn();

                if (DivsecPresetOnBtnIndex == 4)
                {//ボタン4は現在選択されていたので、送りを更新
                    ResetDivsecPresetBtn(true);
                }
                SetProperty(ref _DivsecPreset4Monitor, value);
            }
        }

        /// <summary>
        /// Monitor caption for button 4.
        /// </summary>
        public string DivsecPresetText4Monitor
        {
            get { return _DivsecPresetText4Monitor; }
            set
            {
                SetProperty(ref _DivsecPresetText4Monitor, value);
                RaisePropertyChanged("DivsecPresetText4");
            }
        }
        /// <summary>
        /// Monitor preset 5; selection is reset only when DivsecPresetOnBtnIndex is 5.
        /// </summary>
        public SamplingTime DivsecPreset5Monitor
        {
            get { return _DivsecPreset5Monitor; }
            set
            {
                DivsecPresetText5Monitor = value.GetFeedSpeedStringForBtn();

                if (DivsecPresetOnBtnIndex == 5)
                {//ボタン5は現在選択されていたので、送りを更新
                    ResetDivsecPresetBtn(true);
                }
                SetProperty(ref _DivsecPreset5Monitor, value);
            }
        }

        /// <summary>
        /// Monitor caption for button 5.
        /// </summary>
        public string DivsecPresetText5Monitor
        {
            get { return _DivsecPresetText5Monitor; }
            set
            {
                SetProperty(ref _DivsecPresetText5Monitor, value);
                RaisePropertyChanged("DivsecPresetText5");
            }
        }



        /// <summary>
        /// Monitor preset 6; selection is reset only when DivsecPresetOnBtnIndex is 6.
        /// </summary>
        public SamplingTime DivsecPreset6Monitor
        {
            get { return _DivsecPreset6Monitor; }
            set
            {
                DivsecPresetText6Monitor = value.GetFeedSpeedStringForBtn();

                if (DivsecPresetOnBtnIndex == 6)
                {//ボタン6は現在選択されていたので、送りを更新
                    ResetDivsecPresetBtn(true);
                }
                SetProperty(ref _DivsecPreset6Monitor, value);
            }
        }

        /// <summary>
        /// Monitor caption for button 6.
        /// </summary>
        public string DivsecPresetText6Monitor
        {
            get { return _DivsecPresetText6Monitor; }
            set
            {
                SetProperty(ref _DivsecPresetText6Monitor, value);
                RaisePropertyChanged("DivsecPresetText6");
            }
        }


        /// <summary>
        /// Saisei preset 1; unlike the Monitor presets it only updates the caption and never
        /// touches the selected button or DivsecPresetOnBtnIndexSaisei.
        /// </summary>
        public SamplingTime DivsecPreset1Saisei
        {
            get { return _DivsecPreset1Saisei; }
            set
            {
                // Caption is set before the value is stored, and its setter raises
                // "DivsecPresetText1" for the routing binding.
                DivsecPresetText1Saisei = value.GetFeedSpeedStringForBtn();
                SetProperty(ref _DivsecPreset1Saisei, value);
            }
        }

        /// <summary>
        /// Saisei caption for button 1, read by the routing property in Replay.
        /// </summary>
        public string DivsecPresetText1Saisei
        {
            get { return _DivsecPresetText1Saisei; }
            set
            {
                SetProperty(ref _DivsecPresetText1Saisei, value);
                // Raised in any mode; when the mode is not Replay the routing property re-reads
                // the Monitor caption, so the UI does not change.
                RaisePropertyChanged("DivsecPresetText1");
            }
        }

        /// <summary>
        /// Saisei preset 2; caption only, with no selection handling.
        /// </summary>
        public SamplingTime DivsecPreset2Saisei
        {
            get { return _DivsecPreset2Saisei; }
            set
            {
                DivsecPresetText2Saisei = value.GetFeedSpeedStringForBtn();
                SetProperty(ref _DivsecPreset2Saisei, value);
            }
        }

        /// <summary>
        /// Saisei caption for button 2.
        /// </summary>
        public string DivsecPresetText2Saisei
        {
            get { return _DivsecPresetText2Saisei; }
            set
            {
                SetProperty(ref _DivsecPresetText2Saisei, value);
                RaisePropertyChanged("DivsecPresetText2");
            }
        }

        /// <summary>
        /// Saisei preset 3; caption only.
        /// </summary>
        public SamplingTime DivsecPreset3Saisei
        {
            get { return _DivsecPreset3Saisei; }
            set
            {
                DivsecPresetText3Saisei = value.GetFeedSpeedStringForBtn();

                SetProperty(ref _DivsecPreset3Saisei, value);
            }
        }

        /// <summary>
        /// Saisei caption for button 3, which DivsecPresetText3 returns in Replay.
        /// </summary>
        public string DivsecPresetText3Saisei
        {
            get { return _DivsecPresetText3Saisei; }
            set
            {
                SetProperty(ref _DivsecPresetText3Saisei, value);
                RaisePropertyChanged("DivsecPresetText3");
            }
        }
        /// <summary>
        /// Saisei preset 4; caption only.
        /// </summary>
        public SamplingTime DivsecPreset4Saisei
        {
            get { return _DivsecPreset4Saisei; }
            set
            {
                DivsecPresetText4Saisei = value.GetFeedSpeedStringForBtn();
                SetProperty(ref _DivsecPreset4Saisei, value);
            }
        }

        /// <summary>
        /// Saisei caption for button 4.
        /// </summary>
        public string DivsecPresetText4Saisei
        {
            get { return _DivsecPresetText4Saisei; }
            set
            {
                SetProperty(ref _DivsecPresetText4Saisei, value);
                RaisePropertyChanged("DivsecPresetText4");
            }
        }
        /// <summary>
        /// Saisei preset 5; caption only.
        /// </summary>
        public SamplingTime DivsecPreset5Saisei
        {
            get { return _DivsecPreset5Saisei; }
            set
            {
                DivsecPresetText5Saisei = value.GetFeedSpeedStringForBtn();
                SetProperty(ref _DivsecPreset5Saisei, value);
            }
        }

        /// <summary>
        /// Saisei caption for button 5.
        /// </summary>
        public string DivsecPresetText5Saisei
        {
            get { return _DivsecPresetText5Saisei; }
            set
            {
                SetProperty(ref _DivsecPresetText5Saisei, value);
                RaisePropertyChanged("DivsecPresetText5");
            }
        }



        /// <summary>
        /// Saisei preset 6; caption only.
        /// </summary>
        public SamplingTime DivsecPreset6Saisei
        {
            get { return _DivsecPreset6Saisei; }
            set
            {
                DivsecPresetText6Saisei = value.GetFeedSpeedStringForBtn();

                SetProperty(ref _DivsecPreset6Saisei, value);
            }
        }

        /// <summary>
        /// Saisei caption for button 6.
        /// </summary>
        public string DivsecPresetText6Saisei
        {
            get { return _DivsecPresetText6Saisei; }
            set
            {
                SetProperty(ref _DivsecPresetText6Saisei, value);
                RaisePropertyChanged("DivsecPresetText6");
            }
        }

        /// <summary>
        /// 現在有効になっているプリセットのインデックス（０は無効）
        /// </summary>
        public int DivsecPresetOnBtnIndex { get; set; }
        /// <summary>
        /// 現在有効になっているプリセットのインデックス（0は無効）
        /// </summary>
        public int DivsecPresetOnBtnIndexSaisei { get; set; }


        /// <summary>
        /// Checked state of monitor preset button 1; setting it true while SaiseiBtnChecked is
        /// false also makes 1 the selected index.
        /// </summary>
        public bool DivsecPresetBtnChecked1
        {
            get { return _DivsecPresetBtnChecked1; }
            set
            {
                // Setting false never changes the index, so the index keeps the last selected
                // button until another button is checked or ResetDivsecPresetBtn(true) runs. When
                // SaiseiBtnChecked is true the flag is stored but the index is left alone.
                if (value == true && SaiseiBtnChecked == false)
                {
                    Debug.WriteLine("SaiseiBtnChecked==false か、1を選んだみたいです。");

                    DivsecPresetOnBtnIndex = 1;
                }

                SetProperty(ref _DivsecPresetBtnChecked1, value);
            }
        }

        /// <summary>
        /// Button 2 flag; checking it with SaiseiBtnChecked false selects index 2.
        /// </summary>
        public bool DivsecPresetBtnChecked2
        {
            get { return _DivsecPresetBtnChecked2; }
            set
            {
                // Same guard as button 1: only a true value outside the SaiseiBtnChecked state
                // moves the index.
                if (value == true && SaiseiBtnChecked == false)
                {
                    Debug.WriteLine("SaiseiBtnChecked==false か、2を選んだみたいです。");

                    DivsecPresetOnBtnIndex = 2;
                }
                SetProperty(ref _DivsecPresetBtnChecked2, value);
            }
        }

        /// <summary>
        /// Button 3 flag; checking it with SaiseiBtnChecked false selects index 3.
        /// </summary>
        public bool DivsecPresetBtnChecked3
        {
            get { return _DivsecPresetBtnChecked3; }
            set
            {
                if (value == true && SaiseiBtnChecked == false)
                {
                    Debug.WriteLine("SaiseiBtnChecked==false か、3を選んだみたいです。");

                    DivsecPresetOnBtnIndex = 3;
                }
                SetProperty(ref _DivsecPresetBtnChecked3, value);
            }
        }

        /// <summary>
        /// Button 4 flag; checking it with SaiseiBtnChecked false selects index 4.
        /// </summary>
        public bool DivsecPresetBtnChecked4
        {
            get { return _DivsecPresetBtnChecked4; }
            set
            {
                if (value == true && SaiseiBtnChecked == false)
                {
                    Debug.WriteLine("SaiseiBtnChecked==false か、4を選んだみたいです。");

                    DivsecPresetOnBtnIndex = 4;
                }

                SetProperty(ref _DivsecPresetBtnChecked4, value);
            }
        }

        /// <summary>
        /// Button 5 flag; checking it with SaiseiBtnChecked false selects index 5.
        /// </summary>
        public bool DivsecPresetBtnChecked5
        {
            get { return _DivsecPresetBtnChecked5; }
            set
            {
                if (value == true && SaiseiBtnChecked == false)
                {
                    Debug.WriteLine("SaiseiBtnChecked==false か、5を選んだみたいです。");

                    DivsecPresetOnBtnIndex = 5;
                }
                SetProperty(ref _DivsecPresetBtnChecked5, value);
            }
        }

        /// <summary>
        /// Button 6 flag; checking it with SaiseiBtnChecked false selects index 6.
        /// </summary>
        public bool DivsecPresetBtnChecked6
        {
            get { return _DivsecPresetBtnChecked6; }
            set
            {
                if (value == true && SaiseiBtnChecked == false)
                {
                    Debug.WriteLine("SaiseiBtnChecked==false か、6を選んだみたいです。");

                    DivsecPresetOnBtnIndex = 6;
                }

                SetProperty(ref _DivsecPresetBtnChecked6, value);
            }
        }

        /// <summary>
        /// 印字送りスタイルボタンを０の状態にします
        /// </summary>
        private void ResetDivsecPresetBtn(bool resetNo)
        {
            #region ボタンが押されている場合、そのボタンの状態
            // 個人別のボタン選択状態では押されてない状態に戻し
            DivsecPresetBtnChecked1 = false;
            // Each assignment goes through the flag setter, which ignores false for the index, so
            // these lines clear only the visual state.
            DivsecPresetBtnChecked2 = false;
            DivsecPresetBtnChecked3 = false;
            DivsecPresetBtnChecked4 = false;
            DivsecPresetBtnChecked5 = false;
            DivsecPresetBtnChecked6 = false;
            #endregion

            #region フラグ(ボタンの矩形が欲しい一時変数)の状態
            // With resetNo false the selected index is kept, so the buttons look unselected while
            // the selection is still remembered; with true the index becomes 0, meaning none
            // selected.
            if (resetNo)
                DivsecPresetOnBtnIndex = 0;
            #endregion
        }

        /// <summary>
        /// Checks exactly the button given by no and unchecks the other five. For example, no = 3
        /// sets flag 3 true and, when SaiseiBtnChecked is false, its setter also sets
        /// DivsecPresetOnBtnIndex to 3.
        /// </summary>
        private void SetDivsecPresetBtnFromNo(int no)
        {
            // Order within each case does not matter, because the false assignments never change
            // the index.
            switch (no)
            {
                case 1:
                    DivsecPresetBtnChecked1 = true;
                    DivsecPresetBtnChecked2 = false;
                    DivsecPresetBtnChecked3 = false;
                    DivsecPresetBtnChecked4 = false;
                    DivsecPresetBtnChecked5 = false;
                    DivsecPresetBtnChecked6 = false;
                    break;
                case 2:
                    DivsecPresetBtnChecked1 = false;
                    DivsecPresetBtnChecked2 = true;
                    DivsecPresetBtnChecked3 = false;
                    DivsecPresetBtnChecked4 = false;
                    DivsecPresetBtnChecked5 = false;
                    DivsecPresetBtnChecked6 = false;
                    break;
                case 3:
                    DivsecPresetBtnChecked1 = false;
                    DivsecPresetBtnChecked2 = false;
                    DivsecPresetBtnChecked3 = true;
                    DivsecPresetBtnChecked4 = false;
                    DivsecPresetBtnChecked5 = false;
                    DivsecPresetBtnChecked6 = false;
                    break;
                case 4:
                    DivsecPresetBtnChecked1 = false;
                    DivsecPresetBtnChecked2 = false;
                    DivsecPresetBtnChecked3 = false;
                    DivsecPresetBtnChecked4 = true;
                    DivsecPresetBtnChecked5 = false;
                    DivsecPresetBtnChecked6 = false;
                    break;
                case 5:
                    DivsecPresetBtnChecked1 = false;
                    DivsecPresetBtnChecked2 = false;
                    DivsecPresetBtnChecked3 = false;
                    DivsecPresetBtnChecked4 = false;
                    DivsecPresetBtnChecked5 = true;
                    DivsecPresetBtnChecked6 = false;
                    break;
                case 6:
                    DivsecPresetBtnChecked1 = false;
                    DivsecPresetBtnChecked2 = false;
                    DivsecPresetBtnChecked3 = false;
                    DivsecPresetBtnChecked4 = false;
                    DivsecPresetBtnChecked5 = false;
                    DivsecPresetBtnChecked6 = true;
                    break;
                // Covers 0 and any value outside 1 to 6: every flag is cleared but
                // DivsecPresetOnBtnIndex is not reset, unlike ResetDivsecPresetBtn(true).
                default:
                    DivsecPresetBtnChecked1 = false;
                    DivsecPresetBtnChecked2 = false;
                    DivsecPresetBtnChecked3 = false;
                    DivsecPresetBtnChecked4 = false;
                    DivsecPresetBtnChecked5 = false;
                    DivsecPresetBtnChecked6 = false;
                    break;
            }
        }


        /// <summary>
        /// プリセット設定を行うコマンドの実行可否を判断する
        /// </summary>
        private bool CanExecuteSetPresetDivsecCmd(string parameter)
        {
            // The preset command is always allowed, whatever the parameter is.
            return true;

        }
        /// <summary>
        /// Only the property is read-only; the collection can still be changed in place, and its
        /// change events reach bindings.
        /// </summary>
        public ObservableCollection<SamplingTime> PrinterSamplingFreqList
        {
            get { return _PrinterSamplingFreqList; }
        }


        #region Feedボタンイベント処理
        /// <summary>
        /// Feedボタンが押された場合のイベント処理
        /// </summary>
        public void FeedBtnClicked()
        {
            // コネクタメンテナンス中はこのボタンは無効としていたのですが
            // コネクタメンテの最後にFeedOFFコマンドの送信に失敗していました。
            // このままテストプログラムで記録紙の送り出しをしても完了できないため、送信スレッドは終了できないです。
            // そこでメンテ時の送りはできないようにしました。
            if (MainControl.RA3100.RA3100Status.RecordStatus == RA3100Status.Status.Maintenance) return;

            // A feed is requested only when printing is idle and no feed request is pending, so
            // repeated clicks while StartFeed is waiting do nothing.
            if (PrintStatus == PrintKeyStatusEnum.OFF && ReservedPenRecFeed == ReservedPenRecFeedEnum.OFF)
            {
                // Feed ON
                ReservedPenRecFeed = ReservedPenRecFeedEnum.StartFeed;

                // Records the UI button as the origin of the start request.
                FeedStartType = PrintCtrlType.UIF;
            }
        }

        /// <summary>
        /// Feedをスライドして離したときの処理
        /// </summary>
        public void FeedBtnPointerExited()
        {
            // If the start request is still StartFeed when the pointer leaves, it is withdrawn to
            // OFF, so a short press does not start a feed.
            if (ReservedPenRecFeed == ReservedPenRecFeedEnum.StartFeed)
            {
                // 短く押した
                ReservedPenRecFeed = ReservedPenRecFeedEnum.OFF;
            }
            else if (PrintStatus == PrintKeyStatusEnum.Feeding)
            {
                // Feed OFF
                ReservedPenRecFeed = ReservedPenRecFeedEnum.StopFeed;

                // A feed already running gets a StopFeed request, and the UI button is recorded as
                // the origin of the stop. In any other state leaving the button changes nothing.
                FeedStopType = PrintCtrlType.UIF;
            }
        }

        /// <summary>
        /// Enabled state of the feed button; notifies only when the value changes.
        /// </summary>
        public bool FeedBtnIsEnable
        {
            get { return _FeedBtnIsEnable; }
            set { SetProperty(ref _FeedBtnIsEnable, value); }
        }
        #endregion

        #region データ添付ボタンイベント処理
        /// <summary>
        /// データ添付ボタンが押された場合のイベント処理
        /// </summary>
        public void ClickAnnotationBtn()
        {
            // From idle, starts annotation page printing, using the Saisei status in Replay and
            // the normal one otherwise.
            if (PrintStatus == PrintKeyStatusEnum.OFF)
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    PrintStatus = PrintKeyStatusEnum.AnotationPagePrintingSaisei;
                }
                else
                {
                    PrintStatus = PrintKeyStatusEnum.AnotationPagePrinting;
                }
            }
            else if (PrintStatus == PrintKeyStatusEnum.YTScrollMonitorPrinting
                || PrintStatus == PrintKeyStatusEnum.YTScrollRecordPrinting)
            {
                // During scroll printing from the monitor or from a record, an annotation is
                // requested only outside Replay; all other print statuses ignore the click.
                if (GUIDisplayState != GUIDisplayStateEnum.Replay)
                {
                    ReqPrintAnotation = PrintAnotationType.Anotation;
                }
            }
        }
        #endregion
        #region 記録紙フィード量処理
        /// <summary>
        /// Length of paper to feed for the current mode; it raises no notification of its own, only
        /// the mode copy it writes does.
        /// </summary>
        public int FeedLength
        {
            get
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    return FeedLengthSaisei;
                }
                else
                {
                    return FeedLengthMonitor;
                }
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    FeedLengthSaisei = value;
                }
                else
                {
                    FeedLengthMonitor = value;
                }
            }
        }

        /// <summary>
        /// Feed length kept for the monitor mode.
        /// </summary>
        public int FeedLengthMonitor
        {
            get
            {
                return _FeedLengthMonitor;
            }
            set
            {
                SetProperty(ref _FeedLengthMonitor, value);
            }
        }

        /// <summary>
        /// Feed length kept for Replay.
        /// </summary>
        public int FeedLengthSaisei
        {
            get
            {
                return _FeedLengthSaisei;
            }
            set
            {
                SetProperty(ref _FeedLengthSaisei, value);
            }
        }
        #endregion
        #region フッターEXW50

        /// <summary>
        /// Thumbnail object for the monitor footer; a plain auto-property with no notification.
        /// </summary>
        public YTThumbnail FooterThumbnail { get; set; }

        /// <summary>
        /// Thumbnail object used in the Saisei footer.
        /// </summary>
        public YTThumbnail FooterThumbnailforSaisei { get; set; }

        /// <summary>
        /// Enabled state of the footer thumbnail channel select button.
        /// </summary>
        public bool FooterThumbnailChSelectBtnIsEnable
        {
            get { return _FooterThumbnailChSelectBtnIsEnable; }
            set { SetProperty(ref _FooterThumbnailChSelectBtnIsEnable, value); }
        }

        /// <summary>
        /// Plain counter with no notification or clamping.
        /// </summary>
        public long ReadMemSampleNum { get; set; }

        /// <summary>
        /// Border position on the display; notifies only when the value changes.
        /// </summary>
        public float DisplayBorderPosition
        {
            get { return _DisplayBorderPosition; }
            set { SetProperty(ref _DisplayBorderPosition, value); }
        }


        /// <summary>
        /// 再生／モニタ用のSSD総測定サンプル数変数の値に応じて、返す値を変更する
        /// </summary>
        public long ThumbnailSSDWholeSamplingCount
        {
            // Picks the Saisei total in Replay and the Monitor total otherwise; none of the
            // thumbnail counters raises PropertyChanged.
            get
            {
                long tmp = 0;
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    tmp = ThumbnailSSDWholeSamplingCountSaisei;
                }
                else
                {
                    tmp = ThumbnailSSDWholeSamplingCountMonitor;
                }
                return tmp;
            }
            // Writes the total for the current mode only.
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    ThumbnailSSDWholeSamplingCountSaisei = value;
                }
                else
                {
                    ThumbnailSSDWholeSamplingCountMonitor = value;
                }

            }
        }

        /// <summary>
        /// SSD総測定サンプル数
        /// </summary>
        public long ThumbnailSSDWholeSamplingCountMonitor
        {
            // Total SSD sample count for the monitor side; it is the upper bound for the current
            // count.
            get
            {
                return _ThumbnailSSDWholeSamplingCountMonitor;
            }
            set
            {
                // Stored without checks, and lowering it does not re-clamp a current count that is
                // already larger.
                _ThumbnailSSDWholeSamplingCountMonitor = value;
            }
        }

        /// <summary>
        /// SSD総測定サンプル数（再生用）
        /// </summary>
        public long ThumbnailSSDWholeSamplingCountSaisei
        {
            // Total SSD sample count on the Saisei side, the upper bound for the Saisei current
            // count.
            get
            {
                return _ThumbnailSSDWholeSamplingCountSaisei;
            }
            set
            {
                _ThumbnailSSDWholeSamplingCountSaisei = value;
            }
        }

        /// <summary>
        /// 再生／モニタ用のSSD現在測定サンプル数変数の値に応じて、返す値を変更する
        /// </summary>
        public long ThumbnailSSDCurrentSamplingCount
        {
            // Routing getter for the current SSD sample count.
            get
            {
                long tmp = 0;
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    tmp = ThumbnailSSDCurrentSamplingCountSaisei;
                }
                else
                {
                    tmp = ThumbnailSSDCurrentSamplingCountMonitor;
                }
                return tmp;
            }
            // The chosen copy clamps the value to its own total.
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    ThumbnailSSDCurrentSamplingCountSaisei = value;
                }
                else
                {
                    ThumbnailSSDCurrentSamplingCountMonitor = value;
                }
            }
        }

        /// <summary>
        /// SSD現在測定サンプル数
        /// </summary>
        public long ThumbnailSSDCurrentSamplingCountMonitor
        {
            get
            {
                return _ThumbnailSSDCurrentSamplingCountMonitor;
            }
            set
            {
                // Clamps the current count to the total: with a total of 1000, setting 1200 stores
                // 1000. There is no lower bound, so negative values are stored as given.
                if (value > ThumbnailSSDWholeSamplingCountMonitor)
                {
                    _ThumbnailSSDCurrentSamplingCountMonitor = ThumbnailSSDWholeSamplingCountMonitor;
                }
                else
                {
                    _ThumbnailSSDCurrentSamplingCountMonitor = value;
                }
            }
        }

        /// <summary>
        /// SSD現在測定サンプル数（再生用）
        /// </summary>
        public long ThumbnailSSDCurrentSamplingCountSaisei
        {
            get
            {
                return _ThumbnailSSDCurrentSamplingCountSaisei;
            }
            set
            {
                // Same upper clamp against the Saisei total, so the Saisei total must be set
                // first.
                if (value > ThumbnailSSDWholeSamplingCountSaisei)
                {
                    _ThumbnailSSDCurrentSamplingCountSaisei = ThumbnailSSDWholeSamplingCountSaisei;
                }
                else
                {
                    _ThumbnailSSDCurrentSamplingCountSaisei = value;
                }

            }
        }


        /// <summary>
        /// 再生用／モニタ用のSSD表示サンプル数変数の値に応じて、返す値を変更する
        /// </summary>
        public long ThumbnailSSDViewSamplingCount
        {
            // Routing getter for the count of samples shown in the SSD thumbnail.
            get
            {
                long tmp = 0;
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    tmp = ThumbnailSSDViewSamplingCountSaisei;
                }
                else
                {
                    tmp = ThumbnailSSDViewSamplingCountMonitor;
                }
                return tmp;
            }
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    ThumbnailSSDViewSamplingCountSaisei = value;
                    // Copies the clamped value, not the raw one, into the combined field.
                    _ThumbnailSSDViewSamplingCount = ThumbnailSSDViewSamplingCountSaisei;
                }
                else
                {
                    ThumbnailSSDViewSamplingCountMonitor = value;
                    // Same for the monitor side: the combined field receives the result after
                    // clamping.
                    _ThumbnailSSDViewSamplingCount = ThumbnailSSDViewSamplingCountMonitor;
                }
            }
        }

        /// <summary>
        /// SSD表示サンプル数
        /// </summary>
        public long ThumbnailSSDViewSamplingCountMonitor
        {
            get
            {
                return _ThumbnailSSDViewSamplingCountMonitor;
            }
            set
            {
                // The view count is clamped to the range from MinData to the current count, while
                // the FFT count is only capped at the current count.
                long trueSamples = value;//真値
                //真値が現在のサンプル数を超えている場合は現在のサンプル数を越えないように(再生の場合は既に0で埋まってしまった領域を波形と勘違いしないように)
                long fftValue = (value > _ThumbnailSSDCurrentSamplingCountMonitor) ? _ThumbnailSSDCurrentSamplingCountMonitor : value;
                long MinData = Omniace.Models.Constant.YTChartHztPoint;
                //最小値未満の場合は最小値に丸める

                if (trueSamples < MinData)
                {
                    // Raised to the minimum first; the upper clamp runs afterwards, so if the
                    // current count is below MinData the current count wins.
                    trueSamples = MinData;
                }

                //最大数を超えた場合は最大数に丸める
                if (trueSamples > _ThumbnailSSDCurrentSamplingCountMonitor)
                {
                    // Example, if the minimum were 1000 and the current count 5000: a value of 300
                    // stores view 1000 and FFT 300, and a value of 8000 stores 5000 for both.
                    trueSamples = _ThumbnailSSDCurrentSamplingCountMonitor;
                }
                _ThumbnailSSDViewSamplingCountMonitor = trueSamples;
                // Writes the field directly, so the minimum of FFT.FftSetting1.SamplingPoints
                // enforced by the FFT property setter is not applied here.
                _ThumbnailSSDFftSamplingCountMonitor = fftValue;

                // The thumbnail view point is refreshed right away only while PauseChecked is
                // true.
                if (PauseChecked)
                {
                    OnUpdateThumbnailViewPoint();
                }
            }
        }

        /// <summary>
        /// SSD表示サンプル数（再生用）
        /// </summary>
        public long ThumbnailSSDViewSamplingCountSaisei
        {
            get
            {
                return _ThumbnailSSDViewSamplingCountSaisei;
            }
            set
            {
                // Saisei view count, clamped like the monitor one but with a larger minimum.
                long trueSamples = value;//真値
                //真値が現在のサンプル数を超えている場合は現在のサンプル数を越えないように(再生の場合は既に0で埋まってしまった領域を波形と勘違いしないように)
                long fftValue = (value > _ThumbnailSSDCurrentSamplingCountSaisei) ? _ThumbnailSSDCurrentSamplingCountSaisei : value;
                // The minimum is the chart point count multiplied by DisplayRateX_Den, so for a
                // denominator of 4 it is four times the monitor minimum.
                long MinData = Omniace.Models.Constant.YTChartHztPoint * DisplayRateX_Den;
                //最小値未満の場合は最小値に丸める
                if (trueSamples < MinData)
                {
                    trueSamples = MinData;
                }
                //最大数を超えた場合は最大数に丸める
                if (trueSamples > _ThumbnailSSDCurrentSamplingCountSaisei)
                {
                    // The upper clamp runs after the lower one, so a current count below MinData
                    // still caps the result.
                    trueSamples = _ThumbnailSSDCurrentSamplingCountSaisei;
                }

                _ThumbnailSSDViewSamplingCountSaisei = trueSamples;
                // Stored directly, without the minimum applied by the FFT property setter.
                _ThumbnailSSDFftSamplingCountSaisei = fftValue;
                // Refreshes the view point only while PauseChecked is true.
                if (PauseChecked)
                {
                    OnUpdateThumbnailViewPoint();
                }
            }
        }


        /// <summary>
        /// 再生／モニタ用のSSDFFTサンプル数変数の値に応じて、返す値を変更する
        /// </summary>
        public long ThumbnailSSDFftSamplingCount
        {
            // Routing getter for the FFT sample count.
            get
            {
                long tmp = 0;
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    tmp = ThumbnailSSDFftSamplingCountSaisei;
                }
                else
                {
                    tmp = ThumbnailSSDFftSamplingCountMonitor;
                }
                return tmp;
            }
            // The chosen copy applies both the upper and the lower clamp.
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    ThumbnailSSDFftSamplingCountSaisei = value;
                }
                else
                {
                    ThumbnailSSDFftSamplingCountMonitor = value;
                }
            }
        }

        /// <summary>
        /// SSDFFTサンプル数
        /// </summary>
        public long ThumbnailSSDFftSamplingCountMonitor
        {
            get
            {
                return _ThumbnailSSDFftSamplingCountMonitor;
            }
            set
            {
                // Checks the upper bound first, then the FFT minimum. For example, with a current
                // count of 4096 and 1024 sampling points, 5000 becomes 4096, 500 becomes 1024 and
                // 2000 is kept.
                long v = value;

                //最大数を超えた場合は最大数に丸める
                if (v > _ThumbnailSSDCurrentSamplingCountMonitor)
                {
                    // Because this branch is checked first, a current count below SamplingPoints
                    // gives the current count, not the minimum.
                    _ThumbnailSSDFftSamplingCountMonitor = _ThumbnailSSDCurrentSamplingCountMonitor;
                }
                else if (v < FFT.FftSetting1.SamplingPoints)
                {//最小値未満の場合は最小値に丸める
                    _ThumbnailSSDFftSamplingCountMonitor = FFT.FftSetting1.SamplingPoints;
                }
                else
                {
                    _ThumbnailSSDFftSamplingCountMonitor = v;
                }
            }
        }

        /// <summary>
        /// SSDFFTサンプル数（再生用）
        /// </summary>
        public long ThumbnailSSDFftSamplingCountSaisei
        {
            get
            {
                return _ThumbnailSSDFftSamplingCountSaisei;
            }
            set
            {
                // Same clamping as the monitor FFT count, against the Saisei current count.
                long v = value;

                //最大数を超えた場合は最大数に丸める
                if (v > _ThumbnailSSDCurrentSamplingCountSaisei)
                {
                    _ThumbnailSSDFftSamplingCountSaisei = _ThumbnailSSDCurrentSamplingCountSaisei;
                }
                else if (v < FFT.FftSetting1.SamplingPoints)
                {//最小値未満の場合は最小値に丸める
                    _ThumbnailSSDFftSamplingCountSaisei = FFT.FftSetting1.SamplingPoints;
                }
                else
                {
                    _ThumbnailSSDFftSamplingCountSaisei = v;
                }
            }
        }


        /// <summary>
        /// 再生／モニタ用のPRT総測定サンプル数変数の値に応じて、返す値を変更する
        /// </summary>
        public long ThumbnailPrtWholeSamplingCount
        {
            // Routing getter for the total PRT sample count.
            get
            {
                long tmp = 0;
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    tmp = ThumbnailPrtWholeSamplingCountSaisei;
                }
                else
                {
                    tmp = ThumbnailPrtWholeSamplingCountMonitor;
                }
                return tmp;
            }
            // Writes the PRT total for the current mode.
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    ThumbnailPrtWholeSamplingCountSaisei = value;
                }
                else
                {
                    ThumbnailPrtWholeSamplingCountMonitor = value;
                }
            }
        }

        /// <summary>
        /// PRT総測定サンプル数
        /// </summary>
        public long ThumbnailPrtWholeSamplingCountMonitor
        {
            // Total PRT sample count for the monitor side, the upper bound for the PRT current
            // count.
            get
            {
                return _ThumbnailPrtWholeSamplingCountMonitor;
            }
            set
            {
                // Stored without checks; lowering it does not re-clamp the current count.
                _ThumbnailPrtWholeSamplingCountMonitor = value;
            }
        }

        /// <summary>
        /// PRT総測定サンプル数（再生用）
        /// </summary>
        public long ThumbnailPrtWholeSamplingCountSaisei
        {
            // Total PRT sample count on the Saisei side.
            get
            {
                return _ThumbnailPrtWholeSamplingCountSaisei;
            }
            set
            {
                _ThumbnailPrtWholeSamplingCountSaisei = value;
            }
        }

        /// <summary>
        /// 再生／モニタ用のPRT現在測定サンプル数変数の値に応じて、返す値を変更する
        /// </summary>
        public long ThumbnailPrtCurrentSamplingCount
        {
            // Routing getter for the current PRT sample count.
            get
            {
                long tmp = 0;
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    tmp = ThumbnailPrtCurrentSamplingCountSaisei;
                }
                else
                {
                    tmp = ThumbnailPrtCurrentSamplingCountMonitor;
                }
                return tmp;
            }
            // The chosen copy clamps against its PRT total.
            set
            {
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    ThumbnailPrtCurrentSamplingCountSaisei = value;
                }
                else
                {
                    ThumbnailPrtCurrentSamplingCountMonitor = value;
                }
            }
        }

        /// <summary>
        /// PRT現在測定サンプル数
        /// </summary>
        public long ThumbnailPrtCurrentSamplingCountMonitor
        {
            get
            {
                return _ThumbnailPrtCurrentSamplingCountMonitor;
            }
            set
            {
                // Caps at the PRT total: with a total of 500, setting 700 stores 500. Values below
                // zero are not raised.
                if (value > ThumbnailPrtWholeSamplingCountMonitor)
                {
                    _ThumbnailPrtCurrentSamplingCountMonitor = ThumbnailPrtWholeSamplingCountMonitor;
                }
                else
                {
                    _ThumbnailPrtCurrentSamplingCountMonitor = value;
                }
            }
        }

        /// <summary>
        /// PRT現在測定サンプル数（再生用）
        /// </summary>
        public long ThumbnailPrtCurrentSamplingCountSaisei
        {
            get
            {
                return _ThumbnailPrtCurrentSamplingCountSaisei;
            }
            set
            {
                // Same cap against the Saisei PRT total, so that total must be written first.
                if (value > ThumbnailPrtWholeSamplingCountSaisei)
                {
                    _ThumbnailPrtCurrentSamplingCountSaisei = ThumbnailPrtWholeSamplingCountSaisei;
                }
                else
                {
                    _ThumbnailPrtCurrentSamplingCountSaisei = value;
                }
            }
        }


        /// <summary>
        /// 再生用／モニタ用のPRT表示サンプル数変数の値に応じて、返す値を変更する
        /// </summary>
        public long ThumbnailPrtViewSamplingCount
        {
            // Routing getter for the count of PRT samples shown.
            get
            {
                long tmp = 0;
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    tmp = ThumbnailPrtViewSamplingCountSaisei;
                }
                else
                {
                    tmp = ThumbnailPrtViewSamplingCountMonitor;
                }
                return tmp;
            }
            set
            {
                // Stores the value in the Saisei copy, then copies what that setter kept into the
                // combined field.
                if (GUIDisplayState == GUIDisplayStateEnum.Replay)
                {
                    ThumbnailPrtViewSamplingCountSaisei = value;
                    _ThumbnailPrtViewSamplingCount = ThumbnailPrtViewSamplingCountSaisei;
                }
                else
                {
                    ThumbnailPrtViewSamplingCountMonitor = value;
                    // Same for the monitor side: the combined field gets whatever the monitor copy
                    // stored.
                    _ThumbnailPrtViewSamplingCount = ThumbnailPrtViewSamplingCountMonitor;
                }
            }
        }
        #endregion
    }
}
