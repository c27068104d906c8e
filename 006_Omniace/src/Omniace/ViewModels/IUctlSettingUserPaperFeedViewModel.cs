/*
 * Base view model for a feed-speed picker shown as a row of toggle buttons. It has fourteen items:
 * the printer's fixed speeds and one user-defined speed, plus a speed value and an mm/s or mm/min
 * unit that can be changed only while the user-defined item is selected. A subclass sets MainVM
 * and its other fields, then calls Initialize with a SamplingTime to build the items and check the
 * current one. Button clicks go through SelectIndexBtnClickCommand, which keeps at most one flag
 * set and opens or closes the unit buttons. Each subclass's OKBtnClick turns the checked flag,
 * SpeedValue and the unit flag back into a new SamplingTime.
 */
using Prism.Mvvm;
using Prism.Windows.Mvvm;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Windows.UI.Core;
using Omniace.Models;
using Prism.Commands;
using Windows.UI.Xaml;

namespace Omniace.ViewModels
{
    /// <summary>
    /// ペーパーフィード選択基底クラスです。
    /// </summary>
    public abstract class IUctlSettingUserPaperFeedViewModel: ViewModelBase
    {
        /// <summary>
        /// メインページのビューモデル
        /// </summary>
        protected MainPageViewModel MainVM;

        /// <summary>
        /// メインページのCoreDispatcher
        /// </summary>
        protected CoreDispatcher Dispatcher;

        /// <summary>
        /// ユーザーナンバー
        /// </summary>
        protected int SelectUserNumber;

        /// <summary>
        /// GUI状態
        /// </summary>
        protected MainPageViewModel.GUIDisplayStateEnum GUIDisplayState;

        /// <summary>
        /// タイトル
        /// </summary>
        private string _Title;
        /// <summary>
        /// Set by the subclass; the per-user preset view model fills it with the user number as
        /// text.
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set
            {
                SetProperty(ref _Title, value);
            }
        }

        /// <summary>
        /// ペーパーフィード値かどうか
        /// </summary>
        private bool _ForKey;
        /// <summary>
        /// True in the per-user preset view model and false in the sampling-period one; nothing in
        /// this class reads it.
        /// </summary>
        public bool ForKey
        {
            get { return _ForKey; }
            set
            {
                SetProperty(ref _ForKey, value);
            }
        }

        /// <summary>
        /// アイテム名
        /// </summary>
        private ObservableCollection<string> _ItemName = new ObservableCollection<string>();
        /// <summary>
        /// Filled by Initialize with fourteen labels, the first thirteen taken from
        /// MainVM.FeedSpeed, which must therefore hold at least thirteen entries; Initialize
        /// appends rather than replaces, so it must run once per instance.
        /// </summary>
        public ObservableCollection<string> ItemName
        {
            get { return _ItemName; }
            set
            {
                SetProperty(ref _ItemName, value);
            }
        }

        /// <summary>
        /// アイテムIsChecked
        /// </summary>
        private ObservableCollection<bool> _ItemIsChecked = new ObservableCollection<bool>();
        /// <summary>
        /// Parallel to ItemName: flag i belongs to item i, and index EXTERNAL_INDEX (13) is the
        /// user-defined speed, so any code indexing it needs Initialize to have run.
        /// </summary>
        public ObservableCollection<bool> ItemIsChecked
        {
            get { return _ItemIsChecked; }
            set
            {
                SetProperty(ref _ItemIsChecked, value);
            }
        }


        //ビューモデルのプロパティ
        private int _SpeedValue;
        /// <summary>
        /// User-defined speed value, loaded from the SamplingTime's AnySpeed and written back
        /// unchanged by the subclasses' OKBtnClick.
        /// </summary>
        public int SpeedValue
        {
            get { return _SpeedValue; }
            set
            {
                SetProperty(ref _SpeedValue, value);
            }
        }

        //アイテム選択用
        //選択アイテムインデックス
        protected int SelectItemIndex;
        //外部インデックス
        protected const int EXTERNAL_INDEX = 13;

        //アイテム選択用
        //mm/sかどうか
        private bool _CheckedUnit_mm_s = true;
        /// <summary>
        /// Paired with SpeedUnit: each setter updates the other, and the inequality checks end the
        /// loop after one round. For example, setting false stores mm_min in SpeedUnit, whose
        /// setter then sets this flag to false again and stops.
        /// </summary>
        public bool CheckedUnit_mm_s
        {
            get { return _CheckedUnit_mm_s; }
            set
            {
                if (_CheckedUnit_mm_s != value)
                {
                    //値を保存します。
                    SetProperty(ref _CheckedUnit_mm_s, value);

                    //アイテムのオンオフを更新します。
                    SpeedUnit = value ? AnySpeed.Unit.mm_s : AnySpeed.Unit.mm_min;
                    // Disables the button of the unit already selected and enables the other one;
                    // Initialize and the selection command override both when the user-defined
                    // item is not selected.
                    Unit_mm_sBtnEnable = !value;
                    Unit_mm_minBtnEnable = value;
                }
            }
        }

        //速度単位 (mm/s, as the mm/s flag starts, so that setting a stored mm/min unit updates the flag)
        private AnySpeed.Unit _SpeedUnit = AnySpeed.Unit.mm_s;
        public AnySpeed.Unit SpeedUnit
        {
            get { return _SpeedUnit; }
            set
            {
                if (_SpeedUnit != value)
                {
                    //値を保存します。
                    SetProperty(ref _SpeedUnit, value);

                    // Feeds the change back to the flag, which also recomputes the unit button
                    // states.
                    CheckedUnit_mm_s = value == AnySpeed.Unit.mm_s;
                }
            }
        }

        //mm/sボタンの有効無効
        private bool _Unit_mm_sBtnEnable;
        public bool Unit_mm_sBtnEnable
        {
            get { return _Unit_mm_sBtnEnable; }
            set
            {
                SetProperty(ref _Unit_mm_sBtnEnable, value);
            }
        }

        //mm/minボタンの有効無効
        private bool _Unit_mm_minBtnEnable;
        public bool Unit_mm_minBtnEnable
        {
            get { return _Unit_mm_minBtnEnable; }
            set
            {
                SetProperty(ref _Unit_mm_minBtnEnable, value);
            }
        }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        protected void Initialize(SamplingTime samplingTime)
        {
            // One entry and one unchecked flag per button: the printer's fixed speeds 0-12 from
            // FeedSpeed, then the user-defined speed at EXTERNAL_INDEX, the last item, which
            // OKBtnClick maps to USER.
            for (int index = 0; index <= EXTERNAL_INDEX; index++)
            {
                //項目名
                ItemName.Add(index < EXTERNAL_INDEX ? MainVM.FeedSpeed[index] : Converters.Enum2TextConverter.GetEnumDescription(SamplingTime.SamplingTimeSelect.USER));
                //IsChecked
                ItemIsChecked.Add(false);
            }

            // USER is not a list position, so it maps to the last item rather than to its enum
            // value.
            if (samplingTime.Value == SamplingTime.SamplingTimeSelect.USER)
            {
                //ユーザー設定の部分にチェックを入れます
                ItemIsChecked[ItemIsChecked.Count - 1] = true;
            }
            else
            {
                // Fixed speeds use the enum value as the position, so a value of 5 checks item 5;
                // a value outside the list leaves every item unchecked.
                int index = (int)samplingTime.Value;
                if (index < ItemIsChecked.Count)
                {
                    //一つだけチェックを入れます
                    ItemIsChecked[index] = true;
                }
            }

            //設定値
            SpeedValue = samplingTime.AnySpeed.SpeedValue;

            //設定単位
            SpeedUnit = samplingTime.AnySpeed.SpeedUnit;

            //外部の場合のみ単位が選択できます
            if (ItemIsChecked[EXTERNAL_INDEX])
            {
                // This runs after SpeedUnit is assigned because that assignment may already have
                // enabled a unit button through CheckedUnit_mm_s. This block sets the final state,
                // so a stored mm/min unit with a fixed speed leaves both buttons disabled.
                Unit_mm_sBtnEnable = !CheckedUnit_mm_s;
                Unit_mm_minBtnEnable = CheckedUnit_mm_s;
            }
            else
            {
                Unit_mm_sBtnEnable = false;
                Unit_mm_minBtnEnable = false;
            }
        }

        //アイテムの選択ボタン
        private DelegateCommand<string> _SelectIndexBtnClickCommand;
        /// <summary>
        /// Created on first access and reused afterwards; the view passes the item position as a
        /// string.
        /// </summary>
        public DelegateCommand<string> SelectIndexBtnClickCommand => _SelectIndexBtnClickCommand ?? (_SelectIndexBtnClickCommand = new DelegateCommand<string>(ExecuteSelectIndexBtnClickCommand));

        private void ExecuteSelectIndexBtnClickCommand(string parameter)
        {
            // A parameter that is not an integer leaves the selection, the unit buttons and
            // SelectItemIndex unchanged.
            if (Int32.TryParse(parameter, out int index))
            {
                //選択したボタンのみチェックを入れます
                for (int slot = 0; slot < ItemIsChecked.Count; slot++)
                {
                    // Every flag is rewritten, so only the clicked item stays checked and the
                    // previous selection is cleared.
                    if (slot == index)
                    {
                        ItemIsChecked[slot] = true;
                    }
                    else
                    {
                        ItemIsChecked[slot] = false;
                    }
                }

                //外部の場合のみ単位が選択できます
                if (ItemIsChecked[EXTERNAL_INDEX])
                {
                    // Same rule as in Initialize: the unit choice is open only while the
                    // user-defined item is checked, and the current unit's button stays disabled.
                    Unit_mm_sBtnEnable = !CheckedUnit_mm_s;
                    Unit_mm_minBtnEnable = CheckedUnit_mm_s;
                }
                else
                {
                    Unit_mm_sBtnEnable = false;
                    Unit_mm_minBtnEnable = false;
                }

                //選択したインデックス
                SelectItemIndex = index;
            }
        }

        /// <summary>
        /// OKボタンクリックを行います
        /// </summary>
        public abstract void OKBtnClick();
    }
}
