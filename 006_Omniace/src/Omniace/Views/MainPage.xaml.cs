/*
 * Code-behind for the main page: it sets up a custom title bar, connects the view model's Prism
 * events for dialog and expand popups, and loads the settings files once the view model reports
 * that RA3100 initialization has finished. In Standalone mode a 30-second timer checks the
 * App.InitializeSequence flags, shows a blocking error dialog and writes BootStatus 0 while any
 * flag is missing, then writes BootStatus 1 and stops once all are set. The mouse wheel is turned
 * into jog-dial rotation events. On a close request the page takes over shutdown. In Viewer mode
 * the static ConfirmClose saves GUI settings through delegates captured from the view model,
 * copies a parameter file, and then exits.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Converters;
using Omniace.Models;
using Omniace.UserControls;
using Omniace.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Windows.ApplicationModel.Core;
using Windows.Foundation;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Core.Preview;
using Windows.UI.Input;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Shapes;
using Windows.UI.Xaml.Data;
using Prism.Events;
using System.Threading;
using System.Timers;
using Prism.Commands;
using static Omniace.Models.Constant;
using Windows.System;
using System.Security;


// 空白ページのアイテム テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234238 を参照してください

namespace Omniace.Views
{
    /// <summary>
    /// それ自体で使用できる空白ページまたはフレーム内に移動できる空白ページ。 
    /// </summary>
    public sealed partial class MainPage : Page
    {
        /// <summary>
        /// Created with the page but only initialized and checked once the RA3100 initialization
        /// handler runs.
        /// </summary>
        private UctlSettingSerialNumber SerialNumberDialog = new UctlSettingSerialNumber();

        /// <summary>
        /// Static copies of the view model's save methods, assigned in the constructor, so the
        /// static ConfirmClose can save without a page instance; ConfirmClose relies on a MainPage
        /// having been constructed first.
        /// </summary>
        private static Func<StorageFolder, Task> SaveGUISettingDisplayFile;
        private static Func<Task> SaveGUIMonitorFile;
        private static Func<StorageFolder, Task> SaveGUIUnitOtherFile;
        private static Func<StorageFolder, Task> SaveGUIViewerFile;

        /// <summary>
        /// Callback supplied with the latest expand request; RemoveExpandControl invokes it once
        /// and then clears it.
        /// </summary>
        private System.Action ExpandControlRemovedAction;
        /// <summary>
        /// Interval of 30000 ms; a System.Timers.Timer raises Elapsed on a thread-pool thread and
        /// repeats until stopped, which is why the handler goes through the Dispatcher for UI work.
        /// </summary>
        private System.Timers.Timer StartUpCheckTimer = new System.Timers.Timer(30000);



        /// <summary>
        /// Null when DataContext is not a MainPageViewModel; the constructor dereferences it right
        /// after InitializeComponent, so the DataContext must be set by then.
        /// </summary>
        public MainPageViewModel ViewModel
        {
            // Read from DataContext on every access rather than cached, so it always reflects the
            // current DataContext.
            get { return this.DataContext as MainPageViewModel; }
        }

        /// <summary>
        /// メインページの初期化
        /// </summary>
        public MainPage()
        {
            //起動時のチェック
            if (App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                //起動後にUIF接続チェック開始
                StartUpCheckTimer.Elapsed += StartUpCheckTimer_Elapsed;
                // Started before the UI is built; the first Elapsed would come 30 s later, but the
                // initialization handler also calls the handler directly to run the check at once.
                StartUpCheckTimer.Start();
            }
            // Named elements such as AppTitleBar, MainFrame and MenuBtn exist only after this
            // call, so all code that touches them follows it.
            this.InitializeComponent();
            ///タイトルバー
            CoreApplicationViewTitleBar coreTitleBar = CoreApplication.GetCurrentView().TitleBar;
            // Extending the view into the title bar lets AppTitleBar draw there; SetTitleBar below
            // makes it the drag region.
            coreTitleBar.ExtendViewIntoTitleBar = true;
            // Sized once now; later inset or height changes arrive through LayoutMetricsChanged.
            UpdateTitleBarLayout(coreTitleBar);
            Window.Current.SetTitleBar(AppTitleBar);
            coreTitleBar.LayoutMetricsChanged += CoreTitleBar_LayoutMetricsChanged;                 
            // Keeps AppTitleBar shown or hidden in step with the system title bar.
            coreTitleBar.IsVisibleChanged += CoreTitleBar_IsVisibleChanged;
           
            // In Standalone mode the title-bar row is collapsed to zero height and the
            // menu button is disabled.
            if(App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                //プロファイラから開いた場合など想定
                MainFrame.RowDefinitions[0].Height = new GridLength(0);
                // Menu button is disabled together with the collapsed first row.
                MenuBtn.IsEnabled = false;
            }

            // The true argument makes Prism hold a strong reference to the handler, so the
            // subscription lives as long as the event aggregator.
            ViewModel.AddDialogControlRequest.GetEvent<PubSubEvent<Control>>().Subscribe(AddDialogControl, true);
            ViewModel.RemoveDialogControlRequest.GetEvent<PubSubEvent<Control>>().Subscribe(RemoveDialogControl, true);

            // Uses the custom AddExpandControlEvent payload carrying the base control, the new
            // control, the arrangement and the removal callback.
            ViewModel.AddExpandControlRequest.GetEvent<UctlExPandButton.AddExpandControlEvent>().Subscribe(AddExpandControl);
            ViewModel.RemoveExpandControlRequest.GetEvent<PubSubEvent>().Subscribe(RemoveExpandControl, true);

            // The page's dispatcher is handed on so the view model and its helpers can marshal
            // work to the UI thread; ComRACentral gets it only if it exists.
            ViewModel.Dispatcher = this.Dispatcher;
            ViewModel.MainControl.ComRACentral?.Dispatcher = this.Dispatcher;
            ViewModel.PortableStorageManager.Dispatcher = this.Dispatcher;


            // The child controls and settings loads wait for this event, because they need a fully
            // initialized RA3100.
            ViewModel.RA3100FinishedInitialization += ViewModel_RA3100FinishedInitialization;

            // Captured here for ConfirmClose, which is static.
            SaveGUISettingDisplayFile = ViewModel.SaveGUISettingDisplayFile;
            SaveGUIMonitorFile = ViewModel.SaveGUIMonitorFile;
            SaveGUIUnitOtherFile = ViewModel.SaveGUIUnitOterFile;
            SaveGUIViewerFile = ViewModel.SaveGUISettingViewerFile;

            // Sets the MainPage bit last, so an exception earlier in the constructor leaves it
            // clear and the startup check lists MainPage as missing.
            App.InitializeSequence |= App.InitializeSequenceFlag.MainPage;
        }

        /// <summary>
        /// Re-applies the layout whenever the system insets or title bar height change.
        /// </summary>
        private void CoreTitleBar_LayoutMetricsChanged(CoreApplicationViewTitleBar sender, object args)
        {
            // Forwards the sender so the same sizing code serves both first setup and later
            // changes.
            UpdateTitleBarLayout(sender);
        }

        /// <summary>
        /// Pads the left and right columns by the system overlay insets so title content stays
        /// clear of the caption buttons, matches the bar height, and re-applies the button colour
        /// scheme on every call.
        /// </summary>
        private void UpdateTitleBarLayout(CoreApplicationViewTitleBar coreTitleBar)
        {
            // Update title bar control size as needed to account for system size changes.

            //アプリケーションの左端に配置するタイトル バー コンテンツの幅 (この使用範囲には、システムのドラッグ、ウィンドウ コントロール、コールバックとは異なり、
            //正確なソースが使用されることが重要です。)
            LeftPaddingColumn.Width = new GridLength(coreTitleBar.SystemOverlayLeftInset);

            //アプリケーションの右端に配置するタイトル バー コンテンツの幅 (ただし、システムのドラッグ、ウィンドウ コントロール、コールバックは除く)
            RightPaddingColumn.Width = new GridLength(coreTitleBar.SystemOverlayRightInset);

            //タイトルバーの高さ
            AppTitleBar.Height = coreTitleBar.Height;
            // This is the ApplicationView title bar, which owns the caption button colours, not
            // the CoreApplicationView bar used above for sizing.
            var coreApplicationViewTitleBar = ApplicationView.GetForCurrentView().TitleBar;          
            coreApplicationViewTitleBar.ButtonBackgroundColor = Colors.Black;
            coreApplicationViewTitleBar.ButtonForegroundColor = Colors.White;


            // Hover background is an opaque dark grey (RGB 25,25,25), just lighter than the black
            // normal background.
            coreApplicationViewTitleBar.ButtonHoverBackgroundColor = new Color { A = 255, R = 25, G = 25, B = 25 };
            coreApplicationViewTitleBar.ButtonHoverForegroundColor = Colors.White;

            //タイトルバーのコントロールに使用される背景色（非アクティブ）
            coreApplicationViewTitleBar.ButtonInactiveBackgroundColor = Colors.Black;
            // Inactive buttons keep a black background with grey glyphs.
            coreApplicationViewTitleBar.ButtonInactiveForegroundColor = Colors.Gray;

            //タイトルバーのコントロールに使用される背景色（押下直後）
            coreApplicationViewTitleBar.ButtonPressedBackgroundColor = Colors.DarkGray;
            // Pressed state inverts contrast with a dark grey background and white glyph.
            coreApplicationViewTitleBar.ButtonPressedForegroundColor = Colors.White;
        }

        /// <summary>
        /// Mirrors the system title bar's visibility onto AppTitleBar.
        /// </summary>
        private void CoreTitleBar_IsVisibleChanged(CoreApplicationViewTitleBar sender, object args)
        {
            // IsVisible comes from the system title bar that raised the event.
            if (sender.IsVisible)
            {
                AppTitleBar.Visibility = Visibility.Visible;
            }
            else
            {
                // Collapsed rather than hidden, so the element takes no layout space.
                AppTitleBar.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Runs once RA3100 initialization is done: it gives the view model to every child control,
        /// hooks footer and wheel events, loads settings files in a fixed awaited order, then
        /// initializes Yt, checks the serial number, subscribes to the UIF-unconnected event and
        /// reveals the page.
        /// </summary>
        private async void ViewModel_RA3100FinishedInitialization(object sender, MainPageViewModel.RA3100FinishedInitializationEventArgs e)
        {
            // Every child control gets the same view model before any settings file is loaded.
            Setting.Initialize(ViewModel);
            SideDigital.Initialize(ViewModel);
            SideMenuTgr.Initialize(ViewModel);
            SideMenuTools.Initialize(ViewModel);
            // Initiarize is this control's method name as it stands.
            SideMenuCh.Initiarize(ViewModel);
            SideMenu.Initialize(ViewModel);
            Xy.Initialize(ViewModel);
            XyChSetting.Initialize(ViewModel);
            RecordDataSelect.Initialize(ViewModel);
            Fft.Initialize(ViewModel);
            FftSetting.Initialize(ViewModel);
            ChSelect.Initialize(ViewModel);
            ThumbnailChSelect.Initialize(ViewModel);
            FooterCustom.FooterCustomViewModel.Initialize(ViewModel);
            DivSecSelect.Initialize(ViewModel);
            FooterThumbnail.Initialize(ViewModel);
            FooterCursor.Initialize(ViewModel);
            // These handlers are hooked here rather than in the constructor, after the footer
            // controls have their view model.
            FooterMenu.btmToggleButton1.Click += BtmToggleButton1_Click;
            FooterThumbnail.FootermenuThumbnailChangeBtn.Click += FootermenuThumbnailChangeBtn_Click;
            // Wheel input anywhere over MainFrame feeds the jog dial.
            MainFrame.PointerWheelChanged += MainFramePointerWheelChanged;

            // Each load is awaited, so files are read strictly one after another in this order,
            // from SettingFolder with ParameterFolder passed as well.
            await ViewModel.LoadRAFile(ViewModel.SettingFolder, ViewModel.ParameterFolder);
            // The RA file is loaded first, then the display, monitor and unit-other settings.
            await ViewModel.LoadGUISettingDisplayFile(ViewModel.SettingFolder, 1, ViewModel.ParameterFolder);
            await ViewModel.LoadGUIMonitorFile(ViewModel.SettingFolder, ViewModel.ParameterFolder);
            // These four loads run in every mode; the branch below adds mode-specific files.
            await ViewModel.LoadGUIUnitOtherFile(ViewModel.SettingFolder, ViewModel.ParameterFolder);
            //Viewer(1) or Omnilyzer(2)
            if(App.UIFMode.Mode == UIFMode.mode.Standalone)
            {
                // The device watch reads the SD card ID from the parameter folder, which the view
                // model sets up only after this page is built, so it starts here.
                ViewModel.PortableStorageManager.StartDeviceWatch(ViewModel.ParameterFolder);

                // Print, header, annotation and footer settings are Standalone-only; the header,
                // annotation and footer loaders are given their file names explicitly.
                await ViewModel.LoadGUISettingPrintFile(ViewModel.SettingFolder, 1, ViewModel.ParameterFolder);
                await ViewModel.LoadGUISettingPrintHeaderFile(ViewModel.SettingFolder, "GUISettingPrintHeader.txt", 1, ViewModel.ParameterFolder);                       
                await ViewModel.LoadGUISettingPrintAnnotationFile(ViewModel.SettingFolder, "GUISettingPrintAnnotation.txt", 1, ViewModel.ParameterFolder);
                await ViewModel.LoadGUISettingPrintFooterFile(ViewModel.SettingFolder, "GUISettingPrintFooter.txt", 1, ViewModel.ParameterFolder);            

                // Graph settings are loaded before scale settings, and both are in place before
                // the scale-initialize event fires.
                await ViewModel.GraphSetting_Monitor.LoadSettingFile(ViewModel.SettingFolder, ViewModel.ParameterFolder);
                await ViewModel.ScaleSetting_Monitor.LoadSettingFile(ViewModel.SettingFolder, ViewModel.ParameterFolder);
                // Raised only after both monitor graph and scale settings are loaded.
                ViewModel.OnScaleSettingInitializeEvent();
                // Other GUI settings load after graph and scale settings and before the channel
                // graph setup below.
                await ViewModel.LoadGUISettingOther(ViewModel.SettingFolder,1, ViewModel.ParameterFolder);
                // Builds the channel graph setting from the monitor graph settings loaded above.
                ViewModel.MainControl.RA3100.MakeChannelGraphSetting(ViewModel.GraphSetting_Monitor);
                // Communication settings load after the channel graph setup and before the digital
                // view.
                await ViewModel.LoadGUISettingCommunicationFile(ViewModel.SettingFolder, ViewModel.ParameterFolder);
                // Digital view settings load last in the Standalone branch.
                await ViewModel.DigitalView_Monitor.LoadSettingFile(ViewModel.SettingFolder, ViewModel.ParameterFolder);
                // Signals listeners only after DigitalView_Monitor holds the loaded settings.
                ViewModel.OnDigitalViewItemsUpdate();
            }
            else
            {
                // Outside Standalone mode only the viewer settings file is loaded here.
                await ViewModel.LoadGUISettingViewerFile(ViewModel.SettingFolder, ViewModel.ParameterFolder);
            }



            // Yt is initialized only after all settings files have loaded.
            Yt.Initialize(ViewModel);

            //シミュレーションモードかどうかのチェック
            SerialNumberDialog.Initialize(ViewModel);
            // Checked after Initialize has given the dialog the view model.
            SerialNumberDialog.CheckSerialNumber();

            //get値変動イベント設定
            ViewModel.MainControl.RA3100.RA3100Status.UIFUnconnectedModeEvent += RA3100Status_UIFUnconnectedModeEvent;


            // Collapsing the cover reveals the page only after loading finishes.
            MainPageHide.Visibility = Visibility.Collapsed;

            //StartUpCheckの時間更新
            if(App.UIFMode.Mode == UIFMode.mode.Standalone)
            {

                // Runs the startup check now instead of waiting for the next 30-second tick; the
                // handler ignores its arguments, so nulls are fine, and if every flag is set it
                // stops the timer.
                StartUpCheckTimer_Elapsed(null,null);
                // Applies the control mode currently held in the record parameters.
                await ViewModel.ControlModeChange(ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode);
            }
        }

        //Omniace extends
        //UIF Connect
        private bool doing_UIFUnconnectedModeEvent = false;
        /// <summary>
        /// Handles the UIF-unconnected event by closing the view; doing_UIFUnconnectedModeEvent
        /// makes a second event arriving while the first is still awaiting return at once, and
        /// finally clears the flag even if the work throws.
        /// </summary>
        private async void RA3100Status_UIFUnconnectedModeEvent(object sender, EventArgs e)
        { 
            if (doing_UIFUnconnectedModeEvent)
            {
                return;
            }
            doing_UIFUnconnectedModeEvent = true;
            try
            {
                // All steps run on the UI thread: log the reason, zero the sample values, write
                // HeadderPrintActive 0, then close the view.
                await Dispatcher?.RunTaskAsync(async () =>
                {
                    // The reason is written to the UI error file before anything is torn down.
                    await UIErrorFile.OutputText("Close for UIFUnconnectedMode");
                    //system
                    Array.Fill(ViewModel.MainControl.ComRACentral.gBMRAUIFsParameterSampleData.dVal, 0L);
                    //AQ3100
                    ViewModel.MainControl.ComRACentral.WriteUIFParameter(GBMStructure.GBMUIFParameter.HeadderPrintActive, 0);

                    // Asks the system to consolidate (close) the current view.
                    await ApplicationView.GetForCurrentView().TryConsolidateAsync();
                });
            }
            finally
            {
               
                doing_UIFUnconnectedModeEvent = false;
            }
           

        
        }
        
        /// <summary>
        /// Makes the error text reach the error file only on the first failing tick; the dialog is
        /// still rebuilt on every failing tick.
        /// </summary>
        private bool first = true;
        /// <summary>
        /// The error dialog currently shown, kept so the next tick or a later success can close and
        /// dispose it.
        /// </summary>
        private UctlDialogBox dialogBox = null;
        //UIF起動チェック
        private async void StartUpCheckTimer_Elapsed(object sender, ElapsedEventArgs e)
        {

            // Builds one "   at <description>" line per InitializeSequence flag that is not set;
            // for example, with only MainPage and ComRACentral missing, errMessage gets exactly
            // those two lines.
            string errMessage = string.Empty;
            if((App.InitializeSequence & App.InitializeSequenceFlag.App) == 0)
                {
                errMessage += $"   at {Enum2TextConverter.GetEnumDescription(App.InitializeSequenceFlag.App)}" + Environment.NewLine;
            }
            if ((App.InitializeSequence & App.InitializeSequenceFlag.MainControl) == 0)
            {
                errMessage += $"   at {Enum2TextConverter.GetEnumDescription(App.InitializeSequenceFlag.MainControl)}" + Environment.NewLine;
            }
            if ((App.InitializeSequence & App.InitializeSequenceFlag.MainPageViewModel) == 0)
            {
                errMessage += $"   at {Enum2TextConverter.GetEnumDescription(App.InitializeSequenceFlag.MainPageViewModel)}" + Environment.NewLine;
            }
            if ((App.InitializeSequence & App.InitializeSequenceFlag.MainPage) == 0)
            {
                errMessage += $"   at {Enum2TextConverter.GetEnumDescription(App.InitializeSequenceFlag.MainPage)}" + Environment.NewLine;
            }
            if ((App.InitializeSequence & App.InitializeSequenceFlag.RAPrinter) == 0)
            {
                errMessage += $"   at {Enum2TextConverter.GetEnumDescription(App.InitializeSequenceFlag.RAPrinter)}" + Environment.NewLine;
            }
            if ((App.InitializeSequence & App.InitializeSequenceFlag.ComRACentral) == 0)
            {
                errMessage += $"   at {Enum2TextConverter.GetEnumDescription(App.InitializeSequenceFlag.ComRACentral)}" + Environment.NewLine;
            }
            // A non-empty message means at least one flag is still missing.
            if (errMessage != string.Empty)
            {
                if (first)
                {
                    first = false;
                    // Header is prepended only to the text written to the error file.
                    errMessage = "System Error: InitializeSequence" + Environment.NewLine + errMessage;
                    await UIErrorFile.OutputText(errMessage);
                }
                // Any dialog left from an earlier tick is closed and disposed before a new one is
                // made, so only one error dialog exists at a time.
                // The dialog is created and BootStatus is written on the UI thread, because this
                // handler may run on a timer thread.
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    // Closes and disposes any dialog left from an earlier tick before a new one is
                    // made.
                    dialogBox?.CloseDialogAsync();
                    dialogBox?.Dispose();
                    // プロファイラから開いた場合
                    dialogBox = new UctlDialogBox(ViewModel);
                    // Collapses the cover so the page shows behind the dialog; BootStatus 0 is
                    // then written to report the failed start, while the success branch writes 1.
                    MainPageHide.Visibility = Visibility.Collapsed;
                    //AQ3100
                    ViewModel.MainControl.ComRACentral.WriteUIFParameter(GBMStructure.GBMUIFParameter.BootStatus, 0);
                });

                // RunTaskAsync is used so the awaited dialog call completes inside the dispatched
                // work.
                await Dispatcher.RunTaskAsync(async () =>
                {
                    // No buttons are offered, so the dialog stays until the next tick replaces it
                    // or all flags are set.
                    await dialogBox?.ShowDialogAsync("System Error", "Please Shutdown.", UctlDialogBox.Buttons.None, true);
                });
            }
            else
            {
                // プロファイラから開いた場合
                await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    dialogBox?.CloseDialogAsync();
                    dialogBox?.Dispose();
                    // Success: any leftover error dialog is closed and BootStatus 1 is written.
                    ViewModel.MainControl.ComRACentral.WriteUIFParameter(GBMStructure.GBMUIFParameter.BootStatus, 1);
                });
                // Stopped only on success, so the timer keeps ticking every 30 s while any flag is
                // missing.
                StartUpCheckTimer.Stop();
                StartUpCheckTimer.Close();
            }
        }

        /// <summary>
        /// Hooked in the initialization handler but has no body.
        /// </summary>
        private void FootermenuThumbnailChangeBtn_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// btmBarBtn1_Click : Menu＞＞
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtmToggleButton1_Click(object sender, RoutedEventArgs e)
        {
            //focusの設定
            DivSecSelect.crsel1.Focus(FocusState.Programmatic);
        }

        #region マウス制御
        /// <summary>
        /// マウスホイールイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainFramePointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            // Wheel delta comes in units of 120 per notch.
            int MouseWheelDelta = e.GetCurrentPoint(this).Properties.MouseWheelDelta;
            // Integer division then negation: +120 gives -1, -240 gives +2, and any delta smaller
            // than 120 in size becomes 0.
            MouseWheelDelta = MouseWheelDelta / 120 * -1;

            // Rotation is forwarded only when RA3100Event exists.
            if (ViewModel.MainControl.RA3100.RA3100Event != null)
            {
                JogdialMode mode = JogdialMode.CoarseAdjustment;
                // Holding Z while scrolling selects fine adjustment; otherwise coarse is used.
                if ((Window.Current.CoreWindow.GetKeyState(VirtualKey.Z) & CoreVirtualKeyStates.Down) == CoreVirtualKeyStates.Down)
                {

                    mode = JogdialMode.FineAdjustment;
                }
                JogdialRotationChangedEventArgs e2 = new JogdialRotationChangedEventArgs(mode, MouseWheelDelta);
                // The same rotation event is raised as for the jog dial, with the step count from
                // the wheel.
                ViewModel.MainControl.RA3100.RA3100Event.OnJogdialRotationChanged(e2);
            }
        }
        #endregion

        /// <summary>
        /// Shows DialogPanel whenever a control is added.
        /// </summary>
        private void AddDialogControl(Control ctrl)
        {
            DialogPanel.Children.Add(ctrl);
            DialogPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hides DialogPanel only after its last child is removed; removing a control that is not a
        /// child leaves the count and visibility unchanged.
        /// </summary>
        private void RemoveDialogControl(Control ctrl)
        {
            DialogPanel.Children.Remove(ctrl);
            if (DialogPanel.Children.Count == 0)
            {
                DialogPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Places e.addControl next to e.baseCpntrol inside ExpandPanel and draws a triangle
        /// pointing at the base; the first word of Arrangement is the side of the base the popup
        /// sits on, the second its alignment along that side.
        /// </summary>
        private void AddExpandControl(UctlExPandButton.AddExpandControlParameter e)
        {
            GeneralTransform tr = e.baseCpntrol.TransformToVisual(ExpandPanel);
            Rect rect = new Rect(0, 0, e.baseCpntrol.ActualWidth, e.baseCpntrol.ActualHeight);
            // rect2 is the base control's bounds in ExpandPanel coordinates, the frame every
            // margin and point below uses.
            Rect rect2 = tr.TransformBounds(rect);
            // Both the gap between base and popup and the arrow size, in pixels.
            double val = 10;

            switch (e.Arrangement)
            {
                case UctlExPandButton.ArrangementEnum.LeftTop:
                    e.addControl.HorizontalAlignment = HorizontalAlignment.Right;
                    e.addControl.VerticalAlignment = VerticalAlignment.Bottom;
                    // Example with a 1000x600 panel and base left 400, bottom 300: right margin
                    // 610 puts the popup's right edge at 390, and bottom margin 300 lines its
                    // bottom up with the base bottom.
                    e.addControl.Margin = new Thickness(0, 0, ExpandPanel.Width - rect2.Left + val, ExpandPanel.Height - rect2.Bottom);
                    break;
                case UctlExPandButton.ArrangementEnum.LeftCenter:
                    e.addControl.HorizontalAlignment = HorizontalAlignment.Right;
                    e.addControl.VerticalAlignment = VerticalAlignment.Center;
                    e.addControl.Margin = new Thickness(0, 0, ExpandPanel.Width - rect2.Left + val, 0);
                    break;
                case UctlExPandButton.ArrangementEnum.LeftBottom:
                    e.addControl.HorizontalAlignment = HorizontalAlignment.Right;
                    e.addControl.VerticalAlignment = VerticalAlignment.Top;
                    e.addControl.Margin = new Thickness(0, rect2.Top, ExpandPanel.Width - rect2.Left + val, 0);
                    break;
                case UctlExPandButton.ArrangementEnum.TopLeft:
                    e.addControl.HorizontalAlignment = HorizontalAlignment.Right;
                    e.addControl.VerticalAlignment = VerticalAlignment.Bottom;
                    // Top placements leave the gap above: bottom margin is panel height minus base
                    // top plus 10.
                    e.addControl.Margin = new Thickness(0, 0, ExpandPanel.Width - rect2.Right, ExpandPanel.Height - rect2.Top + val);
                    break;
                case UctlExPandButton.ArrangementEnum.TopCenter:
                    e.addControl.HorizontalAlignment = HorizontalAlignment.Center;
                    e.addControl.VerticalAlignment = VerticalAlignment.Bottom;
                    e.addControl.Margin = new Thickness(0, 0, 0, ExpandPanel.Height - rect2.Top + val);
                    break;
                case UctlExPandButton.ArrangementEnum.TopRight:
                    e.addControl.HorizontalAlignment = HorizontalAlignment.Left;
                    e.addControl.VerticalAlignment = VerticalAlignment.Bottom;
                    e.addControl.Margin = new Thickness(rect2.Left, 0, 0, ExpandPanel.Height - rect2.Top + val);
                    break;
                case UctlExPandButton.ArrangementEnum.RightTop:
                    e.addControl.HorizontalAlignment = HorizontalAlignment.Left;
                    e.addControl.VerticalAlignment = VerticalAlignment.Bottom;
                    // Right placements start 10 px past the base's right edge.
                    e.addControl.Margin = new Thickness(rect2.Right + val, 0, 0, ExpandPanel.Height - rect2.Bottom);
                    break;
                case UctlExPandButton.ArrangementEnum.RightCenter:
                    e.addControl.HorizontalAlignment = HorizontalAlignment.Left;
                    e.addControl.VerticalAlignment = VerticalAlignment.Center;
                    e.addControl.Margin = new Thickness(rect2.Right + val, 0, 0, 0);
                    break;
                case UctlExPandButton.ArrangementEnum.RightBottom:
                    e.addControl.HorizontalAlignment = HorizontalAlignment.Left;
                    e.addControl.VerticalAlignment = VerticalAlignment.Top;
                    e.addControl.Margin = new Thickness(rect2.Right + val, rect2.Top, 0, 0);
                    break;
                case UctlExPandButton.ArrangementEnum.BottomLeft:
                    e.addControl.HorizontalAlignment = HorizontalAlignment.Right;
                    e.addControl.VerticalAlignment = VerticalAlignment.Top;
                    // Bottom placements start 10 px below the base's bottom edge.
                    e.addControl.Margin = new Thickness(0, rect2.Bottom + val, ExpandPanel.Width - rect2.Right, 0);
                    break;
                case UctlExPandButton.ArrangementEnum.BottomCenter:
                    e.addControl.HorizontalAlignment = HorizontalAlignment.Center;
                    e.addControl.VerticalAlignment = VerticalAlignment.Top;
                    e.addControl.Margin = new Thickness(0, rect2.Bottom + val, 0, 0);
                    break;
                case UctlExPandButton.ArrangementEnum.BottomRight:
                    e.addControl.HorizontalAlignment = HorizontalAlignment.Left;
                    e.addControl.VerticalAlignment = VerticalAlignment.Top;
                    e.addControl.Margin = new Thickness(rect2.Left, rect2.Bottom + val, 0, 0);
                    break;
            }

            // For centred placements the grid is split so the cell holding the control is centred
            // on the base's midpoint. Example with width 1000: midpoint 300 makes column 0 600
            // wide, centred at 300; midpoint 700 makes column 0 400 wide and moves the control to
            // column 1, which spans 400 to 1000 and is centred at 700.
            switch (e.Arrangement)
            {
                case UctlExPandButton.ArrangementEnum.TopCenter:
                case UctlExPandButton.ArrangementEnum.BottomCenter:
                    ExpandPanelRow.Height = new GridLength(ExpandPanel.Height);
                    double halfWidth = rect2.Left + rect2.Width / 2;
                    if ((ExpandPanel.Width / 2) > halfWidth)
                    {
                        // Twice the midpoint, so the midpoint is the column's centre.
                        ExpandPanelColumn.Width = new GridLength(halfWidth * 2);
                    }
                    else if ((ExpandPanel.Width / 2) < halfWidth)
                    {
                        ExpandPanelColumn.Width = new GridLength((ExpandPanel.Width) - ((ExpandPanel.Width - halfWidth) * 2));
                        Grid.SetColumn(e.addControl, 1);
                    }
                    else
                    {
                        // Midpoint exactly at the panel centre: one full-width column.
                        ExpandPanelColumn.Width = new GridLength(ExpandPanel.Width);
                    }
                    break;
                // Same centring as above, applied to rows using the vertical midpoint.
                case UctlExPandButton.ArrangementEnum.LeftCenter:
                case UctlExPandButton.ArrangementEnum.RightCenter:
                    ExpandPanelColumn.Width = new GridLength(ExpandPanel.Width);
                    double halfHeight = rect2.Top + rect2.Height / 2;
                    if ((ExpandPanel.Height / 2) > halfHeight)
                    {
                        ExpandPanelRow.Height = new GridLength(halfHeight * 2);
                    }
                    else if ((ExpandPanel.Height / 2) < halfHeight)
                    {
                        // Row 0 shrinks so the control, moved to row 1, is centred on the base's
                        // vertical midpoint.
                        ExpandPanelRow.Height = new GridLength((ExpandPanel.Height) - ((ExpandPanel.Height - halfHeight) * 2));
                        Grid.SetRow(e.addControl, 1);
                    }
                    else
                    {
                        ExpandPanelRow.Height = new GridLength(ExpandPanel.Height);
                    }
                    break;
                // Edge-aligned placements use only margins, so row 0 and column 0 take the whole
                // panel.
                default:
                    ExpandPanelRow.Height = new GridLength(ExpandPanel.Height);
                    ExpandPanelColumn.Width = new GridLength(ExpandPanel.Width);
                    break;
            }

            // The arrow triangle, filled and outlined in one opaque colour.
            Polygon pol = new Polygon();
            PointCollection pc = new PointCollection();
            pol.Points = pc;
            pol.Stroke = new SolidColorBrush(Color.FromArgb(255, 255, 153, 0));
            pol.Fill = new SolidColorBrush(Color.FromArgb(255, 255, 153, 0));
            // Spans both rows and columns so its points, taken from rect2, stay in whole-panel
            // coordinates whatever split was applied above.
            Grid.SetRowSpan(pol, 2);
            Grid.SetColumnSpan(pol, 2);
            // Stays -1 only if Arrangement matches no case, which leaves the polygon without
            // points.
            double centerVal = -1;

            switch (e.Arrangement)
            {
                case UctlExPandButton.ArrangementEnum.LeftTop:
                case UctlExPandButton.ArrangementEnum.LeftCenter:
                case UctlExPandButton.ArrangementEnum.LeftBottom:
                    // Tip on the base's left edge at its vertical centre; for left 400, top 200
                    // and height 40 the points are (400,220), (390,210) and (390,230).
                    centerVal = rect2.Top + (e.baseCpntrol.ActualHeight / 2);
                    pc.Add(new Point(rect2.Left, centerVal));
                    pc.Add(new Point(rect2.Left - val, centerVal - val));
                    pc.Add(new Point(rect2.Left - val, centerVal + val));
                    break;
                case UctlExPandButton.ArrangementEnum.TopLeft:
                case UctlExPandButton.ArrangementEnum.TopCenter:
                case UctlExPandButton.ArrangementEnum.TopRight:
                    centerVal = rect2.Left + (e.baseCpntrol.ActualWidth / 2);
                    // Tip on the base's top edge at its horizontal centre, opening 10 px upward.
                    pc.Add(new Point(centerVal, rect2.Top));
                    pc.Add(new Point(centerVal - val, rect2.Top - val));
                    pc.Add(new Point(centerVal + val, rect2.Top - val));
                    break;
                case UctlExPandButton.ArrangementEnum.RightTop:
                case UctlExPandButton.ArrangementEnum.RightCenter:
                case UctlExPandButton.ArrangementEnum.RightBottom:
                    centerVal = rect2.Top + (e.baseCpntrol.ActualHeight / 2);
                    // Tip on the right edge, opening 10 px to the right.
                    pc.Add(new Point(rect2.Right, centerVal));
                    pc.Add(new Point(rect2.Right + val, centerVal - val));
                    pc.Add(new Point(rect2.Right + val, centerVal + val));
                    break;
                case UctlExPandButton.ArrangementEnum.BottomLeft:
                case UctlExPandButton.ArrangementEnum.BottomCenter:
                case UctlExPandButton.ArrangementEnum.BottomRight:
                    centerVal = rect2.Left + (e.baseCpntrol.ActualWidth / 2);
                    // Tip on the bottom edge, opening 10 px downward.
                    pc.Add(new Point(centerVal, rect2.Bottom));
                    pc.Add(new Point(centerVal - val, rect2.Bottom + val));
                    pc.Add(new Point(centerVal + val, rect2.Bottom + val));
                    break;
            }

            // Only the latest request's callback is kept; RemoveExpandControl clears every child
            // at once.
            ExpandControlRemovedAction = e.RemovedAction;
            ExpandPanel.Children.Add(e.addControl);
            // Added after the control, so the arrow draws on top of it.
            ExpandPanel.Children.Add(pol);
            ExpandPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Clears every child, including the arrow, hides the panel, then invokes the stored
        /// callback once and nulls it so a later removal does not call it again.
        /// </summary>
        private void RemoveExpandControl()
        {
            ExpandPanel.Children.Clear();
            ExpandPanel.Visibility = Visibility.Collapsed;
            ExpandControlRemovedAction?.Invoke();
            ExpandControlRemovedAction = null;
        }

        /// <summary>
        /// CloseRequested is hooked on Loaded so the page can take over window closing.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var currentView = SystemNavigationManagerPreview.GetForCurrentView();
           // Uses the preview navigation manager, whose CloseRequested can be marked handled.
           currentView.CloseRequested +=  MainPage_CloseRequested;
         }

        /// <summary>
        /// Marking the request handled stops the system closing the window; the app instead exits
        /// through ConfirmClose. Viewer mode first checks for changed replay data, and replay
        /// resources are disposed in every mode.
        /// </summary>
        private async void MainPage_CloseRequested(object sender, SystemNavigationCloseRequestedPreviewEventArgs e)
        {
            
            e.Handled = true;
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                await ViewModel.CheckSaiseiDataChangedDialog();
            }
            await ViewModel.FooterThumbnailforSaisei.DisposeForReplay();
            await ConfirmClose();

        }

        /// <summary>
        /// In Viewer mode saves the display, monitor, unit-other and viewer settings to
        /// LocalFolder\User, copies Parameter\RASystem.txt into User, then exits; other modes exit
        /// at once. An exception from a save skips the rest, including Exit.
        /// </summary>
        public static async Task ConfirmClose()
        {
            if (App.UIFMode.Mode == UIFMode.mode.Viewer)
            {
                await SaveGUISettingDisplayFile(await StorageFolder.GetFolderFromPathAsync(Windows.Storage.ApplicationData.Current.LocalFolder.Path + "\\User"));
                // Takes no folder; its location is chosen inside the view model.
                await SaveGUIMonitorFile();
                await SaveGUIUnitOtherFile(await StorageFolder.GetFolderFromPathAsync(Windows.Storage.ApplicationData.Current.LocalFolder.Path + "\\User"));
                await SaveGUIViewerFile(await StorageFolder.GetFolderFromPathAsync(Windows.Storage.ApplicationData.Current.LocalFolder.Path + "\\User"));

                try
                {
                    // A missing source file throws here and is swallowed by the empty catch below.
                    var dataFile = await StorageFile.GetFileFromPathAsync(Windows.Storage.ApplicationData.Current.LocalFolder.Path + "\\Parameter\\RASystem.txt");

                    var currentFolder = await StorageFolder.GetFolderFromPathAsync(Windows.Storage.ApplicationData.Current.LocalFolder.Path + "\\User");
                    // CopyAsync with only a folder keeps the file name and fails if User already
                    // has RASystem.txt; that failure also lands in the empty catch, and the app
                    // still exits.
                    await dataFile.CopyAsync(currentFolder);
                }
                catch
                {
                    //なにもしない
                }
                Application.Current.Exit();
            }
            else
            {
                //ただ終了する
                Application.Current.Exit();
            }
        }

        /// <summary>
        /// A tap on ExpandPanel closes the expand popup through RemoveExpandControl.
        /// </summary>
        private void ExpandPanel_Tapped(object sender, TappedRoutedEventArgs e)
        {
            RemoveExpandControl();
        }

        /// <summary>
        /// TextChanged handler with no body.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
    }
}
