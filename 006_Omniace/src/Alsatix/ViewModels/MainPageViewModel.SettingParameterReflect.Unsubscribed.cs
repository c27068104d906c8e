/*
 * When the force-start switch is toggled, the handler awaits SendCmdTrigSyncChange, so a caller
 * awaiting it resumes only after that send has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading.Tasks;
using Omniace.Models;
using Windows.Storage;
using Windows.UI.Core;
using ViewModelBase = Prism.Windows.Mvvm.ViewModelBase;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        // 強制開始スイッチが切り替わったとき
        public async Task ForceStartSwitchChanged()
        {
            await SendCmdTrigSyncChange();
        }
    }
}
