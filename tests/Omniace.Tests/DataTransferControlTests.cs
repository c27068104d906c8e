/*
 * Wires a view model, main control, RA3100 structure and sample sender together without
 * constructors. It sets the printer and SSD sampling and puts data transfer in always-on,
 * continuous mode with the sender waiting for a connection. It then runs the chart's private
 * SocketDataTransfer and checks the CmdSendCtrl value it leaves on the sender.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Omniace.Models;
using Omniace.UserControls;
using Omniace.ViewModels;
using Xunit;

namespace Omniace.Tests
{
    // The data transfer control (UctlYt.SocketDataTransfer): type 0 sends the printer's data and type 1
    // the SSD's; only the target whose own sampling is external gets no send command.
    public class DataTransferControlTests
    {
        /// <summary>
        /// The expected value is 1 exactly when the target chosen by sendDataType (0 printer, 1
        /// SSD) samples externally; the other device being external gives 0.
        /// </summary>
        [Theory]
        [InlineData(0, SamplingTime.SamplingTimeSelect.S100Hz, SamplingTime.SamplingTimeSelect.EXTERNAL, 1)]
        [InlineData(0, SamplingTime.SamplingTimeSelect.EXTERNAL, SamplingTime.SamplingTimeSelect.S100Hz, 0)]
        [InlineData(1, SamplingTime.SamplingTimeSelect.EXTERNAL, SamplingTime.SamplingTimeSelect.S100Hz, 1)]
        [InlineData(1, SamplingTime.SamplingTimeSelect.S100Hz, SamplingTime.SamplingTimeSelect.EXTERNAL, 0)]
        public void AlwaysContinuous_BlocksOnlyTheExternallySampledTarget(int sendDataType, SamplingTime.SamplingTimeSelect printer, SamplingTime.SamplingTimeSelect ssd, int expected)
        {
            var viewModel = (MainPageViewModel)RuntimeHelpers.GetUninitializedObject(typeof(MainPageViewModel));
            var mainControl = (MainControl)RuntimeHelpers.GetUninitializedObject(typeof(MainControl));
            var ra3100 = (RA3100Structure)RuntimeHelpers.GetUninitializedObject(typeof(RA3100Structure));
            var records = (RA3100RecordParameter)RuntimeHelpers.GetUninitializedObject(typeof(RA3100RecordParameter));
            // The two record parameters are built with new, unlike the rest, so their SamplingTime
            // objects exist when the sampling values are set below.
            typeof(RA3100RecordParameter).GetProperty(nameof(RA3100RecordParameter.PrinterRecordParameter)).SetValue(records, new PrinterRecordParameter());
            typeof(RA3100RecordParameter).GetProperty(nameof(RA3100RecordParameter.SSDRecordParameter)).SetValue(records, new SSDRecordParameter());
            ra3100.RA3100RecordParameter = records;
            // The status object exists but has every field at its default.
            ra3100.RA3100Status = (RA3100Status)RuntimeHelpers.GetUninitializedObject(typeof(RA3100Status));
            typeof(MainControl).GetProperty(nameof(MainControl.RA3100)).SetValue(mainControl, ra3100);
            typeof(MainPageViewModel).GetProperty(nameof(MainPageViewModel.MainControl)).SetValue(viewModel, mainControl);
            var send = (SampleDataSend)RuntimeHelpers.GetUninitializedObject(typeof(SampleDataSend));
            // The sender lives in a private field of the view model, so it is placed there by
            // reflection.
            typeof(MainPageViewModel).GetField("_SampleDataSend", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(viewModel, send);
            send.SendDataType = sendDataType;
            send.Status = (int)SampleDataSend.ConnStatus.WaitingForConn;
            ra3100.RA3100RecordParameter.PrinterRecordParameter.SamplingTime.Value = printer;
            ra3100.RA3100RecordParameter.SSDRecordParameter.SamplingTime.Value = ssd;
            viewModel.DataTransferActive = true;
            viewModel.DataTransferMode = MainPageViewModel.DataTransferModeEnum.Always;
            viewModel.DataTransferTransferData = MainPageViewModel.DataTransferTransferDataEnum.Continuous;
            var chart = (UctlYt)RuntimeHelpers.GetUninitializedObject(typeof(UctlYt));
            chart.ViewModel = viewModel;

            // SocketDataTransfer is private and takes no arguments; its effect is read only from
            // the sender afterwards.
            typeof(UctlYt).GetMethod("SocketDataTransfer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(chart, null);

            Assert.Equal(expected, send.CmdSendCtrl);
        }
    }
}
