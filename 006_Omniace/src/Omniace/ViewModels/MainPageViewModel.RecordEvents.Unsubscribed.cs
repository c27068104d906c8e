/*
 * Handles the recorder's record-closed event. With auto-numbering on, the selected record folder
 * name is reset to the initial auto-number name through the UI dispatcher.
 */
using Prism.Windows.Mvvm;
using System;
using System.Xml.Serialization;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Windows.UI.Xaml.Navigation;
using Windows.Storage;
using Windows.Storage.Search;
using System.Threading.Tasks;
using Windows.Storage.AccessCache;
using Windows.UI.Xaml.Media;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;
using Windows.UI;
using Prism.Mvvm;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Core;
using MathNet.Numerics;
using static Omniace.Models.RA3100RecordParameter;
using static Omniace.Models.Constant.GBMStructure;
using Windows.UI.Popups;
using Omniace.Views;
using static Omniace.Models.RA3100Status;
using RA3100FileConverterWPF;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        // RecordClosedEvent's auto-numbering block, moved unchanged out of the built copy in MainPageViewModel.RecordEvents.cs:
        // RecordDataInfo.InitialAutoNumberFolderName and RecordDataSelectedFolderName exist nowhere in this program.
        private async void RecordClosedEvent(object sender, RA3100Status.RecordClosedEventArgs e)
        {
            // Being async void, the handler has no task a caller could observe. Failures are
            // therefore caught here and written with their stack trace to UIErrorFile.
            try
            {
                //オートナンバリング
                if (MainControl.RA3100.RecordDataInfo.IsAutoNumbering)
                {
                    // The await holds the handler until the dispatched assignment has run.
                    await Dispatcher?.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        RecordDataSelectedFolderName = MainControl.RA3100.RecordDataInfo.InitialAutoNumberFolderName;
                    });
                }
            }
            catch (Exception ex)
            {
                await UIErrorFile.OutputText("RecordClosedEvent : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }

        }
    }
}
