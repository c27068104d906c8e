/*
 * Carries out two UI print commands for a MainPageViewModel: a paper feed sent to the built-in
 * printer, and text printing chosen by a numeric type. Both read their argument from
 * paramArray[0], so the array must hold at least one element.
 */
using Microsoft.Graphics.Canvas;
using Unity;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using static Omniace.Models.RAPrinter;
using Prism.Commands;
using Prism.Windows.Mvvm;
using RA3100FileConverterWPF;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        public static async Task<int> UICommandFeed(string[] paramArray, MainPageViewModel viewModel)
        {
            CancellationTokenSource cts = new CancellationTokenSource();
            // The feed value comes from paramArray[0] through ToInt32. ExecPrint gets three
            // callbacks that route XML, view image and status updates back to MainControl; the
            // last one reports totalMs with the value 1.
            var res = await viewModel.MainControl.BuiltInPrinter.ExecPrint(RAPrinter.PrintExecutorClass.ServiceCommandSendFeedingParam.CommandName
                , new RAPrinter.PrintExecutorClass.ServiceCommandSendFeedingParam(paramArray[0].ToInt32()), cts.Token
                , vm => viewModel.MainControl.PrintSettingXmlProc(vm)
                , view => viewModel.MainControl.PrintSettingViewProc(view.resTotal, view.image)
                , time => { viewModel.MainControl.PrintStatusProc(time.totalMs, 1); return Task.CompletedTask; });
            // retVal from ExecPrint is passed to the caller unchanged.
            return res.retVal;
        }


        public static async Task UICommandTextPrinting(string[] paramArray, MainPageViewModel viewModel)
        {
            // A non-numeric argument does nothing. A number outside the enum falls to the default
            // case, and the Annotation type is accepted without any action.
            if (int.TryParse(paramArray[0], out var iTextType))
            {
                switch ((RAPrinter.RAPrintTextTypeEnum)iTextType)
                {
                    case RAPrinter.RAPrintTextTypeEnum.Text:
                        await viewModel.MainControl.PrintChannelStatus();
                        break;

                    case RAPrinter.RAPrintTextTypeEnum.Annotation:
                        break;

                    case RAPrinter.RAPrintTextTypeEnum.File:
                        DataControlSettingValueClass controlValue = await viewModel.MainControl.DataIO.SelectRAC_File(false);
                        // Printing is skipped when the selection is a merge, or when it has both a
                        // file name and a file. Any other selection starts file text printing with
                        // that value.
                        if (controlValue.Merge || (controlValue.IsFileName && controlValue.IsFile))
                        {
                            break;
                        }
                        await viewModel.MainControl.BuiltInPrinter.StartTextPrintingProc(RAPrinter.RAPrintTextTypeEnum.File, new RAPrinter.PrintTextParam(controlValue));
                        break;

                    default:
                        break;
                }
            }
        }
    }
}
