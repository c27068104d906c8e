// Left out of the build (see README): input and input-voltage handlers of another design
// (SCPI command buffering, MainControl.ShowMessageDialog, CustomMessageIcon, UpdatedItemEnum …),
// moved here unchanged from UctlChSettingRA30_108ViewModel.cs; nothing wires them.
using Windows.UI.Popups;
#if WPF
using System.Windows;
using System.Windows.Media;
#else
using Windows.UI.Xaml;
using Windows.UI;
using Windows.UI.Xaml.Media;
#endif
using Omniace.Models;
using Omniace.Modules;
using System;
using System.Collections.Generic;
using System.Text;
using Windows.UI.Xaml.Controls;
using Windows.UI.Popups;
using System.Timers;
using Windows.ApplicationModel.Resources;

namespace Omniace.ViewModels
{
    public partial class UctlChSettingRA30_108ViewModel
    {
        public override async void SendCmdActiveChange()
        {
            if (Active)
            {
                if (Smoothing == ModuleRA30_108Channel.AveragingEnum.OFF)
                {
                    var result = await mainVM.MainControl.ShowDialog(ResourceLoader.GetForViewIndependentUse().GetString("SmoothingIsOFFChangeIsDisabled"), ResourceLoader.GetForViewIndependentUse().GetString("ControlSelect"), CustomMessageIcon.Warning);
                    if (result == CustomMessageBoxResult.Cancel)
                    {
                        ActiveVisibility = Visibility.Collapsed;
                        return;
                    }
                }
            }
            base.SendCmdActiveChange();
        }

        public async void SendCmdInput(ModuleRA30_108Channel.InputEnum input)
        {
            //--変更前の値保持
            var prevInput = Input;


            //--排他制御用
            this.Busy = true;

            //--コマンドリトライ回数の設定
            this.ErrRetryCount = (Constant.MaxCommandRerty + 1);

            //--対象モジュールチャンネル変数
            var ch = RA3100.Slot[slotNo].Module as ModuleRA30_108;

            //--コマンド実行中はコントロールへの変更処理をさせない
            updatable = false;

            //--現在の設定値で、モジュール側の値をチャンネルとコントロールにセット
            ch.SetInput(Input, (int)chNo);
            RefreshRA30_108ControlChannel(slotNo);

            //--バッファリング用の設定コマンドリスト
            List<string> cmdBufferList = new List<string>();
            cmdBufferList.Add($":INPUT#{chNo}:SENS {(int)input}");
            cmdBufferList.Add($":INPUT#{chNo}:SENS?");

            //--バッファに積んだコマンドを実行
            var result = await ch.DisableInterruptCmdBuffering(cmdBufferList);
            if (result == null)
            {
                //--誰もリトライ処理しなければ、リトライする
                for (int retryCount = 0; retryCount < 2; retryCount++)
                {
                    //--コマンド実行
                    result = await ch.DisableInterruptCmdBuffering(cmdBufferList);
                    if (result == null)
                    {
                        //--リトライ回数が0以上かつ、最大回数までリトライしたか
                        if (ErrRetryCount != 0 || retryCount >= (Constant.MaxCommandRerty - 1))
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }


            if (result == null)
            {
                updatable = true;
                Busy = false;
                //--エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("CommandErr"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }
            bool error = false;
            foreach (var r in result)
            {
                if (r == null)
                {
                    error = true;
                    break;
                }
            }
            if (error)
            {
                updatable = true;
                Busy = false;
                //--エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("CommandErr"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }

            //--受け取ったデータが正しいか
            ModuleRA30_108Channel.InputEnum i = Input;
            if (result[1] != null)
            {
                //--レスポンスより取得
                bool ret = Enum.TryParse(result[1].Trim(), out i);
                if (!ret)
                {
                    //--レスポンス取得失敗エラー表示
                    mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("ModuleRcvdMsgInvalid"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                    return;
                }
            }
            else
            {
                //--レスポンス取得失敗エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("ModuleRspNull"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }

            //--正常に実行完了
            Input = i;
            SetCmdOpeEvent();
            updatable = true;


            //--アベレージセット処理を行うかどうか
            if (Input == ModuleRA30_108Channel.InputEnum.PulseWidth ||
                Input == ModuleRA30_108Channel.InputEnum.PulseInterval ||
                Input == ModuleRA30_108Channel.InputEnum.DutyRatio ||
                Input == ModuleRA30_108Channel.InputEnum.Frequency ||
                Input == ModuleRA30_108Channel.InputEnum.PowerFrequency
                )
            {
                //--変更前の値がパルス幅、間隔、Duty、周波数、電源周波数のいずれだったかをチェック
                if (prevInput == ModuleRA30_108Channel.InputEnum.PulseWidth ||
                    prevInput == ModuleRA30_108Channel.InputEnum.PulseInterval ||
                    prevInput == ModuleRA30_108Channel.InputEnum.DutyRatio ||
                    prevInput == ModuleRA30_108Channel.InputEnum.Frequency ||
                    prevInput == ModuleRA30_108Channel.InputEnum.PowerFrequency
                    )
                {
                    //--パルス幅、間隔、Duty、周波数、電源周波数の変更であれば処理不要
                }
                else
                {
                    //--それ以外からの変更であればアベレージセット
                    await SendCmdSmoothingSet(Smoothing);
                }
            }

            //--回転数、回転速度、周波数偏差、積算であれば、プレアベレージセット
            if (Input == ModuleRA30_108Channel.InputEnum.RotationSpeed ||
                    Input == ModuleRA30_108Channel.InputEnum.RotationCount ||
                    Input == ModuleRA30_108Channel.InputEnum.FrequencyDeviation ||
                    Input == ModuleRA30_108Channel.InputEnum.PulseCount
                    )
            {
                //--変更前の値がパルス幅、間隔、Duty、周波数、電源周波数及び回転数、回転速度、周波数偏差、積算以外かチェック
                if (prevInput != ModuleRA30_108Channel.InputEnum.PulseWidth &&
                    prevInput != ModuleRA30_108Channel.InputEnum.PulseInterval &&
                    prevInput != ModuleRA30_108Channel.InputEnum.DutyRatio &&
                    prevInput != ModuleRA30_108Channel.InputEnum.Frequency &&
                    prevInput != ModuleRA30_108Channel.InputEnum.PowerFrequency &&
                    prevInput != ModuleRA30_108Channel.InputEnum.RotationSpeed &&
                    prevInput != ModuleRA30_108Channel.InputEnum.RotationCount &&
                    prevInput != ModuleRA30_108Channel.InputEnum.FrequencyDeviation &&
                    prevInput != ModuleRA30_108Channel.InputEnum.PulseCount
                    )
                {
                    await SendCmdPulseAveragesSet(PulseAverages);
                }
            }
        }

        public void Input_Click(object sender, RoutedEventArgs e)
        {
            //--試験動作状態が動作停止中以外であれば何もしない
            if (mainVM.GUIDisplayState != Omniace.Constant.eGUIDisplayState.Stopped) return;

            //--外部からのイベントを登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Input_JogdialRotationChanged);
            //--枠色の設定
            InputBorderBrush = Constant.ForcusBorderColorBrush;

        }

        public async void Input_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != Omniace.Constant.eGUIDisplayState.Stopped) return;
            //--ポップアップメッセージで、メッセージを表示
            ModuleRA30_108Channel ch = new ModuleRA30_108Channel();
            if (Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputEnum>(ch.ExplanationOfOperation[(int)Input]).Replace(" ","").Length < 5)
            {
                await mainVM.MainControl.ShowMessageDialog(Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputEnum>(ch.ExplanationOfOperation[(int)Input]), ResourceLoader.GetForViewIndependentUse().GetString("ExplanationOfOperation"), CustomMessageIcon.SettingsDifferent);
            }
            else
            {
                await mainVM.MainControl.ShowDuplicateMessageDialog(Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputEnum>(ch.ExplanationOfOperation[(int)Input]), ResourceLoader.GetForViewIndependentUse().GetString("ExplanationOfOperation"), CustomMessageIcon.SettingsDifferent);
            }

        }

        public void Input_LostFocus(object sender, RoutedEventArgs e)
        {
            //--外部イベントの解除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(Input_JogdialRotationChanged);
            //--枠色の解除
            InputBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void Input_PointerEntered(object sender, RoutedEventArgs e)
        {
            //強調表示中で無ければ
            if (InputBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //--枠線色設定
                InputBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void Input_PointerExited(object sender, RoutedEventArgs e)
        {
            //強調表示中で無ければ
            if (InputBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //枠線色設定
                InputBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }

        private async void Input_JogdialRotationChanged(object sender, JogdialRotationChangedEventArgs e)
        {
            if (Enabled[(int)UpdatedItemEnum.Input])
            {
                //--切り替わるセクション
                ModuleRA30_108Channel.InputEnum input;
                if (e.JogDialRotation == JogdialRotationEnum.CounterClockwise)
                {
                    input = Input - 1;
                    if (input < 0) input = ModuleRA30_108Channel.InputEnum.FrequencyDeviation;
                }
                else
                {
                    input = Input + 1;
                    if (input > ModuleRA30_108Channel.InputEnum.FrequencyDeviation) input = ModuleRA30_108Channel.InputEnum.Frequency;
                }

                if(input == ModuleRA30_108Channel.InputEnum.FrequencyDeviation && CenterFrequency == 0) {
                    input = Input - 1;
                    if (input < 0) input = ModuleRA30_108Channel.InputEnum.FrequencyDeviation;
                }

                //--測定入力コマンド送信
                SendCmdInput(input);

            }
            else
            {
                //--他のモジュールが使用中であれば、アラートを鳴らす
                RA3100.RA3100AlertSoundPlay();
            }


        }

        public async void SendCmdInputVolt(ModuleRA30_108Channel.InputVoltEnum inputVolt)
        {
            //--排他制御用
            this.Busy = true;

            //--コマンドリトライ回数の設定
            this.ErrRetryCount = (Constant.MaxCommandRerty + 1);

            //--対象モジュールチャンネル変数
            var ch = RA3100.Slot[slotNo].Module as ModuleRA30_108;

            //--コマンド実行中はコントロールへの変更処理をさせない
            updatable = false;

            //--現在の設定値で、モジュール側の値をチャンネルとコントロールにセット
            ch.SetInput(Input, (int)chNo);
            RefreshRA30_108ControlChannel(slotNo);

            //--バッファリング用の設定コマンドリスト
            List<string> cmdBufferList = new List<string>();
            cmdBufferList.Add($":INPUT#{chNo}:LEVEL {(int)inputVolt + 1}");
            cmdBufferList.Add($":INPUT#{chNo}:LEVEL?");

            //--バッファに積んだコマンドを実行
            var result = await ch.DisableInterruptCmdBuffering(cmdBufferList);
            if (result == null)
            {
                //--誰もリトライ処理しなければ、リトライする
                for (int retryCount = 0; retryCount < 2; retryCount++)
                {
                    //--コマンド実行
                    result = await ch.DisableInterruptCmdBuffering(cmdBufferList);
                    if (result == null)
                    {
                        //--リトライ回数が0以上かつ、最大回数までリトライしたか
                        if (ErrRetryCount != 0 || retryCount >= (Constant.MaxCommandRerty - 1))
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }


            if (result == null)
            {
                updatable = true;
                Busy = false;
                //--エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("CommandErr"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }
            bool error = false;
            foreach (var r in result)
            {
                if (r == null)
                {
                    error = true;
                    break;
                }
            }
            if (error)
            {
                updatable = true;
                Busy = false;
                //--エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("CommandErr"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }

            //--受け取ったデータが正しいか
            ModuleRA30_108Channel.InputVoltEnum i = (ModuleRA30_108Channel.InputVoltEnum)inputVolt;
            if (result[1] != null)
            {
                //--レスポンスより取得
                bool ret = Enum.TryParse(result[1].Trim(), out i);
                if (!ret)
                {
                    //--レスポンス取得失敗エラー表示
                    mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("ModuleRcvdMsgInvalid"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                    return;
                }
            }
            else
            {
                //--レスポンス取得失敗エラー表示
                mainVM.MainControl.ShowMessageDialog(ResourceLoader.GetForViewIndependentUse().GetString("ModuleRspNull"), ResourceLoader.GetForViewIndependentUse().GetString("Err"), CustomMessageIcon.Error);
                return;
            }

            //--正常に実行完了
            InputVolt = i;
            SetCmdOpeEvent();
            updatable = true;


        }

        public void InputVolt_Click(object sender, RoutedEventArgs e)
        {
            //--試験動作状態が動作停止中以外であれば何もしない
            if (mainVM.GUIDisplayState != Omniace.Constant.eGUIDisplayState.Stopped) return;

            //--外部からのイベントを登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputVolt_JogdialRotationChanged);
            //--枠色の設定
            InputVoltBorderBrush = Constant.ForcusBorderColorBrush;

        }

        public async void InputVolt_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != Omniace.Constant.eGUIDisplayState.Stopped) return;
            //--ポップアップメッセージで、メッセージを表示
            ModuleRA30_108Channel ch = new ModuleRA30_108Channel();
            if (Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputVoltEnum>(ch.ExplanationOfOperation[(int)InputVolt + (int)ModuleRA30_108Channel.InputEnum.FrequencyDeviation + 1]).Replace(" ", "").Length < 5)
            {
                await mainVM.MainControl.ShowMessageDialog(Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputVoltEnum>(ch.ExplanationOfOperation[(int)InputVolt + (int)ModuleRA30_108Channel.InputEnum.FrequencyDeviation + 1]), ResourceLoader.GetForViewIndependentUse().GetString("ExplanationOfOperation"), CustomMessageIcon.SettingsDifferent);
            }
            else
            {
                await mainVM.MainControl.ShowDuplicateMessageDialog(Utility.GetValueFromEnumDescription<ModuleRA30_108Channel.InputVoltEnum>(ch.ExplanationOfOperation[(int)InputVolt + (int)ModuleRA30_108Channel.InputEnum.FrequencyDeviation + 1]), ResourceLoader.GetForViewIndependentUse().GetString("ExplanationOfOperation"), CustomMessageIcon.SettingsDifferent);
            }

        }

        public void InputVolt_LostFocus(object sender, RoutedEventArgs e)
        {
            //--外部イベントの解除
            mainVM.MainControl.RA3100.RA3100Event.RemoveJogdialRotationChanged(InputVolt_JogdialRotationChanged);
            //--枠色の解除
            InputVoltBorderBrush = Constant.UnForcusBorderColorBrush;
        }

        public void InputVolt_PointerEntered(object sender, RoutedEventArgs e)
        {
            //強調表示中で無ければ
            if (InputVoltBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //--枠線色設定
                InputVoltBorderBrush = Constant.PointerOverBorderColorBrush;
            }
        }

        public void InputVolt_PointerExited(object sender, RoutedEventArgs e)
        {
            //強調表示中で無ければ
            if (InputVoltBorderBrush != Constant.ForcusBorderColorBrush)
            {
                //枠線色設定
                InputVoltBorderBrush = Constant.UnForcusBorderColorBrush;
            }
        }
    }
}
