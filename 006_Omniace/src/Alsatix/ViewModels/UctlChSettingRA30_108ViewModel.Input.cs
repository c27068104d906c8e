// The RA30-108 view's input and input-voltage handlers, wired by UctlChSettingRA30_108.xaml; they call this
// program's senders and panels (bodies of another design are in .ThresholdAndRangeHandlers.Unsubscribed.cs, out of the build, see README).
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


        public void Input_Click(object sender, RoutedEventArgs e)
        {
            //--試験動作状態が動作停止中以外であれば何もしない
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal) return;

            //--外部からのイベントを登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(Input_JogdialRotationChanged);
            //--枠色の設定
            InputBorderBrush = Constant.ForcusBorderColorBrush;

        }

        public async void Input_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal) return;
            var result = await new UserControls.UctlChSettingSelectItem(mainVM).ShowSelectItemPanelAsync(ResourceLoader.GetForViewIndependentUse().GetString("ModuleInput_"), typeof(ModuleRA30_108Channel.InputEnum), (int)Input);
            if (result.ResultType == UserControls.UctlChSettingSelectItem.Result.ResultTypeEnum.OK) SendCmdInput((ModuleRA30_108Channel.InputEnum)result.SelectIndex);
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
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () => SendCmdInput((ModuleRA30_108Channel.InputEnum)Math.Max(0, Math.Min(2, (int)Input + e.Delta))));
        }


        public void InputVolt_Click(object sender, RoutedEventArgs e)
        {
            //--試験動作状態が動作停止中以外であれば何もしない
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal) return;

            //--外部からのイベントを登録
            mainVM.MainControl.RA3100.RA3100Event.AddJogdialRotationChanged(InputVolt_JogdialRotationChanged);
            //--枠色の設定
            InputVoltBorderBrush = Constant.ForcusBorderColorBrush;

        }

        public void InputVolt_RightTapped(object sender, RoutedEventArgs e)
        {
            if (mainVM.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Normal) return;
            ShowInputVotSelectionPanel();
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
