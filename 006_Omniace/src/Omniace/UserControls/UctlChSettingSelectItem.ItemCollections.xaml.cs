/*
 * Holds the per-item state that a channel selection control binds to: names, check and enable
 * states, colors and preset button values, plus mode flags that choose which layout is shown. The
 * fixed-length arrays are plain fields with no change notification. The ObservableCollection
 * properties and the bool mode properties notify bindings through SetProperty. DisableAll links
 * the two kinds by reading the disable flag array and writing into the observable enabled
 * collection.
 */
using Omniace.ViewModels;
using Prism.Windows.Mvvm;
using System.Collections.ObjectModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Omniace.Views;

// ユーザー コントロールの項目テンプレートについては、https://go.microsoft.com/fwlink/?LinkId=234236 を参照してください

namespace Omniace.UserControls
{
	/// <summary>
	/// UctlChSettingSelectItem
	/// </summary>
	public sealed partial class UctlChSettingSelectItem : UserControl
	{
		public partial class UctlChSettingSelectItemViewModel : ViewModelBase
		{
			/// <summary>
			/// フォントサイズ
			/// </summary>
			private int _FontSize = 13;
			/// <summary>
			/// チャンネルの無効フラグ
			/// </summary>
			public bool[] ItemDisableFlag = new bool[MaxItemCount];
			/// <summary>
			/// デフォルトのチャンネル名のプロパティ
			/// </summary>
			public string[] ItemName = new string[MaxItemCount];
			/// <summary>
			/// チャンネル名のプロパティ
			/// </summary>
			private ObservableCollection<string> _ItemStr = new ObservableCollection<string>();
			/// <summary>
			/// チャンネルのチェック状態
			/// </summary>
			private ObservableCollection<bool> _ItemIsChecked = new ObservableCollection<bool>();
			/// <summary>
			/// チャンネルの有効状態
			/// </summary>
			private ObservableCollection<bool> _ItemIsEnabled = new ObservableCollection<bool>();
			/// <summary>
			/// Indexed by item position, like the flag and name arrays. Replacing the whole
			/// collection notifies through PropertyChanged, while changing one element notifies
			/// through the collection's own change event.
			/// </summary>
			public ObservableCollection<bool> ItemIsChecked
			{
				get => _ItemIsChecked;
				// SetProperty assigns and raises PropertyChanged only when the new value differs
				// from the stored one.
				set => SetProperty(ref _ItemIsChecked, value);
			}
			public ObservableCollection<bool> ItemIsEnabled
			{
				get => _ItemIsEnabled;
				set => SetProperty(ref _ItemIsEnabled, value);
			}
			private bool _ChannelColorMode;
			public bool ChannelColorMode
			{
				get => _ChannelColorMode;
				set => SetProperty(ref _ChannelColorMode, value);
			}
			private bool _DefaultMode = true;
			public bool DefaultMode
			{
				get => _DefaultMode;
				set => SetProperty(ref _DefaultMode, value);
			}
			private bool _DefaultMode13_16 = true;
			public bool DefaultMode13_16
			{
				get => _DefaultMode13_16;
				set => SetProperty(ref _DefaultMode13_16, value);
			}
			private bool _GraphMode = false;
			public bool GraphMode
			{
				get => _GraphMode;
				set => SetProperty(ref _GraphMode, value);
			}
			private bool _PresetMode = false;
			public bool PresetMode
			{
				get => _PresetMode;
				set => SetProperty(ref _PresetMode, value);
			}
			/// <summary>
			/// Holds one color value per item, kept at the same indexes as the other per-item
			/// collections.
			/// </summary>
			private ObservableCollection<int> _ChannelColor = new ObservableCollection<int>();
			public ObservableCollection<int> ChannelColor
			{
				get => _ChannelColor;
				set => SetProperty(ref _ChannelColor, value);
			}
			private ObservableCollection<Visibility> _ChannelColorSelectVisibility = new ObservableCollection<Visibility>();
			public ObservableCollection<Visibility> ChannelColorSelectVisibility
			{
				get => _ChannelColorSelectVisibility;
				set => SetProperty(ref _ChannelColorSelectVisibility, value);
			}
			/// <summary>
			/// プリセットボタンの文字列・チェック状態・有効状態 (スロットはプリセット列挙値)
			/// </summary>
			public string[] PresetButtonStr = new string[MaxItemCount];
			/// <summary>
			/// Uses the same slot indexing as PresetButtonStr; being arrays, these raise no change
			/// notification of their own.
			/// </summary>
			public bool[] PresetButtonCheckStatus = new bool[MaxItemCount];
			public bool[] PresetButtonEnableStatus = new bool[MaxItemCount];
			private bool _PresetMode1ButtonVisibility;
			/// <summary>
			/// 特殊記録モードのときだけ1つ目のプリセットボタンを表示する
			/// </summary>
			public bool PresetMode1ButtonVisibility
			{
				get => _PresetMode1ButtonVisibility;
				set => SetProperty(ref _PresetMode1ButtonVisibility, value);
			}
			/// <summary>
			/// Disables every listed item that SetItemDisable flagged; the check marks are left as they are.
			/// </summary>
			public void DisableAll()
			{
				// The loop stops at the shorter of the two lengths, so the collection is never
				// indexed past its end. For example, with 8 entries and a longer flag array, only
				// indexes 0 to 7 are touched.
				for (int i = 0; i < ItemIsEnabled.Count && i < ItemDisableFlag.Length; i++)
				{
					if (ItemDisableFlag[i])
					{
						// Items whose flag is false keep their current state, so this never
						// re-enables anything. Writing one element raises a Replace change on the
						// collection.
						ItemIsEnabled[i] = false;
					}
				}
			}
		}
	}
}
