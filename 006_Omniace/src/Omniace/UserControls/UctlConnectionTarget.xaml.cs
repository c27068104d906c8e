/*
 * A popup panel that shows five connection-target slots. Initialize must run first: it stores the
 * shared view model, centres the panel and labels the slots, then fills the buttons through
 * TargetNameUpdate. Picking a slot runs the command, which opens a settings control for that slot.
 * Both this panel and the settings control are added and removed through the view model.
 */
using static Omniace.Models.FTPClient;
using Omniace.ViewModels;
using Prism.Commands;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;


namespace Omniace.UserControls
{
    public sealed partial class UctlConnectionTarget
    {
        public UctlConnectionTarget()
        {
            this.InitializeComponent();
        }

        public MainPageViewModel MainViewModel;
        DelegateCommand<string> _ClickConnectionTarget;

        /// <summary>
        /// This must be called before TargetNameUpdate, a click or Close, since all three read
        /// MainViewModel.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel)
        {
            //		親コントロールの取得
            MainViewModel = mainViewModel;

            //		表示位置の設定
            Margin = new Thickness(512 - panel.Width / 2, 384 - panel.Height / 2, 0, 0);

            //		表示名の設定
            Target1Title.Text = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Target") + " 1";
            Target2Title.Text = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Target") + " 2";
            Target3Title.Text = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Target") + " 3";
            Target4Title.Text = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Target") + " 4";
            Target5Title.Text = Windows.ApplicationModel.Resources.ResourceLoader.GetForViewIndependentUse().GetString("Target") + " 5";
            TargetNameUpdate();
        }

        public void TargetNameUpdate()
        {
            // A null view model or a list shorter than five throws here, and the catch swallows
            // it. Buttons set before the failure keep their new names and the rest keep their old
            // content. For example, with three entries, buttons 1 to 3 update while 4 and 5 stay
            // as they were.
            try
            {
                Target1Button.Content = MainViewModel.ConnectionTargetList[0].TargetName;
                Target2Button.Content = MainViewModel.ConnectionTargetList[1].TargetName;
                Target3Button.Content = MainViewModel.ConnectionTargetList[2].TargetName;
                Target4Button.Content = MainViewModel.ConnectionTargetList[3].TargetName;
                Target5Button.Content = MainViewModel.ConnectionTargetList[4].TargetName;
            }
            catch { }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            MainViewModel.RemoveControl(this);
        }

        public DelegateCommand<string> ClickConnectionTarget
        {
            // The command is built on first read and the same instance is returned after that.
            get { return _ClickConnectionTarget = _ClickConnectionTarget ?? new DelegateCommand<string>(ChangeConnectionTarget); }
        }

        /// <summary>
        /// SettingType is the command parameter. It is parsed as the slot number for the settings
        /// control, so a non-numeric value throws, is swallowed, and nothing opens.
        /// </summary>
        private void ChangeConnectionTarget(string SettingType)
        {
            try
            {
                UctlSettingConnectionTarget uctlSettingConnectionTarget = new UctlSettingConnectionTarget();
                uctlSettingConnectionTarget.Initialize(MainViewModel, this, int.Parse(SettingType));
                MainViewModel.AddControl(uctlSettingConnectionTarget);
            }
            catch { }
        }
    }
}
