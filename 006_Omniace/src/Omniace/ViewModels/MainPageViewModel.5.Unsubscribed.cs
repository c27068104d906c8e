using static Omniace.Models.ComRACentral;
using Microsoft.Graphics.Canvas;
using Unity;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.Modules;
using Prism.Mvvm;
using Prism.Unity.Windows;
using Prism.Windows.Navigation;
using RA3100FileConverterWPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI;
using Windows.UI.Input.Inking;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using UwpGBM;
using path = System.IO.Path;
using directory = System.IO.Directory;
using Windows.Networking;
using System.Net.NetworkInformation;
using Microsoft.Graphics.Canvas.Geometry;
using System.Collections.ObjectModel;
using Windows.Storage.AccessCache;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// The extension method binds to the ": " literal only, not to the resource text. Only the
        /// separator is converted, and the localized label stays as it is.
        /// </summary>
        string _YtCursor_MaxText = Strings.Resources.DataGrid_Max + ": ".zenkaku2hankaku();
        public string YtCursor_MaxText {
            get { return _YtCursor_MaxText; }
            set {
                SetProperty(ref _YtCursor_MaxText, value);
            }
        }

        string _YtCursor_MinText = Strings.Resources.DataGrid_Min + ": ".zenkaku2hankaku();
        public string YtCursor_MinText {
            get { return _YtCursor_MinText; }
            set {
                SetProperty(ref _YtCursor_MinText, value);
            }
        }

        string _YtCursor_AVGText = Strings.Resources.DataGrid_Avg + ": ".zenkaku2hankaku();
        public string YtCursor_AVGText {
            get { return _YtCursor_AVGText; }
            set {
                SetProperty(ref _YtCursor_AVGText, value);
            }
        }
    }
}
