using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using Prism.Mvvm;
using System.Collections.ObjectModel;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingSelectItem : UserControl
    {
        #region プロパティ
        /// <summary>
        /// Created once and never replaced, so XAML bindings to its members stay attached; the host
        /// sets the state through this instance rather than assigning a new view model.
        /// </summary>
        public UctlChSettingSelectItemViewModel ViewModel { get; } = new UctlChSettingSelectItemViewModel();

        /// <summary>
        /// Must be set by the host before any panel or dialog is tapped, because the tap handlers
        /// call Execute without a null check.
        /// </summary>
        public ICommand ClickCommand { get; set; }

        #endregion

        #region コンストラクタ
        public UctlChSettingSelectItem()
        {
            this.InitializeComponent();
        }
        #endregion

        #region イベント

        private void Panel_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // The handler is only valid on Grid elements whose Tag holds a string; any other
            // sender or Tag type throws an invalid cast.
            Grid element =(Grid)sender;
            string parameter = (string)element.Tag;
            
            // The Grid's Tag string is passed as the command parameter, so the host tells items
            // apart by tag alone.
            ClickCommand.Execute(parameter);
        }


        private void Dialog_Tapped(object sender, TappedRoutedEventArgs e)
        {
            Grid element = (Grid)sender;
            string parameter = (string)element.Tag;

            // Same routing as Panel_Tapped: dialog taps and panel taps reach the host through the
            // one command.
            ClickCommand.Execute(parameter);

        }
        #endregion

        /// <summary>
        /// Bindable state for the control; every setter goes through SetProperty, which raises
        /// change notification only when the value differs.
        /// </summary>
        public class UctlChSettingSelectItemViewModel : BindableBase
        {
            #region メンバー変数

            private string _title = string.Empty;
            private bool channelColorMode = false;
            private bool graphMode = false;
            private bool presetMode = false;

            /// <summary>
            /// The item collections start out null and must be assigned before bindings index into
            /// them; the checked, enabled and text lists are read item by item.
            /// </summary>
            private ObservableCollection<bool> _itemIsChecked = null;
            private ObservableCollection<bool> _itemIsEnabled = null;
            private double fontSize = 28;

            private ObservableCollection<string> _itemStr= null;
            private bool _isActive = false;

            private bool defaultMode = false;

            private bool defaultMode13_16 = false;

            /// <summary>
            /// Collapsed until the host asks for the channel colour selector.
            /// </summary>
            private Visibility channelColorSelectVisibility=Visibility.Collapsed;

            private Brush channelColor = null;
            #endregion

            #region プロパティ

            public string Title
            {
                get => _title;
                set => SetProperty(ref _title, value);
            }

            public bool ChannelColorMode
            {
                get => channelColorMode;
                set => SetProperty(ref channelColorMode, value);
            }

            public bool GraphMode
            {
                get => graphMode;
                set => SetProperty(ref graphMode, value);
            }

            public bool PresetMode
            {
                get => presetMode;
                set => SetProperty(ref presetMode, value);
            }

            public bool DefaultMode
            {
                get => defaultMode;
                set => SetProperty(ref defaultMode, value);
            }
            public bool DefaultMode13_16
            {
                get => defaultMode13_16;
                set => SetProperty(ref defaultMode13_16, value);
            }

            public ObservableCollection<bool> ItemIsChecked
            {
                get => _itemIsChecked;
                set => SetProperty(ref _itemIsChecked, value);
            }

            public ObservableCollection<bool> ItemIsEnabled
            {
                get => _itemIsEnabled;
                set => SetProperty(ref _itemIsEnabled, value);
            }
            public double FontSize
            {
                get => fontSize;
                set => SetProperty(ref fontSize, value);
            }

            public ObservableCollection<string> ItemStr
            {
                get => _itemStr;
                set => SetProperty(ref _itemStr, value);
            }

            public Visibility ChannelColorSelectVisibility
            {
                get => channelColorSelectVisibility;
                set => SetProperty(ref channelColorSelectVisibility, value);
            }

            public Brush ChannelColor
            {
                get => channelColor;
                set => SetProperty(ref channelColor, value);
            }

            public bool IsActive
            {
                get { return _isActive; }
                set { SetProperty(ref _isActive, value); }
            }
            #endregion
        }

    }
}
