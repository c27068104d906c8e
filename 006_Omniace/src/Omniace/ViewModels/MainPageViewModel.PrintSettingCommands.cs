/*
 * Handles remote UI commands for print-related settings by validating text parameters, applying
 * them to the main view model's monitor properties and reading them back. Each setting has a Check
 * method, a setter and usually a Get method. The Check method returns an ACK or NAK tuple with an
 * error kind and the offending column, and stops at the first failure. The setter re-tests every
 * range itself and skips empty or invalid columns, leaving those settings unchanged. The Get
 * method joins the current values as comma-separated text in the order the setter reads them.
 * Paired on/off options travel as a two-bit number, with bit 0 for the first flag and bit 1 for
 * the second.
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
using System.Globalization;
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
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Validates a two-column request: column 0 is a slot number and column 1 a channel number.
        /// It returns at the first failure with errClmNo set to the failing column, and returns 0
        /// on success. For example, "3,5" where slot 3 holds a module with ChannelNum 4 passes
        /// column 0 but fails column 1 with RangeOver. The viewModel argument is not read.
        /// </summary>
        public static (bool check, UICommandMode mode, UICommandErr err, string res, int errClmNo) UICommandGetCoefficientToPhysicalCheck(string[] paramArray, RA3100Structure rA3100, MainPageViewModel viewModel)
        {
            int clmNo = 0;

            // Column 0 is mandatory, so a missing or empty slot number is ParamDefect, not
            // RangeOver.
            if ((paramArray.Length <= clmNo) || (paramArray[0] == string.Empty))
            {
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", clmNo);
            }
            // Slots are numbered 1 to 9. Non-numeric text and numbers outside that range both
            // report RangeOver.
            if ((!int.TryParse(paramArray[0], out var slotNo)) || ((slotNo < 1) || (slotNo > 9)))
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
            }
            // Slot is indexed from 0, so slot n is Slot[n - 1]. Only the Inserted and NewInserted
            // states count as a present module, and any other status reports UnknownDev.
            if ((rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.Inserted) && (rA3100.Slot[slotNo - 1].Status != Slot.SlotStatus.NewInserted))
            {
                return (false, UICommandMode.NAK, UICommandErr.UnknownDev, "", clmNo);
            }
            // An inserted module is still rejected when its type is invalid (a module id this
            // program does not know), reported as UnknownDev against column 0.
            if (rA3100.Slot[slotNo - 1].Module is Modules.ModuleUnknown)
            {
                return (false, UICommandMode.NAK, UICommandErr.UnknownDev, "", clmNo);
            }

            // Any failure after this point is reported against column 1.
            clmNo = 1;

            if ((paramArray.Length <= clmNo) || (paramArray[1] == string.Empty))
            {
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", clmNo);
            }

            // The channel's upper bound comes from the module in the chosen slot, so it can only
            // be read after the slot checks above have passed.
            int maxChNumber = rA3100.Slot[slotNo - 1].Module.ChannelNum;

            // Channels are numbered from 1. For a module with ChannelNum 4, values 1 to 4 pass,
            // while 0 or 5 give RangeOver.
            if ((!int.TryParse(paramArray[1], out var chNo)) || ((chNo < 1) || (chNo > maxChNumber)))
            {
                return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
            }

            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }
        /// <summary>
        /// Builds the reply "mul,ofs,unit" for one slot and channel from
        /// CalcProcClass.GetCoefficientToPhysicalValue. It returns an empty string when the slot
        /// column is missing, empty, non-numeric or outside 1 to 9. Column 1 is parsed with
        /// int.Parse and not TryParse, so this method expects
        /// UICommandGetCoefficientToPhysicalCheck to have passed first.
        /// </summary>
        public static async Task<string> UICommandGetCoefficientToPhysical(string[] paramArray, RA3100Structure rA3100)
        {
            // The only await in the method. Everything after it runs once this one-millisecond
            // delay completes.
            await Task.Delay(1);

            // This re-validates the slot number only; the channel column was checked by
            // UICommandGetCoefficientToPhysicalCheck.
            if (paramArray.Length >= 1)
            {
                if (paramArray[0] != string.Empty)
                {
                    if (int.TryParse(paramArray[0], out var slotNo))
                    {
                        if ((slotNo >= 1) && (slotNo <= 9))
                        {
                            // A new CalcProcClass is created on each call, so nothing is kept
                            // between requests here.
                            CalcProcClass calc = new CalcProcClass();

                            (bool check, double mul, double ofs, string unit) res
                            = calc.GetCoefficientToPhysicalValue(slotNo, int.Parse(paramArray[1]), rA3100);

                            // Formatted with the invariant culture, so the decimal separator in mul
                            // and ofs does not depend on the device locale. The check flag from
                            // GetCoefficientToPhysicalValue is not consulted, so the reply is
                            // built even when it is false.
                            string param = res.mul.ToString(CultureInfo.InvariantCulture) + "," + res.ofs.ToString(CultureInfo.InvariantCulture) + "," + res.unit;

                            // For example, mul 0.5, ofs -1 and unit "V" produce "0.5,-1,V". The
                            // unit text is appended unchanged.
                            return param;
                        }
                    }
                }
            }
            // Reached when the slot column is absent, empty, non-numeric or out of range.
            return string.Empty;
        }

        /// <summary>
        /// Validates a single mandatory mode column that must be 0 or 1. An empty value gives
        /// ParamDefect, and non-numeric or other values give RangeOver. Both failures refer to
        /// column 0. The rA3100 argument is not read.
        /// </summary>
        public static (bool check, UICommandMode mode, UICommandErr err, string res, int errClmNo) UICommandResetPaperRemainingCheck(string[] paramArray, RA3100Structure rA3100)
        {
            int clmNo = 0;

            // 第１パラメータのチェック
            if (paramArray[0 + clmNo] == string.Empty)
            {
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 0);
            }
            else
            {
                if ((!int.TryParse(paramArray[0 + clmNo], out var imode)) || ((imode < 0) || (imode > 1)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
                }
            }

            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Reads fourteen print settings from the view model and joins them in the same column
        /// order that UICommandPrintSettingCheck and UICommandPrintSetting use. Paired flags are
        /// packed as bit 0 plus bit 1 shifted left. For example, header text on with channel name
        /// off gives 1, and both on gives 3. The reply always uses ACK with errClmNo -1. paramArray
        /// and rA3100 are not read.
        /// </summary>
        public static (UICommandMode mode, UICommandErr err, string res, int errClmNo) UIGetCommandPrintSetting(string[] paramArray, RA3100Structure rA3100, MainPageViewModel viewModel)
        {
            // Convert.ToByte on a bool yields 0 or 1, so each packed pair is in the range 0 to 3,
            // matching the range the check accepts for columns 0, 2 and 4.
            int printTextHeaderEnable = (Convert.ToByte(viewModel.PrintHeaderTextEnableMonitor)) | ((Convert.ToByte(viewModel.PrintHeaderChannelNameEnableMonitor)) << 1);
            int printTextAnnotationEnable = Convert.ToByte(viewModel.PrintAnnotationTextEnableMonitor);
            int printTextFooterEnable = (Convert.ToByte(viewModel.PrintFooterTextEnableMonitor)) | ((Convert.ToByte(viewModel.PrintFooterScaleEnableMonitor)) << 1);

            // The grid pattern, data speed type and channel name position are sent as the
            // underlying integer values of their enums.
            int printGridPatternType = (int)viewModel.PrintGridPatternMonitor;

            int printDayRecNameEnable = (Convert.ToByte(viewModel.PrintDateEnableMonitor)) | ((Convert.ToByte(viewModel.PrintRecordNameEnableMonitor)) << 1);
            // Location values are sent as stored. The setter only stores values from 1 to 86.
            int printDayRecNameLocation = viewModel.PrintDateRecordNamePrintingLocationMonitor;

            int printTriggerMarkEnable = Convert.ToByte(viewModel.PrintTriggerMarkEnableMonitor);
            int printTriggerMarkLocation = viewModel.PrintTriggerMarkPrintingLocationMonitor;


            int printXAxisEnable = Convert.ToByte(viewModel.PrintXAxsisEnableMonitor);
            int printXAxisLocation = viewModel.PrintXAxisPrintingLocationMonitor;

            int printDataSpeedType = (int)viewModel.PrintDataSpeedTypeMonitor;
            int printDataSpeedLocation = viewModel.PrintDataSpeedPrintingLocationMonitor;

            int printChannelNamePosition = (int)viewModel.PrintChNamePositionMonitor;

            int printChMarkEnable = Convert.ToByte(viewModel.PrintChMarkEnabledMonitor);

            // Fourteen values joined by thirteen commas with no trailing separator. Column n of
            // this reply is the value the setter reads from paramArray[n].
            string res
            = printTextHeaderEnable.ToString() + ","
            + printTextAnnotationEnable + ","
            + printTextFooterEnable + ","
            + printGridPatternType + ","
            + printDayRecNameEnable + ","
            + printDayRecNameLocation + ","
            + printTriggerMarkEnable + ","
            + printTriggerMarkLocation + ","
            + printXAxisEnable + ","
            + printXAxisLocation + ","
            + printDataSpeedType + ","
            + printDataSpeedLocation + ","
            + printChannelNamePosition + ","
            + printChMarkEnable;

            return (UICommandMode.ACK, UICommandErr.None, res, -1);
        }

        /// <summary>
        /// Validates up to fourteen optional print setting columns. When the array runs out, the
        /// check ends with ACK, so "1,0" checks only columns 0 and 1. An empty column is skipped,
        /// which the setter treats as leaving that setting unchanged. The first bad column gives
        /// RangeOver with its index. Accepted ranges are 0 to 3 for paired flags, 0 or 1 for single
        /// flags, 0 to 4 for the grid and 1 to 86 for locations.
        /// </summary>
        public static (bool check, UICommandMode mode, UICommandErr err, string res, int errClmNo) UICommandPrintSettingCheck(string[] paramArray, RA3100Structure rA3100)
        {
            int clmNo;

            // 第0パラメータのチェック
            clmNo = 0;
            // Every earlier column has already passed at this point, so an array that ends here is
            // a complete, valid request. The same reasoning applies to each later length test.
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                // 0 to 3 covers both bits of the header pair: bit 0 is header text and bit 1 is
                // channel name.
                if ((!int.TryParse(paramArray[0 + clmNo], out var printTextHeaderEnable)) || ((printTextHeaderEnable < 0) || (printTextHeaderEnable > 3)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }

            // 第1パラメータのチェック
            clmNo = 1;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[0 + clmNo], out var printTextAnnotationEnable)) || ((printTextAnnotationEnable < 0) || (printTextAnnotationEnable > 1)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }

            // 第2パラメータのチェック
            clmNo = 2;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                // The footer pair uses the same two-bit layout: bit 0 is footer text and bit 1 is
                // the scale.
                if ((!int.TryParse(paramArray[0 + clmNo], out var printTextFooterEnable)) || ((printTextFooterEnable < 0) || (printTextFooterEnable > 3)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }

            // 第3パラメータのチェック
            clmNo = 3;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                // The five grid patterns are numbered 0 to 4.
                if ((!int.TryParse(paramArray[0 + clmNo], out var printGridPatternType)) || ((printGridPatternType < 0) || (printGridPatternType > 4)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }

            // 第4パラメータのチェック
            clmNo = 4;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                // The date and record name pair: bit 0 is the date and bit 1 is the record name.
                if ((!int.TryParse(paramArray[0 + clmNo], out var printDayRecNameEnable)) || ((printDayRecNameEnable < 0) || (printDayRecNameEnable > 3)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }

            // 第5パラメータのチェック
            clmNo = 5;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                // Location columns accept 1 to 86. The same bounds apply to the trigger mark, X
                // axis and data speed locations in columns 7, 9 and 11.
                if ((!int.TryParse(paramArray[0 + clmNo], out var printDayRecNameLocation)) || ((printDayRecNameLocation < 1) || (printDayRecNameLocation > 86)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }

            // 第6パラメータのチェック
            clmNo = 6;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[0 + clmNo], out var printTriggerMarkEnable)) || ((printTriggerMarkEnable < 0) || (printTriggerMarkEnable > 1)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }

            // 第7パラメータのチェック
            clmNo = 7;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[0 + clmNo], out var printTriggerMarkLocation)) || ((printTriggerMarkLocation < 1) || (printTriggerMarkLocation > 86)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }


            // 第8パラメータのチェック
            clmNo = 8;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[0 + clmNo], out var printXAxisEnable)) || ((printXAxisEnable < 0) || (printXAxisEnable > 1)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }

            // 第9パラメータのチェック
            clmNo = 9;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[0 + clmNo], out var printXAxisLocation)) || ((printXAxisLocation < 1) || (printXAxisLocation > 86)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }

            // 第10パラメータのチェック
            clmNo = 10;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[0 + clmNo], out var printDataSpeedType)) || ((printDataSpeedType < 0) || (printDataSpeedType > 1)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }


            // 第11パラメータのチェック
            clmNo = 11;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[0 + clmNo], out var printDataSpeedLocation)) || ((printDataSpeedLocation < 1) || (printDataSpeedLocation > 86)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }

            // 第12パラメータのチェック
            clmNo = 12;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[0 + clmNo], out var printChannelNamePosition)) || ((printChannelNamePosition < 0) || (printChannelNamePosition > 1)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }

            // 第13パラメータのチェック
            clmNo = 13;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[0 + clmNo], out var printChMarkEnable)) || ((printChMarkEnable < 0) || (printChMarkEnable > 1)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }

            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Applies the fourteen-column print setting layout, writing each valid column to its
        /// monitor property in column order. Empty, non-numeric or out-of-range columns are skipped
        /// and leave that setting unchanged, and the method moves on to the next column. There is
        /// no await, so every assignment runs synchronously on the caller's thread before the
        /// returned task completes. rA3100 and dispatcher are not read.
        /// </summary>
        public static async Task UICommandPrintSetting(string[] paramArray, RA3100Structure rA3100, CoreDispatcher dispatcher, MainPageViewModel viewModel)
        {
            int clmNo;

            // 第0パラメータ
            clmNo = 0;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var printTextHeaderEnable))
                    {
                        if ((printTextHeaderEnable >= 0 && printTextHeaderEnable <= 3))
                        {
                            // Bit 0 of the pair: values 1 and 3 turn header text on, and 0 and 2
                            // turn it off.
                            if ((printTextHeaderEnable == 0) || (printTextHeaderEnable == 2))
                            {
                                viewModel.PrintHeaderTextEnableMonitor = false;
                            }
                            else
                            {
                                viewModel.PrintHeaderTextEnableMonitor = true;
                            }
                            // Bit 1 of the pair: values 2 and 3 enable the channel name. For
                            // example, 2 sets header text off and channel name on.
                            viewModel.PrintHeaderChannelNameEnableMonitor = (printTextHeaderEnable & 2) != 0;
                        }
                    }
                }
            }

            // 第1パラメータ
            clmNo = 1;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var printTextAnnotationEnable))
                    {
                        if ((printTextAnnotationEnable >= 0 && printTextAnnotationEnable <= 1))
                        {
                            if (printTextAnnotationEnable == 1)
                            {
                                viewModel.PrintAnnotationTextEnableMonitor = true;
                            }
                            else
                            {
                                viewModel.PrintAnnotationTextEnableMonitor = false;
                            }
                        }
                    }
                }
            }

            // 第2パラメータ
            clmNo = 2;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var printTextFooterEnable))
                    {
                        if ((printTextFooterEnable >= 0 && printTextFooterEnable <= 3))
                        {
                            // Bit 0 of the footer pair: 1 and 3 turn footer text on.
                            if ((printTextFooterEnable == 0) || (printTextFooterEnable == 2))
                            {
                                viewModel.PrintFooterTextEnableMonitor = false;
                            }
                            else
                            {
                                viewModel.PrintFooterTextEnableMonitor = true;
                            }
                            // Bit 1 of the footer pair: 2 and 3 enable the scale. For example, 3
                            // turns on both footer text and scale.
                            viewModel.PrintFooterScaleEnableMonitor = (printTextFooterEnable & 2) != 0;
                        }
                    }
                }
            }

            // 第3パラメータ
            clmNo = 3;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var printGridPatternType))
                    {
                        if ((printGridPatternType >= 0 && printGridPatternType <= 4))
                        {
                            // 0..4 are the print page's five patterns (OFF, P10mmSTD, P10mm,
                            // P5mmSTD, P5mm), the values the reply reads back.
                            viewModel.PrintGridPatternMonitor = (GridPatterTypeEnum)printGridPatternType;
                        }
                    }
                }
            }

            // 第4パラメータ
            clmNo = 4;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var printDayRecNameEnable))
                    {
                        if ((printDayRecNameEnable >= 0 && printDayRecNameEnable <= 3))
                        {
                            // Bit 0 of the pair controls the date: 1 and 3 turn it on.
                            if ((printDayRecNameEnable == 0) || (printDayRecNameEnable == 2))
                            {
                                viewModel.PrintDateEnableMonitor = false;
                            }
                            else
                            {
                                viewModel.PrintDateEnableMonitor = true;
                            }
                            // Bit 1 controls the record name: 2 and 3 turn it on. For example, 1
                            // prints the date only.
                            viewModel.PrintRecordNameEnableMonitor = (printDayRecNameEnable & 2) != 0;
                        }
                    }
                }
            }

            // 第5パラメータ
            clmNo = 5;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var printDayRecNameLocation))
                    {
                        if ((printDayRecNameLocation >= 1 && printDayRecNameLocation <= 86))
                        {
                            // Stored only inside 1 to 86. Any other number keeps the previous
                            // location.
                            viewModel.PrintDateRecordNamePrintingLocationMonitor = printDayRecNameLocation;
                        }
                    }
                }
            }

            // 第6パラメータ
            clmNo = 6;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var printTriggerMarkEnable))
                    {
                        if ((printTriggerMarkEnable >= 0 && printTriggerMarkEnable <= 1))
                        {
                            // Only 1 turns the trigger mark on. 0 turns it off.
                            if (printTriggerMarkEnable == 1)
                            {
                                viewModel.PrintTriggerMarkEnableMonitor = true;
                            }
                            else
                            {
                                viewModel.PrintTriggerMarkEnableMonitor = false;
                            }
                        }
                    }
                }
            }

            // 第7パラメータ
            clmNo = 7;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var printTriggerMarkLocation))
                    {
                        if ((printTriggerMarkLocation >= 1 && printTriggerMarkLocation <= 86))
                        {
                            // Uses the same 1 to 86 bounds as the other location columns.
                            viewModel.PrintTriggerMarkPrintingLocationMonitor = printTriggerMarkLocation;
                        }
                    }
                }
            }

            // 第8パラメータ
            clmNo = 8;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var printXAxisEnable))
                    {
                        if ((printXAxisEnable >= 0 && printXAxisEnable <= 1))
                        {
                            // Convert.ToBoolean on an int gives false for 0 and true for 1, the
                            // only values allowed past the range test.
                            viewModel.PrintXAxsisEnableMonitor = Convert.ToBoolean(printXAxisEnable);
                        }
                    }
                }
            }

            // 第9パラメータ
            clmNo = 9;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var printXAxisLocation))
                    {
                        if ((printXAxisLocation >= 1 && printXAxisLocation <= 86))
                        {
                            // Stored only inside 1 to 86.
                            viewModel.PrintXAxisPrintingLocationMonitor = printXAxisLocation;
                        }
                    }
                }
            }

            // 第10パラメータ
            clmNo = 10;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var printDataSpeedType))
                    {
                        if ((printDataSpeedType >= 0 && printDataSpeedType <= 1))
                        {
                            // 0 selects OFF and 1 selects ON. These are mapped explicitly rather
                            // than cast from the number.
                            if (printDataSpeedType == 0)
                            {
                                viewModel.PrintDataSpeedTypeMonitor = PrintDataSpeedType.OFF;
                            }
                            else
                            {
                                viewModel.PrintDataSpeedTypeMonitor = PrintDataSpeedType.ON;
                            }
                        }
                    }
                }
            }

            // 第11パラメータ
            clmNo = 11;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var printDataSpeedLocation))
                    {
                        if ((printDataSpeedLocation >= 1 && printDataSpeedLocation <= 86))
                        {
                            // Stored only inside 1 to 86.
                            viewModel.PrintDataSpeedPrintingLocationMonitor = printDataSpeedLocation;
                        }
                    }
                }
            }

            // 第12パラメータ
            clmNo = 12;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var printChannelNamePosition))
                    {
                        if ((printChannelNamePosition >= 0 && printChannelNamePosition <= 1))
                        {
                            // 0 selects Right and 1 selects Left. These are assigned explicitly
                            // rather than cast from the number.
                            if (printChannelNamePosition == 0)
                            {
                                viewModel.PrintChNamePositionMonitor = ChNamePrintPositionEnum.Right;
                            }
                            else
                            {
                                viewModel.PrintChNamePositionMonitor = ChNamePrintPositionEnum.Left;
                            }
                        }
                    }
                }
            }

            // 第13パラメータ
            clmNo = 13;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var printChMarkEnable))
                    {
                        if ((printChMarkEnable >= 0 && printChMarkEnable <= 1))
                        {
                            // Only 1 enables the channel mark. 0 disables it.
                            if (printChMarkEnable == 1)
                            {
                                viewModel.PrintChMarkEnabledMonitor = true;
                            }
                            else
                            {
                                viewModel.PrintChMarkEnabledMonitor = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replies with the feed length as decimal text in a single column.
        /// </summary>
        public static string UIGetCommandFeedSetting(MainPageViewModel viewModel)
        {
            return viewModel.FeedLengthMonitor.ToString();
        }

        /// <summary>
        /// Validates one optional feed length column that must be an integer from 0 to 100. A
        /// missing or empty column is accepted with ACK.
        /// </summary>
        public static (bool check, UICommandMode mode, UICommandErr err, string res, int errClmNo) UICommandFeedSettingCheck(string[] paramArray)
        {
            int clmNo = 0;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[0 + clmNo], out var tmpFeed)) || ((tmpFeed < 0) || (tmpFeed > 100)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }
            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Sets FeedLengthMonitor only when column 0 is an integer from 0 to 100. Any other input
        /// leaves it unchanged. There is no await, and dispatcher is not read.
        /// </summary>
        public static async Task UICommandFeedSetting(string[] paramArray, CoreDispatcher dispatcher, MainPageViewModel viewModel)
        {
            int clmNo = 0;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var tmpFeed))
                    {
                        if (tmpFeed >= 0 && tmpFeed <= 100)
                        {
                            viewModel.FeedLengthMonitor = tmpFeed;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Convert.ToInt32 on the bool gives 1 when IsOutputBinaryDataHeaderFile is true and 0
        /// otherwise. paramArray is not read.
        /// </summary>
        public static (UICommandMode mode, UICommandErr err, string res, int errClmNo) UIGetCommandRecordInfoXmlFileSetting(string[] paramArray, MainPageViewModel viewModel)
        {
            string res
            = Convert.ToInt32(viewModel.IsOutputBinaryDataHeaderFile).ToString();

            return (UICommandMode.ACK, UICommandErr.None, res, -1);
        }


        /// <summary>
        /// Validates one optional flag column that must be 0 or 1. A missing or empty column is
        /// accepted with ACK.
        /// </summary>
        public static (bool check, UICommandMode mode, UICommandErr err, string res, int errClmNo) UICommandRecordInfoXmlFileSettingCheck(string[] paramArray)
        {
            int clmNo;

            clmNo = 0;
            if (paramArray.Length <= clmNo)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                if ((!int.TryParse(paramArray[0 + clmNo], out var tmpValue)) || ((tmpValue < 0) || (tmpValue > 1)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }
            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Sets IsOutputBinaryDataHeaderFile from column 0 when it is 0 or 1. Other input leaves it
        /// unchanged. There is no await, and dispatcher is not read.
        /// </summary>
        public static async Task UICommandRecordInfoXmlFileSetting(string[] paramArray, CoreDispatcher dispatcher, MainPageViewModel viewModel)
        {
            int clmNo;

            clmNo = 0;
            if (paramArray.Length > clmNo)
            {
                if (paramArray[0 + clmNo] != string.Empty)
                {
                    if (int.TryParse(paramArray[0 + clmNo], out var tmpValue))
                    {
                        if (tmpValue >= 0 && tmpValue <= 1)
                        {
                            viewModel.IsOutputBinaryDataHeaderFile = Convert.ToBoolean(tmpValue);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Checks run in a fixed order: printer error state first (FailExe with -3), then whether
        /// feeding is enabled (Busy with -1), then the feed length in column 0. A printer error is
        /// therefore reported even when feeding is also disabled. An empty column 0 passes.
        /// </summary>
        public static (bool check, UICommandMode mode, UICommandErr err, string res, int errClmNo) UICommandFeedCheck(string[] paramArray, MainPageViewModel viewModel)
        {
            int clmNo = 0;

            // Reports FailExe when RAPrinter.CheckError returns true for the built-in printer's
            // ResPrinter.
            if (RAPrinter.CheckError(viewModel.MainControl.BuiltInPrinter.ResPrinter))
            {
                return (false, UICommandMode.NAK, UICommandErr.FailExe, "", -3);
            }
            if (!viewModel.PrintFeedingEnabled)
            {
                return (false, UICommandMode.NAK, UICommandErr.Busy, "", -1);
            }
            if (paramArray[0 + clmNo] != string.Empty)
            {
                // Accepts 0 to 100, the same range as the feed length setting.
                if ((!int.TryParse(paramArray[0 + clmNo], out var intFeed)) || ((intFeed < 0) || (intFeed > 100)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", clmNo);
                }
            }
            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Uses the same order as UICommandFeedCheck: printer error first, then
        /// TextPrintingEnabledMonitor, then the parameters. Unlike the feed check, column 0 is
        /// mandatory here. An empty value gives ParamDefect, and a text type outside 0 to 2 gives
        /// RangeOver, both against column 0.
        /// </summary>
        public static (bool check, UICommandMode mode, UICommandErr err, string res, int errClmNo) UICommandTextPrintingCheck(string[] paramArray, MainPageViewModel viewModel)
        {
            int clmNo = 0;

            if (RAPrinter.CheckError(viewModel.MainControl.BuiltInPrinter.ResPrinter))
            {
                return (false, UICommandMode.NAK, UICommandErr.FailExe, "", -3);
            }
            if (!viewModel.TextPrintingEnabledMonitor)
            {
                return (false, UICommandMode.NAK, UICommandErr.Busy, "", -1);
            }

            // 第１パラメータチェック
            if (paramArray[0 + clmNo] == string.Empty)
            {
                return (false, UICommandMode.NAK, UICommandErr.ParamDefect, "", 0);
            }
            else
            {
                // Text type accepts 0, 1 or 2. Non-numeric text is also reported as RangeOver.
                if ((!int.TryParse(paramArray[0 + clmNo], out var iTextType)) || ((iTextType < 0) || (iTextType > 2)))
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
                }
            }
            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }
    }
}
