/*
 * Shows this control as a popup list and lets callers await the user's choice. Each Open variant
 * fills the view model on the UI thread, adds the control through MainViewModel, focuses it and
 * clears closeFlag. It then polls closeFlag every 100 ms on a thread-pool task until the flag
 * turns true, removes the control on the UI thread and returns the shared result field. ClosePopup
 * runs CancelSelectItem on the UI thread. When MainViewModel is null nothing is shown and result
 * reports Error with index 0.
 */
using Unity;
using Omniace.ViewModels;
using System;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Automation.Peers;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingSelectItem : UserControl
    {
        /// <summary>
        /// Items are built from enumType before SelectIndex is set, and CheckSelectItem runs last,
        /// so it sees both the new items and the given index.
        /// </summary>
        public async Task<Result> Open(string title, Type enumType, int selectIndex)
        {
            if (MainViewModel != null)
            {
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    ViewModel.Title = title;
                    CreateSelectItem(enumType);

                    ViewModel.SelectIndex = selectIndex;
                    CheckSelectItem();

                    MainViewModel.AddControl(this);
                    Focus(Windows.UI.Xaml.FocusState.Programmatic);
                    // Resetting the flag here means a value left true by an earlier close cannot
                    // end the wait loop at once.
                    closeFlag = false;
                });

                // The caller's await resumes up to about 100 ms after closeFlag turns true,
                // because the loop only checks the flag between delays.
                await Task.Run(async () =>
                {
                    while (closeFlag == false)
                    {
                        await Task.Delay(100);
                    }
                });

                //閉じる前にもう一度UI Threadで動かす
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    // The control is removed before result is returned, so the popup is already
                    // gone when the caller sees the choice.
                    MainViewModel.RemoveControl(this);
                });
            }
            else
            {
                result.SelectIndex = 0;
                result.ResultType = Result.ResultTypeEnum.Error;
            }

            // result is a field shared by every Open call, so the caller gets whatever values it
            // holds at this point.
            return result;
        }

        public async Task<Result> OpenPreset(string title, Omniace.Models.RA3100RecordParameter rA3100RecordParameter, bool presetErrorStatus)
        {
            if (MainViewModel != null)
            {
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    // Unlike the other variants, this one widens panel to 704, takes SelectIndex
                    // from the record's Preset cast to int, and does not call CheckSelectItem.
                    panel.Width = 704;

                    ViewModel.Title = title;
                    ViewModel.SelectIndex = (int)rA3100RecordParameter.Preset;
                    CreatePresetItem(rA3100RecordParameter, presetErrorStatus);

                    MainViewModel.AddControl(this);
                    Focus(Windows.UI.Xaml.FocusState.Programmatic);
                    closeFlag = false;
                });

                await Task.Run(async () =>
                {
                    while (closeFlag == false)
                    {
                        await Task.Delay(100);
                    }
                });

                //閉じる前にもう一度UI Threadで動かす
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    MainViewModel.RemoveControl(this);
                });
            }
            else
            {
                result.SelectIndex = 0;
                result.ResultType = Result.ResultTypeEnum.Error;
            }

            return result;

        }

        /// <summary>
        /// Same flow as the enum variant, with the items built by CreateCustomSelectItem.
        /// </summary>
        public async Task<Result> Open(string title, int selectIndex)
        {
            if (MainViewModel != null)
            {
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    ViewModel.Title = title;
                    CreateCustomSelectItem();

                    ViewModel.SelectIndex = selectIndex;
                    CheckSelectItem();

                    MainViewModel.AddControl(this);
                    Focus(Windows.UI.Xaml.FocusState.Programmatic);
                    closeFlag = false;
                });

                await Task.Run(async () =>
                {
                    while (closeFlag == false)
                    {
                        await Task.Delay(100);
                    }
                });

                //閉じる前にもう一度UI Threadで動かす
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    MainViewModel.RemoveControl(this);
                });
            }
            else
            {
                result.SelectIndex = 0;
                result.ResultType = Result.ResultTypeEnum.Error;
            }

            return result;
        }

        /// <summary>
        /// Because the method is async void, callers cannot await it or observe its exceptions, and
        /// CancelSelectItem runs later on the UI thread.
        /// </summary>
        public async void ClosePopup()
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                CancelSelectItem();
            });
        }
    }
}
