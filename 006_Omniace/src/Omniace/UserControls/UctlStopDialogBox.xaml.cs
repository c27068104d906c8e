/*
 * Shows a modal-style progress dialog by adding this control to the main view model and waits for
 * it to be closed, either by the user pressing its Stop or Cancel button or by the caller calling
 * CloseDialog. ShowDialogProc fills the nested view model on the UI dispatcher and resets the
 * shared CloseFlag and Result. ShowDialogAsync then polls CloseFlag until it becomes true and
 * returns Result. Button_Click and CloseDialog are the two ways to set CloseFlag. Initialize must
 * run before any other call, since the show, close and text methods all use ViewModel or
 * MainViewModel.
 */
namespace Omniace.UserControls
{
    using System;
    using System.Threading.Tasks;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;

    using Prism.Windows.Mvvm;

    using Omniace.ViewModels;

    public sealed partial class UctlStopDialogBox : UserControl
    {
        #region ViewModel

        /// <summary>
        /// Holds the values the dialog shows; each setter goes through Prism's SetProperty, which
        /// raises PropertyChanged only when the new value differs from the stored one.
        /// </summary>
        public class UctlStopDialogBoxViewModel : ViewModelBase
        {
            private string _Title;
            public string Title
            {
                set { SetProperty(ref this._Title, value); }
                get { return this._Title; }
            }

            private string _Text;
            public string Text
            {
                set { SetProperty(ref this._Text, value); }
                get { return this._Text; }
            }

            private bool _CancelIsEnable;
            public bool CancelIsEnable
            {
                set { SetProperty(ref this._CancelIsEnable, value); }
                get { return this._CancelIsEnable; }
            }

            /// <summary>
            /// Starts true, which matches the default used by the shorter ShowDialog and
            /// ShowDialogAsync overloads.
            /// </summary>
            private bool _IsIndeterminate = true;
            public bool IsIndeterminate
            {
                set { SetProperty(ref this._IsIndeterminate, value); }
                get { return this._IsIndeterminate; }
            }

            private string _DetaileItemText;
            public string DetaileItemText
            {
                set { SetProperty(ref this._DetaileItemText, value); }
                get { return this._DetaileItemText; }
            }

            private string _DetaileElementText;
            public string DetaileElementText
            {
                set { SetProperty(ref this._DetaileElementText, value); }
                get { return this._DetaileElementText; }
            }

            /// <summary>
            /// Set only by ShowDialogProc, from the combination of its isIndeterminate and
            /// isViewDetaileText arguments.
            /// </summary>
            private Visibility _DetaileTextVisibility;
            public Visibility DetaileTextVisibility
            {
                set { SetProperty(ref this._DetaileTextVisibility, value); }
                get { return this._DetaileTextVisibility; }
            }
        }


        #endregion

        #region 変数

        public MainPageViewModel MainViewModel;
        public UctlStopDialogBoxViewModel ViewModel;
        /// <summary>
        /// Reset to OK on every show, and changed to Cancel only by Button_Click.
        /// </summary>
        public UctlDialogBox.DialogResult Result { get; private set; }
        /// <summary>
        /// Shared between the polling loop, the button handler and CloseDialog; true means the wait
        /// in ShowDialogAsync may finish.
        /// </summary>
        private bool CloseFlag;

        #endregion

        #region 型

        public enum Buttons
        {
            Stop,
            Cancel,
        }

        #endregion

        #region コンストラクタ

        public UctlStopDialogBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Both fields stay null until this runs, so calling any show, close or set method first
        /// would fail when it dereferences them.
        /// </summary>
        public void Initialize(MainPageViewModel mainViewModel)
        {
            MainViewModel = mainViewModel;
            ViewModel = new UctlStopDialogBoxViewModel();
        }

        #endregion

        #region パブリック関数

        /// <summary>
        /// ダイアログを表示する(asyncで実行すれば、ダイアログが閉じられるまで制御が戻ってこない)。
        /// </summary>
        public async Task<UctlDialogBox.DialogResult> ShowDialogAsync(string inTitle, string inText, Buttons button)
        {
            // Uses an indeterminate bar and hides the detail text.
            return await this.ShowDialogAsync(inTitle, inText, button, true, false);
        }
        /// <summary>
        /// ダイアログを表示する(asyncで実行すれば、ダイアログが閉じられるまで制御が戻ってこない)。
        /// </summary>
        public async Task<UctlDialogBox.DialogResult> ShowDialogAsync(string inTitle, string inText, Buttons button, bool isIndeterminate, bool isViewDetaileText)
        {
            // Awaiting this first means CloseFlag has already been reset to false before the
            // polling loop reads it, so a reused dialog does not return at once.
            await this.ShowDialogProc(inTitle, inText, button, isIndeterminate, isViewDetaileText);

            // The wait runs on the thread pool and checks the flag every 100 ms, so the result
            // comes back up to about 100 ms after the dialog is closed.
            await Task.Run(async () =>
            {
                // 閉じられるまで待つ。
                while (!this.CloseFlag)
                {
                    await Task.Delay(100);
                }
            });

            return this.Result;
        }
        /// <summary>
        /// ダイアログを表示する(非同期で一つできるため使用注意)。
        /// </summary>
        public void ShowDialog(string inTitle, string inText, Buttons button)
        {
            this.ShowDialog(inTitle, inText, button, true, false);
        }
        /// <summary>
        /// ダイアログを表示する(非同期で一つできるため使用注意)。
        /// </summary>
        public void ShowDialog(string inTitle, string inText, Buttons button, bool isIndeterminate, bool isViewDetaileText)
        {
            // The task is discarded, so this returns before the dispatcher has applied the
            // settings, and no result is delivered; the caller ends the dialog with CloseDialog.
            _ = this.ShowDialogProc(inTitle, inText, button, isIndeterminate, isViewDetaileText);
        }

        /// <summary>
        /// 停止ボタン・中止ボタンのクリックイベント。
        /// </summary>
        /// <param name="sender">ボタンのインスタンス</param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The button sets Cancel and ends the wait but does not remove the control; the caller
            // is left to call CloseDialog, which keeps that result.
            this.Result = UctlDialogBox.DialogResult.Cancel;
            this.CloseFlag = true;
            // ShowDialogProc sets this back to true on the next show.
            this.ViewModel.CancelIsEnable = false;
        }

        /// <summary>
        /// ダイアログを閉じる。
        /// </summary>
        public async void CloseDialog()
        {
            // Dispatching lets this be called from any thread; being async void, it returns before
            // the control is actually removed and cannot be awaited.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                // CloseDialog reports OK only when the button has not already set Cancel.
                if (!this.CloseFlag)
                {
                    this.Result = UctlDialogBox.DialogResult.OK;
                }
                this.CloseFlag = true;
                this.MainViewModel.RemoveControl(this);
            });
        }
        /// <summary>
        /// ダイアログに表示するテキストを設定する。
        /// </summary>
        /// <param name="inText">表示したい文字列</param>
        public void SetText(string inText)
        {
            this.ViewModel.Text = inText;
        }
        /// <summary>
        /// プログレスバーの最大と最小をセット。
        /// </summary>
        /// <param name="max">プログレスバーの最大値</param>
        /// <param name="min">プログレスバーの最小値</param>
        public void SetProgressMaxMin(double max, double min)
        {
            // These progress setters write to the control directly rather than through the
            // Dispatcher, unlike ShowDialogProc and CloseDialog.
            this.progressBar.Maximum = max;
            this.progressBar.Minimum = min;
        }
        /// <summary>
        /// プログレスバーの値をセット。
        /// </summary>
        /// <param name="value">プログレスバーの値</param>
        public void SetProgressValue(double value)
        {
            this.progressBar.Value = value;
        }
        /// <summary>
        /// プログレスバーの詳細のアイテム名をセット。
        /// </summary>
        /// <param name="text">セットする文字</param>
        public void SetProgressDetaileItemText(string text)
        {
            this.ViewModel.DetaileItemText = text;
        }
        /// <summary>
        /// プログレスバーの詳細の要素名をセット。
        /// </summary>
        /// <param name="text">セットする文字</param>
        public void SetProgressDetaileElementText(string text)
        {
            this.ViewModel.DetaileElementText = text;
        }

        #endregion

        #region プライベート関数

        /// <summary>
        /// ダイアログを表示する(非同期で一つできるため使用注意)。
        /// </summary>
        private async Task ShowDialogProc(string inTitle, string inText, Buttons button, bool isIndeterminate, bool isViewDetaileText)
        {
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                this.ViewModel.Title = inTitle;
                this.ViewModel.Text = inText;
                this.ViewModel.CancelIsEnable = true;
                // Only the button matching the argument is shown: Buttons.Stop shows StopBtn and
                // collapses CancelBtn, and Buttons.Cancel does the opposite.
                this.StopBtn.Visibility = button == Buttons.Stop ? Visibility.Visible : Visibility.Collapsed;
                this.CancelBtn.Visibility = button == Buttons.Cancel ? Visibility.Visible : Visibility.Collapsed;
                this.ViewModel.IsIndeterminate = isIndeterminate;
                // Details appear only for a determinate bar: isIndeterminate false with
                // isViewDetaileText true gives Visible, while isIndeterminate true gives Collapsed
                // whatever the second flag is.
                this.ViewModel.DetaileTextVisibility = !isIndeterminate & isViewDetaileText ? Visibility.Visible : Visibility.Collapsed;
                this.MainViewModel.AddControl(this);
                this.Visibility = Visibility.Visible;
                // Clearing the flag and resetting Result lets the same instance be shown again
                // after an earlier close.
                this.CloseFlag = false;
                this.Result = UctlDialogBox.DialogResult.OK;
            });
        }

        #endregion
    }
}
