/*
 * Collects the full paths of the files directly inside a storage folder and passes them, together
 * with a fixed FTP folder URL, to DisplayAllFiles.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Storage;
using Omniace.Models;
using Prism.Windows.Mvvm;
using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using static Omniace.Models.RA3100Status;
using System.Text;
using System.Net.Sockets;
using System.Net.Http;
using System.Net.NetworkInformation;
using static System.Net.Mime.MediaTypeNames;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// GetFiles without a search option lists only the top level, so files in subfolders are
        /// left out. An empty folder passes an empty list.
        /// </summary>
        private async Task GetFtpFolder( StorageFolder folderPath )
        {
            List<string> fStrings = new List<string>( );
            DirectoryInfo di = new DirectoryInfo( folderPath.Path );
            foreach ( var aFile in di.GetFiles( ).Select( f => f.FullName ).ToList( ) )
            {
                fStrings.Add( aFile );
            }

            await DisplayAllFiles( "ftp://192.168.3.7:50021/Main SSD/TEST/", fStrings );
        }
    }
}
