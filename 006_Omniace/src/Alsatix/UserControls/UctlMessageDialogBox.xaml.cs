/*
 * Shows a message box with a title, a message, a close button and a progress ring, pushing each
 * setting into a nested Prism view model whose properties raise change notifications. Initialize
 * must run before any open or set call, because it stores the main view model and creates the
 * ViewModel that every setter writes to. OpenDialog centres the panel on the point (512, 384), so
 * a 400 by 200 panel gets the margin (312, 284), and adds the control through the main view model.
 * OpenDialogCustom instead centres on a given Canvas and adds the control to that Canvas's
 * children. Each open path has a matching close path that removes the control the same way and
 * collapses it, and the close button always uses the main-view-model path.
 */
using Omniace.ViewModels;
using Prism.Windows.Mvvm;
using System.Runtime.CompilerServices;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Markup;

namespace Omniace.UserControls
{
    public sealed partial class UctlMessageDialogBox : UserControl
    {
        // メインビューモデル
        public MainPageViewModel MainViewModel;

        // ビューモデル
        public UctlMessageDialogBoxViewModel ViewModel;

        // 表示モード #####################################
        public enum enRMessageDialogMode
        {
            /// <summary>
            /// OK mode stops the progress ring and shows the close button.
            /// </summary>
            OK,
            /// <summary>
            /// ProgressRing mode starts the ring and collapses the close button, so the dialog
            /// stays open until the caller closes it in code.
            /// </summary>
            ProgressRing
        };

        // コンストラクタ =================================
        public UctlMessageDialogBox()
        {
            // This loads the XAML elements, such as panel, that the open methods measure, but
            // ViewModel is still null until Initialize runs.
            InitializeComponent();
        }

        // 生成 ===========================================
        public void Initialize(MainPageViewModel mainViewModel)
        {
            // メインビューモデルを取得
            MainViewModel = mainViewModel;

            // ビューモデルを生成
            ViewModel = new UctlMessageDialogBoxViewModel();
        }

        // ダイアログを表示 ###############################
        public void OpenDialog(string inTitle, string inText, bool inEnable, enRMessageDialogMode inMode)
        {
            // タイトル
            SetDialogTitle(inTitle);

            // テキスト
            SetDialogText(inText);

            // 終了ボタン
            SetDialogCloseEnable(inEnable);

            // 表示モード
            SetDialogMode(inMode);

            // 配置
            this.Margin = new Thickness(512 - panel.Width / 2, 384 - panel.Height / 2, 0, 0);

            // コントロールを追加
            MainViewModel.AddControl(this);

            // 表示状態
            this.Visibility = Visibility.Visible;
        }

        // ダイアログを非表示 #############################
        public void CloseDialog()
        {
            // コントロールを削除
            MainViewModel.RemoveControl(this);

            // 表示状態
            this.Visibility = Visibility.Collapsed;
        }

        // ダイアログを表示（カスタマイズ） ###############
        public void OpenDialogCustom(Canvas canvas, string inTitle, string inText, bool inEnable, enRMessageDialogMode inMode)
        {
            // タイトル
            SetDialogTitle(inTitle);

            // テキスト
            SetDialogText(inText);

            // 終了ボタン
            SetDialogCloseEnable(inEnable);

            // 表示モード
            SetDialogMode(inMode);

            // 配置
            this.Margin = new Thickness(canvas.Width / 2 - panel.Width / 2, canvas.Height / 2 - panel.Height / 2, 0, 0);

            // コントロールを追加
            canvas.Children.Add(this);

            // 表示状態
            this.Visibility = Visibility.Visible;
        }

        // ダイアログを非表示（カスタマイズ） #############
        public void CloseDialogCustom(Canvas canvas)
        {
            // コントロールを削除
            canvas.Children.Remove(this);

            // 表示状態
            this.Visibility = Visibility.Collapsed;
        }

        // サブルーチン ===================================

        // ダイアログ - タイトルを設定
        public void SetDialogTitle(string inTitle)
        {
            // This throws a NullReferenceException if Initialize has not been called, and the same
            // holds for every setter below.
            ViewModel.Title = inTitle;
        }

        // ダイアログ - メッセージを設定
        public void SetDialogText(string inText)
        {
            ViewModel.Text = inText;
        }

        // ダイアログ - 終了ボタンを設定
        public void SetDialogCloseEnable(bool inEnable)
        {
            // CloseEnable is independent of CloseVisibility, which only SetDialogMode and
            // SetDialogCloseVisibility change, so the caller's flag and the mode are applied side
            // by side.
            ViewModel.CloseEnable = inEnable;
        }

        // ダイアログ - 終了ボタンを設定
        public void SetDialogCloseVisibility(bool inEnable)
        {
            // True maps to Visible and false to Collapsed, which removes the button from layout
            // rather than leaving an empty gap.
            if (inEnable)
            {
                ViewModel.CloseVisibility = Visibility.Visible;
            }
            else
            {
                ViewModel.CloseVisibility = Visibility.Collapsed;
            }
        }

        // ダイアログ - 表示モードを設定
        public void SetDialogMode(enRMessageDialogMode inMode)
        {
            // 表示モード
            switch ((int)inMode)
            {
                // ◆[OK]
                case (int)enRMessageDialogMode.OK:
                    // プログレスリングを非アクティブ化
                    SetDialogCloseProgressRing(false);

                    // 終了ボタンを表示
                    SetDialogCloseVisibility(true);
                    break;

                // ◆プログレスリング
                case (int)enRMessageDialogMode.ProgressRing:
                    // プログレスリングを更新
                    SetDialogCloseProgressRing(true);

                    // 終了ボタンを非表示
                    SetDialogCloseVisibility(false);
                    // Any enum value other than these two matches neither case, so the ring and
                    // the close button keep their previous state.
                    break;
            }
        }

        // ダイアログ - プログレスリングを設定
        public void SetDialogCloseProgressRing(bool inEnable)
        {
            // Both modes set the ring before the close button's visibility, so each call to
            // SetDialogMode switches the two together.
            ViewModel.ProgressRingIsActive = inEnable;
        }

        // イベント =======================================

        // ダイアログ - 閉じる
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // ダイアログを非表示
            CloseDialog();
        }

        // ビューモデル ###################################
        public class UctlMessageDialogBoxViewModel : ViewModelBase
        {
            /// <summary>
            /// Each property stores into a backing field through Prism's SetProperty, which assigns
            /// the value and raises PropertyChanged only when the value actually changes.
            /// </summary>
            private string _Title;
            public string Title
            {
                get { return _Title; }
                set { SetProperty(ref _Title, value); }
            }

            private string _Text;
            public string Text
            {
                get { return _Text; }
                set { SetProperty(ref _Text, value); }
            }

            private bool _CloseEnable;
            public bool CloseEnable
            {
                get { return _CloseEnable; }
                set { SetProperty(ref _CloseEnable, value); }
            }

            /// <summary>
            /// The default Visibility value is Visible, so the close button counts as shown until a
            /// mode sets it.
            /// </summary>
            private Visibility _CloseVisibility;
            public Visibility CloseVisibility
            {
                get { return _CloseVisibility; }
                set { SetProperty(ref _CloseVisibility, value); }
            }

            /// <summary>
            /// This is false by default, so the ring stays inactive until ProgressRing mode is
            /// chosen.
            /// </summary>
            private bool _ProgressRingIsActive;
            public bool ProgressRingIsActive
            {
                get { return _ProgressRingIsActive; }
                set { SetProperty(ref _ProgressRingIsActive, value); }
            }
        };
    }
}
