using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using static Omniace.Models.Constant;
using Omniace.ViewModels;
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
    public sealed
        partial
        class
        UctlSettingFileControlDialog
        : UserControl
        , IDisposable
    {
        public delegate
            void
            CloseDialogCollbackDelegate();

        public enum
            enExistenceMode
        { None, Overwrite, Skip, Cancel, OverwriteAll, SkipAll, Continue }
        public enum
            enFTPConnect
        { Success, Error_Socket, Error_BUSY, Error_FTP, Unsupport, NotFTPServer }
    }
}
