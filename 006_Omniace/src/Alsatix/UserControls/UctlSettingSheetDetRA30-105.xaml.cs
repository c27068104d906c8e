/*
 * Holds one bit-display item for the control: the BitItem dependency property takes values, and
 * its change callback copies each new value into a plain field that the getter reads back.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    /// <summary>
    /// ( D2C - 製品 - 数値入力 - 共有 - ビット表示 )
    /// </summary>
    public sealed partial class UctlSettingSheetDetRA30_105 : UserControl
    {
        /// <summary>
        /// Starts as a fresh instance rather than the property's null default, so reads before any
        /// assignment get a non-null item.
        /// </summary>
        public UctlSettingSheetDet.BitItem _BitItem = new UctlSettingSheetDet.BitItem();
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UctlSettingSheetDetRA30_105()
        {
            InitializeComponent();
        }
        /*--------------------------------------------------------------------------
        /* Property (Delegate Command, etc...)
        /*------------------------------------------------------------------------*/
        public UctlSettingSheetDet.BitItem BitItem
        {
            get
            {
                // Reads the field, not GetValue, so it only reflects values that went through the
                // change callback.
                return _BitItem;
            }
            set
            {
                SetValue(BitItemProperty, value);
            }
        }
        public static readonly DependencyProperty BitItemProperty = DependencyProperty.Register(
         "BitItem",
            typeof(UctlSettingSheetDet.BitItem),
            typeof(UctlSettingSheetDetRA30_105),
            new PropertyMetadata(null, (sender, e) =>
            {
                ((UctlSettingSheetDetRA30_105)sender).OnItemsSourceChanged(sender, e);
            })
        );
        /*****************
         * Function
         * ***************/
        private void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // This is the sole path that updates the field.
            _BitItem = (UctlSettingSheetDet.BitItem)e.NewValue;
        }
    }



}
