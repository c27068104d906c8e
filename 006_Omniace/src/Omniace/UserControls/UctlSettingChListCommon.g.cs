namespace Omniace.UserControls
{
    /// <summary>
    /// UctlSettingChListCommon
    /// </summary>
    public sealed partial class UctlSettingChListCommon : 
        global::Windows.UI.Xaml.Controls.UserControl, 
        global::System.IDisposable
    {
        private bool disposed; // To detect redundant calls
        // メインビュー設定ViewModel
        public global::Omniace.ViewModels.UctlSettingChListCommonViewModel ViewModel;


        public UctlSettingChListCommon(global::Omniace.ViewModels.MainPageViewModel mainPageView, global::Omniace.Models.Slot[] slots, int slotNo, bool isSaisei)
        {
            this.InitializeComponent();
            ViewModel = new global::Omniace.ViewModels.UctlSettingChListCommonViewModel(mainPageView, Dispatcher, slots, slotNo, isSaisei);
        }

        public void Dispose()
        {
            Dispose(true);
        }


        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                ViewModel.Dispose();
            }

            disposed = true;
        }
    }
}
