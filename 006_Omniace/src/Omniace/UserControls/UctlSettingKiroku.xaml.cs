/*
 * Recording settings panel whose Initialize method must be called with the main page view model
 * before use. It prepares each numeric entry box and child settings control, then hands the
 * panel's own view model to the communication object. The record name box places the caret at the
 * end of the text on focus and clears the selection on leaving.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.ViewModels;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingKiroku : UserControl
    {
        /// <summary>
        /// Created in the constructor before InitializeComponent, so it is already non-null when
        /// the XAML content is built.
        /// </summary>
        public UctlSettingKirokuViewModel ViewModel;

        /// <summary>
        /// Null whenever DataContext is not a MainPageViewModel, because of the as cast.
        /// </summary>
        public MainPageViewModel MainViewModel => DataContext as MainPageViewModel;

        public UctlSettingKiroku()
        {
            ViewModel = new UctlSettingKirokuViewModel();
            this.InitializeComponent();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="mainPageViewModel"></param>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            // Every numeric entry box gets the same main view model and Click jogdial mode.
            TimeDayBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            TimeHourBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            TimeMinuteBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            TimeSecondBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            TimeMillisecondBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            AutoNumberingStartNoTextBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            IntervalTimeDayBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            IntervalTimeHourBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            IntervalTimeMinuteBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            IntervalTimeSecondBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            IntervalRecordNumTextBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            MemoryBlockNumTextBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            PreTriggerBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            TriggerPointCriteriaBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            SettingSheet.Initialize(mainPageViewModel);
            // The monitor channel list is initialized only in Standalone mode, with false, while
            // the playback list is always initialized, with true.
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                SettingChListMonitor.Initialize(mainPageViewModel, false);
            }
            SettingChListSaisei.Initialize(mainPageViewModel, true);
            SettingPrint.Initialize(mainPageViewModel);
            SettingOtherRecording.Initialize(mainPageViewModel);
            // Set before ViewModel.Initialize so the view model already holds this control's UI
            // dispatcher while it initializes.
            ViewModel.Dispatcher = Dispatcher;
            ViewModel.Initialize(mainPageViewModel);
            // Runs last, so ComRACentral receives the view model only after it is fully
            // initialized.
            mainPageViewModel.MainControl.ComRACentral.UctlSettingKirokuViewModel = ViewModel;
        }

        /// <summary>
        /// テキスト欄にフォーカスが移ったとき.
        /// </summary>
        /// <param name="sender">画面.</param>
        /// <param name="e">イベント引数.</param>
        private void RecordNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Moves the caret to the end of the text with no characters selected.
            RecordNameTextBox.Select(RecordNameTextBox.Text.Length, 0);
        }

        /// <summary>
        /// テキスト欄からフォーカスが外れたとき.
        /// </summary>
        /// <param name="sender">画面.</param>
        /// <param name="args">イベント引数.</param>
        private void RecordNameTextBox_LosingFocus(UIElement sender, LosingFocusEventArgs args)
        {
            // Clears any selection and leaves the caret at position 0.
            RecordNameTextBox.Select(0, 0);
        }

        private bool updateByUser = true;
    }
}
