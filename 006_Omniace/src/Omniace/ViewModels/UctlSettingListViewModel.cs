/*
 * Keeps a settings-list panel in step with the device's control mode and guards the creation of
 * new settings files. The host must call Initialize before anything else: it stores the main view
 * model and dispatcher, subscribes to the main view model's property changes and to two device
 * events, and sets the initial visibility and enabled flags on the main view model. Device event
 * handlers run their work through Dispatcher before touching bound properties. The mode buttons
 * send command S48 and roll back on failure. A shared message dialog shows a progress ring while
 * the requested mode and the reported status differ. The control-mode and create-file enabled
 * flags are worked out in UpdateEnabled from PrintFeedingEnabled and PrintProhibit.
 */
using Omniace.UserControls;
using Prism.Commands;
using Prism.Windows.Validation;
using System;
using System.Collections.Generic;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.Storage.Search;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;
using Omniace.Converters;
using System.ComponentModel.DataAnnotations;
using Omniace.Models;
using System.ComponentModel;
using static Omniace.Models.ComRACentral;

namespace Omniace.ViewModels
{
    public class UctlSettingListViewModel : ValidatableBindableBase
    {
        /// <summary>
        /// Holds the create-file dialog from the latest button click so that its close callback can
        /// dispose it; each allowed click replaces it with a new instance.
        /// </summary>
        private UctlSettingFileControlDialog FileControlDialog;

        /// <summary>
        /// Shared dialog for the control-mode progress ring. The parameter-update handler opens it,
        /// and it is closed once the reported status matches ControlMode.
        /// </summary>
        UctlMessageDialogBox dialog = new UctlMessageDialogBox();
        /// <summary>
        /// Both enabled flags start true and keep that value until UpdateEnabled runs, which
        /// Initialize does not call.
        /// </summary>
        bool _ControlModeEnable = true;
        bool _CreateSettingFileEnable = true;
        /// <summary>
        /// Stays null until Initialize sets it; both device event handlers call RunAsync on it.
        /// </summary>
        public CoreDispatcher Dispatcher = null;

        public UctlSettingListViewModel()
        {

        }

        /// <summary>
        /// Call once per instance before any events arrive, because each call adds another set of
        /// event subscriptions.
        /// </summary>
        public void Initialize(MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            ViewModel = viewModel;
            Dispatcher = dispatcher;
            dialog.Initialize(viewModel);
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ParameterUpdateEvent += RA3100RecordParameter_ParameterUpdateEvent;
            viewModel.MainControl.RA3100.RA3100Status.ControlModeChangedEvent += RA3100Status_ControlModeChangedEvent;

            // Seeding ControlMode here means the first ParameterUpdateEvent is compared with the
            // device's current value rather than the enum default, so no spurious dialog opens.
            ControlMode = viewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode;

            // While SaiseiBtnChecked is set, only the control-mode and create-file items are
            // shown, and the environment, connection, maintenance, history and version buttons
            // are disabled.
            ControlModeVisibility = ViewModel.SaiseiBtnChecked? Visibility.Visible: Visibility.Collapsed;
            CreateSettingFileVisibility = ViewModel.SaiseiBtnChecked ? Visibility.Visible: Visibility.Collapsed;
            
            ViewModel.SettingListBtnEnabled_Environment = !ViewModel.SaiseiBtnChecked;
            ViewModel.SettingListBtnEnabled_Connection = !ViewModel.SaiseiBtnChecked;
            // Maintenance also needs PrintStatus to be Idle or TestPrinting, but it is only
            // re-checked here and when SaiseiBtnChecked changes.
            ViewModel.SettingListBtnEnabled_Maintenance = !ViewModel.SaiseiBtnChecked &&
               (ViewModel.PrintStatus == MainPageViewModel.PrintKeyStatusEnum.Idle || ViewModel.PrintStatus == MainPageViewModel.PrintKeyStatusEnum.TestPrinting);
            ViewModel.SettingListBtnEnabled_OperationHistory = !ViewModel.SaiseiBtnChecked;
            ViewModel.SettingListBtnEnabled_VersionManagement = !ViewModel.SaiseiBtnChecked;
            // Display, other units and file management have no playback rule (their pivot headers
            // stay enabled too), and every tile of both groups is shown.
            ViewModel.SettingListBtnEnabled_View = true;
            ViewModel.SettingListBtnEnabled_OtherUnit = true;
            ViewModel.SettingListBtnEnabled_FileManagement = true;
            ViewModel.SettingListView_ThisMachineSetting = true;
            ViewModel.SettingListViewBtn_Environment = true;
            ViewModel.SettingListViewBtn_Connection = true;
            ViewModel.SettingListViewBtn_View = true;
            ViewModel.SettingListViewBtn_OtherUnit = true;
            ViewModel.SettingListView_OtherSetting = true;
            ViewModel.SettingListViewBtn_FileManagement = true;
            ViewModel.SettingListViewBtn_Maintenance = true;
            ViewModel.SettingListViewBtn_OperationHistory = true;
            ViewModel.SettingListViewBtn_VersionManagement = true;
        }


        public MainPageViewModel ViewModel { get; set; }
        public RA3100RecordParameter.ControlModeEnum ControlMode
        {
            get { return _ControlMode; }
            set { SetProperty(ref _ControlMode, value); }
        }

        public bool ControlModeEnable
        {
            get { return _ControlModeEnable; }
            set { SetProperty(ref _ControlModeEnable, value); }
        }

        public Visibility ControlModeVisibility
        {
            get { return _ControlModeVisibility; }
            set { SetProperty(ref _ControlModeVisibility, value); }
        }

        public bool CreateSettingFileEnable
        {
            get { return _CreateSettingFileEnable; }
            set { SetProperty(ref _CreateSettingFileEnable, value); }
        }

        public Visibility CreateSettingFileVisibility
        {
            get { return _CreateSettingFileVisibility; }
            set { SetProperty(ref _CreateSettingFileVisibility, value); }
        }



        /// <summary>
        /// Changes to PrintFeedingEnabled and VisibilitySettingList refresh the enabled flags, and
        /// SaiseiBtnChecked re-applies the visibility rules. Any other property is ignored.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.PrintFeedingEnabled):
                    UpdateEnabled();
                    break;

                case nameof(ViewModel.SaiseiBtnChecked):
                    // Repeats the rules from Initialize, so both places must be changed together.
                    ControlModeVisibility = ViewModel.SaiseiBtnChecked ? Visibility.Visible : Visibility.Collapsed;
                    CreateSettingFileVisibility = ViewModel.SaiseiBtnChecked ? Visibility.Visible : Visibility.Collapsed;

                    ViewModel.SettingListBtnEnabled_Environment = !ViewModel.SaiseiBtnChecked;
                    ViewModel.SettingListBtnEnabled_Connection = !ViewModel.SaiseiBtnChecked;
                    ViewModel.SettingListBtnEnabled_Maintenance = !ViewModel.SaiseiBtnChecked &&
                       (ViewModel.PrintStatus== MainPageViewModel.PrintKeyStatusEnum.Idle || ViewModel.PrintStatus == MainPageViewModel.PrintKeyStatusEnum.TestPrinting);
                    ViewModel.SettingListBtnEnabled_OperationHistory = !ViewModel.SaiseiBtnChecked;
                    ViewModel.SettingListBtnEnabled_VersionManagement = !ViewModel.SaiseiBtnChecked;
                    break;

                case nameof(ViewModel.VisibilitySettingList):
                    UpdateEnabled();
                    break;
            }
            return;
        }

        /// <summary>
        /// Runs when the device's requested mode may have changed. If the mode really changed, it
        /// stores the new value and compares it with the reported status. For example, if
        /// ControlMode is RandD, the parameter now says MFG and the status still says RandD, the
        /// progress dialog opens; when the status later reports MFG, the status handler closes it.
        /// </summary>
        private async void RA3100RecordParameter_ParameterUpdateEvent(object sender, EventArgs e)
        {
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // The sender is cast to RA3100RecordParameter, so the event must be raised by that
                // type. Nothing happens when the value is unchanged.
                if (ControlMode != ((RA3100RecordParameter)sender).ControlMode)
                {
                    ControlMode = ((RA3100RecordParameter)sender).ControlMode;
                    if (ControlMode == ViewModel.MainControl.RA3100.RA3100Status.ControlModeStatus)
                    {
                        dialog.CloseDialog();
                    }
                    else
                    {
                        // The message is made of two resource strings with the mode's enum
                        // description placed between them. The false flag and ProgressRing mode
                        // give a waiting dialog rather than a choice.
                        dialog.OpenDialog(ResourceLoader.GetForViewIndependentUse().GetString("ControlMode_"),
                            ResourceLoader.GetForViewIndependentUse().GetString("SwitchingToControlMode1") + Enum2TextConverter.GetEnumDescription(ControlMode) + ResourceLoader.GetForViewIndependentUse().GetString("SwitchingToControlMode2"),
                            false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);
                    }
                }
            });
        }

        private async void RA3100Status_ControlModeChangedEvent(object sender, EventArgs e)
        {
            // Closes the dialog only if the new status now matches the mode last stored in
            // ControlMode.
            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, CloseControlModeDialogIfMatched);
        }

        /// <summary>
        /// Counts the .env files directly inside the env folder (not in subfolders). A missing
        /// folder counts as zero, so the create dialog can still open.
        /// </summary>
        public async void CreateSettingFileButton_Click(object sender, RoutedEventArgs e)
        {
            StorageFolder envFolder = null;
            envFolder = await ViewModel.DataFolder.TryGetItemAsync(Constant.EnvFolderName) as StorageFolder;

            int cntFile = 0;
            if (envFolder != null)
            {
                List<string> extList = new List<string>();
                extList.Add(".env");
                QueryOptions queryOptions = new QueryOptions(Windows.Storage.Search.CommonFileQuery.OrderByName, extList);
                queryOptions.FolderDepth = FolderDepth.Shallow;
                StorageFileQueryResult queryResult = envFolder.CreateFileQueryWithOptions(queryOptions);
                var files = await queryResult.GetFilesAsync();
                cntFile = files.Count;
            }

            // At or above the limit, only an OK message is shown and no create dialog opens.
            if (cntFile >= Constant.ConfigFileMaxCount)
            {
                // This local shadows the dialog field and is disposed when the block ends, after
                // the awaited dialog closes.
                using var dialog = new UctlDialogBox(ViewModel);

                await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("CreateSettingFile_"), ResourceLoader.GetForViewIndependentUse().GetString("MoreThan100ConfigFiles"), UctlDialogBox.Buttons.OK, true);
            }
            else
            {
                // A fresh dialog is built for each allowed click. Its close callback disposes it,
                // which leaves the field pointing at a disposed instance until the next click.
                FileControlDialog = new UctlSettingFileControlDialog();
                FileControlDialog.Initialize(ViewModel);
                FileControlDialog.OpenCreateSettingFileDialog(FileControlDialog_CloseDialogCallback);
            }
        }

        private void FileControlDialog_CloseDialogCallback()
        {
            FileControlDialog.Dispose();
        }

        /// <summary>
        /// Created on first access and then cached, so bindings always see the same command
        /// instance.
        /// </summary>
        public DelegateCommand<string> ChangeSetting =>
            _ChangeSetting ?? (_ChangeSetting = new DelegateCommand<string>(ExecuteChangeSetting));

        /// <summary>
        /// Sets ControlMode at once for immediate feedback and disables the buttons while S48 is
        /// sent. After the reply, UpdateEnabled restores the enabled flags from the print state. A
        /// reply other than ACK resets the mode to the other value. Unknown arguments do nothing.
        /// </summary>
        async void ExecuteChangeSetting(string SettingType)
        {
            switch (SettingType)
            {
                // 製造モードボタン押下
                case "ControlModeMFG":

                    ControlMode = RA3100RecordParameter.ControlModeEnum.MFG;
                    ControlModeEnable = false;
                    // Argument "1" requests MFG and "0" requests RandD. The await keeps the
                    // buttons disabled until the reply arrives.
                    CmdResult result = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.S48, "1");
                    // 制御モード設定コマンド送信
                    UpdateEnabled();

                    // On failure the rollback is hard-coded to RandD, which assumes RandD was the
                    // mode before the button was pressed.
                    if (result.Ret == CmdResult.Result.ACK)
                    {
                        // 処置なし
                    }
                    else
                    {
                        // エラー発生時は、元の制御モードに戻す
                        ControlMode = RA3100RecordParameter.ControlModeEnum.RandD;
                    }
                    // 警告ダイアログ表示
                    await ViewModel.ShowDialogAsyncAutoDeleteActive();
                    // Only the MFG path shows the auto-delete warning dialog, and it shows it
                    // whether or not the command succeeded.
                    break;

                // 研究開発モードボタン押下
                case "ControlModeRandD":
                    ControlMode = RA3100RecordParameter.ControlModeEnum.RandD;
                    ControlModeEnable = false;
                    // 制御モードを変更する
                    result = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.S48, "0");
                    // 制御モード設定コマンド送信
                    UpdateEnabled();
                    // Mirror of the MFG path: a failure restores MFG. This path shows no warning
                    // dialog.
                    if (result.Ret == CmdResult.Result.ACK)
                    {
                        // 処置なし
                    }
                    else
                    {
                        // エラー発生時は、元の制御モードに戻す
                        ControlMode = RA3100RecordParameter.ControlModeEnum.MFG;
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Control mode needs feeding enabled and printing not prohibited, while create-file needs
        /// feeding only. For example, with feeding true and prohibit true, control mode is disabled
        /// and create-file stays enabled.
        /// </summary>
        private void UpdateEnabled()
        {
            ControlModeEnable = ViewModel.PrintFeedingEnabled && !ViewModel.PrintProhibit;

            CreateSettingFileEnable = ViewModel.PrintFeedingEnabled;
        }

        private Visibility _ControlModeVisibility;
        private Visibility _CreateSettingFileVisibility;
        private RA3100RecordParameter.ControlModeEnum _ControlMode;
        private DelegateCommand<string> _ChangeSetting;

        // 制御モードが一致したら、制御モードダイアログを消す
        private void CloseControlModeDialogIfMatched()
        {
            // ControlMode holds the last requested mode, so the dialog stays open until the device
            // reports that same mode.
            if (ControlMode == ViewModel.MainControl.RA3100.RA3100Status.ControlModeStatus)
            {
                dialog.CloseDialog();
            }
        }
    }
}
