/*
 * Tests two paths of the search by building the view-model graph with GetUninitializedObject and
 * filling only the fields and properties each path is given, through reflection. The first test
 * runs the level search on a worker task, with every record read failing, and requires it to
 * finish within three seconds. The second test runs the search menu's channel-list refresh and
 * requires it to zero the search threshold when the remembered RTD channel's range differs from
 * the range of the channel now in the slot.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using Xunit;

namespace Omniace.Tests
{
    // The level search reads the record chunk by chunk; a read that fails ends the search.
    public class SearchTests
    {
        [Fact]
        public void LevelSearch_ReadFails_Ends()
        {
            // No constructor runs for these objects, so every member not set below stays null or
            // zero. The test links Search, MainPageViewModel, MainControl, RA3100ForSaisei and the
            // record parameters into one chain by hand.
            var viewModel = (MainPageViewModel)RuntimeHelpers.GetUninitializedObject(typeof(MainPageViewModel));
            var mainControl = (MainControl)RuntimeHelpers.GetUninitializedObject(typeof(MainControl));
            var ra3100 = (RA3100Structure)RuntimeHelpers.GetUninitializedObject(typeof(RA3100Structure));
            var records = (RA3100RecordParameter)RuntimeHelpers.GetUninitializedObject(typeof(RA3100RecordParameter));
            // A printer record that is not active: its description is invalid, so each read returns -1.
            typeof(RA3100RecordParameter).GetProperty(nameof(RA3100RecordParameter.PrinterRecordParameter)).SetValue(records, new PrinterRecordParameter());
            ra3100.RA3100RecordParameter = records;
            typeof(MainControl).GetProperty(nameof(MainControl.RA3100ForSaisei)).SetValue(mainControl, ra3100);
            typeof(MainPageViewModel).GetProperty(nameof(MainPageViewModel.MainControl)).SetValue(viewModel, mainControl);
            var search = (Search)RuntimeHelpers.GetUninitializedObject(typeof(Search));
            const BindingFlags np = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(Search).GetField("MainViewModel", np).SetValue(search, viewModel);
            // Search reads each chunk of the record into DataBuffer.
            typeof(Search).GetField("DataBuffer", np).SetValue(search, new short[1000]);
            search.Parameters = new Search.SearchParameters();
            search.Result = (Search.SearchResult)RuntimeHelpers.GetUninitializedObject(typeof(Search.SearchResult));
            search.Parameters.AnalogChannelSelectItem = new ChannelItem { Ch = new ModuleRA30_104Channel() };
            search.Parameters.SelectedRecordType = MainPageViewModel.RecordType.Printer;
            search.Parameters.SearchAreaSelectIndex = 1;
            search.Parameters.CursorBPos = 99;
            search.Parameters.SearchMaxNumber = 1;
            // The search is not stopped: the record is idle and monitoring, with a folder chosen.
            typeof(MainPageViewModel).GetField("_MeasureState", np).SetValue(viewModel, MainPageViewModel.MeasureStateEnum.Idle);
            typeof(MainPageViewModel).GetField("_RecDataSelectedFolderName", np).SetValue(viewModel, "R");
            ra3100.RA3100Status = (RA3100Status)RuntimeHelpers.GetUninitializedObject(typeof(RA3100Status));
            typeof(RA3100Status).GetField("_RecordStatus", np).SetValue(ra3100.RA3100Status, RA3100Status.Status.Monitoring);
            typeof(MainControl).GetProperty(nameof(MainControl.RA3100)).SetValue(mainControl, ra3100);

            // CalcLevelSerch returns a Task, and the lambda makes this the Func<Task> overload of
            // Task.Run, which unwraps it. As a result, run completes when the search's own task
            // completes, not merely when the call returns.
            var run = Task.Run(() => (Task)typeof(Search).GetMethod("CalcLevelSerch", np).Invoke(search, new object[] { Search.SearchParameters.SearchModeEnum.Up }));
            // Wait(3000) returns false instead of throwing when the search is still running after
            // three seconds.
            var ended = run.Wait(3000);
            // StopFlag is set only after the wait, so it cannot be what ended the search within
            // the three seconds.
            search.Parameters.StopFlag = true;
            Assert.True(ended);
        }

        // A replayed RTD channel whose range changed gets its thresholds reset.
        [Fact]
        public void ChannelItemsUpdate_RtdRangeChanged_ResetsThresholds()
        {
            const BindingFlags np = BindingFlags.NonPublic | BindingFlags.Instance;
            // As in the first test, no constructors run, and only the members the refresh is given
            // are filled in.
            var viewModel = (MainPageViewModel)RuntimeHelpers.GetUninitializedObject(typeof(MainPageViewModel));
            var mainControl = (MainControl)RuntimeHelpers.GetUninitializedObject(typeof(MainControl));
            var ra3100 = (RA3100Structure)RuntimeHelpers.GetUninitializedObject(typeof(RA3100Structure));
            // Both channels are RTD; only the current one has a different RTD range.
            var prev = new ModuleRA30_106Channel { Type = ModuleRA30_106Channel.CompareChType };
            // Only the current channel is active. prev stands for the channel the menu remembered
            // before the refresh and is never placed in the module.
            var curr = new ModuleRA30_106Channel { Type = ModuleRA30_106Channel.CompareChType, Active = true };
            foreach (var ch in new[] { prev, curr })
                typeof(ModuleRA30_106Channel).GetField("_TCRTD", np).SetValue(ch, ModuleRA30_106Channel.TCRTDEnum.RTD);
            // prev keeps the default value of _RTDRange and curr gets Low. That is the only range
            // difference between the two channels.
            typeof(ModuleRA30_106Channel).GetField("_RTDRange", np).SetValue(curr, ModuleRA30_106Channel.RTDRangeEnum.Low);
            // The module is made by type name from the modules assembly without a constructor; its
            // Channels array is then replaced outright.
            var module = (Modules.Module)RuntimeHelpers.GetUninitializedObject(typeof(Modules.Module).Assembly.GetType("Omniace.Modules.ModuleRA30_106"));
            // A second channel, because a single analog entry is always re-selected afresh.
            module.Channels = new Channel[] { curr, new ModuleRA30_106Channel { No = 1, Active = true } };
            // Slot 0 matches the SlotNo of the remembered TempAnalogChannelItem.
            ra3100.Slot = new[] { new Slot(0, module, Slot.SlotStatus.Inserted, Slot.FPGASupportStatus.Supported) };
            typeof(MainControl).GetProperty(nameof(MainControl.RA3100ForSaisei)).SetValue(mainControl, ra3100);
            typeof(MainPageViewModel).GetProperty(nameof(MainPageViewModel.MainControl)).SetValue(viewModel, mainControl);
            typeof(MainPageViewModel).GetField("_RecDataSelectedFolderName", np).SetValue(viewModel, "R");
            viewModel.Search = (Search)RuntimeHelpers.GetUninitializedObject(typeof(Search));
            viewModel.Search.MinMaxInfoList = new Search.MinMaxData();
            // The threshold starts at 5 so that the assertion can tell a reset to 0 apart from an
            // untouched value.
            viewModel.Search.Parameters = new Search.SearchParameters { SearchThresholdADCount = 5 };
            var searchViewModel = (UctlSideMenuToolsSearchViewModel)RuntimeHelpers.GetUninitializedObject(typeof(UctlSideMenuToolsSearchViewModel));
            // The three channel lists start empty so that the refresh fills them only from the
            // module in slot 0.
            searchViewModel.AllChannelItems = new();
            searchViewModel.AnalogModuleChannelItems = new();
            searchViewModel.LogicModuleChannelItems = new();
            typeof(UctlSideMenuToolsSearchViewModel).GetField("MainViewModel", np).SetValue(searchViewModel, viewModel);
            // The remembered selection is prev in slot 0; the refresh is expected to compare it
            // with the channel now in that slot and reset the threshold because their RTD ranges
            // differ.
            typeof(UctlSideMenuToolsSearchViewModel).GetField("TempAnalogChannelItem", np).SetValue(searchViewModel, new ChannelItem { SlotNo = 0, Ch = prev });

            typeof(UctlSideMenuToolsSearchViewModel).GetMethod("ChannelItemsUpdate", np).Invoke(searchViewModel, null);

            Assert.Equal(0, viewModel.Search.Parameters.SearchThresholdADCount);
        }
    }
}
