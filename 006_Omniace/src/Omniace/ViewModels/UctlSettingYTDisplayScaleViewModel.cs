/*
 * Drives a scale picker built from a fixed row of toggle buttons. The constructor makes one check
 * flag per button. Each CheckedX method picks a fixed index from 0 to 18, marks only that button
 * checked, and records an OK result. Tapping the surrounding panel records a Cancel instead, while
 * taps on the dialog itself are stopped from reaching the panel. SelectResult and CloseFlg hold
 * the outcome; once OK or Cancel has run, CloseFlg is true and further panel taps do nothing.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using System.Collections.ObjectModel;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Input;
using Omniace.UserControls;
using Omniace.Models;


using Prism.Windows.Mvvm;

namespace Omniace.ViewModels
{
    public class UctlSettingYTDisplayScaleViewModel : ViewModelBase
    {
        /// <summary>
        /// The index of the chosen button, read by both CheckItem and OKSelectItem.
        /// </summary>
        private int _SelectedIndex;
        public int SelectedIndex
        {
            get { return _SelectedIndex; }
            set { SetProperty(ref _SelectedIndex, value); }
        }

        /// <summary>
        /// Holds one flag per button in button order. After construction, entries are only replaced
        /// in place, never added or removed.
        /// </summary>
        private ObservableCollection<bool> _BtnCheckeds = new ObservableCollection<bool>();
        public ObservableCollection<bool> BtnCheckeds
        {
            get { return _BtnCheckeds; }
            set { SetProperty(ref _BtnCheckeds, value); }
        }

        /// <summary>
        /// Records the chosen index and whether the picker ended by OK or Cancel. Error is never
        /// set in this class.
        /// </summary>
        public class Result
        {
            public enum ResultTypeEnum
            {
                OK,
                Cancel,
                Error
            }
            public int SelectIndex { get; set; }
            public ResultTypeEnum ResultType { get; set; }
        }
        public Result SelectResult { get; set; } = new Result();

        public bool CloseFlg { get; set; }   // クローズしていい場合True

        /// <summary>
        /// Constractor
        /// </summary>
        public UctlSettingYTDisplayScaleViewModel()
        {
            // Fills exactly Constant.YTScaleBtnCount false entries, so no button starts checked.
            _BtnCheckeds.Clear();
            for (int i = 0; i < Constant.YTScaleBtnCount; i++)
            {
                _BtnCheckeds.Add(false);
            }
        }

        public void Panel_Tapped()
        {
            // This guard keeps a panel tap after OK from overwriting the OK result with Cancel.
            if (CloseFlg == false)
            {
                CancelSelectItem();
            }
        }

        public void Dialog_Tapped(object sender, TappedRoutedEventArgs e)
        {
            //イベントが伝播しない様に。
            e.Handled = true;
        }

        public void CheckItem()
        {
            // Sets every flag to false except the one at SelectedIndex, and each index assignment
            // raises a replace notification for binding. If SelectedIndex is outside the list, for
            // example 18 with fewer than 19 entries, all flags end up false.
            for (int i = 0; i < _BtnCheckeds.Count; i++)
            {
                _BtnCheckeds[i] = (i == SelectedIndex);
            }
        }

        public void OKSelectItem()
        {
            SelectResult.SelectIndex = SelectedIndex;
            SelectResult.ResultType = Result.ResultTypeEnum.OK;
            CloseFlg = true;
        }

        public void CancelSelectItem()
        {
            // Cancel stores index 0. A reader must therefore check ResultType to tell a cancel
            // apart from choosing the first button.
            SelectResult.SelectIndex = 0;
            SelectResult.ResultType = Result.ResultTypeEnum.Cancel;
            CloseFlg = true;
        }


        /// <summary>
        /// Each CheckedX method fixes its own index in button order, from 0 here up to 18 in
        /// CheckedX1p10000. It then checks that button and completes with OK at once, so one tap
        /// both selects and closes.
        /// </summary>
        public void CheckedX100()
        {
            this.SelectedIndex = 0;
            CheckItem();
            OKSelectItem();
        }

        public void CheckedX50()
        {
            this.SelectedIndex = 1;
            CheckItem();
            OKSelectItem();
        }

        public void CheckedX20()
        {
            this.SelectedIndex = 2;
            CheckItem();
            OKSelectItem();
        }

        public void CheckedX10()
        {
            this.SelectedIndex = 3;
            CheckItem();
            OKSelectItem();
        }

        public void CheckedX5()
        {
            this.SelectedIndex = 4;
            CheckItem();
            OKSelectItem();
        }

        public void CheckedX2()
        {
            this.SelectedIndex = 5;
            CheckItem();
            OKSelectItem();
        }

        public void CheckedX1()
        {
            this.SelectedIndex = 6;
            CheckItem();
            OKSelectItem();
        }

        public void CheckedX1p2()
        {
            this.SelectedIndex = 7;
            CheckItem();
            OKSelectItem();
        }

        public void CheckedX1p5()
        {
            this.SelectedIndex = 8;
            CheckItem();
            OKSelectItem();
        }

        public void CheckedX1p10()
        {
            this.SelectedIndex = 9;
            CheckItem();
            OKSelectItem();
        }

        public void CheckedX1p20()
        {
            this.SelectedIndex = 10;
            CheckItem();
            OKSelectItem();
        }

        public void CheckedX1p50()
        {
            this.SelectedIndex = 11;
            CheckItem();
            OKSelectItem();
        }

        public void CheckedX1p100()
        {
            this.SelectedIndex = 12;
            CheckItem();
            OKSelectItem();
        }

        public void CheckedX1p200()
        {
            this.SelectedIndex = 13;
            CheckItem();
            OKSelectItem();
        }

        public void CheckedX1p500()
        {
            this.SelectedIndex = 14;
            CheckItem();
            OKSelectItem();

        }

        public void CheckedX1p1000()
        {
            this.SelectedIndex = 15;
            CheckItem();
            OKSelectItem();

        }

        public void CheckedX1p2000()
        {
            this.SelectedIndex = 16;
            CheckItem();
            OKSelectItem();

        }

        public void CheckedX1p5000()
        {
            this.SelectedIndex = 17;
            CheckItem();
            OKSelectItem();

        }

        /// <summary>
        /// This is the highest index, 18. BtnCheckeds needs at least 19 entries for this button to
        /// show as checked.
        /// </summary>
        public void CheckedX1p10000()
        {
            this.SelectedIndex = 18;
            CheckItem();
            OKSelectItem();
        }
    }
}
