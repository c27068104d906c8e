/*
 * Shows a message box inside the main page and waits for the user's answer. ShowDialogAsync sets
 * the title, text and buttons on the UI thread and adds the control through the view model. It
 * then polls a close flag every 100 ms until a button click, a switch to Record display, a
 * control-mode change or CloseDialogAsync sets it. Finally it removes the control and returns the
 * stored result. The constructor subscribes to view-model and record-parameter events, and Dispose
 * unsubscribes them.
 */
using System;
using Windows.UI.Xaml.Controls;
using Omniace.ViewModels;
using Windows.UI.Xaml;
using System.Threading.Tasks;
using System.ComponentModel;
using Omniace.Models;

// The User Control item template is documented at https://go.microsoft.com/fwlink/?LinkId=234236

namespace Omniace.UserControls
{
    public sealed partial class UctlDialogBox : UserControl, IDisposable
    {
        public MainPageViewModel ViewModel;
        public string Title { get; set; }
        public string Text { get; set; }

        public UctlDialogBox(MainPageViewModel viewModel)
        {
            this.InitializeComponent();

            //指定DataContext
            ViewModel = viewModel;
            this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Any control-mode change cancels the dialog. This handler is detached again in
            // Dispose.
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public enum Buttons { OK, OKCancel, None };
        public enum DialogResult { OK, Cancel };
        /// <summary>
        /// result and closeFlag are written by the click handlers on the UI thread and read by
        /// ShowDialogAsync after its polling loop.
        /// </summary>
        private DialogResult result;
        private bool closeFlag;
        public async Task<DialogResult> ShowDialogAsync(string title, string text, Buttons buttons = Buttons.OK, bool cancelAtRecord = false)
        {
            // Set before the UI work, so ViewModel_PropertyChanged already sees it once the dialog
            // is visible.
            this.CancelAtRecord = cancelAtRecord;
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, delegate
            {
                this.Title = title;
                this.Text = text;
                UpdateButtonVisible(buttons);

                ViewModel.AddControl(this);
                this.Focus(FocusState.Programmatic);
                // Reset after the control is shown, so a flag left true by an earlier call does
                // not end this wait at once.
                this.closeFlag = false;
            });

            // The wait runs on the thread pool, so the UI thread stays free to handle the clicks
            // that end it. A close is noticed within about 100 ms.
            await Task.Run(async () => {
                while (!this.closeFlag)
                {
                    await Task.Delay(100);
                };
            });

            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, delegate
            {
                ViewModel.RemoveControl(this);
            });

            // If only CloseDialogAsync ended the wait, result keeps its earlier value, which is OK
            // on a fresh instance because OK is the enum's zero value.
            return this.result;
        }
        private bool CancelAtRecord;

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case nameof(ViewModel.GUIDisplayState):
                    // Cancels only when the caller asked for it through cancelAtRecord and the
                    // display has switched to Record.
                    if ((ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record) && (this.CancelAtRecord))
                    {
                        //処理中にRecord表示になったらこの画面をキャンセル状態で閉じる
                        CancelButton_Click(null, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// The new mode is not checked; every change closes the dialog as Cancel, marshalled to the
        /// UI thread.
        /// </summary>
        private async Task ControlModeChange(RA3100RecordParameter.ControlModeEnum controlMode)
        {
            await base.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, delegate
            {
                CancelButton_Click(null, null);
            });
        }

        private bool _disposed = false;
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            result = DialogResult.Cancel;
            closeFlag = true;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            result = DialogResult.OK;
            closeFlag = true;
        }

        private void Dispose(bool disposing)
        {
            // A second call does nothing, so handlers are detached only once.
            if (this._disposed)
                return;
            if (disposing && this.ViewModel != null)
            {
                this.ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= ControlModeChange;
            }
            this._disposed = true;
            return;
        }

        /// <summary>
        /// ボタン表示をダイアログの引数に合わせて更新する
        /// </summary>
        /// <param name="buttons"></param>
        private void UpdateButtonVisible(Buttons buttons)
        {
            // With OK, Button1 is the OK button. With OKCancel, Button1 becomes Cancel and Button2
            // becomes OK. With None, both are hidden, and only events or CloseDialogAsync can
            // close the dialog.
            switch (buttons)
            {
                case Buttons.OK:
                    this.Button1.Content = ViewModel.DialogBoxOKBtnText;
                    this.Button1.Visibility = Visibility.Visible;
                    this.Button1.Click += OkButton_Click;
                    this.Button2.Visibility = Visibility.Collapsed;
                    break;
                case Buttons.OKCancel:
                    this.Button1.Content = ViewModel.DialogBoxCancelBtnText;
                    this.Button1.Visibility = Visibility.Visible;
                    this.Button1.Click += CancelButton_Click;
                    this.Button2.Content = ViewModel.DialogBoxOKBtnText;
                    this.Button2.Visibility = Visibility.Visible;
                    this.Button2.Click += OkButton_Click;
                    break;
                case Buttons.None:
                    this.Button1.Visibility = Visibility.Collapsed;
                    this.Button2.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// 外部からこの UserControl を強制的に閉じる
        /// </summary>
        /// <returns></returns>
        public async Task CloseDialogAsync()
        {
            // Any exception from the dispatcher call is caught and ignored, so callers can request
            // a close without handling failures.
            try
            {
                await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, delegate
                {
                    ViewModel.RemoveControl(this);
                    this.closeFlag = true;
                });
            }
            catch
            { };
        }
    }
}
