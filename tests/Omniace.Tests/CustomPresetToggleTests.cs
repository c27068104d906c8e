/*
 * Builds a bare object chain (record parameter with a control mode, RA3100 structure, main
 * control, view model) without running constructors. It fills the view model's CustomPattern
 * table, then calls the private SetCustomDisplayButton with Normal_StartTrig. The test reads back
 * which of the repeat and interval toggles that call made visible under MFG and under R&D.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Omniace.Models;
using Omniace.UserControls;
using Omniace.ViewModels;
using Windows.UI.Xaml;
using Xunit;

namespace Omniace.Tests
{
    // The custom preset offers only the toggles that extend the current selection into a pattern
    // the control mode allows: MFG hides the interval patterns, R&D the repeat patterns.
    public class CustomPresetToggleTests
    {
        /// <summary>
        /// GetUninitializedObject skips every constructor, so each field not set by hand stays null
        /// or zero.
        /// </summary>
        private static T Make<T>() => (T)RuntimeHelpers.GetUninitializedObject(typeof(T));

        private static void Set(object target, string property, object value) =>
            target.GetType().GetProperty(property).SetValue(target, value);

        private static MainPageViewModel Offered(RA3100RecordParameter.ControlModeEnum mode)
        {
            var recordParameter = Make<RA3100RecordParameter>();
            Set(recordParameter, "ControlMode", mode);
            var ra3100 = Make<RA3100Structure>();
            ra3100.RA3100RecordParameter = recordParameter;
            var mainControl = Make<MainControl>();
            Set(mainControl, "RA3100", ra3100);

            var viewModel = Make<MainPageViewModel>();
            Set(viewModel, "MainControl", mainControl);
            // Rows of CustomPattern as the pattern names spell them out.
            var columns = new[] { "StartTrig", "StopTrig", "Repeat", "Interval", "StartTime", "Window" };
            var patterns = (MainPageViewModel.CustomPatternEnum[])Enum.GetValues(typeof(MainPageViewModel.CustomPatternEnum));
            // The last enum value gets no row. Each cell is true when the pattern's name contains
            // the column's word, so Normal_StartTrig is true only in the StartTrig column.
            viewModel.CustomPattern = new bool[patterns.Length - 1, columns.Length];
            for (int p = 0; p < patterns.Length - 1; p++)
                for (int c = 0; c < columns.Length; c++)
                    viewModel.CustomPattern[p, c] = patterns[p].ToString().Contains(columns[c]);
            // Both toggles start collapsed, so any Visible seen afterwards can only come from the
            // call.
            viewModel.CustomPrisetRepeatRecordVisibility = Visibility.Collapsed;
            viewModel.CustomPrisetIntervalTimeVisibility = Visibility.Collapsed;
            viewModel.CustomPrisetStartTriggerEnable = true;

            var priset = Make<UctlSettingPriset>();
            priset.ViewModel = viewModel;
            typeof(UctlSettingPriset).GetMethod("SetCustomDisplayButton", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(priset, new object[] { MainPageViewModel.CustomPatternEnum.Normal_StartTrig });
            return viewModel;
        }

        [Fact]
        public void StartTriggerOn_OffersTheTogglesTheModeAllows()
        {
            // MFG is expected to show the repeat toggle and hide the interval one.
            var mfg = Offered(RA3100RecordParameter.ControlModeEnum.MFG);
            Assert.Equal(Visibility.Visible, mfg.CustomPrisetRepeatRecordVisibility);
            Assert.Equal(Visibility.Collapsed, mfg.CustomPrisetIntervalTimeVisibility);

            // R&D is expected to do the reverse: hide repeat and show interval.
            var randD = Offered(RA3100RecordParameter.ControlModeEnum.RandD);
            Assert.Equal(Visibility.Collapsed, randD.CustomPrisetRepeatRecordVisibility);
            Assert.Equal(Visibility.Visible, randD.CustomPrisetIntervalTimeVisibility);
        }
    }
}
