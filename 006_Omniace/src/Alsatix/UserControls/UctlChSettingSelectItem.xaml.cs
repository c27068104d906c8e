/*
 * Shows a selection popup built from an enum, waits by polling closeFlag until it turns true, then
 * removes the control and returns result.
 */
using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingSelectItem : UserControl
    {
        /// <summary>
        /// Checks every 100 ms and never completes while closeFlag stays false.
        /// </summary>
        private async Task scancel()
        {
            while (!closeFlag)
            {
                await Task.Delay(100);
            }
        }

        public async Task<Result> Show(string title, Type enumType, int selectIndex)
        {
            ViewModel.Title = title;
            CreateSelectItem(enumType);
            ViewModel.SelectIndex = selectIndex;
            CheckSelectItem();
            MainViewModel.AddControl(this);

            Focus(FocusState.Programmatic);

            // Reset so a flag left true by an earlier close doesn't end this wait at once.
            closeFlag = false;


            Task t = (scancel());
            await t;

            MainViewModel.RemoveControl(this);

            return result;
        }
    }
}
