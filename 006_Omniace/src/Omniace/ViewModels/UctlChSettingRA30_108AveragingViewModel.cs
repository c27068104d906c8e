/*
 * Holds the editable state of an averaging dialog for an RA30_108 channel. The on/off flag, the
 * number of averages with its bounds and coarse step, an enabled flag and a title are all
 * change-notifying properties for binding. The constructor fixes the mode and the
 * IRA30_108AveragesSetting target. OKBtn_Click turns the on/off flag into an AveragingEnum value
 * and sends it with NumberOfAverages through that target, choosing the Smoothing or PulseAverages
 * command by the mode.
 */
using Prism.Windows.Mvvm;
using Windows.UI.Xaml;
using Omniace.UserControls;

namespace Omniace.ViewModels
{
    class UctlChSettingRA30_108AveragingViewModel : ViewModelBase
    {
        /// <summary>
        /// 親ウインドウの参照
        /// </summary>
        private MainPageViewModel mainVM;

        /// <summary>
        /// UIスレッドのディスパッチャ
        /// </summary>
        private Windows.UI.Core.CoreDispatcher Dispatcher;

        /// <summary>
        /// [m_settingRA30_108Viewerへの参照
        /// modeにより参照先がSmoothingかPulseAveragesに変わる
        /// </summary>
        private Modules.IRA30_108AveragesSetting settingRA30_108;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mainVM"></param>
        /// <param name="dispatcher"></param>
        /// <param name="mode"></param>
        /// <param name="settingRA30_108ViewModel"></param>
        public UctlChSettingRA30_108AveragingViewModel(
            MainPageViewModel mainVM,
            Windows.UI.Core.CoreDispatcher dispatcher,
            UctlChSettingRA30_108Averaging.AveragingModeEnum mode,
            Modules.IRA30_108AveragesSetting settingRA30_108ViewModel)
        {
            // Only stores the references; no bound property is filled here, so they start at their
            // defaults (false, 0 and an empty title) until set from outside.
            this.mainVM = mainVM;
            this.mode = mode;
            this.settingRA30_108 = settingRA30_108ViewModel;
            Dispatcher = dispatcher;
        }

        /// <summary>
        /// 使用状態ラベルの表示文字
        /// </summary>
        private string _Title = string.Empty;
        public string Title { get { return _Title; } set { SetProperty(ref _Title, value); } }


        /// <summary>
        /// Averagingの状態のプロパティ
        /// </summary>
        private bool _Averaging;
        public bool Averaging
        {
            get { return _Averaging; }
            set { SetProperty(ref _Averaging, value); }
        }

        /// <summary>
        /// NumberOfAveragesの状態のプロパティ
        /// </summary>
        private int _NumberOfAverages;
        public int NumberOfAverages
        {
            get { return _NumberOfAverages; }
            set { SetProperty(ref _NumberOfAverages, value); }
        }

        /// <summary>
        /// NumberOfAveragesの最大値のプロパティ
        /// </summary>
        private int _NumberOfAveragesMax;
        public int NumberOfAveragesMax
        {
            get { return _NumberOfAveragesMax; }
            set { SetProperty(ref _NumberOfAveragesMax, value); }
        }

        /// <summary>
        /// NumberOfAveragesの最小値のプロパティ
        /// </summary>
        private int _NumberOfAveragesMin;
        public int NumberOfAveragesMin
        {
            get { return _NumberOfAveragesMin; }
            set { SetProperty(ref _NumberOfAveragesMin, value); }
        }

        /// <summary>
        /// NumberOfAveragesの粗調整値のプロパティ
        /// </summary>
        private double _CoarseAdjustValue;
        public double CoarseAdjustValue
        {
            get { return _CoarseAdjustValue; }
            set { SetProperty(ref _CoarseAdjustValue, value); }
        }

        /// <summary>
        /// 設定が有効か否かのプロパティ
        /// </summary>
        private bool _IsEnable;
        public bool IsEnable
        {
            get { return _IsEnable; }
            set { SetProperty(ref _IsEnable, value); }
        }

        /// <summary>
        /// UctlChSettingRA30_108Averagingの種類を表わす列挙体
        /// </summary>

        private UctlChSettingRA30_108Averaging.AveragingModeEnum mode;



        /// <summary>
        /// Averagingラベルが押された場合の制御
        /// </summary>
        public void Averaging_Click(object sender, RoutedEventArgs e)
        {
            // SetProperty raises the change notification, so a bound control shows the toggled
            // value.
            Averaging = !Averaging;
        }


        /// <summary>
        /// OKボタンを押した際の処理を行う
        /// </summary>
        public void OKBtn_Click()
        {
            // True maps to AveragingEnum.ON and false to AveragingEnum.OFF.
            Modules.ModuleRA30_108Channel.AveragingEnum onOff;
            if (Averaging)
            {
                onOff = Modules.ModuleRA30_108Channel.AveragingEnum.ON;
            }
            else
            {
                onOff = Modules.ModuleRA30_108Channel.AveragingEnum.OFF;
            }

            // Any mode other than Smoothing sends the PulseAverages command.
            if (mode == UctlChSettingRA30_108Averaging.AveragingModeEnum.Smoothing)
            {
                // NumberOfAverages is passed as it stands; NumberOfAveragesMin and
                // NumberOfAveragesMax are not consulted in this method.
                settingRA30_108.SendCmdSmoothing(
                onOff, NumberOfAverages);

            }
            else
            {
                settingRA30_108.SendCmdPulseAverages(
                onOff, NumberOfAverages);
            }

        }


    }
}
