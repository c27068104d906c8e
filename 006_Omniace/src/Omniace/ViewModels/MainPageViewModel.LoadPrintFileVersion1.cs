/*
 * Copies print-related settings from a loaded Profile into one of three parallel groups of
 * view-model properties, chosen by the integer target: 1 fills the Monitor properties, 0 the
 * Saisei properties, and any other value the Comp properties. Each branch reads the same profile
 * sections and keys (PrintHeader, PrintAnnotation, PrintFooter, SamplingTime, Printer) with the
 * same fallbacks, so the three groups come out shaped alike. The isPrintOnly flag skips the six
 * Div/sec sampling presets and the selected preset button, so only layout and print-item options
 * change. Enum-valued options are parsed with different strictness: presets use Enum.Parse, while
 * grid pattern and data speed type use Enum.TryParse with an explicit fallback.
 */
using Omniace.Models;
using Prism.Events;
using Prism.Unity;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using System;
using Windows.Storage;
using System.Timers;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.Security.Authorization.AppCapabilityAccess;
using System.Numerics;
using RA3100FileConverterWPF;
using System.Runtime.ExceptionServices;
using Windows.Storage.Pickers;
using Windows.UI.Popups;
using ICSharpCode.SharpZipLib.Zip;
using Windows.ApplicationModel.DataTransfer;
using static Omniace.Models.RAPrinter;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        /// <summary>
        /// Returns nothing; every result lands in a property of the chosen group. Properties are
        /// assigned one after another, so if Enum.Parse throws ArgumentException on unparseable
        /// preset text, the properties set earlier in the branch keep their new values and the rest
        /// keep their old ones.
        /// </summary>
        private void LoadGUISettingPrintFile1_0(Profile file, int target, bool isPrintOnly)
        {
            // Shared out targets for the two TryParse calls in whichever branch runs. Their OFF
            // starting values are never read, because TryParse always writes the out argument and
            // the failure paths assign their own fallback instead of this variable.
            RAPrinter.GridPatterTypeEnum saiseiPrintGridPattern = RAPrinter.GridPatterTypeEnum.OFF;
            RAPrinter.PrintDataSpeedType saiseiPrintDataSpeedType = RAPrinter.PrintDataSpeedType.OFF;

            // The three branches differ only in the property suffix they write and in how the
            // selected preset button number is applied. Keys and fallbacks are identical, so the
            // groups stay consistent only if an edit to one branch is mirrored in the other two.
            if (target == 1)
            {
                // Print Header Text
                this.PrintHeaderTextEnableMonitor = file.GetProfileBoolValue(
                    "PrintHeader", "PrintTextEnable", false);

                // Print Page Channel
                this.PrintHeaderChannelNameEnableMonitor = file.GetProfileBoolValue(
                    "PrintHeader", "PrintChannelEnable", false);

                // Print Annotation
                this.PrintAnnotationTextEnableMonitor = file.GetProfileBoolValue(
                    "PrintAnnotation", "PrintTextEnable", false);

                // Print Footer Text
                this.PrintFooterTextEnableMonitor = file.GetProfileBoolValue(
                    "PrintFooter", "PrintTextEnable", false);

                // Print Footer Scale
                this.PrintFooterScaleEnableMonitor = file.GetProfileBoolValue(
                    "PrintFooter", "PrintScaleEnable", false);

                // With isPrintOnly true, the six Monitor presets and the selected button are left
                // unchanged, keeping whatever values they held before this call.
                if (!isPrintOnly)
                {
                    new AnySpeed();

                    // Each preset reads SamplingTime/DivsecPresetN as text and converts it with
                    // Enum.Parse, which is case-sensitive in this overload and accepts member
                    // names or numeric text; a name matching no member throws instead of falling
                    // back. The fallback text rises from S10Hz for preset 1 to S1kHz for preset 6.
                    var preset1 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset1",
                                    SamplingTime.SamplingTimeSelect.S10Hz.ToString())),
                    };
                    // EXTERNAL is never kept as a preset value. For example, stored text
                    // "EXTERNAL" parses to EXTERNAL and is replaced by USER, while stored "S50Hz"
                    // passes through unchanged. All six presets in all three branches repeat this
                    // substitution.
                    preset1.Value = preset1.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset1.Value;
                    // The preset is assigned only after the substitution, so DivsecPreset1Monitor
                    // cannot receive EXTERNAL from this method.
                    this.DivsecPreset1Monitor = preset1;

                    var preset2 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset2",
                                SamplingTime.SamplingTimeSelect.S50Hz.ToString())),
                    };
                    preset2.Value = preset2.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset2.Value;
                    this.DivsecPreset2Monitor = preset2;

                    // Same pattern as preset 1: Parse, then swap EXTERNAL for USER, then assign;
                    // only the key and the S100Hz fallback differ.
                    var preset3 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset3",
                                SamplingTime.SamplingTimeSelect.S100Hz.ToString())),
                    };
                    preset3.Value = preset3.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset3.Value;
                    this.DivsecPreset3Monitor = preset3;

                    var preset4 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset4",
                                SamplingTime.SamplingTimeSelect.S200Hz.ToString())),
                    };
                    preset4.Value = preset4.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset4.Value;
                    this.DivsecPreset4Monitor = preset4;

                    var preset5 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset5",
                                SamplingTime.SamplingTimeSelect.S500Hz.ToString())),
                    };
                    preset5.Value = preset5.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset5.Value;
                    this.DivsecPreset5Monitor = preset5;

                    // Last of the six presets; with isPrintOnly false all six Monitor presets are
                    // replaced, each by its own new SamplingTime object.
                    var preset6 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset6",
                                SamplingTime.SamplingTimeSelect.S1kHz.ToString()))
                    };
                    preset6.Value = preset6.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset6.Value;
                    this.DivsecPreset6Monitor = preset6;

                    // Number of the preset button that is on, read as a plain integer and passed
                    // on without a range check here; the fallback is the integer value of
                    // PenrecSelectBtn.ON_Div1. Only the Monitor branch hands it to
                    // SetDivsecPresetBtnFromNo, and it does so after all six Monitor presets are
                    // assigned; the other branches just store it in an index property.
                    int presetOnBtn = file.GetProfileIntValue(
                        "Printer",
                        "PenrecSelectBtn",
                        (int)PenrecSelectBtn.ON_Div1);

                    // Div/Secのボタン設定
                    SetDivsecPresetBtnFromNo(presetOnBtn);
                }

                // グリッドパターン
                if (System.Enum.TryParse(
                    file.GetProfileStringValue(
                        "Printer",
                        "PrintGridPattern",
                        RAPrinter.GridPatterTypeEnum.P10mmSTD.ToString()), out saiseiPrintGridPattern))
                {
                    // TryParse accepts member names and also any integer text, so a stored number
                    // that names no member still succeeds and is assigned as is.
                    this.PrintGridPatternMonitor = saiseiPrintGridPattern;
                }
                else
                {
                    // On failure TryParse leaves the out variable at its zero value, so P10mmSTD
                    // is assigned explicitly here, matching the fallback text given to
                    // GetProfileStringValue.
                    this.PrintGridPatternMonitor = RAPrinter.GridPatterTypeEnum.P10mmSTD;
                }

                // X軸の印刷
                this.PrintXAxsisEnableMonitor = file.GetProfileBoolValue(
                    "Printer", "PrintXAxsisEnable", true);
                // 日付印刷
                this.PrintDateEnableMonitor = file.GetProfileBoolValue(
                    "Printer", "PrintDateEnable", true);
                // レコードネームの印刷
                this.PrintRecordNameEnableMonitor = file.GetProfileBoolValue(
                    "Printer", "PrintRecordNameEnable", true);
                // トリガの印刷
                this.PrintTriggerMarkEnableMonitor = file.GetProfileBoolValue(
                    "Printer", "PrintTriggerMarkEnable", true);

                // 噴射モードの印刷
                if (System.Enum.TryParse(
                    file.GetProfileStringValue(
                        "Printer",
                        "PrintDataSpeedType",
                        RAPrinter.PrintDataSpeedType.ON.ToString()), out saiseiPrintDataSpeedType))
                {
                    // Same parsing rule as the grid pattern: member names and any integer text
                    // succeed and are assigned directly.
                    this.PrintDataSpeedTypeMonitor = saiseiPrintDataSpeedType;
                }
                else
                {
                    // Unparseable speed-type text falls back to ON, the same value used as the
                    // fallback text when reading the key.
                    this.PrintDataSpeedTypeMonitor = RAPrinter.PrintDataSpeedType.ON;
                }

                // DateとRecord の印刷位置
                this.PrintDateRecordNamePrintingLocationMonitor = file.GetProfileIntValue(
                    "Printer",
                    "PrintDateRecordNameLocation",
                    (int)RAPrinter.PrintDateRecordNameLocation.PrintLeft);
                // トリガの印刷位置
                this.PrintTriggerMarkPrintingLocationMonitor = file.GetProfileIntValue(
                    "Printer",
                    "PrintTriggerMarkLocation",
                    (int)RAPrinter.PrintTriggerMarkLocation.PrintBottom);
                // 時間軸目の印刷位置
                this.PrintXAxisPrintingLocationMonitor = file.GetProfileIntValue(
                    "Printer",
                    "PrintXAxisLocation",
                    (int)RAPrinter.PrintXAxisLocation.PrintNormalPosition);
                // 噴射モードの印刷位置
                this.PrintDataSpeedPrintingLocationMonitor = file.GetProfileIntValue(
                    "Printer",
                    "PrintDataSpeedLocation",
                    (int)RAPrinter.PrintDataSpeedLocation.PrintNormalPosition);

            }
            else if (target == 0)
            {
                // Print Header Text
                this.PrintHeaderTextEnableSaisei = file.GetProfileBoolValue(
                    "PrintHeader", "PrintTextEnable", false);

                // Print Page Channel
                this.PrintHeaderChannelNameEnableSaisei = file.GetProfileBoolValue(
                    "PrintHeader", "PrintChannelEnable", false);

                // Print Annotation
                this.PrintAnnotationTextEnableSaisei = file.GetProfileBoolValue(
                    "PrintAnnotation", "PrintTextEnable", false);

                // Print Footer Text
                this.PrintFooterTextEnableSaisei = file.GetProfileBoolValue(
                    "PrintFooter", "PrintTextEnable", false);

                // Print Footer Scale
                this.PrintFooterScaleEnableSaisei = file.GetProfileBoolValue(
                    "PrintFooter", "PrintScaleEnable", false);

                // Saisei branch: the five header, annotation and footer switches above are always
                // read; the presets and button number below only when isPrintOnly is false.
                if (!isPrintOnly)
                {
                    // Same key and S10Hz fallback as the Monitor preset 1, but the result goes to
                    // the Saisei group in a separate SamplingTime object, so changing one group's
                    // preset does not touch the other.
                    var preset1 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset1",
                                    SamplingTime.SamplingTimeSelect.S10Hz.ToString())),
                    };
                    // EXTERNAL becomes USER here too, so no Saisei preset holds EXTERNAL after
                    // loading.
                    preset1.Value = preset1.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset1.Value;
                    this.DivsecPreset1Saisei = preset1;

                    var preset2 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset2",
                                SamplingTime.SamplingTimeSelect.S50Hz.ToString())),
                    };
                    preset2.Value = preset2.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset2.Value;
                    this.DivsecPreset2Saisei = preset2;

                    var preset3 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset3",
                                SamplingTime.SamplingTimeSelect.S100Hz.ToString())),
                    };
                    preset3.Value = preset3.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset3.Value;
                    this.DivsecPreset3Saisei = preset3;

                    // Preset 4 follows the same Parse, substitute, assign sequence with an S200Hz
                    // fallback.
                    var preset4 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset4",
                                SamplingTime.SamplingTimeSelect.S200Hz.ToString())),
                    };
                    preset4.Value = preset4.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset4.Value;
                    this.DivsecPreset4Saisei = preset4;

                    var preset5 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset5",
                                SamplingTime.SamplingTimeSelect.S500Hz.ToString())),
                    };
                    preset5.Value = preset5.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset5.Value;
                    this.DivsecPreset5Saisei = preset5;

                    var preset6 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset6",
                                SamplingTime.SamplingTimeSelect.S1kHz.ToString()))
                    };
                    preset6.Value = preset6.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset6.Value;
                    this.DivsecPreset6Saisei = preset6;

                    // Unlike the Monitor branch, this number is only stored in
                    // DivsecPresetOnBtnIndexSaisei; SetDivsecPresetBtnFromNo is not called, so any
                    // button state it would set is left as it was.
                    int presetOnBtn = file.GetProfileIntValue(
                        "Printer",
                        "PenrecSelectBtn",
                        (int)PenrecSelectBtn.ON_Div1);

                    // Div/Secのボタン設定
                    this.DivsecPresetOnBtnIndexSaisei = presetOnBtn;
                }

                // グリッドパターン
                if (System.Enum.TryParse(
                    file.GetProfileStringValue(
                        "Printer",
                        "PrintGridPattern",
                        RAPrinter.GridPatterTypeEnum.P10mmSTD.ToString()), out saiseiPrintGridPattern))
                {
                    // Parsed grid pattern written to the Saisei group; numeric text naming no
                    // member is accepted here as well.
                    this.PrintGridPatternSaisei = saiseiPrintGridPattern;
                }
                else
                {
                    // Fallback for unparseable text, assigned directly because the out variable is
                    // at its zero value after a failed TryParse.
                    this.PrintGridPatternSaisei = RAPrinter.GridPatterTypeEnum.P10mmSTD;
                }

                // X軸の印刷
                this.PrintXAxsisEnableSaisei = file.GetProfileBoolValue(
                    "Printer", "PrintXAxsisEnable", true);
                // 日付印刷
                this.PrintDateEnableSaisei = file.GetProfileBoolValue(
                    "Printer", "PrintDateEnable", true);
                // レコードネームの印刷
                this.PrintRecordNameEnableSaisei = file.GetProfileBoolValue(
                    "Printer", "PrintRecordNameEnable", true);
                // トリガの印刷
                this.PrintTriggerMarkEnableSaisei = file.GetProfileBoolValue(
                    "Printer", "PrintTriggerMarkEnable", true);

                // 噴射モードの印刷
                if (System.Enum.TryParse(
                    file.GetProfileStringValue(
                        "Printer",
                        "PrintDataSpeedType",
                        RAPrinter.PrintDataSpeedType.ON.ToString()), out saiseiPrintDataSpeedType))
                {
                    // Parsed speed type written to the Saisei group; the out variable is shared
                    // with the grid-pattern parse, which is harmless since each TryParse
                    // overwrites it.
                    this.PrintDataSpeedTypeSaisei = saiseiPrintDataSpeedType;
                }
                else
                {
                    // Fallback ON when the stored speed-type text is not a member name or integer.
                    this.PrintDataSpeedTypeSaisei = RAPrinter.PrintDataSpeedType.ON;
                }

                // DateとRecord の印刷位置
                this.PrintDateRecordNamePrintingLocationSaisei = file.GetProfileIntValue(
                    "Printer",
                    "PrintDateRecordNameLocation",
                    (int)RAPrinter.PrintDateRecordNameLocation.PrintLeft);
                // トリガの印刷位置
                this.PrintTriggerMarkPrintingLocationSaisei = file.GetProfileIntValue(
                    "Printer",
                    "PrintTriggerMarkLocation",
                    (int)RAPrinter.PrintTriggerMarkLocation.PrintBottom);
                // 時間軸目の印刷位置
                this.PrintXAxisPrintingLocationSaisei = file.GetProfileIntValue(
                    "Printer",
                    "PrintXAxisLocation",
                    (int)RAPrinter.PrintXAxisLocation.PrintNormalPosition);
                // 噴射モードの印刷位置
                this.PrintDataSpeedPrintingLocationSaisei = file.GetProfileIntValue(
                    "Printer",
                    "PrintDataSpeedLocation",
                    (int)RAPrinter.PrintDataSpeedLocation.PrintNormalPosition);
            }
            else
            {
                // Print Header Text
                this.PrintHeaderTextEnableComp = file.GetProfileBoolValue(
                    "PrintHeader", "PrintTextEnable", false);

                // Print Page Channel
                this.PrintHeaderChannelNameEnableComp = file.GetProfileBoolValue(
                    "PrintHeader", "PrintChannelEnable", false);

                // Print Annotation
                this.PrintAnnotationTextEnableComp = file.GetProfileBoolValue(
                    "PrintAnnotation", "PrintTextEnable", false);

                // Print Footer Text
                this.PrintFooterTextEnableComp = file.GetProfileBoolValue(
                    "PrintFooter", "PrintTextEnable", false);

                // Print Footer Scale
                this.PrintFooterScaleEnableComp = file.GetProfileBoolValue(
                    "PrintFooter", "PrintScaleEnable", false);

                // Reached for every target other than 0 and 1, so for example 2 and -1 both write
                // the Comp group. As in the other branches, isPrintOnly true leaves the Comp
                // presets and button index untouched.
                if (!isPrintOnly)
                {
                    // Comp preset 1, read from the same SamplingTime key with the same S10Hz
                    // fallback; Enum.Parse throws on an unknown name here as well.
                    var preset1 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset1",
                                    SamplingTime.SamplingTimeSelect.S10Hz.ToString())),
                    };
                    // Same EXTERNAL-to-USER swap, keeping the Comp presets free of EXTERNAL.
                    preset1.Value = preset1.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset1.Value;
                    this.DivsecPreset1Comp = preset1;

                    var preset2 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset2",
                                SamplingTime.SamplingTimeSelect.S50Hz.ToString())),
                    };
                    preset2.Value = preset2.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset2.Value;
                    this.DivsecPreset2Comp = preset2;

                    var preset3 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset3",
                                SamplingTime.SamplingTimeSelect.S100Hz.ToString())),
                    };
                    preset3.Value = preset3.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset3.Value;
                    this.DivsecPreset3Comp = preset3;

                    var preset4 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset4",
                                SamplingTime.SamplingTimeSelect.S200Hz.ToString())),
                    };
                    preset4.Value = preset4.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset4.Value;
                    this.DivsecPreset4Comp = preset4;

                    var preset5 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset5",
                                SamplingTime.SamplingTimeSelect.S500Hz.ToString())),
                    };
                    preset5.Value = preset5.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset5.Value;
                    this.DivsecPreset5Comp = preset5;

                    // Comp preset 6 with the S1kHz fallback; after it, all six Comp presets have
                    // been replaced.
                    var preset6 = new SamplingTime()
                    {
                        Value = (SamplingTime.SamplingTimeSelect)System.Enum.Parse(
                            typeof(SamplingTime.SamplingTimeSelect),
                            file.GetProfileStringValue(
                                "SamplingTime",
                                "DivsecPreset6",
                                SamplingTime.SamplingTimeSelect.S1kHz.ToString()))
                    };
                    preset6.Value = preset6.Value == SamplingTime.SamplingTimeSelect.EXTERNAL ?
                        SamplingTime.SamplingTimeSelect.USER : preset6.Value;
                    this.DivsecPreset6Comp = preset6;

                    // Button number for the Comp group, later stored in DivsecPresetOnBtnIndexComp
                    // without calling SetDivsecPresetBtnFromNo, matching the Saisei branch rather
                    // than the Monitor one.
                    int presetOnBtn = file.GetProfileIntValue(
                        "Printer",
                        "PenrecSelectBtn",
                        (int)PenrecSelectBtn.ON_Div1);

                    // Div/Secのボタン設定
                    this.DivsecPresetOnBtnIndexComp = presetOnBtn;
                }

                // グリッドパターン
                if (System.Enum.TryParse(
                    file.GetProfileStringValue(
                        "Printer",
                        "PrintGridPattern",
                        RAPrinter.GridPatterTypeEnum.P10mmSTD.ToString()), out saiseiPrintGridPattern))
                {
                    // Parsed grid pattern written to the Comp group, with the same acceptance of
                    // integer text as the other branches.
                    this.PrintGridPatternComp = saiseiPrintGridPattern;
                }
                else
                {
                    // P10mmSTD fallback for unparseable grid-pattern text, identical to the
                    // Monitor and Saisei branches.
                    this.PrintGridPatternComp = RAPrinter.GridPatterTypeEnum.P10mmSTD;
                }

                // X軸の印刷
                this.PrintXAxsisEnableComp = file.GetProfileBoolValue(
                    "Printer", "PrintXAxsisEnable", true);
                // 日付印刷
                this.PrintDateEnableComp = file.GetProfileBoolValue(
                    "Printer", "PrintDateEnable", true);
                // レコードネームの印刷
                this.PrintRecordNameEnableComp = file.GetProfileBoolValue(
                    "Printer", "PrintRecordNameEnable", true);
                // トリガの印刷
                this.PrintTriggerMarkEnableComp = file.GetProfileBoolValue(
                    "Printer", "PrintTriggerMarkEnable", true);

                // 噴射モードの印刷
                if (System.Enum.TryParse(
                    file.GetProfileStringValue(
                        "Printer",
                        "PrintDataSpeedType",
                        RAPrinter.PrintDataSpeedType.ON.ToString()), out saiseiPrintDataSpeedType))
                {
                    // Parsed speed type for the Comp group; the four print-location integers after
                    // it are read without range checks and default to the integer values of their
                    // RAPrinter location members.
                    this.PrintDataSpeedTypeComp = saiseiPrintDataSpeedType;
                }
                else
                {
                    // ON fallback for unparseable speed-type text, completing the Comp group with
                    // the same defaults as the other two groups.
                    this.PrintDataSpeedTypeComp = RAPrinter.PrintDataSpeedType.ON;
                }

                // DateとRecord の印刷位置
                this.PrintDateRecordNamePrintingLocationComp = file.GetProfileIntValue(
                    "Printer",
                    "PrintDateRecordNameLocation",
                    (int)RAPrinter.PrintDateRecordNameLocation.PrintLeft);
                // トリガの印刷位置
                this.PrintTriggerMarkPrintingLocationComp = file.GetProfileIntValue(
                    "Printer",
                    "PrintTriggerMarkLocation",
                    (int)RAPrinter.PrintTriggerMarkLocation.PrintBottom);
                // 時間軸目の印刷位置
                this.PrintXAxisPrintingLocationComp = file.GetProfileIntValue(
                    "Printer",
                    "PrintXAxisLocation",
                    (int)RAPrinter.PrintXAxisLocation.PrintNormalPosition);

                // 噴射モードの印刷位置
                this.PrintDataSpeedPrintingLocationComp = file.GetProfileIntValue(
                    "Printer",
                    "PrintDataSpeedLocation",
                    (int)RAPrinter.PrintDataSpeedLocation.PrintNormalPosition);
            }
        }

    }
}
