/*
 * Edits the printer's current sampling period using the same item buttons as the preset editor,
 * and sends the choice to the device on OK. It loads the SamplingTime from the printer record
 * parameter. OKBtnClick builds a new SamplingTime from the checked item and sends either an
 * any-speed command or a sampling-time command.
 */
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using System;
using Windows.UI.Core;
using Omniace.Models;
using Prism.Commands;
using Windows.UI.Xaml;

namespace Omniace.ViewModels
{
    /// <summary>
    /// サンプリング周期ユーザー単位設定ページのビューモデル
    /// </summary>
    public class UctlSettingUserPaperFeedViewModelForSampligFreq : IUctlSettingUserPaperFeedViewModel
    {
        /// <summary>
        /// 初期化を行います
        /// </summary>
        /// <param name="mainVM">メインページのビューモデルです</param>
        public UctlSettingUserPaperFeedViewModelForSampligFreq(MainPageViewModel mainVM)
        {
            //初期化処理
            MainVM = mainVM;
            ForKey = false;

            //初期化を行います。
            Initialize();
        }

        /// <summary>
        /// ユーザー単位選択ページのビューモデルを初期化します。
        /// </summary>
        private void Initialize()
        {
            // Only MainVM is needed here; Title, Dispatcher and the user number stay unset.
            Initialize(MainVM.MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime);
        }

        /// <summary>
        /// Being async void, the method returns to its caller at the first await, and the caller
        /// cannot wait for the command to finish.
        /// </summary>
        public async override void OKBtnClick()
        {
            SamplingTime samplingTime = new SamplingTime();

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
            samplingTime.AnySpeed.SpeedUnit = CheckedUnit_mm_s ? AnySpeed.Unit.mm_s : AnySpeed.Unit.mm_min;

            // USER sends the speed value and unit. A fixed item sends only its enum value as an
            // integer for the printer record type, and the speed fields are not sent.
            if (samplingTime.Value == SamplingTime.SamplingTimeSelect.USER)
            {
                await MainVM.SendCmdAnySpeedChange(samplingTime.AnySpeed);
            }
            else
            {
                await MainVM.SendCmdSamplingTimeChange((int)samplingTime.Value, MainPageViewModel.RecordType.Printer);
            }
        }
    }
}
