using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
    /// <summary>
    /// The record data list's edit popup: the comment of the row UctlRecordDataList.EditData hands it as DataContext.
    /// </summary>
    public sealed partial class UctlEditRecordData : UserControl
    {
        public UctlEditRecordData()
        {
            InitializeComponent();
        }
    }
}
