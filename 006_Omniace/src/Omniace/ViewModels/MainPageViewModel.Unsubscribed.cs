/*
 * Adds a single private field, _TriggerSlotType, of type TriggerSlotTypeEnum to the partial
 * MainPageViewModel class; this file has no other member that reads or sets it.
 */
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Numerics;
using System.Timers;
using Prism.Events;
using Prism.Windows.Mvvm;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using static Omniace.Models.RAPrinter;
using static Omniace.Models.FTPClient;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        TriggerSlotTypeEnum _TriggerSlotType;
    }
}
