/*
 * Checks, reads and applies remote UI commands on the main page view model for the footer
 * thumbnail, the YT display options, the control mode and data transfer. Each command arrives as a
 * string array of positional parameters. A Check method returns (accepted, ACK or NAK, error code,
 * reply text, index of the rejected parameter, or a negative code when the whole command is
 * refused). An apply method then parses the same positions again and writes the view model
 * properties, leaving a property alone where its entry is empty. A UIGetCommand method joins the
 * current values with commas in the same field order the Check and apply methods read.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Views;
using System;
using System.Net;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls.Primitives;


namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : Prism.Windows.Mvvm.ViewModelBase
    {

        /// <summary>
        /// Checks a thumbnail command whose positions are slot number, channel, and a third value
        /// that only has its range checked. An empty slot or channel means "keep the footer
        /// thumbnail's current one", which is held as -1 while checking. The last tuple item blames
        /// a position: 0 for slot problems, 1 for channel problems, 2 for the third value. It
        /// returns before any parsing when the record control mode is MFG.
        /// </summary>
        public (bool, UICommandMode, UICommandErr, string, int) UICommandThumbnailSettingCheck(string[] paramArray)
        {

            if (MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG)
            {
                return (false, UICommandMode.NAK, UICommandErr.Busy, "", -1);
            }

            // With no parameters the command is accepted. The apply step (UIFThumbnailTask) then
            // leaves the thumbnail as it is.
            if (paramArray.Length == 0)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }

            int targetSlotNo;
            if (paramArray[0] == "")
            {
                targetSlotNo = -1;
            }
            else
            {
                var isSlotSccess = int.TryParse(paramArray[0], out targetSlotNo);
                // Slot numbers are 1-based on the command and checked to 1..9 before they are used
                // as an index. For example, "0", "10" or "x" give RangeOver at position 0.
                if (isSlotSccess == false || targetSlotNo < 1 || targetSlotNo > 9)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
                }
                else
                {
                    // The Slot array is zero-based, so slot number 3 reads Slot[2].
                    var status = MainControl.RA3100.Slot[targetSlotNo - 1].Status;
                    // A slot with no usable module (neither Inserted nor NewInserted) is rejected with the same
                    // RangeOver as an out-of-range number.
                    if ((status != Slot.SlotStatus.Inserted) && (status != Slot.SlotStatus.NewInserted))
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
                    }
                    // An inserted slot is still refused if its module has no FFT chart enabled.
                    if (MainControl.RA3100.Slot[targetSlotNo - 1].Module.FftChartEnabled == false)
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
                    }
                }
            }

            int targetChannelNo;
            int targetMappingSlot = -1;
            // A missing second entry and an empty one are treated the same: the channel is left
            // unspecified.
            if (paramArray.Length <= 1 || paramArray[1] == "")
            {
                targetChannelNo = -1;
            }
            else
            {
                // Letters A to D map to channels 1 to 4, and anything else must parse as a number
                // from 1 to 4. For example, "C" and "3" both give 3, while "E" fails the parse and
                // returns RangeOver at position 1.
                if (paramArray[1] == "A")
                {
                    targetChannelNo = 1;
                }
                else if (paramArray[1] == "B")
                {
                    targetChannelNo = 2;
                }
                else if (paramArray[1] == "C")
                {
                    targetChannelNo = 3;
                }
                else if (paramArray[1] == "D")
                {
                    targetChannelNo = 4;
                }
                else
                {
                    var isSuccess = int.TryParse(paramArray[1], out targetChannelNo);
                    if (isSuccess == false || targetChannelNo < 1 || targetChannelNo > 4)
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 1);
                    }
                }
                // With no slot given, the channel is checked against the slot the footer thumbnail
                // currently shows. TargetChannelSlotNo is zero-based, so +1 turns it into the
                // 1-based number used below. For example, 0 becomes slot 1.
                if (targetSlotNo == -1)
                {
                    targetMappingSlot = this.FooterThumbnail.TargetChannelSlotNo + 1;
                    // A footer slot outside 1..9 is reported against position 0, even though the
                    // command gave no slot.
                    if (targetMappingSlot < 1 || targetMappingSlot > 9)
                    {
                        return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 0);
                    }
                }
                else
                {
                    targetMappingSlot = targetSlotNo; ;
                }

                // The channel must exist on the module. For example, with ChannelNum 2, "C" (3) is
                // refused at position 1.
                if (targetChannelNo > MainControl.RA3100.Slot[targetMappingSlot - 1].Module.ChannelNum)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 1);
                }
            }

            // The footer's current TargetChannel.No must be strictly below the new slot's
            // ChannelNum. For example, with ChannelNum 4, No values 0 to 3 pass and 4 is refused
            // at position 1. A null TargetChannel is refused as well.
            if (targetSlotNo != -1 && targetChannelNo == -1)
            {
                //スロットのみの指定の場合もチャネル情報をチェック
                if (this.FooterThumbnail.TargetChannel == null ||
                    MainControl.RA3100.Slot[targetSlotNo - 1].Module.ChannelNum <= this.FooterThumbnail.TargetChannel.No)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 1);
                }
            }

            // The third parameter is optional. Only its range is checked here; the apply step
            // (UIFThumbnailTask) takes it as the thumbnail scale index.
            if (paramArray.Length <= 2)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            int addOrSwitch;
            // An empty third entry is accepted without parsing.
            if (paramArray[2] != "")
            {
                var isSlotSccess = int.TryParse(paramArray[2], out addOrSwitch);
                // The value must be 0 to 3. For example, "4" gives RangeOver at position 2.
                if (isSlotSccess == false || addOrSwitch < 0 || addOrSwitch > 3)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", 2);
                }
            }
            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);

        }

        /// <summary>
        /// Builds the reply for a YT display query as seven comma-separated integers: grid color
        /// index, trigger line, mark line, follow cursor, search result line, X axis notation and
        /// the TS/PBPS display flag. For example, color 1, trigger line on, the other three lines
        /// off, notation 2 and TS off give "1,1,0,0,0,2,0". The last item is -1 because no
        /// parameter is blamed.
        /// </summary>
        public static (UICommandMode, UICommandErr, string, int) UIGetCommandYtDisplaySetting(
            string[] paramArray, RA3100Structure rA3100, MainPageViewModel viewModel)
        {
            int dispColor = viewModel.YTGridColorIndex;
            // Convert.ToInt32 on a bool gives 1 for true and 0 for false, which matches the 0..1
            // range the check accepts for these positions.
            var isDispTriggerLine = Convert.ToInt32(viewModel.YTTriggerLineEnable);
            var isDispMarkLine = Convert.ToInt32(viewModel.YTMarkLineEnable);
            var isDispCursorLine = Convert.ToInt32(viewModel.YTFollowCursorEnable);
            var isDispSearchLine = Convert.ToInt32(viewModel.YTSearchResultLineEnable);
            var xAxisNotation = (int)viewModel.YTXAxisNotationMonitor;
            var isDspTsPbps = Convert.ToInt32(viewModel.GraphSetting_Monitor.YTDispTSPBPSEnable);
            string retStr = dispColor +
                            "," + isDispTriggerLine +
                            "," + isDispMarkLine +
                            "," + isDispCursorLine +
                            "," + isDispSearchLine +
                            "," + xAxisNotation +
                            "," + isDspTsPbps;
            return (UICommandMode.ACK, UICommandErr.None, retStr, -1);
        }

        /// <summary>
        /// Checks the seven YT display positions in order, with the same layout as the query reply.
        /// Every position is optional. A shorter array is accepted as soon as its end is reached,
        /// and an empty entry skips that position. The ranges are color 0..2, the four line flags
        /// 0..1, notation 0..2 and TS 0..1. For example, ["1","","5"] passes position 0, skips
        /// position 1 and fails at position 2 with RangeOver 2.
        /// </summary>
        public static (bool, UICommandMode, UICommandErr, string, int) UICommandYtDisplaySettingCheck(
                         string[] paramArray, RA3100Structure rA3100)
        {

            int dispColor = 0;
            int isDispTriggerLine = 0;
            int isDispMarkLine = 0;
            int isDispCursorLine = 0;
            int isDispSearchLine = 0;
            int xAxisNotation = 0;
            int isTs = 0;
            int param = 0;

            // Each block below follows the same pattern: first stop with ACK if the array ends
            // before this position, then range-check the entry only if it is non-empty.
            param = 0;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out dispColor) == false || dispColor < 0 || dispColor > 2)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 1;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispTriggerLine) == false || isDispTriggerLine < 0 || isDispTriggerLine > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 2;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispMarkLine) == false || isDispMarkLine < 0 || isDispMarkLine > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 3;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispCursorLine) == false || isDispCursorLine < 0 || isDispCursorLine > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 4;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispSearchLine) == false || isDispSearchLine < 0 || isDispSearchLine > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 5;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out xAxisNotation) == false || xAxisNotation < 0 || xAxisNotation > 2)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 6;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isTs) == false || isTs < 0 || isTs > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Applies a YT display command after UICommandYtDisplaySetting's check has passed. It
        /// reads positions 0 to 6 without checking the array length, so it needs at least seven
        /// entries. It does no range checks of its own and relies on the check to have run first.
        /// </summary>
        public static async Task UICommandYtDisplaySetting(
                string[] paramArray, RA3100Structure rA3100, CoreDispatcher dispatcher, MainPageViewModel viewModel)
        {

            int dispColor = 0;
            int isDispTriggerLine = 0;
            int isDispMarkLine = 0;
            int isDispCursorLine = 0;
            int isDispSearchLine = 0;
            int xAxisNotation = 0;
            int isTs = 0;
            int param = 0;

            param = 0;
            if (paramArray[param + 0] != "")
            {
                // If an entry fails TryParse, that property is left unchanged rather than reset.
                if (Int32.TryParse(paramArray[param + 0], out dispColor) == true)
                {
                    viewModel.YTGridColorIndex = dispColor;
                }
            }

            param = 1;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispTriggerLine) == true)
                {
                    // Convert.ToBoolean on an int gives true for any non-zero value, so "1" turns
                    // the trigger line on and "0" turns it off.
                    viewModel.YTTriggerLineEnable = Convert.ToBoolean(isDispTriggerLine);
                }
            }

            param = 2;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispMarkLine) == true)
                {
                    viewModel.YTMarkLineEnable = Convert.ToBoolean(isDispMarkLine);
                }
            }

            param = 3;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispCursorLine) == true)
                {
                    viewModel.YTFollowCursorEnable = Convert.ToBoolean(isDispCursorLine);
                }
            }

            param = 4;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isDispSearchLine) == true)
                {
                    viewModel.YTSearchResultLineEnable = Convert.ToBoolean(isDispSearchLine);
                }
            }

            param = 5;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out xAxisNotation) == true)
                {
                    // The cast accepts any integer, so the 0..2 limit comes only from the check.
                    viewModel.YTXAxisNotationMonitor = (XAxisNotationEnum)xAxisNotation;
                }
            }

            param = 6;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out isTs) == true)
                {
                    viewModel.GraphSetting_Monitor.YTDispTSPBPSEnable = Convert.ToBoolean(isTs);
                }
            }
        }

        /// <summary>
        /// Checks a control mode command. It needs at least one entry, or it returns ParamNumOver.
        /// The entry may be empty or 0..1. The range is checked before the busy state, so a bad
        /// value is reported as RangeOver 0 even while printing.
        /// </summary>
        public static (bool, UICommandMode, UICommandErr, string, int) UICommandControlModeCheck(
                string[] paramArray, MainPageViewModel viewModel)
        {

            if (paramArray.Length < 1)
            {
                return (false, UICommandMode.NAK, UICommandErr.ParamNumOver, "", -1);
            }

            int mode = 0;
            if (paramArray[mode + 0] != "")
            {
                int tmp = 0;
                if (Int32.TryParse(paramArray[mode + 0], out tmp) == false || tmp < 0 || tmp > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", mode);
                }
            }

            // The command is refused as Busy with index -1 unless printing is stopped and printing
            // is not prohibited.
            if (viewModel.PrintStatus != PrintKeyStatusEnum.Stop)
            {
                return (false, UICommandMode.NAK, UICommandErr.Busy, "", -1);
            }

            if (viewModel.PrintProhibit == true)
            {
                return (false, UICommandMode.NAK, UICommandErr.Busy, "", -1);
            }

            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Builds the reply for a data transfer query as nine comma-separated fields: active flag,
        /// mode, target, protocol, UDP destination address text, port, transfer data kind,
        /// thinning-out value and time stamp flag. Bools become 0/1 and enums their integers, in
        /// the order UICommandDataTransferSettingCheck reads them.
        /// </summary>
        public static (UICommandMode, UICommandErr, string, int) UIGetCommandDataTransferSetting(
                                                string[] paramArray, MainPageViewModel viewModel)
        {
            int active = Convert.ToInt32(viewModel.DataTransferActive);
            int mode = (int)viewModel.DataTransferMode;
            int target = (int)viewModel.DataTransferTarget;
            int protocol = (int)viewModel.DataTransferProtocol;
            // IPAddress.ToString gives the dotted or colon text form, which IPAddress.TryParse
            // reads back at position 4.
            string ipAddress = viewModel.DataTransferUdpDestinationIPAddress.ToString();
            int port = viewModel.DataTransferUdpDestinationPort;
            int data = (int)viewModel.DataTransferTransferData;
            int thin = viewModel.DataTransferThinningOut;
            int ts = Convert.ToInt32(viewModel.DataTransferTimeStamp);

            string retStr = active +
                            "," + mode +
                            "," + target +
                            "," + protocol +
                            "," + ipAddress +
                            "," + port +
                            "," + data +
                            "," + thin +
                            "," + ts;
            return (UICommandMode.ACK, UICommandErr.None, retStr, -1);
        }

        /// <summary>
        /// Checks a data transfer command with nine optional positions. It returns ACK at the first
        /// position past the array's end, and an empty entry skips its position. Position 0 is the
        /// active flag (0..1). Positions 1 to 8 may be given only while transfer is currently
        /// inactive and the same command is not setting it active; otherwise the first non-empty
        /// one returns FailExe at its index. For example, ["1","2"] is refused with FailExe 1,
        /// while ["0","2"] with transfer idle passes.
        /// </summary>
        public static (bool, UICommandMode, UICommandErr, string, int) UICommandDataTransferSettingCheck(
                                                            string[] paramArray, MainPageViewModel viewModel)
        {
            // MFG control mode refuses the whole command with FailExe and the code -3 instead of a
            // parameter index.
            if (viewModel.MainControl.RA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG)
            {
                return (false, UICommandMode.NAK, UICommandErr.FailExe, "", -3);
            }

            int param = 0;
            // tmpActive stays 0 when position 0 is empty, so an empty active flag does not by
            // itself block the later positions.
            int tmpActive = 0;
            param = 0;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out tmpActive) == false || tmpActive < 0 || tmpActive > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 1;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                // This state check comes before the range check, so "9" in this position while
                // transfer is active gives FailExe, not RangeOver.
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                int tmp = 0;
                // Mode must be 0..2. Target, protocol, transfer data and time stamp below must be
                // 0..1.
                if (Int32.TryParse(paramArray[param + 0], out tmp) == false || tmp < 0 || tmp > 2)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 2;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                int tmp = 0;
                if (Int32.TryParse(paramArray[param + 0], out tmp) == false || tmp < 0 || tmp > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 3;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                int tmp = 0;
                if (Int32.TryParse(paramArray[param + 0], out tmp) == false || tmp < 0 || tmp > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 4;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                IPAddress tmp;
                // The address must be IPv4 or IPv6 text that IPAddress.TryParse accepts. A failure
                // is reported as RangeOver at position 4.
                if (IPAddress.TryParse(paramArray[param + 0], out tmp) == false)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 5;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                int tmp = 0;
                // The port range 0..65535 covers every UDP port number.
                if (Int32.TryParse(paramArray[param + 0], out tmp) == false || tmp < 0 || tmp > 65535)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 6;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                int tmp = 0;
                if (Int32.TryParse(paramArray[param + 0], out tmp) == false || tmp < 0 || tmp > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 7;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                int tmp = 0;
                // Thinning-out is the one numeric field whose lower bound is 1, so "0" is refused
                // with RangeOver 7.
                if (Int32.TryParse(paramArray[param + 0], out tmp) == false || tmp < 1 || tmp > 1000)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            param = 8;
            if (paramArray.Length <= param)
            {
                return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
            }
            if (paramArray[param + 0] != "")
            {
                if (viewModel.DataTransferActive == true || tmpActive == 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.FailExe, "", param);
                }

                int tmp = 0;
                if (Int32.TryParse(paramArray[param + 0], out tmp) == false || tmp < 0 || tmp > 1)
                {
                    return (false, UICommandMode.NAK, UICommandErr.RangeOver, "", param);
                }
            }

            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }

        /// <summary>
        /// Applies a data transfer command after UICommandDataTransferSettingCheck. It reads
        /// positions 0 to 8 without checking the array length, so it needs at least nine entries.
        /// Empty or unparsable entries leave their property unchanged, and no ranges are checked
        /// here. It always returns ACK.
        /// </summary>
        public static async Task<(bool, UICommandMode, UICommandErr, string, int)> UICommandDataTransferSetting(
                                            string[] paramArray, MainPageViewModel viewModel, CoreDispatcher dispatcher)
        {
            int active = 0;
            int mode = 0;
            int target = 0;
            int protocol = 0;
            IPAddress ipAddress;
            int port = 0;
            int data = 0;
            int thin = 0;
            int ts = 0;
            int param = 0;

            param = 0;
            // The active flag is written before the other settings. Because the check refuses
            // other fields when transfer is active or being activated, it is only combined with
            // other fields when it is "0" or empty on an idle transfer.
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out active) == true)
                {
                    // Any non-zero integer becomes true.
                    viewModel.DataTransferActive = Convert.ToBoolean(active);
                }

            }

            param = 1;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out mode) == true)
                {
                    // These enum casts take the raw integer; the limits 0..2 for mode and 0..1 for
                    // target and protocol are enforced only by the check.
                    viewModel.DataTransferMode = (DataTransferModeEnum)mode;
                }
            }

            param = 2;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out target) == true)
                {
                    viewModel.DataTransferTarget = (DataTransferTargetEnum)target;
                }

            }
            param = 3;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out protocol) == true)
                {
                    viewModel.DataTransferProtocol = (DataTransferProtocolEnum)protocol;
                }

            }

            param = 4;
            if (paramArray[param + 0] != "")
            {
                if (IPAddress.TryParse(paramArray[param + 0], out ipAddress) == true)
                {
                    // TryParse gives the address object directly, so the stored value is whatever
                    // the check already accepted at position 4.
                    viewModel.DataTransferUdpDestinationIPAddress = ipAddress;
                }
            }

            param = 5;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out port) == true)
                {
                    viewModel.DataTransferUdpDestinationPort = port;
                }
            }

            param = 6;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out data) == true)
                {
                    viewModel.DataTransferTransferData = (DataTransferTransferDataEnum)data;
                }
            }

            param = 7;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out thin) == true)
                {
                    // The thinning-out value is stored as the plain integer the check limited to
                    // 1..1000.
                    viewModel.DataTransferThinningOut = thin;
                }
            }

            param = 8;
            if (paramArray[param + 0] != "")
            {
                if (Int32.TryParse(paramArray[param + 0], out ts) == true)
                {
                    viewModel.DataTransferTimeStamp = Convert.ToBoolean(ts);
                }
            }

            // Parse failures at any position do not change the result; the tuple only signals that
            // the apply step ran.
            return (true, UICommandMode.ACK, UICommandErr.None, "", 0);
        }
    }
}
