/*
 * Runs a settings user control with four pivot pages: environment, connection, display and other
 * units. Header buttons write the selected index into the main page view model, and that model's
 * change notifications drive the header colours and the enabled state of two buttons. Initialize
 * must run after DataContext holds a MainPageViewModel, because it subscribes through the
 * MainViewModel property before passing the given view model to each child page.
 */
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Windows.Validation;
using System;
using Windows.Graphics.Display;
using Windows.Security.Credentials;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Shapes;
using Windows.System;
using Windows.UI.Input;
using Windows.UI.ViewManagement;
using Windows.ApplicationModel.DataTransfer;
using Windows.UI.Notifications;

using UwpGBM;
using Windows.ApplicationModel.Core;
using ICSharpCode.SharpZipLib.Zip;
using MathNet.Numerics;

using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Media.Animation;
using Windows.Storage.Streams;

using System.ComponentModel;
using Prism.Mvvm;


// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
	public sealed partial class UctlSettingDevice : UserControl
	{
		//メインページビューモデル
		public new MainPageViewModel MainViewModel { get => (base.DataContext as MainPageViewModel); }

		//ビューモデル
		public UctlSettingDeviceViewModel ViewModel = new UctlSettingDeviceViewModel();
		/// <summary>
		/// Holds one brush per pivot header for binding. The brushes start in the common colour,
		/// and UpdatePivotHeaderTextColor is only called from the change handler. So no header is
		/// highlighted until SettingDevicePivotSelectedIndex first raises PropertyChanged after
		/// Initialize.
		/// </summary>
		public class UctlSettingDeviceViewModel : ValidatableBindableBase
		{
			//環境設定テキスト色
			public SolidColorBrush EnvironmentTextColor
			{
				get => _EnvironmentTextColor;
				// SetProperty stores the brush and notifies the bound header text.
				// UpdatePivotHeaderTextColor builds fresh brushes on every call.
				set => SetProperty(ref _EnvironmentTextColor, value);
			}
			SolidColorBrush _EnvironmentTextColor = new SolidColorBrush(Constant.CommonTextColor);

			//接続テキスト色
			public SolidColorBrush ConnectionTextColor
			{
				get => _ConnectionTextColor;
				set => SetProperty(ref _ConnectionTextColor, value);
			}
			SolidColorBrush _ConnectionTextColor = new SolidColorBrush(Constant.CommonTextColor);

			//表示テキスト色
			public SolidColorBrush DisplayTextColor
			{
				get => _DisplayTextColor;
				set => SetProperty(ref _DisplayTextColor, value);
			}
			SolidColorBrush _DisplayTextColor = new SolidColorBrush(Constant.CommonTextColor);

			//他ユニットテキスト制
			public SolidColorBrush OtherTextColor
			{
				get => _OtherTextColor;
				set => SetProperty(ref _OtherTextColor, value);
			}
			SolidColorBrush _OtherTextColor = new SolidColorBrush(Constant.CommonTextColor);
		}

		//Pivotのヘッダの文字色を更新する
		void UpdatePivotHeaderTextColor()
		{
			//環境設定
			ViewModel.EnvironmentTextColor =
				MainViewModel.SettingDevicePivotSelectedIndex == Constant.SettingDevicePivotIndex_Environment ?
				new SolidColorBrush(Constant.HilightTextColor) :
				new SolidColorBrush(Constant.CommonTextColor);

			//接続
			ViewModel.ConnectionTextColor =
				MainViewModel.SettingDevicePivotSelectedIndex == Constant.SettingDevicePivotIndex_Communication ?
				new SolidColorBrush(Constant.HilightTextColor) :
				new SolidColorBrush(Constant.CommonTextColor);

			//表示
			ViewModel.DisplayTextColor =
				MainViewModel.SettingDevicePivotSelectedIndex == Constant.SettingDevicePivotIndex_Display ?
				new SolidColorBrush(Constant.HilightTextColor) :
				new SolidColorBrush(Constant.CommonTextColor);

			//その他ユニット
			ViewModel.OtherTextColor =
				MainViewModel.SettingDevicePivotSelectedIndex == Constant.SettingDevicePivotIndex_Other ?
				new SolidColorBrush(Constant.HilightTextColor) :
				new SolidColorBrush(Constant.CommonTextColor);
		}

		//環境設定ボタンが押された
		void PivotButton_EnvironmentClick(object sender, RoutedEventArgs e)
		{
			// Setting the index moves the Pivot through its TwoWay binding, and the resulting
			// PropertyChanged recolors the headers. The index constants must match the PivotItem
			// order in the XAML (environment, connection, display, other units), which the header
			// buttons follow.
			MainViewModel.SettingDevicePivotSelectedIndex = Constant.SettingDevicePivotIndex_Environment;
		}

		//接続ボタンが押された
		void PivotButton_ConnectionClick(object sender, RoutedEventArgs e)
		{
			// Selects the connection page, using the same flow as the environment button.
			MainViewModel.SettingDevicePivotSelectedIndex = Constant.SettingDevicePivotIndex_Communication;
		}

		//表示ボタンが押された
		void PivotButton_DisplayClick(object sender, RoutedEventArgs e)
		{
			MainViewModel.SettingDevicePivotSelectedIndex = Constant.SettingDevicePivotIndex_Display;
		}

		//その他ボタンが押された
		void PivotButton_OtherClick(object sender, RoutedEventArgs e)
		{
			MainViewModel.SettingDevicePivotSelectedIndex = Constant.SettingDevicePivotIndex_Other;
		}

		//コンストラクタ
		public UctlSettingDevice()
		{
			// The page initializers and the PropertyChanged subscription are in Initialize, not
			// here, so the caller must invoke it after construction.
			InitializeComponent();
		}

		//初期化
		public void Initialize(MainPageViewModel mainPageViewModel)
		{
			//プロパティ変更通知ハンドラ
			MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;

			// In Viewer mode the environment page is never initialized. The other three pages are
			// initialized in every mode.
			if (App.UIFMode.Mode != UIFMode.mode.Viewer)
			{
				//環境設定初期化
				Environment.Initialize(mainPageViewModel);
			}

			//接続初期化
			Communication.Initialize(mainPageViewModel);

			//表示初期化
			Display.Initialize(mainPageViewModel);

			//その他ユニット初期化
			OtherUnitSettings.Initialize(mainPageViewModel);

			//Pivotボタンの有効/無効
			EnvironmentBtn.IsEnabled = !MainViewModel.SaiseiBtnChecked;
			// Sets the starting state from the current playback flag. The handler below keeps it
			// in step, for example a true flag disables both the environment and connection
			// buttons. The display and other-unit buttons are never disabled here.
			CommunicationBtn.IsEnabled = !MainViewModel.SaiseiBtnChecked;
		}

		//プロパティ変更通知ハンドラ
		private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only two property names are acted on, and every other notification from the main
			// view model is ignored.
			switch (e.PropertyName)
			{
				//Pivotの選択インデックス
				case nameof(MainViewModel.SettingDevicePivotSelectedIndex):
					// Recolours all four headers at once. For example, with the display index
					// selected, only DisplayTextColor gets the highlight colour and the other
					// three reset to the common colour.
					UpdatePivotHeaderTextColor();
					break;

				//再生用ボタン
				case nameof(MainViewModel.SaiseiBtnChecked):
					// Mirrors the Initialize logic so the buttons follow later changes to the
					// playback flag.
					EnvironmentBtn.IsEnabled = !MainViewModel.SaiseiBtnChecked;
					CommunicationBtn.IsEnabled = !MainViewModel.SaiseiBtnChecked;
					break;
			}
		}
	}
}
