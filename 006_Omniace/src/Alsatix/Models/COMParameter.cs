/*
 * Holds a device's serial-port settings as enum-typed values and refreshes them from an integer
 * sample array. Update reads seven slots, each at a position named in
 * Constant.GBMStructure.GBMSystem, and casts each integer to its enum. It stores only the values
 * that differ and reports whether any did. The cast uses each member's position, so the
 * declaration order of the enum members must match the device's integer codes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using UwpGBM;

namespace Omniace.Models
{
    public class COMParameter
    {
        #region Enum
        /// <summary>
        /// Members take implicit values 0 through 12 in declaration order, so a stored 5 casts to
        /// b9600; inserting or reordering members shifts every later code.
        /// </summary>
        public enum BaudRate
        {
            [Description("300")]
            b300,
            [Description("600")]
            b600,
            [Description("1200")]
            b1200,
            [Description("2400")]
            b2400,
            [Description("4800")]
            b4800,
            [Description("9600")]
            b9600,
            [Description("14400")]
            b14400,
            [Description("19200")]
            b19200,
            [Description("38400")]
            b38400, 
            [Description("57600")]
            b57600,
            [Description("115200")]
            b115200,
            [Description("230400")]
            b230400,
            [Description("460800")]
            b460800,
        };


        /// <summary>
        /// d7bit is 0 and d8bit is 1, the integers Update casts from the data-length slot.
        /// </summary>
        public enum DataLength
        {
            [Description("7bit")]
            d7bit, [Description("8bit")]
            d8bit
        };

        /// <summary>
        /// No explicit values: CRLF is 0, CR is 1, LF is 2.
        /// </summary>
        public enum Delimiter { CRLF, CR, LF };


        public enum FlowCtrl
        {
            [Description("FlowCtrl_None")]
            None, 
            [Description("FlowCtrl_Xon/Xoff")]
            Xonoff, 
            [Description("FlowCtrl_Hardware")]
            Hardware
        };

        /// <summary>
        /// Implicit values run from None at 0 to space at 4; only None carries a Display attribute
        /// besides its Description.
        /// </summary>
        public enum ParityBit
        {
            [Description("ParityBit_None")]
            [System.ComponentModel.DataAnnotations.Display(Name = "name")]
            None,

            [Description("ParityBit_Odd")]
            Odd,

            [Description("ParityBit_Even")]
            Even,

            [Description("ParityBit_Mark")]
            mark, 

            [Description("ParityBit_Space")]
            space
        };

        public enum StopBit
        {
            [Description("1bit")]
            s1bit, 
            [Description("2bit")]
            s2bit
        };
        #endregion

        /// <summary>
        /// Kept as a raw integer rather than an enum, and compared and copied as-is in Update.
        /// </summary>
        public int COMOpen { get; private set; }
        public BaudRate COMBaudRate { get; private set; }
        public DataLength COMDataLength { get; private set; }
        public ParityBit COMParity { get; private set; }
        public StopBit COMStop { get; private set; }
        public FlowCtrl COMFlowCtrl { get; private set; }
        public Delimiter CommandIFDelimiter { get; private set; }

        /// <summary>
        /// Compares each of the seven settings with its slot in dVal, overwrites only the ones that
        /// differ, and returns true when at least one changed. An enum cast does not check range,
        /// so an integer with no matching member is still stored. On a fresh instance every
        /// property is 0, so an all-zero array returns false.
        /// </summary>
        public bool Update(GBMSampleDataArray<int> gBMSampleData)
        {
            // Cleared on every call, so the result reflects only this call's comparisons.
            updatedFlag = false;
            if(COMOpen != gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.COMOpen])
            {
                COMOpen = gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.COMOpen];
                updatedFlag = true;
            }
            
            if (COMBaudRate != (BaudRate)gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.COMBaudRate])
            {
                COMBaudRate = (BaudRate)gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.COMBaudRate];
                updatedFlag = true;
            }
            if (COMDataLength != (DataLength)gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.COMDataLength])
            {
                COMDataLength = (DataLength)gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.COMDataLength];
                updatedFlag = true;
            }
            if (COMParity != (ParityBit)gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.COMParity])
            {
                COMParity = (ParityBit)gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.COMParity];
                updatedFlag = true;
            }
            if (COMStop != (StopBit)gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.COMStop])
            {
                COMStop = (StopBit)gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.COMStop];
                updatedFlag = true;
            }
            if (COMFlowCtrl != (FlowCtrl)gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.COMFlowCtrl])
            {
                COMFlowCtrl = (FlowCtrl)gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.COMFlowCtrl];
                updatedFlag = true;
            }

            if (CommandIFDelimiter != (Delimiter)gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.CommandIFDelimiter])
            {
                CommandIFDelimiter = (Delimiter)gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.CommandIFDelimiter];
                updatedFlag = true;
            }


            return updatedFlag;
        }


        /// <summary>
        /// Working flag for Update; its value matters only between the start and the return of a
        /// call.
        /// </summary>
        bool updatedFlag;
    }



}
