using Omniace.Models;
using Microsoft.Toolkit.Uwp.UI;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Automation.Peers;
using Windows.UI.Xaml.Automation.Provider;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Omniace.UserControls
{
    // Moved unchanged from UctlRecordDataList.FolderSizeAndPaging.xaml.cs: EventAfterLoaded has no caller and no
    // XAML wiring (grep), and uses names this program does not hold (e.Sender,
    // ListView2_CellEditEnded).
    // The file is left out of the build.
    public sealed partial class UctlRecordDataList : UserControl
    {
		public async Task EventAfterLoaded(UctlDataGridAfterLoadedEventArgs e)
		{
			await Dispatcher.RunTaskAsync(() =>
			{
				var listView2 = e.Sender.FindDescendant<Microsoft.Toolkit.Uwp.UI.Controls.DataGrid>();
				// Removing first keeps the handler attached once when this runs again after a
				// later load.
				listView2.CellEditEnded -= ListView2_CellEditEnded;
				listView2.CellEditEnded += ListView2_CellEditEnded;
				return Task.CompletedTask;
			});
		}
    }
}
