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
        /// <summary>
        /// RecordClosedイベントまで
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void RecordClosedEvent(object sender, RA3100Status.RecordClosedEventArgs e)
        {
            // Waits in 10 ms steps until the closing phase sets recordClosingEventEnd, so the
            // steps below never run before that phase has finished. There is no time limit on this
            // wait.
            while (!recordClosingEventEnd)
            {
                await Task.Delay(10);
            }

            // Each step has its own try/catch so a failure is logged and the later steps,
            // including the counter update and RecordClosedEventEnd, still run.
            try
            {
                UpdateUIFsParameter(e.RecordFolderPath);
            }
            catch (Exception ex) {
                await UIErrorFile.OutputText("RecordClosedEvent toSaisei: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }


            notRecord = false;

            try
            {
                // The header file is built from the record folder first and then written to that
                // same folder, so construction must come before output.
                if (IsOutputBinaryDataHeaderFile)
                {
                    BinaryDataHeaderFile binaryDataHeaderFile = new BinaryDataHeaderFile();
                    await binaryDataHeaderFile.DataConstraction(Constant.RecordFolder + e.RecordFolderPath, MainControl.RA3100);
                    await binaryDataHeaderFile.OutputFile(Constant.RecordFolder + e.RecordFolderPath);
                    binaryDataHeaderFile = null;
                }
            }
            catch (Exception ex)
            {
                await UIErrorFile.OutputText("RecordClosedEvent Xml: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }

            // cnt must start at zero here because it counts the 10 ms waits of the loop below.
            cnt = 0;
            try
            {
                // Waits for the YT, XY and FFT views to report their record-close handling. 6000
                // checks of 10 ms give roughly 60 seconds; after that the state of the three flags
                // is logged and processing continues anyway.
                while (!YTRecordClosedEvent || !XYRecordCloedEvent || !FFTRecordCloedEvent)
                {
                    if (cnt > 6000)
                    {
                        await UIErrorFile.OutputText("RecordClosedEvent TimeOut: YT=" + YTRecordClosedEvent.ToString() + ", XY=" + XYRecordCloedEvent.ToString() + ", FFT=" + FFTRecordCloedEvent.ToString());
                        break;
                    }
                    cnt++;

                    await Task.Delay(10);
                }

            }
            catch (Exception ex)
            {
                await UIErrorFile.OutputText("RecordClosedEvent : " + ex.Message + Environment.NewLine + ex.StackTrace);

            }

            

            try
            {
                // With an Interval or Window preset nothing is done for CSV; the memory check only
                // applies to other record modes.
                if (MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Interval) ||
                    MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Window))
                {


                }

                else
                {
                    if (MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.CsvOutput)
                    {
                        if (MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive > 0)
                        {
                            // Refreshes the memory status before RecordBlock and the first block's
                            // trigger state are read, so the check below uses current values.
                            MainControl.ComRACentral.UpdateMemStatus(true);
                            // Memory data counts as present when at least one block was recorded
                            // or the first block was triggered.
                            if (MainControl.RA3100.RA3100MemStatus.RecordBlock > 0 ||
                                MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[0].TriggerStatus == true)
                            {
                                Object pbvvViewData = null;
                                await Dispatcher.RunTaskAsync(async () =>
                        {
                        });
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                await UIErrorFile.OutputText("RecordClosedEvent CSV: " + ex.Message + Environment.NewLine + ex.StackTrace); ;
            }

            try
            {
                //オートナンバリング
                if (MainControl.RA3100.RecordDataInfo.IsAutoNumbering)
                {
                    // The folder name is a bound property, so it is set on the UI thread. With
                    // auto numbering it returns to the initial auto-number folder name.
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

            // Reset so the next recording close waits again for its own closing phase.
            recordClosingEventEnd = false;


            // Post-process counter is raised by one each time a recording closes; the written
            // value is read back below to confirm the write took effect.
            long num = MainControl.ComRACentral.GetUIFParameter(GBMUIFParameter.RecordPostProcessNum) + 1;
            MainControl.ComRACentral.WriteUIFParameter(GBMUIFParameter.RecordPostProcessNum, num);



            // Rewrites the counter every 100 ms until the read-back equals num, so this handler
            // only finishes once the new count is visible. If the value never matches, this loop
            // does not end and RecordClosedEventEnd is never set.
            while (MainControl.ComRACentral.GetUIFParameter(GBMUIFParameter.RecordPostProcessNum) != num)
            {
                await UIErrorFile.OutputText("RecordClosedEvent NotEqualRecordPstProcessNum: " + num);

                MainControl.ComRACentral.WriteUIFParameter(GBMUIFParameter.RecordPostProcessNum, num);

                await Task.Delay(100);
            }

            RecordClosedEventEnd = true;



        }
    }
}
