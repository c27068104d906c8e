/*
 * Backs a thumbnail channel-select panel with nine slot labels, five mutually exclusive scale
 * flags and an output-whole-data flag, all mirrored into the shared MainPageViewModel.
 * MainViewModel must be assigned before Initialize or any bound property setter runs, since every
 * scale and output setter writes through it. Initialize picks the slot source, fills the labels
 * and subscribes to two events. Update then reloads everything each time the panel becomes
 * visible. A control mode change closes the panel on the UI dispatcher.
 */
using System;
using Omniace.Models;
using Omniace.Views;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Omniace.ViewModels
{
    public class UctlThumbnailChSelectViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        #region const
        /// <summary>
        /// Fixes the label count; Update reads slots up to SlotText.Count, so the chosen slot array
        /// needs at least nine entries.
        /// </summary>
        static readonly int SlotNum = 9;
        #endregion
        public Windows.UI.Core.CoreDispatcher Dispatcher;    // GUI スレッドを取得
        public MainPageViewModel MainViewModel;
        private Slot[] slots;

        public UctlThumbnailChSelectViewModel()
        {
            for (int i = 0; i < SlotNum; i++)
            {
                // Pre-filling with empty strings lets Update replace labels by index instead of
                // adding, which raises change notifications for bound items.
                _SlotText.Add(string.Empty);
            }
        }

        private ObservableCollection<string> _SlotText = new ObservableCollection<string>();
        public ObservableCollection<string> SlotText
        {
            get { return this._SlotText; }
            set { this._SlotText = value; }
        }

        private bool _Scale10IsChecked;
        public bool Scale10IsChecked
        {
            get { return _Scale10IsChecked; }
            set
            {
                // Only a true value writes the index, so unchecking never moves it; index 0
                // through 4 map to the five flags in declaration order.
                if (value) MainViewModel.TempThumbnailSelectScaleIndex = 0;
                SetProperty(ref _Scale10IsChecked, value);
            }
        }

        private bool _Scale20IsChecked;
        public bool Scale20IsChecked
        {
            get { return _Scale20IsChecked; }
            set
            {
                if (value) MainViewModel.TempThumbnailSelectScaleIndex = 1;
                SetProperty(ref _Scale20IsChecked, value);
            }
        }

        private bool _Scale50IsChecked;
        public bool Scale50IsChecked
        {
            get { return _Scale50IsChecked; }
            set
            {
                if (value) MainViewModel.TempThumbnailSelectScaleIndex = 2;
                SetProperty(ref _Scale50IsChecked, value);
            }
        }

        private bool _Scale100IsChecked;
        public bool Scale100IsChecked
        {
            get { return _Scale100IsChecked; }
            set
            {
                if (value) MainViewModel.TempThumbnailSelectScaleIndex = 3;
                SetProperty(ref _Scale100IsChecked, value);
            }
        }

        private bool _ScaleRecWholeIsChecked;
        public bool ScaleRecWholeIsChecked
        {
            get { return _ScaleRecWholeIsChecked; }
            set
            {
                if (value) MainViewModel.TempThumbnailSelectScaleIndex = 4;
                SetProperty(ref _ScaleRecWholeIsChecked, value);
            }
        }

        private bool _OutputWholeDataIsChecked;
        public bool OutputWholeDataIsChecked
        {
            get { return _OutputWholeDataIsChecked; }
            set
            {
                // Unlike the scale flags, both true and false are copied to the main view model.
                MainViewModel.TempThumbnailOutputWholeData = value;
                SetProperty(ref _OutputWholeDataIsChecked, value);
            }
        }


        private bool _OutputWholeDataIsEnable;
        public bool OutputWholeDataIsEnable
        {
            get { return _OutputWholeDataIsEnable; }
            set
            {
                SetProperty(ref _OutputWholeDataIsEnable, value);
            }
        }

        /// <summary>
        /// コントロールを初期化
        /// </summary>
        /// <param name="dispatcher"></param>
        public void Initialize(Windows.UI.Core.CoreDispatcher dispatcher)
        {
            Dispatcher = dispatcher;

            // GUIビューでMainControlを参照
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                // Viewer mode lists the playback unit's slots; every other mode lists the live
                // unit's slots.
                MainViewModel.ChSelectSlots = MainViewModel.MainControl.RA3100ForSaisei.Slot;
            }
            else
            {
                MainViewModel.ChSelectSlots = MainViewModel.MainControl.RA3100.Slot;
            }

            // Labels and flags are loaded before the handlers are attached, so the first fill does
            // not depend on an event.
            Update();


            // イベント設定
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
            // The mode event is taken from the live unit in every mode. Each Initialize call
            // attaches both handlers again.
            MainViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent +=
                ControlModeChange;
        }

        public void Update()
        {
            // Caches the array that GetSlotText indexes, so labels follow whichever source
            // Initialize chose.
            slots = MainViewModel.ChSelectSlots;

            for (int i = 0; i < SlotText.Count; i++)
            {
                // Labels are 1-based: i = 0 asks for slot 1, which GetSlotText reads from
                // slots[0].
                SlotText[i] = GetSlotText(i+1);
            }

            // Each case sets exactly one flag true, and that setter writes the same index back.
            switch (MainViewModel.TempThumbnailSelectScaleIndex)
            {
                case 0:
                    Scale10IsChecked = true; Scale20IsChecked = false; Scale50IsChecked = false; Scale100IsChecked = false; ScaleRecWholeIsChecked = false; break;
                case 1:
                    Scale10IsChecked = false; Scale20IsChecked = true; Scale50IsChecked = false; Scale100IsChecked = false; ScaleRecWholeIsChecked = false; break;
                case 2:
                    Scale10IsChecked = false; Scale20IsChecked = false; Scale50IsChecked = true; Scale100IsChecked = false; ScaleRecWholeIsChecked = false; break;
                case 3:
                    Scale10IsChecked = false; Scale20IsChecked = false; Scale50IsChecked = false; Scale100IsChecked = true; ScaleRecWholeIsChecked = false; break;
                case 4:
                    Scale10IsChecked = false; Scale20IsChecked = false; Scale50IsChecked = false; Scale100IsChecked = false; ScaleRecWholeIsChecked = true; break;
                default:
                    // An out-of-range index falls back to the first flag, whose setter stores 0.
                    // For example, index 7 shows the first scale and leaves the index at 0.
                    Scale10IsChecked = true; Scale20IsChecked = false; Scale50IsChecked = false; Scale100IsChecked = false; ScaleRecWholeIsChecked = false; break;
            }
            OutputWholeDataIsChecked = MainViewModel.TempThumbnailOutputWholeData;

            // Whole-data output can be toggled only in the Replay display state; otherwise the
            // checkbox is disabled but keeps its value.
            if (MainViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay) OutputWholeDataIsEnable = true;
            else OutputWholeDataIsEnable = false;

        }

        #region イベント処理
        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainViewModel.VisibilityThumbnailChSelect):
                    {
                        // Only showing the panel refreshes it; collapsing it through
                        // ButtonOK_Click also raises this event but is ignored.
                        if (MainViewModel.VisibilityThumbnailChSelect == Visibility.Visible)
                        {
                            Update();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// モード変更イベント
        /// </summary>
        /// <param name="controlMode"></param>
        /// <returns></returns>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // The new mode value is not used, so any mode change closes the panel; RunAsync queues
            // the close on the dispatcher saved in Initialize.
            await Dispatcher.RunAsync(
                Windows.UI.Core.CoreDispatcherPriority.Normal,
                () =>
                {
                    ButtonOK_Click();
                });
        }

        /// <summary>
        /// OKボタンをクリックしたときのイベント処理
        /// </summary>
        public void ButtonOK_Click()
        {
            // Closing only hides the panel. Selections were already written to the main view model
            // by the setters, so nothing is committed here.
            MainViewModel.VisibilityThumbnailChSelect = Visibility.Collapsed;
        }

        /// <summary>
        /// キャンセルボタンをクリックしたときのイベント処理
        /// </summary>
        public void ButtonCancel_Click()
        {
            // 現時点ではキャンセルを使用していないので、何もしない
        }
        #endregion

        #region スロット文字列
        private string GetSlotText(int no)
        {
            // Maps the 1-based number to the array, so no = 3 reads slots[2]; a module named
            // "None" is shown with the localized not-set text instead.
            var text = slots[no - 1].Module.Name;
            if (text == "None") text = ResourceLoader.GetForViewIndependentUse().GetString("NotsetModuleTextString");

            // Builds the localized slot prefix, the number and the bracketed module name, giving
            // the prefix followed by "3 [" and the name and "]" for slot 3.
            return ResourceLoader.GetForViewIndependentUse().GetString("SLOT")
                + no + " [" + text + "]";
        }

        #endregion
    }
}
