/*
 * Backs a dialog that resets the remaining paper length to either 30 m or 200 m. The constructor
 * subscribes to two sources on the main view model: its PropertyChanged event and the record
 * parameter's control mode change event. Both subscriptions stay active until ClickCloseBtn runs.
 * The close can come from the close button, from the display state switching to Record, or from
 * any control mode change. Closing sets CloseBtnChecked and removes both handlers. Each reset
 * button first sets mainVM.PaperSize and then awaits ResetPaperRemainingAsync on the main view
 * model.
 */
using Prism.Windows.Mvvm;
using System;
using System.ComponentModel;
using Windows.UI.Core;

namespace Omniace.ViewModels
{
    internal class UctlPaperRemainingResetDialogViewModel : ViewModelBase
    {
        public enum PaperTypeEnum
        {
            L30m,
            L200m
        }
        //------------------------------------
        // クラス変数宣言
        //------------------------------------
        /// <summary>
        /// MainPageViewModelクラス
        /// </summary>
        MainPageViewModel mainVM;
        /// <summary>
        /// CoreDispatcherクラス
        /// </summary>
        CoreDispatcher dispatcher;
        //------------------------------------
        // バインド変数宣言
        //------------------------------------
        /// <summary>
        /// 紙折り種別
        /// </summary>
        private PaperTypeEnum _PaperType;
        /// <summary>
        /// 紙折り種別
        /// </summary>
        public PaperTypeEnum PaperType
        {
            get { return _PaperType; }
            set { SetProperty(ref _PaperType, value); }
        }
        /// <summary>
        /// 閉じるボタンが押されたか
        /// </summary>
        private bool _CloseBtnChecked;
        /// <summary>
        /// 閉じるボタンが押されたか
        /// </summary>
        public bool CloseBtnChecked
        {
            // Set to true only by ClickCloseBtn and never set back to false here, so once closed
            // the dialog stays marked as closed.
            get { return _CloseBtnChecked; }
            set { SetProperty(ref _CloseBtnChecked, value); }
        }
        //------------------------------------
        // コンストラクタ
        //------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mainPageViewModel">MainPageViewModelクラス</param>
        public UctlPaperRemainingResetDialogViewModel(MainPageViewModel mainPageViewModel, CoreDispatcher dispatcher)
        {
            // MainView情報クラスのポイント
            this.mainVM = mainPageViewModel;
            // dispatcherクラスのポイント
            this.dispatcher = dispatcher;

            // 閉じるボタンのフラグをfalseで初期化
            this.CloseBtnChecked = false;

            // 指示状態の変更を監視
            mainVM.PropertyChanged += MainViewModel_PropertyChanged;
            // 運行状態のモード切り替え要求を監視
            mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
        }
        //------------------------------------
        // バインドメソッド
        //------------------------------------
        /// <summary>
        /// [30m]ボタンクリック処理
        /// </summary>
        public async void ClickResetLength30m()
        {
            // PaperSize is assigned before the reset is awaited, so the value 30000 is already in
            // place when ResetPaperRemainingAsync runs.
            mainVM.PaperSize = 30000L;
            await ResetPaperLength();
        }
        /// <summary>
        /// [200m]ボタンクリック処理
        /// </summary>
        public async void ClickResetLength200m()
        {
            // The same ordering applies here, with a value of 200000 for the 200 m button.
            mainVM.PaperSize = 200000L;
            await ResetPaperLength();
        }
        /// <summary>
        /// 閉じるボタンクリック処理
        /// </summary>
        public void ClickCloseBtn()
        {
            // 閉じるボタンのフラグをtrueに
            this.CloseBtnChecked = true;
            // 指示状態の変更の監視を停止
            mainVM.PropertyChanged -= MainViewModel_PropertyChanged;
            // 運行状態のモード切り替え要求の監視を停止
            mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
        }
        //------------------------------------
        // PropertyChangedイベントハンドラ
        //------------------------------------
        /// <summary>
        /// 指示状態の変更を監視
        /// </summary>
        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only GUIDisplayState is watched, and the dialog closes only when it becomes Record.
            // All other property names are ignored.
            switch (e.PropertyName)
            {
                case "GUIDisplayState":
                    // 指示状態の時に
                    if (mainVM.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) ClickCloseBtn();
                    break;
                default:
                    break;
            }
        }
        //------------------------------------
        // 運行状態の変更コールバック処理
        //------------------------------------
        /// <summary>
        /// 運行状態の変更処理
        /// </summary>
        /// <param name="controlMode">ControlModeEnum</param>
        private async System.Threading.Tasks.Task ControlModeChange(Models.RA3100RecordParameter.ControlModeEnum controlMode)
        {
            // The controlMode value is not examined, so any mode change closes the dialog.
            // ClickCloseBtn is queued on the stored dispatcher, which means the CloseBtnChecked
            // change is raised on that dispatcher's thread.
            await dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                () =>
                {
                    // If both events fire, ClickCloseBtn can run twice. Removing a handler that is
                    // already gone does nothing, so the second call only sets the flag again.
                    ClickCloseBtn();
                });
        }
        /// <summary>
        /// 紙残量をリセット
        /// </summary>
        private async System.Threading.Tasks.Task ResetPaperLength()
        {
            // 紙残量をリセット
            await mainVM.ResetPaperRemainingAsync();
        }
    }
}
