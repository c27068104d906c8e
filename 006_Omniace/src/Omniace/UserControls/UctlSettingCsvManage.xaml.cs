/*
 * A XAML user control for managing CSV settings that owns its own view model and reads the main
 * page view model from DataContext, yielding null when DataContext is another type. Initialize
 * wires the parts together: it passes both view models to the CsvList child, gives the view model
 * this control's Dispatcher, then initializes the view model, so the Dispatcher is already set
 * during that call.
 */
using System.Runtime.CompilerServices;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.ViewModels;
using System.Runtime;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingCsvManage : UserControl
    {
        /// <summary>
        /// MainPageのViewModelのエイリアス
        /// </summary>
        public MainPageViewModel MainViewModel { get => DataContext as MainPageViewModel; }

        /// <summary>
        /// ViewModel
        /// </summary>
        public UctlSettingCsvManageViewModel ViewModel = new UctlSettingCsvManageViewModel();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UctlSettingCsvManage()
        {
            // Loads the XAML markup and creates named elements such as CsvList, which Initialize
            // relies on.
            this.InitializeComponent();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="mainPageViewModel"></param>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            // CSVリストの初期化処理
            CsvList.Initialize(mainPageViewModel, ViewModel);

            // Dispatcherの登録
            ViewModel.Dispatcher = this.Dispatcher;

            // 初期化処理
            ViewModel.Initialize(mainPageViewModel);
        }
    }
}
