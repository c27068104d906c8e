/*
 * Keeps a user feed-setting button enabled except while the main view model's display state is
 * Replay, and supplies the command that opens the user paper feed dialog. Initialize must run
 * first: it stores the main view model and subscribes to its PropertyChanged, and both the handler
 * and the command read that stored reference.
 */
using Omniace.UserControls;
using Prism.Commands;
using System.ComponentModel;
using Windows.System;

namespace Omniace.ViewModels
{
    public class UctlSettingSamplingTimeViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        #region フィールド
        private MainPageViewModel mainVM;
        #endregion
        /// <summary>
        /// 任意送り設定ボタンの有効無効
        /// </summary>
        public bool UserBtnIsEnabled
        {
            get => _UserBtnIsEnabled;
            set => SetProperty(ref _UserBtnIsEnabled, value);
        }
        /// <summary>
        /// Starts true, so the button stays enabled until the first GUIDisplayState change
        /// notification arrives, because Initialize does not read the current state.
        /// </summary>
        private bool _UserBtnIsEnabled = true;

        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            mainVM = mainPageViewModel;

            mainVM.PropertyChanged += this.MainVM_PropertyChanged;
        }

        /// <summary>
        /// MainVMのGUIDisplayStateの変更を受けてロック
        /// </summary>
        private void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Notifications for every other property name are ignored.
                case nameof(mainVM.GUIDisplayState):
                    // GUIモードがリプレイ表示ならボタンを無効に
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay)
                    {
                        UserBtnIsEnabled = false;
                    }
                    else UserBtnIsEnabled = true;
                    break;
            }
        }
        #region コマンド
        private DelegateCommand<string> _UserBtnClickCommand;
        /// <summary>
        /// 変更ボタンが押された場合の処理をするコマンドをセットし、インスタンスを返す
        /// </summary>
        public DelegateCommand<string> UserBtnClickCommand
        {
            // Created lazily on first access, and the same instance is returned afterwards.
            get => _UserBtnClickCommand ?? (_UserBtnClickCommand = new DelegateCommand<string>(ExecuteUserBtnClickCommand));
        }

        /// <summary>
        /// 変更ボタンが押された場合の処理
        /// </summary>
        /// <param name="parameter">変更に続く添え字</param>
        private void ExecuteUserBtnClickCommand(string parameter)
        {
            // A non-numeric parameter such as "x" does nothing; "2" opens the dialog with index 2
            // and the display state current at the time of the click.
            if (int.TryParse(parameter, out int i))
            {
                UctlSettingUserPaperFeed userSettingFeedDialog
                    = new UctlSettingUserPaperFeed(mainVM, i, mainVM.GUIDisplayState);
                userSettingFeedDialog.OpenDialog();
            }
        }
        #endregion
    }
}
