/*
 * A popup dialog that edits one RA30-108 averaging setting, either smoothing or pulse averages,
 * with the mode fixed in the constructor. The constructor builds the view model, subscribes to
 * main view model property changes and to control mode change events, and sets the count box to
 * take Int32 input by jog dial click. OpenDialog loads mode-specific text, limits and coarse step
 * into the view model, then the current values, and adds and shows the control. Every close path
 * (OK, Cancel, switching to Record display, any control mode change) goes through CloseDialog.
 */
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using static Omniace.Models.Constant;
using static Omniace.Models.RA3100RecordParameter;

namespace Omniace.UserControls
{
	public sealed partial class UctlChSettingRA30_108Averaging : UserControl
	{
		/// <summary>
		/// Selects which resource strings, min/max limits and coarse step OpenDialog applies.
		/// </summary>
		public enum AveragingModeEnum
		{ 
			//********************************************************************************
			// 平滑化
			//********************************************************************************
			Smoothing,
			//********************************************************************************
			// パルスアベレージ
			//********************************************************************************
			PulseAverages,
		}

        private ViewModels.MainPageViewModel mainVM;
		// ViewModel
		private ViewModels.UctlChSettingRA30_108AveragingViewModel ViewModel;
		// 設定RA30-108
		private Modules.IRA30_108AveragesSetting settingRA30_108ViewModel;
		// モード
		private AveragingModeEnum mode;

		/// <summary>
		/// Handlers are attached only here and detached in CloseDialog, so after closing, a
		/// reopened instance no longer closes on Record display or on mode changes.
		/// </summary>
		public UctlChSettingRA30_108Averaging(ViewModels.MainPageViewModel mainVM, AveragingModeEnum mode,
			Modules.IRA30_108AveragesSetting settingRA30_108ViewModel)
		{
			this.InitializeComponent();

			this.mainVM = mainVM;
			this.settingRA30_108ViewModel = settingRA30_108ViewModel;
			this.mode = mode;

			// The view model gets the same mode and setting object, plus this control's
			// Dispatcher.
			this.ViewModel = new ViewModels.UctlChSettingRA30_108AveragingViewModel(mainVM, this.Dispatcher, this.mode, this.settingRA30_108ViewModel);

			this.mainVM.PropertyChanged += this.MainVM_PropertyChanged;
			this.mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += this.ControlModeChange;

			this.NumverOfAveragesTextBox.Setup(this.mainVM, UctlInputValueBox.JogdialMode.Click);
			this.NumverOfAveragesTextBox.InputValueType = UctlInputValueBox.InputValueTypeEnum.Int32;
		}

		private void MainVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				// Only a switch to Record display closes the dialog; every other property change
				// is ignored.
				case "GUIDisplayState":
                    if (this.mainVM.GUIDisplayState == Omniace.ViewModels.MainPageViewModel.GUIDisplayStateEnum.Record)
					{
						this.CloseDialog();
					}
					break;
			}
		}

		/// <summary>
		/// コントロールモード変更
		/// </summary>
		/// <param name="controlMode"></param>
		/// <returns></returns>
		private async Task ControlModeChange(ControlModeEnum controlMode)
		{
			// Closing changes Visibility and the main view's control list, so it is queued on this
			// control's UI dispatcher; the new control mode value itself is not used.
			await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
				() =>
				{
					this.CloseDialog();
				});
		}

		private void OKBtn_Click(object sender, RoutedEventArgs e)
		{
			// The view model acts on its current values before the dialog closes; Cancel closes
			// without this call.
			this.ViewModel.OKBtn_Click();
			this.CloseDialog();
		}

		private void CancelBtn_Click(object sender, RoutedEventArgs e)
		{
			this.CloseDialog();
		}

		/// <summary>
		/// Centers the popup on a 1024x768 area: a grid 400 wide and 300 high gives a margin of
		/// 512-200=312 left and 384-150=234 top.
		/// </summary>
		public void OpenDialog( string title,
			bool averaging, int numberOfAverages,
			bool isEnable)
		{
			// 画面中央ぽっぷが表示される
			this.Margin = new Thickness(512 - this.grid.Width / 2, 384 - this.grid.Height / 2, 0, 0);

			if ( mode == AveragingModeEnum.Smoothing)
            {
                this.ViewModel.Title = ResourceLoader.GetForViewIndependentUse().GetString("Smoothing_");
				this.NumverOfAveragesTextBox.Title = ResourceLoader.GetForViewIndependentUse().GetString("ModuleNumberOfSmoothing_");
				this.NumverOfAveragesTextBox.Text = ResourceLoader.GetForViewIndependentUse().GetString("SpecifyNumSmoothing_");
                this.ViewModel.NumberOfAveragesMax = RA30_108NumberOfSmoothingMax;
                this.ViewModel.NumberOfAveragesMin = RA30_108NumberOfSmoothingMin;
				this.ViewModel.CoarseAdjustValue = RA30_108SmoothingCoarseAdjustValue;
            }
            else
			{
                this.ViewModel.Title = ResourceLoader.GetForViewIndependentUse().GetString("PulseAverages_");
				this.NumverOfAveragesTextBox.Title = ResourceLoader.GetForViewIndependentUse().GetString("ModuleNumberOfPulseAverages_");
				this.NumverOfAveragesTextBox.Text = ResourceLoader.GetForViewIndependentUse().GetString("SpecifyNumPulseAverages_");
				this.ViewModel.NumberOfAveragesMax = RA30_108NumberOfPulseAveragesMax;
                this.ViewModel.NumberOfAveragesMin = RA30_108NumberOfPulseAveragesMin;
				this.ViewModel.CoarseAdjustValue = RA30_108PulseAveragesCoarseAdjustValue;
            }
            // Limits and coarse step are already set by the branch above before the current values
            // are assigned.
            this.ViewModel.Averaging = averaging;
            this.ViewModel.NumberOfAverages = numberOfAverages;
			this.ViewModel.IsEnable = isEnable;

			this.mainVM.AddControl(this);
			this.Visibility = Visibility.Visible;
		}

		public void CloseDialog()
		{
			// Removing a handler that is not attached does nothing, so repeated CloseDialog calls
			// do not throw here.
			this.mainVM.PropertyChanged -= this.MainVM_PropertyChanged;
			this.mainVM.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent -= this.ControlModeChange;

			this.mainVM.RemoveControl(this);
			this.Visibility = Visibility.Collapsed;
		}

	}
}
