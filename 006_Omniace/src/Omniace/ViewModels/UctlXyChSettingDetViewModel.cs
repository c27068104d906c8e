/*
 * Supplies the slot labels for the XY channel setting panel, one entry per slot, each built from
 * the slot number and the name of the module in it. Initialize takes the shared XY model from the
 * main view model and fills the labels. After that, the labels are refreshed whenever
 * VisibilityXyChSetting changes, reading live or replay slots depending on SaiseiBtnChecked.
 */
using System.Collections.ObjectModel;
using Prism.Windows.Mvvm;
using Windows.ApplicationModel.Resources;
using Omniace.Models;

namespace Omniace.ViewModels
{
    public class UctlXyChSettingDetViewModel : ViewModelBase
    {
        /// <summary>
        /// Tells a channel row which axis it edits; UctlXyChSettingChsViewModel uses it to choose
        /// the XSlotNo/XCh or YSlotNo/YCh pair.
        /// </summary>
        public enum AxisType
        {
            Xaxis,      //Xチャンネル
            Yaxis       //Yチャンネル
        }

        public MainPageViewModel MainViewModel;    //　viewmodelのフィールド定義

        public Models.XY XyBase { get; set; }
        /// <summary>
        /// Fixed number of slot labels; the slot arrays read in Update must have at least this many
        /// entries.
        /// </summary>
        static readonly int SlotNum = 9;
        Slot[] slots;
        ObservableCollection<string> _SlotText = new ObservableCollection<string>();
        public ObservableCollection<string> SlotText
        {
            get { return _SlotText; }
            set { _SlotText = value; }
        }
        /// <summary>
        /// Pre-fills nine empty entries so that Update can replace items by index instead of adding
        /// them.
        /// </summary>
        public UctlXyChSettingDetViewModel()
        {
            for (int i = 0; i < SlotNum; i++)
            {
                _SlotText.Add(string.Empty);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            XyBase = MainViewModel.XyBase;
            Update();
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        public void Update()
        {
            if (MainViewModel.SaiseiBtnChecked)
            {
                //再生データを表示
                slots = MainViewModel.MainControl.RA3100ForSaisei.Slot;
            }
            else
            {
                //メインに表示
                slots = MainViewModel.MainControl.RA3100.Slot;
            }
            //スロット名更新
            for (int i = 0; i < SlotText.Count; i++)
            {
                // Assigning through the indexer replaces the item in place, which
                // ObservableCollection reports as a change, so bound lists update without a new
                // collection.
                SlotText[i] = GetSlotText(i + 1);
            }
        }

        /// <summary>
        /// プロパティ変数変更時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainPageViewModel.VisibilityXyChSetting):
                    Update();
                    break;
            }
        }

        /// <summary>
        /// スロット番号とモジュール名から表示文字列を作成する
        /// </summary>
        /// <param name="no"></param>
        /// <returns></returns>
        string GetSlotText(int no)
        {
            string moduleName = slots[no - 1].Module.Name;
            // A module named None is shown with the NotsetModuleTextString text. Example: slot 3
            // holding a module named ABC gives the SLOT text followed by 3 [ABC].
            if (moduleName == "None") moduleName = ResourceLoader.GetForViewIndependentUse().GetString("NotsetModuleTextString");
            return ResourceLoader.GetForViewIndependentUse().GetString("SLOT") + no + " [" + moduleName + "]";
        }
    }
}
