/*
 * Holds the edit-screen state for the device's eleven custom conversion unit names. Initialize
 * stores the main page view model, sizes a private list to eleven empty strings and copies the
 * device's current names into it. The eleven UnitText properties each read and write one position
 * of that list for binding. UpdateUnitList then hands the list to the device and to every channel
 * of each inserted module so their unit lists and unit texts are refreshed. Initialize must run
 * before any UnitText property is read, since the list is empty until then.
 */
using System.Collections.Generic;
using System.Linq;
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using Prism.Commands;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Omniace.Models;

namespace Omniace.ViewModels
{

    /// <summary>
    /// ユーザ単位編集のビューモデル
    /// </summary>
    public class UctlSettingUnitListEditViewModel : ViewModelBase
    {
        //ビューモデルのプロパティ
        //単位テキスト1
        public string UnitText1
        {
            // UnitText1 to UnitText11 map to positions 0 to 10. Reading any of them before
            // Initialize throws ArgumentOutOfRangeException because the list is still empty.
            get { return _UnitTextList[0]; }
            set
            {
                // Change notification is raised only when the text differs, and it names the
                // property by string, so a renamed property must keep this string in step.
                if (_UnitTextList[0] != value)
                {
                    _UnitTextList[0] = value;
                    RaisePropertyChanged("UnitText1");
                }
            }
        }
        //単位テキスト2
        public string UnitText2
        {
            get { return _UnitTextList[1]; }
            set
            {
                if (_UnitTextList[1] != value)
                {
                    _UnitTextList[1] = value;
                    RaisePropertyChanged("UnitText2");
                }
            }
        }
        //単位テキスト3
        public string UnitText3
        {
            get { return _UnitTextList[2]; }
            set
            {
                if (_UnitTextList[2] != value)
                {
                    _UnitTextList[2] = value;
                    RaisePropertyChanged("UnitText3");
                }
            }
        }
        //単位テキスト4
        public string UnitText4
        {
            get { return _UnitTextList[3]; }
            set
            {
                if (_UnitTextList[3] != value)
                {
                    _UnitTextList[3] = value;
                    RaisePropertyChanged("UnitText4");
                }
            }
        }
        //単位テキスト5
        public string UnitText5
        {
            get { return _UnitTextList[4]; }
            set
            {
                if (_UnitTextList[4] != value)
                {
                    _UnitTextList[4] = value;
                    RaisePropertyChanged("UnitText5");
                }
            }
        }
        //単位テキスト6
        public string UnitText6
        {
            get { return _UnitTextList[5]; }
            set
            {
                if (_UnitTextList[5] != value)
                {
                    _UnitTextList[5] = value;
                    RaisePropertyChanged("UnitText6");
                }
            }
        }
        //単位テキスト7
        public string UnitText7
        {
            get { return _UnitTextList[6]; }
            set
            {
                if (_UnitTextList[6] != value)
                {
                    _UnitTextList[6] = value;
                    RaisePropertyChanged("UnitText7");
                }
            }
        }
        //単位テキスト8
        public string UnitText8
        {
            get { return _UnitTextList[7]; }
            set
            {
                if (_UnitTextList[7] != value)
                {
                    _UnitTextList[7] = value;
                    RaisePropertyChanged("UnitText8");
                }
            }
        }
        //単位テキスト9
        public string UnitText9
        {
            get { return _UnitTextList[8]; }
            set
            {
                if (_UnitTextList[8] != value)
                {
                    _UnitTextList[8] = value;
                    RaisePropertyChanged("UnitText9");
                }
            }
        }
        //単位テキスト10
        public string UnitText10
        {
            get { return _UnitTextList[9]; }
            set
            {
                if (_UnitTextList[9] != value)
                {
                    _UnitTextList[9] = value;
                    RaisePropertyChanged("UnitText10");
                }
            }
        }

        //単位テキスト11
        public string UnitText11
        {
            get { return _UnitTextList[10]; }
            set
            {
                if (_UnitTextList[10] != value)
                {
                    _UnitTextList[10] = value;
                    // Eleventh and last position, index 10, matching the eleven entries created in
                    // Initialize.
                    RaisePropertyChanged("UnitText11");
                }
            }
        }

        //メインページのビューモデルのインスタンス
        private MainPageViewModel ViewModel;
        //単位リスト
        private List<string> _UnitTextList = new List<string>();

        /// <summary>
        /// 初期化します
        /// </summary>
        /// <param name="viewModel">メインページのビューモデルです</param>
        public void Initialize(MainPageViewModel viewModel)
        {
            //メインページのビューモデルのインスタンス
            ViewModel = viewModel;

            //単位リストを追加します
            _UnitTextList.AddRange(Enumerable.Repeat(string.Empty, 11));

            // Runs after the list is filled with eleven empty strings so UpdateView can assign by
            // index; positions the device does not supply stay empty.
            UpdateView();
        }

        /// <summary>
        /// 単位リストの更新を行います。
        /// </summary>
        public void UpdateUnitList()
        {
            //本体の単位リストを更新します
            ViewModel.MainControl.RA3100.ConversionUnitsCustomList = _UnitTextList;

            // The device receives the list first; then only slots whose status is Inserted or
            // NewInserted are visited, up to Constant.SlotNum.
            for (int slot = 0; slot < Constant.SlotNum; slot++)
            {
                if ((ViewModel.MainControl.RA3100.Slot[slot].Status == Slot.SlotStatus.Inserted) ||
                    (ViewModel.MainControl.RA3100.Slot[slot].Status == Slot.SlotStatus.NewInserted))
                {
                    // Each channel is given the new list before its unit texts are refreshed.
                    // Channels with no ConversionSetting skip the first two calls through the
                    // null-conditional operator but still refresh their own unit text.
                    for (int ch = 0; ch < ViewModel.MainControl.RA3100.Slot[slot].Module.Channels.Length; ch++)
                    {
                        //単位リストの更新
                        ViewModel.MainControl.RA3100.Slot[slot].Module.Channels[ch].ConversionSetting?.UpdateUnitList(_UnitTextList);
                        //単位テキストの更新
                        ViewModel.MainControl.RA3100.Slot[slot].Module.Channels[ch].ConversionSetting?.UpdateUnitText();
                        //単位テキストの更新
                        ViewModel.MainControl.RA3100.Slot[slot].Module.Channels[ch].UpdateUnitText();
                    }
                }
            }
        }

        /// <summary>
        /// 内容の更新を行います
        /// </summary>
        private void UpdateView()
        {
            // Copies by position rather than replacing the list, so _UnitTextList keeps its eleven
            // slots. The device list must not exceed eleven entries, since a longer one would
            // index past the end. No change notification is raised for the copied texts.
            for (int index = 0; index < ViewModel.MainControl.RA3100.ConversionUnitsCustomList.Count; index++)
            {
                _UnitTextList[index] = ViewModel.MainControl.RA3100.ConversionUnitsCustomList[index];
            }
        }
    }
}
