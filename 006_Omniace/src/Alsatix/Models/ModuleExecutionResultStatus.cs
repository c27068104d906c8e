/*
 * Copies per-slot error-channel bitmasks and a result type code out of a GBM sample data array,
 * then formats every set bit as an "S<slot>-CH<channel>" list for display. Update writes into the
 * same ErrCHBit array on each call instead of replacing it. Until Update has run, every mask is
 * zero, and GetStringErrorCH returns an empty string.
 */
using Prism.Mvvm;
using System;
using UwpGBM;

namespace Omniace.Models
{
    public class ModuleExecutionResultStatus
    {
        /// <summary>
        /// One bitmask per slot, Constant.SlotNum entries long; bit ch set means channel ch+1 of
        /// that slot is listed as an error.
        /// </summary>
        public int[] ErrCHBit { get; private set; } = new int[Constant.SlotNum];
        public int ResultType { get; private set; }

        public ModuleExecutionResultStatus()
        {
        }

        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {
            for (int slotNum = 0; slotNum < Constant.SlotNum; slotNum++)
            {
                // The slot masks sit at consecutive addresses, so slot n (zero-based) is read from
                // Slot1ModuleExeErrCHBit + n.
                ErrCHBit[slotNum] = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot1ModuleExeErrCHBit + slotNum]; // slot1の1番目のアドレス+slotNum
            }
            ResultType = gBMSampleData.dVal[Constant.GBMStructure.GBMStatus.ModuleExeResultType];
        }

        /// <summary>
        /// エラーチャネル表示用文字列生成
        /// </summary>
        /// <param name="strErrorCH"></param>
        public void GetStringErrorCH(ref string strErrorCH)
        {
            strErrorCH = "";
            string strTemp = "";
            int cnt = 0;
            for (int slotNum = 0; slotNum < Constant.SlotNum; slotNum++)
            {
                for (int ch = 0; ch < Constant.MaxChNum; ch++)
                {
                    // The mask is 2 to the power ch, so ch = 3 tests the value 8 and is shown as
                    // CH4.
                    if ((ErrCHBit[slotNum] & ((int)Math.Pow(2, ch))) != 0)
                    {
                        // Each line holds at most four entries. With five error channels, the
                        // first four are joined by two spaces and followed by "\n", and the fifth
                        // starts the next line. No newline is left at the end.
                        if (cnt >= 4)
                        {
                            strErrorCH += strTemp + "\n";
                            strTemp = "";
                            cnt = 0;
                        }

                        if (strTemp != "")
                            strTemp += "  ";
                        strTemp += "S" + (slotNum + 1).ToString() + "-CH" + (ch + 1).ToString();
                        cnt++;
                    }
                }
            }
            // Flushes the last partial line; if no bit was set anywhere, strErrorCH stays empty.
            if (strTemp != "")
                strErrorCH += strTemp;
        }

        public enum ResultTypeEnum
        {
            None,
            /// <summary>
            /// ZEROキャンセルエラー
            /// </summary>
            ZeroCancel,
            /// <summary>
            /// TEDSReadエラー
            /// </summary>
            TEDSRead,
            /// <summary>
            /// BALエラー
            /// </summary>
            BAL,
            /// <summary>
            /// BRIDGE Checkエラー
            /// </summary>
            BridgeCheck

        }
    }
}
