/*
 * Builds the nine slot captions shown in the channel picker's slot panel. Initialize chooses the
 * slot array by App.UIFMode, using the RA3100ForSaisei slots in Viewer mode and the RA3100 slots
 * otherwise. It stores that array in MainViewModel.ChSelectSlots, which is also where
 * UctlChSelectChsViewModel's Update reads it. Update then rewrites each caption in place, and a
 * change of VisibilityChSelect to Visible repeats that.
 */
using System.ComponentModel;

using Omniace.Models;

using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.Storage.Pickers;
using Windows.Storage;
using Omniace.Modules;
using Prism.Windows.Mvvm;
using System.Collections.ObjectModel;

namespace Omniace.ViewModels
{
    public class UctlChSelectViewModel : ViewModelBase
    {
        public UctlChSelectViewModel()
        {
            // SlotNum is static, so it is initialized before any instance is built and the loop
            // sees 9. The nine placeholders let Update assign captions by index.
            for (int i = 0; i < SlotNum; i++)
            {
                _SlotText.Add(string.Empty);
            }
        }

        public MainPageViewModel MainViewModel;
        private Slot[] slots;
        private static readonly int SlotNum = 9;

        private ObservableCollection<string> _SlotText =
            new ObservableCollection<string>();
        /// <summary>
        /// The setter raises no change notification; the view sees caption updates through the
        /// collection's own item-replace events.
        /// </summary>
        public ObservableCollection<string> SlotText
        {
            get { return _SlotText; }
            set { _SlotText = value; }
        }



        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            //RA3000からスロット情報を取得
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                // MainViewModel must be set before Initialize, since this is its first use.
                MainViewModel.ChSelectSlots = MainViewModel.MainControl.RA3100ForSaisei.Slot;
            }
            else
            {
                MainViewModel.ChSelectSlots = MainViewModel.MainControl.RA3100.Slot;
            }

            Update();

            //Setting Modeイベントハンドラに関連付け
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;
        }

        /// <summary>
        /// モジュール情報を更新
        /// </summary>
        public void Update()
        {
            slots = MainViewModel.ChSelectSlots;

            // Caption i uses slot number i + 1, so slots needs at least as many entries as
            // SlotText.
            for (int i = 0; i < SlotText.Count; i++)
            {
                SlotText[i] = GetSlotText(i + 1);
            }
        }

        /// <summary>
        /// ViewModelのプロパティが変更された場合のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "VisibilityChSelect":
                    if (MainViewModel.VisibilityChSelect == Windows.UI.Xaml.Visibility.Visible)
                    {
                        //Visibility.Visibleになる時があるので、Updateを追加
                        Update();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// OKボタンが押されたときに実行
        /// </summary>
        public void ButtonOK_Click()
        {
            // Hiding the picker is done by collapsing VisibilityChSelect on the shared view model.
            MainViewModel.VisibilityChSelect = Windows.UI.Xaml.Visibility.Collapsed;
            
        }
        /// <summary>
        /// Cancelボタンが押されたときに実行
        /// </summary>
        public void ButtonCancel_Click()
        {
        }

        /// <summary>
        /// TreeView表示のためのスロットパネル用TextBoxに代入するための値を返します
        /// </summary>
        /// <param name="no"></param>
        /// <returns></returns>
        private string GetSlotText(int no)
        {
            // Example: slot 3 holding a module named "X" gives the SLOT resource text followed by
            // "3 [X]". A module named "None" shows the NotsetModuleTextString resource instead of
            // its name.
            string name = slots[no - 1].Module.Name;

            if (name == "None") { name = ResourceLoader.GetForViewIndependentUse().GetString("NotsetModuleTextString"); }

            return ResourceLoader.GetForViewIndependentUse().GetString("SLOT") + no + " [" + name + "]";
        }
    }
}
