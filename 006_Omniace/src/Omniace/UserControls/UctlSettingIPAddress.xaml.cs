/*
 * Edits an IPv4 address as four octets, keeping three views of it in step: an IPAddress dependency
 * property, a shared four-byte array, and four uint octet dependency properties. Setting IPAddress
 * through its wrapper splits the address into the byte array, and the array's setter pushes each
 * changed byte into its octet property. Changing an octet runs its callback, which writes that
 * byte into the array and rebuilds IPAddress. Equality checks on both paths end the round trip
 * after one pass. Title drives localized captions and prompts for the four octet fields, and
 * Initialize sets up the four input boxes.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using System.Net;
using Omniace.ViewModels;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingIPAddress : UserControl
    {
        private string _Title;

        /// <summary>
        /// Null when DataContext is not a MainPageViewModel.
        /// </summary>
        public MainPageViewModel ViewModel => DataContext as MainPageViewModel;

        /// <summary>
        /// The split into octets happens here in the wrapper. The IPAddressProperty registration
        /// has no change callback, so a SetValue made elsewhere stores the address without updating
        /// IPAddressByteArray or the octet properties.
        /// </summary>
        public IPAddress IPAddress
        {
            get => (IPAddress)GetValue(IPAddressProperty);
            set
            {
                SetValue(IPAddressProperty, value);
                IPAddressByteArray = value.GetAddressBytes();
            }
        }

        public uint IPAddress31_24
        {
            get => (uint)GetValue(IPAddress31_24Property);
            set => SetValue(IPAddress31_24Property, value);
        }

        public uint IPAddress23_16
        {
            get => (uint)GetValue(IPAddress23_16Property);
            set => SetValue(IPAddress23_16Property, value);
        }

        public uint IPAddress15_8
        {
            get => (uint)GetValue(IPAddress15_8Property);
            set => SetValue(IPAddress15_8Property, value);
        }

        public uint IPAddress7_0
        {
            get => (uint)GetValue(IPAddress7_0Property);
            set => SetValue(IPAddress7_0Property, value);
        }

        /// <summary>
        /// The registrations below give each octet's bounds defaults of 0 and 255.
        /// </summary>
        public int MaxValue31_24
        {
            get => (int)GetValue(MaxValue31_24Property);
            set => SetValue(MaxValue31_24Property, value);
        }

        public int MinValue31_24
        {
            get => (int)GetValue(MinValue31_24Property);
            set => SetValue(MinValue31_24Property, value);
        }

        public int MaxValue23_16
        {
            get => (int)GetValue(MaxValue23_16Property);
            set => SetValue(MaxValue23_16Property, value);
        }

        public int MinValue23_16
        {
            get => (int)GetValue(MinValue23_16Property);
            set => SetValue(MinValue23_16Property, value);
        }

        public int MaxValue15_8
        {
            get => (int)GetValue(MaxValue15_8Property);
            set => SetValue(MaxValue15_8Property, value);
        }

        public int MinValue15_8
        {
            get => (int)GetValue(MinValue15_8Property);
            set => SetValue(MinValue15_8Property, value);
        }

        public int MaxValue7_0
        {
            get => (int)GetValue(MaxValue7_0Property);
            set => SetValue(MaxValue7_0Property, value);
        }

        public int MinValue7_0
        {
            get => (int)GetValue(MinValue7_0Property);
            set => SetValue(MinValue7_0Property, value);
        }

        /// <summary>
        /// Shared buffer in network order, with index 0 as the first octet. TextChanged mutates it
        /// in place, and the IPAddressByteArray setter replaces it.
        /// </summary>
        private byte[] _IPAddress = new byte[4];
        public byte[] IPAddressByteArray
        {
            get => _IPAddress;
            set
            {
                _IPAddress = value;
                // Unchanged octets are skipped. The array must have at least four elements or
                // indexing throws.
                if (IPAddress31_24 != value[0])
                    IPAddress31_24 = value[0];
                if (IPAddress23_16 != value[1])
                    IPAddress23_16 = value[1];
                if (IPAddress15_8 != value[2])
                    IPAddress15_8 = value[2];
                if (IPAddress7_0 != value[3])
                    IPAddress7_0 = value[3];
            }
        }

        public string Title
        {
            get => _Title;
            set
            {
                _Title = value;
                // Rebuilds all eight caption strings. Those properties raise no change
                // notification, so Title should be assigned before anything reads them.
                UpdateTitleText();
            }
        }
        public string Title31_24 { get; set; }
        public string Title23_16 { get; set; }
        public string Title15_8 { get; set; }
        public string Title7_0 { get; set; }

        public string Text31_24 { get; set; }
        public string Text23_16 { get; set; }
        public string Text15_8 { get; set; }
        public string Text7_0 { get; set; }

        public bool ShowDialog { get; set; }


        #region DependencyProperty

        public static readonly DependencyProperty IPAddressProperty
            = DependencyProperty.Register(nameof(IPAddress),
                typeof(IPAddress),
                typeof(UctlSettingIPAddress),
                new PropertyMetadata(new IPAddress(0)));

        /// <summary>
        /// The static callback forwards to the instance handler. The framework calls it only when
        /// the stored value actually changes.
        /// </summary>
        public static readonly DependencyProperty IPAddress31_24Property
            = DependencyProperty.Register(nameof(IPAddress31_24),
                typeof(uint),
                typeof(UctlSettingIPAddress),
                new PropertyMetadata((uint)0,
                    (sender, e) =>
                    {
                        (sender as UctlSettingIPAddress).OnIPAddress31_24PropertyChanged(sender, e);
                    }));

        public static readonly DependencyProperty IPAddress23_16Property
            = DependencyProperty.Register(nameof(IPAddress23_16),
                typeof(uint),
                typeof(UctlSettingIPAddress),
                new PropertyMetadata((uint)0,
                    (sender, e) =>
                    {
                        (sender as UctlSettingIPAddress).OnIPAddress23_16PropertyChanged(sender, e);
                    }));

        public static readonly DependencyProperty IPAddress15_8Property
            = DependencyProperty.Register(nameof(IPAddress15_8),
                typeof(uint),
                typeof(UctlSettingIPAddress),
                new PropertyMetadata((uint)0,
                    (sender, e) =>
                    {
                        (sender as UctlSettingIPAddress).OnIPAddress15_8PropertyChanged(sender, e);
                    }));

        public static readonly DependencyProperty IPAddress7_0Property
            = DependencyProperty.Register(nameof(IPAddress7_0),
                typeof(uint),
                typeof(UctlSettingIPAddress),
                new PropertyMetadata((uint)0,
                    (sender, e) =>
                    {
                        (sender as UctlSettingIPAddress).OnIPAddress7_0PropertyChanged(sender, e);
                    }));

        /// <summary>
        /// Together with the Min defaults of 0, these give each octet the full byte range 0-255.
        /// </summary>
        public static readonly DependencyProperty MaxValue31_24Property
            = DependencyProperty.Register(nameof(MaxValue31_24),
                typeof(int),
                typeof(UctlSettingIPAddress),
                new PropertyMetadata(255));

        public static readonly DependencyProperty MinValue31_24Property
            = DependencyProperty.Register(nameof(MinValue31_24),
                typeof(int),
                typeof(UctlSettingIPAddress),
                new PropertyMetadata(0));

        public static readonly DependencyProperty MaxValue23_16Property
            = DependencyProperty.Register(nameof(MaxValue23_16),
                typeof(int),
                typeof(UctlSettingIPAddress),
                new PropertyMetadata(255));

        public static readonly DependencyProperty MinValue23_16Property
            = DependencyProperty.Register(nameof(MinValue23_16),
                typeof(int),
                typeof(UctlSettingIPAddress),
                new PropertyMetadata(0));

        public static readonly DependencyProperty MaxValue15_8Property
            = DependencyProperty.Register(nameof(MaxValue15_8),
                typeof(int),
                typeof(UctlSettingIPAddress),
                new PropertyMetadata(255));

        public static readonly DependencyProperty MinValue15_8Property
            = DependencyProperty.Register(nameof(MinValue15_8),
                typeof(int),
                typeof(UctlSettingIPAddress),
                new PropertyMetadata(0));

        public static readonly DependencyProperty MaxValue7_0Property
            = DependencyProperty.Register(nameof(MaxValue7_0),
                typeof(int),
                typeof(UctlSettingIPAddress),
                new PropertyMetadata(255));

        public static readonly DependencyProperty MinValue7_0Property
            = DependencyProperty.Register(nameof(MinValue7_0),
                typeof(int),
                typeof(UctlSettingIPAddress),
                new PropertyMetadata(0));
        #endregion //DependencyProperty

        public UctlSettingIPAddress()
        {
            InitializeComponent();
        }

        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            // All four octet boxes get the same view model and the Click jog-dial mode.
            IPAddress31_24TextBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            IPAddress23_16TextBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            IPAddress15_8TextBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
            IPAddress7_0TextBox.Setup(mainPageViewModel, UctlInputValueBox.JogdialMode.Click);
        }

        private void OnIPAddress31_24PropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Index 0 is the octet for bits 31-24. The other handlers pass 1, 2 and 3 in
            // descending bit order.
            TextChanged((uint)e.NewValue, 0);
        }

        private void OnIPAddress23_16PropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextChanged((uint)e.NewValue, 1);
        }

        private void OnIPAddress15_8PropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextChanged((uint)e.NewValue, 2);
        }

        private void OnIPAddress7_0PropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextChanged((uint)e.NewValue, 3);
        }

        private void TextChanged(uint value, int byteArrayIndex)
        {
            if (IPAddressByteArray[byteArrayIndex] != Convert.ToByte(value))
            {
                IPAddressByteArray[byteArrayIndex] = Convert.ToByte(value);
                // This goes through the wrapper, not SetValue, so the new address is split again
                // into IPAddressByteArray. All resulting octets then match, so no further octet
                // callbacks fire.
                IPAddress = new IPAddress(IPAddressByteArray);
            }
        }

        private void ChangeTextBoxText(TextBox textbox, string text)
        {
            // Counts the characters after the caret so that the caret keeps its distance from the
            // end. For example, "123" with the caret at 1 gives num 2, and after the text becomes
            // "1234" the caret lands at 2.
            var num = textbox.Text.Length - textbox.SelectionStart;
            textbox.Text = text;
            textbox.Select(textbox.Text.Length - num, 0);
        }

        private void UpdateTitleText()
        {
            // The default resource map is loaded independently of any view.
            var loader = ResourceLoader.GetForViewIndependentUse();

            // Each caption is Title, a space and a bit-range label. Each prompt wraps Title
            // between two resource strings, a prefix and a suffix, so a prompt's word order comes
            // from the resources rather than from this code.
            Title31_24 = Title + " " + loader.GetString("31-24bit");
            Text31_24 = loader.GetString("Specify31-24bit1") + Title + loader.GetString("Specify31-24bit2");
            Title23_16 = Title + " " + loader.GetString("23-16bit");
            Text23_16 = loader.GetString("Specify23-16bit1") + Title + loader.GetString("Specify23-16bit2");
            Title15_8 = Title + " " + loader.GetString("15-8bit");
            Text15_8 = loader.GetString("Specify15-8bit1") + Title + loader.GetString("Specify15-8bit2");
            Title7_0 = Title + " " + loader.GetString("7-0bit");
            Text7_0 = loader.GetString("Specify7-0bit1") + Title + loader.GetString("Specify7-0bit2");
        }
    }
}
