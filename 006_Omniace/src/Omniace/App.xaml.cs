/*
 * Reads version settings from a Parameter/RASystem.txt profile in local app data on a background
 * task, and sets the app mode from the result: Viewer if the read succeeds, Standalone if anything
 * fails. The mode then picks the launch window mode, and for Viewer an extended execution session,
 * or for Standalone an extended splash screen. The constructor returns before that task finishes,
 * so code reading UIFMode, the version strings or InitializeSequence early may see their defaults.
 * On launch, a short delay runs unless the app was already running, then it navigates to "Main".
 */
using Unity;
using Omniace.Models;
using Omniace.Views;
using Omniace.ViewModels;
using Prism.Unity.Windows;
using RA3100FileConverterWPF;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.ExtendedExecution;
using Windows.Storage;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Markup;
namespace Omniace
{
    /// <summary>
    /// App 類別提供應用程式特定行為，以補充預設的 Application 類別。
    /// </summary>
    public sealed partial class App : PrismUnityApplication, IXamlMetadataProvider
    {
        /// <summary>
        /// 初始化單一應用程式物件。 這是程式碼第一行執行，
        /// 因此為 main() 或 WinMain() 等效項的邏輯程式碼。
        /// </summary>
        public App()
        {
            this.InitializeComponent();
            Task.Run(async() => {

                try
                {
                    // If the folder lookup fails, p.Result throws inside the continuation and
                    // Unwrap carries that fault out, so it reaches the catch below and selects
                    // Standalone.
                    var fileProfile = await ApplicationData.Current.LocalFolder.GetFolderAsync("Parameter").
                        AsTask().ContinueWith(p => { return p.Result.GetFileAsync("RASystem.txt").AsTask(); }).Unwrap();

                    var profile = new Profile();
                    await profile.Open(fileProfile);

                    // Missing keys fall back to "0", and Beta falls back to an empty string.
                    UIFSystemVerMajor = profile.GetProfileStringValue("Version", "Major", "0");
                    UIFSystemVerMinor = profile.GetProfileStringValue("Version", "Minor", "0");
                    UIFSystemVerRevision = profile.GetProfileStringValue("Version", "Revision", "0");
                    UIFSystemVerBeta = profile.GetProfileStringValue("Version", "Beta", "");


                    // Beta is appended with no separator, e.g. Major 1, Minor 2, Revision 3, Beta
                    // "b" gives "Ver.1.2.3b".
                    UIFSystemVer = "Ver." + UIFSystemVerMajor + "." + UIFSystemVerMinor + "." + UIFSystemVerRevision + UIFSystemVerBeta;

                    UIFMode.Mode = UIFMode.mode.Viewer;
                }
                catch(Exception)
                {
                    // Any failure here leaves the version strings unset, except Beta, which keeps
                    // its empty default.
                    UIFMode.Mode = UIFMode.mode.Standalone;
                }

                if (UIFMode.Mode == UIFMode.mode.Viewer)
                {
                    // Only requests a session when none is active, so a repeated request is
                    // avoided.
                    if (ExtendedExecutionHelper.IsRunning == false)
                        await ExtendedExecutionHelper.RequestSessionAsync(ExtendedExecutionReason.Unspecified);

                    ApplicationView.PreferredLaunchWindowingMode = ApplicationViewWindowingMode.CompactOverlay;
                }
                else
                {
                    // The extended splash screen factory is set only in Standalone mode; Viewer
                    // keeps the default splash.
                    ExtendedSplashScreenFactory = splashscreen => { return new ExtendedSplashScreen(splashscreen); };
                    ApplicationView.PreferredLaunchWindowingMode = ApplicationViewWindowingMode.FullScreen;
                }

                CoreApplication.UnhandledErrorDetected += CoreApplication_UnhandledErrorDetected;

                // The OR keeps any bits that other startup stages have already set.
                InitializeSequence |= InitializeSequenceFlag.App;

            });
        }
        /// <summary>
        /// One bit per startup stage, whose Description text names the related member; all six
        /// stages together give 0b_0011_1111 (63).
        /// </summary>
        [Flags]
        public enum InitializeSequenceFlag
        {
            None                = 0b_0000_0000,
            [Description("Omniace.App.App()")]
            App                 = 0b_0000_0001,
            [Description("Omniace.Models.MainControl.Initialize(MainPageViewModel mainPageViewModel)")]
            MainControl         = 0b_0000_0010,
            [Description("Omniace.ViewModels.MainPageViewModel.MainControl_FinishedInitialization(Object sender, EventArgs e)")]
            MainPageViewModel   = 0b_0000_0100,
            [Description("Omniace.Views.MainPage.MainPage()")]
            MainPage            = 0b_0000_1000,
            [Description("Omniace.Models.RAPrinter.ConnectPrinter(string hostName, int dataPort, int commandPort, DataSpeed printDataSpeed)")]
            RAPrinter           = 0b_0001_0000,
            [Description("Omniace.Models.ComRACentral.Connent(string hostName, int TcpPort, int TcpUICmdPort, int GbmPort, RA3100Structure rA3100, MainPageViewModel mainPaveViewModel)")]
            ComRACentral        = 0b_0010_0000,
        }

        public static UIFMode UIFMode { get; set; } = new UIFMode();
        public static string UIFSystemVer { get; set; }
        public static string UIFSystemVerMajor { get; set; }
        public static string UIFSystemVerMinor { get; set; }
        public static string UIFSystemVerRevision { get; set; }
        public static string UIFSystemVerBeta { get; set; } = string.Empty;

        public static InitializeSequenceFlag InitializeSequence = InitializeSequenceFlag.None;

        /// <summary>
        /// Propagate rethrows the detected error as an exception so that its text can be caught and
        /// written to the error file.
        /// </summary>
        private async void CoreApplication_UnhandledErrorDetected(object sender, UnhandledErrorDetectedEventArgs e)
        {
            try
            {
                e.UnhandledError.Propagate();
            }
            catch (Exception ex)
            {
                await UIErrorFile.OutputText(ex.ToString());
            } 
        }
        /// <summary>
        /// 在一般應用程式啟動時叫用。
        /// </summary>
        /// <param name="args">關於啟動要求和進程的詳細資料。</param>
        protected override async Task OnLaunchApplicationAsync(LaunchActivatedEventArgs args)
        {
            // The one-second resource delay is skipped when the previous state was Running.
            if (args.PreviousExecutionState != ApplicationExecutionState.Running)
            {
                await LoadAppResources();
            }

            NavigationService.Navigate("Main", null);
        }

        private Task LoadAppResources()
        {
            return Task.Delay(1000);
        }
    

        /// <summary>
        /// 在啟動程序最後叫用這個方法。
        /// </summary>
        /// <param name="args">關於啟動要求和進程的詳細資料。</param>
        protected override void OnLaunched( LaunchActivatedEventArgs args )
        {
            base.OnLaunched( args );
        }
    }
}
