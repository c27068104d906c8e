/*
 * Defines a XAML user control that owns a nested view model, created once per control instance.
 * The view model keeps the title, several mode flags, per-item text, checked and enabled
 * collections, font size, color and selector visibility. Only the active flag is exposed as a
 * property here, and it is written through SetProperty.
 */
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
        /// Created with the control and get-only, so bindings see the same instance for the
        /// control's whole lifetime.
        /// </summary>
        public UctlChSettingSelectItemViewModel ViewModel { get; } = new UctlChSettingSelectItemViewModel();

        #endregion

        #region コンストラクタ
        public UctlChSettingSelectItem()
        {
            // Loads the XAML markup; named elements cannot be used before this call.
            this.InitializeComponent();
        }
        #endregion

        #region イベント

        #endregion

        public partial class UctlChSettingSelectItemViewModel
        {
            #region メンバー変数

            private string _title = string.Empty;
            private bool channelColorMode = false;
            private bool graphMode = false;
            private bool presetMode = false;

            /// <summary>
            /// These collections start as null, so code that reads them must handle null until they
            /// are assigned.
            /// </summary>
            private ObservableCollection<bool> _itemIsChecked = null;
            private ObservableCollection<bool> _itemIsEnabled = null;
            /// <summary>
            /// Default text size is 28 unless it is changed.
            /// </summary>
            private double fontSize = 28;

            private ObservableCollection<string> _itemStr= null;
            private bool _isActive = false;

            private bool defaultMode = false;

            private bool defaultMode13_16 = false;

            /// <summary>
            /// Starts collapsed, so the color selector is hidden by default.
            /// </summary>
            private Visibility channelColorSelectVisibility=Visibility.Collapsed;

            private Brush channelColor = null;
            #endregion

            #region プロパティ

            public bool IsActive
            {
                get { return _isActive; }
                // Under Prism's pattern, SetProperty stores the value and raises change
                // notification only when the value actually differs.
                set { SetProperty(ref _isActive, value); }
            }
            #endregion
        }

    }
}
