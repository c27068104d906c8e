/*
 * Copies printer and sampling-time settings from a Profile into one of three parallel sets of
 * view-model properties, whose names end in Monitor, Saisei or Comp. The target argument picks the
 * set: 1 and 0 each take a branch that returns early, and every other value falls through to the
 * Comp block. Each branch reads the same section and key names with the same defaults, so settings
 * written from one set can be loaded into any of the others. Enumerations stored as text are read
 * in two ways: Enum.Parse, which throws on text that names no member, and Enum.TryParse with a
 * fixed fallback. The isPrintOnly flag skips the six sampling presets and the preset-button
 * selection, so only print-layout settings change.
 */
using Omniace.Models;
using System;
using Windows.System;
using Windows.UI.Core;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// Fills one property set from file. Every read passes a literal default as its last
        /// argument, and the section and key strings here must match those used when the file was
        /// written. Text read for the channel-name position, the sampling selections and the speed
        /// units goes through Enum.Parse, so an unknown name there stops the load partway, and
        /// properties assigned before that point keep their new values.
        /// </summary>
        private void LoadGUISettingPrintFile2_0(Profile file, int target, bool isPrintOnly = false)
        {
            // These starting values are never used. Enum.TryParse always assigns its out argument,
            // setting it to the enum's zero value when parsing fails, and each failure path then
            // assigns its own fallback instead. All three locals are shared by whichever branch
            // runs.
            RAPrinter.GridPatterTypeEnum tmpPattern = RAPrinter.GridPatterTypeEnum.OFF;
            RAPrinter.PrintDataSpeedType tmpDataSpedType = RAPrinter.PrintDataSpeedType.OFF;
            RAPrinter.PrintPageNumberType printPageNumberType = RAPrinter.PrintPageNumberType.OFF;

            // Monitor
            if (target == 1)
            {
                // Monitor set, target 1. The header, annotation and footer switches default to
                // off.
                PrintHeaderTextEnableMonitor = file.GetProfileBoolValue("PrintHeader", "PrintTextEnable", false);
                PrintHeaderChannelNameEnableMonitor = file.GetProfileBoolValue("PrintHeader", "PrintChannelEnable", false);
                // The default text Center must name a ChNamePrintPositionEnum member, and so must
                // any stored text, because Enum.Parse throws otherwise.
                PrintChNamePositionMonitor = (ChNamePrintPositionEnum)Enum.Parse(typeof(ChNamePrintPositionEnum), file.GetProfileStringValue("PrintHeader", "PrintChannelPosition", "Center"));
                PrintAnnotationTextEnableMonitor = file.GetProfileBoolValue("PrintAnnotation", "PrintTextEnable", false);
                PrintFooterTextEnableMonitor = file.GetProfileBoolValue("PrintFooter", "PrintTextEnable", false);
                PrintFooterScaleEnableMonitor = file.GetProfileBoolValue("PrintFooter", "PrintScaleEnable", false);

                // With isPrintOnly true, the Monitor presets and the selected preset button keep
                // their current values, and only the print-layout settings below are reloaded.
                if (!isPrintOnly)
                {
                    // Each of the six presets is built on a fresh SamplingTime, so each preset
                    // property is handed a separate instance.
                    SamplingTime tmpSpeed = new SamplingTime();
                    // Preset n is read from key DivsecPreset n, with defaults S10Hz, S50Hz,
                    // S100Hz, S200Hz, S500Hz and S1kHz for presets 1 to 6. Each default is a
                    // member name produced by nameof, so renaming a member changes both the
                    // default and the text a stored file must contain to parse.
                    tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset1", nameof(SamplingTime.SamplingTimeSelect.S10Hz)));
                    // A stored EXTERNAL selection is replaced by USER, so none of the presets
                    // loaded here can hold EXTERNAL. This mapping must come before the speed
                    // reads, because their defaults are derived from the selection.
                    tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                    // The speed default comes from ConvertSelectSpeed2AnySpeed applied to the
                    // selection just read, not to the preset's fixed default. For example, if the
                    // file stores DivsecPreset1 as S100Hz, the default passed for
                    // DivsecPreset1_Speed is the value converted from S100Hz, not from S10Hz.
                    // Explicit _Speed and _Unit keys supply value and unit separately from the
                    // selection.
                    tmpSpeed.AnySpeed.SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset1_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue);
                    // The unit text goes through Enum.Parse, so a stored name outside
                    // AnySpeed.Unit throws here. The default is the converted unit turned back
                    // into its member name by ToString, which Enum.Parse accepts.
                    tmpSpeed.AnySpeed.SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset1_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString()));
                    // The preset is assigned only after both its speed value and its unit are
                    // filled in on tmpSpeed.
                    DivsecPreset1Monitor = tmpSpeed;
                    tmpSpeed = new SamplingTime();
                    tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset2", nameof(SamplingTime.SamplingTimeSelect.S50Hz)));
                    tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                    tmpSpeed.AnySpeed.SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset2_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue);
                    tmpSpeed.AnySpeed.SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset2_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString()));
                    DivsecPreset2Monitor = tmpSpeed;
                    tmpSpeed = new SamplingTime();
                    tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset3", nameof(SamplingTime.SamplingTimeSelect.S100Hz)));
                    tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                    tmpSpeed.AnySpeed.SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset3_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue);
                    tmpSpeed.AnySpeed.SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset3_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString()));
                    DivsecPreset3Monitor = tmpSpeed;
                    tmpSpeed = new SamplingTime();
                    tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset4", nameof(SamplingTime.SamplingTimeSelect.S200Hz)));
                    tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                    tmpSpeed.AnySpeed.SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset4_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue);
                    tmpSpeed.AnySpeed.SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset4_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString()));
                    DivsecPreset4Monitor = tmpSpeed;
                    tmpSpeed = new SamplingTime();
                    tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset5", nameof(SamplingTime.SamplingTimeSelect.S500Hz)));
                    tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                    tmpSpeed.AnySpeed.SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset5_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue);
                    tmpSpeed.AnySpeed.SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset5_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString()));
                    DivsecPreset5Monitor = tmpSpeed;
                    tmpSpeed = new SamplingTime();
                    tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset6", nameof(SamplingTime.SamplingTimeSelect.S1kHz)));
                    tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                    tmpSpeed.AnySpeed.SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset6_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue);
                    tmpSpeed.AnySpeed.SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset6_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString()));
                    DivsecPreset6Monitor = tmpSpeed;
                    // The Monitor set passes the stored button number, default 0, to
                    // SetDivsecPresetBtnFromNo. The Saisei and Comp sets instead write the number
                    // straight into their DivsecPresetOnBtnIndex property.
                    int penBtn = file.GetProfileIntValue("Printer", "PenrecSelectBtn", 0);
                    // Runs only after all six Monitor presets have been assigned.
                    SetDivsecPresetBtnFromNo(penBtn);
                }

                // The grid pattern uses TryParse, with P10mmSTD as both the default text and the
                // value used when the stored text matches no member, so a bad entry never throws
                // here. Without ignoreCase, TryParse is case-sensitive, and it also accepts
                // numeric text such as "3" even when no member has that value.
                if (Enum.TryParse(file.GetProfileStringValue("Printer", "PrintGridPattern", nameof(RAPrinter.GridPatterTypeEnum.P10mmSTD)), out tmpPattern))
                {
                    PrintGridPatternMonitor = tmpPattern;
                }
                else
                {
                    // Without this branch the property would receive TryParse's failure value, the
                    // enum's zero value, rather than P10mmSTD.
                    PrintGridPatternMonitor = RAPrinter.GridPatterTypeEnum.P10mmSTD;
                }
                // These four print switches default to on, unlike the header, annotation and
                // footer switches above.
                PrintXAxsisEnableMonitor = file.GetProfileBoolValue("Printer", "PrintXAxsisEnable", true);
                PrintDateEnableMonitor = file.GetProfileBoolValue("Printer", "PrintDateEnable", true);
                PrintRecordNameEnableMonitor = file.GetProfileBoolValue("Printer", "PrintRecordNameEnable", true);
                PrintTriggerMarkEnableMonitor = file.GetProfileBoolValue("Printer", "PrintTriggerMarkEnable", true);

                // The data-speed type follows the same pattern, with ON as both its default and
                // its fallback.
                if (Enum.TryParse(file.GetProfileStringValue("Printer", "PrintDataSpeedType", nameof(RAPrinter.PrintDataSpeedType.ON)), out tmpDataSpedType))
                {
                    PrintDataSpeedTypeMonitor = tmpDataSpedType;
                }
                else
                {
                    PrintDataSpeedTypeMonitor = RAPrinter.PrintDataSpeedType.ON;
                }
                // Printing locations and the feed length are plain integers with defaults 1, 2,
                // 84, 86 and 30. No range check is done here, so whatever integer is read goes
                // straight into the property.
                PrintDateRecordNamePrintingLocationMonitor = file.GetProfileIntValue("Printer", "PrintDateRecordNameLocation", 1);
                PrintTriggerMarkPrintingLocationMonitor = file.GetProfileIntValue("Printer", "PrintTriggerMarkLocation", 2);
                PrintXAxisPrintingLocationMonitor = file.GetProfileIntValue("Printer", "PrintXAxisLocation", 84);
                PrintDataSpeedPrintingLocationMonitor = file.GetProfileIntValue("Printer", "PrintDataSpeedLocation", 86);
                FeedLengthMonitor = file.GetProfileIntValue("Printer", "FeedLength", 30);
                PrintChMarkEnabledMonitor = file.GetProfileBoolValue("Printer", "PrintChMark", false);

                // The page-number type defaults to OFF and falls back to OFF on text it cannot
                // parse, so page numbers stay off unless the file names another member.
                if (Enum.TryParse(file.GetProfileStringValue("Printer", "PrintPageNumberType", nameof(RAPrinter.PrintPageNumberType.OFF)), out printPageNumberType))
                {
                    PrintPageNumberMonitor = printPageNumberType;
                }
                else
                {
                    PrintPageNumberMonitor = RAPrinter.PrintPageNumberType.OFF;
                }

                // The page-number location default, 86, is the same as the data-speed location
                // default.
                PrintPageNumberPrintingLocationMonitor = file.GetProfileIntValue("Printer", "PrintPageNumberLocation", 86);
                // Leaves before the Saisei and Comp code. Without it, a Monitor load would also
                // overwrite the Comp set, because that block runs unconditionally.
                return;
            }

            // Saisei
            if (target == 0)
            {
                // Saisei set, target 0. Its keys, defaults and parsing are the same as in the
                // Monitor branch, so a change to one branch's keys or defaults has to be repeated
                // in the other two to keep files interchangeable.
                PrintHeaderTextEnableSaisei = file.GetProfileBoolValue("PrintHeader", "PrintTextEnable", false);
                PrintHeaderChannelNameEnableSaisei = file.GetProfileBoolValue("PrintHeader", "PrintChannelEnable", false);
                PrintChNamePositionSaisei = (ChNamePrintPositionEnum)Enum.Parse(typeof(ChNamePrintPositionEnum), file.GetProfileStringValue("PrintHeader", "PrintChannelPosition", "Center"));
                PrintAnnotationTextEnableSaisei = file.GetProfileBoolValue("PrintAnnotation", "PrintTextEnable", false);
                PrintFooterTextEnableSaisei = file.GetProfileBoolValue("PrintFooter", "PrintTextEnable", false);
                PrintFooterScaleEnableSaisei = file.GetProfileBoolValue("PrintFooter", "PrintScaleEnable", false);

                // isPrintOnly skips the Saisei presets and button index in the same way as for
                // Monitor.
                if (!isPrintOnly)
                {
                    // Presets are built in the same order as for Monitor: selection,
                    // EXTERNAL-to-USER mapping, then speed value and unit, whose defaults come
                    // from the mapped selection.
                    SamplingTime tmpSpeed = new SamplingTime();
                    tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset1", nameof(SamplingTime.SamplingTimeSelect.S10Hz)));
                    tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                    tmpSpeed.AnySpeed.SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset1_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue);
                    tmpSpeed.AnySpeed.SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset1_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString()));
                    DivsecPreset1Saisei = tmpSpeed;
                    tmpSpeed = new SamplingTime();
                    tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset2", nameof(SamplingTime.SamplingTimeSelect.S50Hz)));
                    tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                    tmpSpeed.AnySpeed.SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset2_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue);
                    tmpSpeed.AnySpeed.SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset2_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString()));
                    DivsecPreset2Saisei = tmpSpeed;
                    tmpSpeed = new SamplingTime();
                    tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset3", nameof(SamplingTime.SamplingTimeSelect.S100Hz)));
                    tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                    tmpSpeed.AnySpeed.SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset3_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue);
                    tmpSpeed.AnySpeed.SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset3_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString()));
                    DivsecPreset3Saisei = tmpSpeed;
                    tmpSpeed = new SamplingTime();
                    tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset4", nameof(SamplingTime.SamplingTimeSelect.S200Hz)));
                    tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                    tmpSpeed.AnySpeed.SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset4_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue);
                    tmpSpeed.AnySpeed.SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset4_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString()));
                    DivsecPreset4Saisei = tmpSpeed;
                    tmpSpeed = new SamplingTime();
                    tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset5", nameof(SamplingTime.SamplingTimeSelect.S500Hz)));
                    tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                    tmpSpeed.AnySpeed.SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset5_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue);
                    tmpSpeed.AnySpeed.SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset5_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString()));
                    DivsecPreset5Saisei = tmpSpeed;
                    tmpSpeed = new SamplingTime();
                    tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset6", nameof(SamplingTime.SamplingTimeSelect.S1kHz)));
                    tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                    tmpSpeed.AnySpeed.SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset6_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue);
                    tmpSpeed.AnySpeed.SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset6_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString()));
                    DivsecPreset6Saisei = tmpSpeed;
                    // Stored directly as an index with default 0. Unlike the Monitor branch, no
                    // method is called here to apply the selection.
                    DivsecPresetOnBtnIndexSaisei = file.GetProfileIntValue("Printer", "PenrecSelectBtn", 0);
                }

                // This print-layout block matches the Monitor one property for property, with the
                // same fallbacks.
                if (Enum.TryParse(file.GetProfileStringValue("Printer", "PrintGridPattern", nameof(RAPrinter.GridPatterTypeEnum.P10mmSTD)), out tmpPattern))
                {
                    PrintGridPatternSaisei = tmpPattern;
                }
                else
                {
                    PrintGridPatternSaisei = RAPrinter.GridPatterTypeEnum.P10mmSTD;
                }
                // The Saisei print switches default to on, as for Monitor.
                PrintXAxsisEnableSaisei = file.GetProfileBoolValue("Printer", "PrintXAxsisEnable", true);
                PrintDateEnableSaisei = file.GetProfileBoolValue("Printer", "PrintDateEnable", true);
                PrintRecordNameEnableSaisei = file.GetProfileBoolValue("Printer", "PrintRecordNameEnable", true);
                PrintTriggerMarkEnableSaisei = file.GetProfileBoolValue("Printer", "PrintTriggerMarkEnable", true);

                if (Enum.TryParse(file.GetProfileStringValue("Printer", "PrintDataSpeedType", nameof(RAPrinter.PrintDataSpeedType.ON)), out tmpDataSpedType))
                {
                    PrintDataSpeedTypeSaisei = tmpDataSpedType;
                }
                else
                {
                    PrintDataSpeedTypeSaisei = RAPrinter.PrintDataSpeedType.ON;
                }
                // The Saisei locations and feed length take the same integer defaults as Monitor,
                // again with no range check.
                PrintDateRecordNamePrintingLocationSaisei = file.GetProfileIntValue("Printer", "PrintDateRecordNameLocation", 1);
                PrintTriggerMarkPrintingLocationSaisei = file.GetProfileIntValue("Printer", "PrintTriggerMarkLocation", 2);
                PrintXAxisPrintingLocationSaisei = file.GetProfileIntValue("Printer", "PrintXAxisLocation", 84);
                PrintDataSpeedPrintingLocationSaisei = file.GetProfileIntValue("Printer", "PrintDataSpeedLocation", 86);
                FeedLengthSaisei = file.GetProfileIntValue("Printer", "FeedLength", 30);
                PrintChMarkEnabledSaisei = file.GetProfileBoolValue("Printer", "PrintChMark", false);
                if (Enum.TryParse(file.GetProfileStringValue("Printer", "PrintPageNumberType", nameof(RAPrinter.PrintPageNumberType.OFF)), out printPageNumberType))
                {
                    PrintPageNumberSaisei = printPageNumberType;
                }
                else
                {
                    PrintPageNumberSaisei = RAPrinter.PrintPageNumberType.OFF;
                }

                PrintPageNumberPrintingLocationSaisei = file.GetProfileIntValue("Printer", "PrintPageNumberLocation", 86);
                // Keeps the Saisei load from falling through into the Comp block below.
                return;
            }

            // Comp
            PrintHeaderTextEnableComp = file.GetProfileBoolValue("PrintHeader", "PrintTextEnable", false);
            // The Comp block, which starts with the header-text switch, is reached for any target
            // other than 0 or 1, such as 2 or -1. Its keys and defaults match the two branches
            // above.
            PrintHeaderChannelNameEnableComp = file.GetProfileBoolValue("PrintHeader", "PrintChannelEnable", false);
            PrintChNamePositionComp = (ChNamePrintPositionEnum)Enum.Parse(typeof(ChNamePrintPositionEnum), file.GetProfileStringValue("PrintHeader", "PrintChannelPosition", "Center"));
            PrintAnnotationTextEnableComp = file.GetProfileBoolValue("PrintAnnotation", "PrintTextEnable", false);
            PrintFooterTextEnableComp = file.GetProfileBoolValue("PrintFooter", "PrintTextEnable", false);
            PrintFooterScaleEnableComp = file.GetProfileBoolValue("PrintFooter", "PrintScaleEnable", false);

            // isPrintOnly skips the Comp presets and button index, as in the other branches.
            if (!isPrintOnly)
            {
                // Comp presets are put together in a different order. The SamplingTime with its
                // mapped selection is assigned to the property first, and then a separately built
                // AnySpeed is attached through the property's AnySpeed. The value and unit
                // defaults still come from tmpSpeed's mapped selection.
                SamplingTime tmpSpeed = new SamplingTime();
                tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset1", nameof(SamplingTime.SamplingTimeSelect.S10Hz)));
                tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                DivsecPreset1Comp = tmpSpeed;
                // Both initializer values are read before the new AnySpeed is attached. The unit
                // text again goes through Enum.Parse, which throws on an unknown name.
                AnySpeed tmpAnySpeed = new AnySpeed()
                {
                    SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset1_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue),
                    SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset1_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString())),
                };
                DivsecPreset1Comp.AnySpeed = tmpAnySpeed; ;
                // Reassigning tmpSpeed to a new SamplingTime does not touch the instance already
                // handed to DivsecPreset1Comp.
                tmpSpeed = new SamplingTime();
                tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset2", nameof(SamplingTime.SamplingTimeSelect.S50Hz)));
                tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                DivsecPreset2Comp = tmpSpeed;
                tmpAnySpeed = new AnySpeed()
                {
                    SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset2_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue),
                    SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset2_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString())),
                };
                DivsecPreset2Comp.AnySpeed = tmpAnySpeed;
                tmpSpeed = new SamplingTime();
                tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset3", nameof(SamplingTime.SamplingTimeSelect.S100Hz)));
                tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                DivsecPreset3Comp = tmpSpeed;
                tmpAnySpeed = new AnySpeed()
                {
                    SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset3_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue),
                    SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset3_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString())),
                };
                DivsecPreset3Comp.AnySpeed = tmpAnySpeed;
                tmpSpeed = new SamplingTime();
                tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset4", nameof(SamplingTime.SamplingTimeSelect.S200Hz)));
                tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                DivsecPreset4Comp = tmpSpeed;
                tmpAnySpeed = new AnySpeed()
                {
                    SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset4_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue),
                    SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset4_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString())),
                };
                DivsecPreset4Comp.AnySpeed = tmpAnySpeed;
                tmpSpeed = new SamplingTime();
                tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset5", nameof(SamplingTime.SamplingTimeSelect.S500Hz)));
                tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                DivsecPreset5Comp = tmpSpeed;
                tmpAnySpeed = new AnySpeed()
                {
                    SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset5_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue),
                    SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset5_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString())),
                };
                DivsecPreset5Comp.AnySpeed = tmpAnySpeed;
                tmpSpeed = new SamplingTime();
                tmpSpeed.Value = (SamplingTime.SamplingTimeSelect)Enum.Parse(typeof(SamplingTime.SamplingTimeSelect), file.GetProfileStringValue("SamplingTime", "DivsecPreset6", nameof(SamplingTime.SamplingTimeSelect.S1kHz)));
                tmpSpeed.Value = (tmpSpeed.Value == SamplingTime.SamplingTimeSelect.EXTERNAL) ? SamplingTime.SamplingTimeSelect.USER : tmpSpeed.Value;
                DivsecPreset6Comp = tmpSpeed;
                tmpAnySpeed = new AnySpeed()
                {
                    SpeedValue = file.GetProfileIntValue("SamplingTime", "DivsecPreset6_Speed", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedValue),
                    SpeedUnit = (AnySpeed.Unit)Enum.Parse(typeof(AnySpeed.Unit), file.GetProfileStringValue("SamplingTime", "DivsecPreset6_Unit", tmpSpeed.ConvertSelectSpeed2AnySpeed().SpeedUnit.ToString())),
                };
                DivsecPreset6Comp.AnySpeed = tmpAnySpeed;
                // Like Saisei, Comp stores the button number directly, with default 0.
                DivsecPresetOnBtnIndexComp = file.GetProfileIntValue("Printer", "PenrecSelectBtn", 0);
            }

            // The Comp print-layout settings use the same TryParse fallbacks as the other two
            // sets: P10mmSTD, ON and OFF.
            if (Enum.TryParse(file.GetProfileStringValue("Printer", "PrintGridPattern", nameof(RAPrinter.GridPatterTypeEnum.P10mmSTD)), out tmpPattern))
            {
                PrintGridPatternComp = tmpPattern;
            }
            else
            {
                PrintGridPatternComp = RAPrinter.GridPatterTypeEnum.P10mmSTD;
            }
            // The Comp print switches default to on, as in the other branches.
            PrintXAxsisEnableComp = file.GetProfileBoolValue("Printer", "PrintXAxsisEnable", true);
            PrintDateEnableComp = file.GetProfileBoolValue("Printer", "PrintDateEnable", true);
            PrintRecordNameEnableComp = file.GetProfileBoolValue("Printer", "PrintRecordNameEnable", true);
            PrintTriggerMarkEnableComp = file.GetProfileBoolValue("Printer", "PrintTriggerMarkEnable", true);

            if (Enum.TryParse(file.GetProfileStringValue("Printer", "PrintDataSpeedType", nameof(RAPrinter.PrintDataSpeedType.ON)), out tmpDataSpedType))
            {
                PrintDataSpeedTypeComp = tmpDataSpedType;
            }
            else
            {
                PrintDataSpeedTypeComp = RAPrinter.PrintDataSpeedType.ON;
            }
            // The Comp location and feed-length defaults match the other branches: 1, 2, 84, 86
            // and 30.
            PrintDateRecordNamePrintingLocationComp = file.GetProfileIntValue("Printer", "PrintDateRecordNameLocation", 1);
            PrintTriggerMarkPrintingLocationComp = file.GetProfileIntValue("Printer", "PrintTriggerMarkLocation", 2);
            PrintXAxisPrintingLocationComp = file.GetProfileIntValue("Printer", "PrintXAxisLocation", 84);
            PrintDataSpeedPrintingLocationComp = file.GetProfileIntValue("Printer", "PrintDataSpeedLocation", 86);
            FeedLengthComp = file.GetProfileIntValue("Printer", "FeedLength", 30);
            PrintChMarkEnabledComp = file.GetProfileBoolValue("Printer", "PrintChMark", false);
            if (Enum.TryParse(file.GetProfileStringValue("Printer", "PrintPageNumberType", nameof(RAPrinter.PrintPageNumberType.OFF)), out printPageNumberType))
            {
                PrintPageNumberComp = printPageNumberType;
            }
            else
            {
                PrintPageNumberComp = RAPrinter.PrintPageNumberType.OFF;
            }

            // Like the other location reads, the Comp page-number location defaults to 86 and is
            // stored without a range check.
            PrintPageNumberPrintingLocationComp = file.GetProfileIntValue("Printer", "PrintPageNumberLocation", 86);
        }
    }
}
