/*
 * Exposes the trigger data source as the bindable property TriggerSlotType, backed by the field
 * _TriggerSlotType.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Omniace.Modules;
using Omniace.Models;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls;
using Prism.Windows.Mvvm;
using ICSharpCode.SharpZipLib.Zip;
using System.Text;
using Windows.UI.Xaml;
using Windows.Storage;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI;
using Windows.System.Profile;
using Windows.Storage.Pickers;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;
using Windows.Storage.FileProperties;
using Windows.Graphics.Display;
using System.Numerics;
using Windows.ApplicationModel.Resources;
using MathNet.Numerics.LinearAlgebra;
using System.Linq.Expressions;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// トリガデータ取得先
        /// </summary>
        public TriggerSlotTypeEnum TriggerSlotType
        {
            get => _TriggerSlotType;
            // Prism's SetProperty writes the value into _TriggerSlotType and raises change
            // notification only when the value actually differs, so bound views refresh on real
            // changes.
            set => SetProperty(ref _TriggerSlotType, value);
        }
    }
}
