/*
 * Collects measurement error records decoded from UInt32 sample arrays of type
 * UwpGBM.GBMSampleDataArray. FirstUpdate looks only at the first record and sets FirstDrive when
 * its number word is nonzero. Update walks inUpdateCount records laid out with a stride of
 * iNumberChannelElements + 2 words. For each record with a nonzero number word it sets FirstDrive
 * and adds an ErrorInfo to ErrorList, unless one with the same Type and Number is already listed
 * or the list is full.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Omniace.Models
{
    public class RA3100ErrorInfo
    {
        #region RA3100計測エラー情報

        /// <summary>
        /// RA3100計測エラー種別
        /// </summary>
        public enum enRACentralError : int
        {
            /// <summary>
            /// Values are implicit from IniFile = 1 upward in declaration order, so Initialize is 2
            /// and ModuleParam is 33; inserting a member renumbers every member after it.
            /// </summary>
            IniFile = 1,
            Initialize,
            Terminate,
            Preprocess,
            Postprocess,
            RecordStart,
            RecordStop,
            EventRead,
            StatusRead,
            StoreToMonitor,
            StoreToMemory,
            StoreToStorage,
            StoreToPrinter,
            LowFreqTask,
            ServerSocket,
            DeviceOpen,
            MappingToBAR,
            UnMappingToBAR,
            MappingToDMA,
            UnMappingToDMA,
            CallBackRegister,
            SharedMemory,
            SetModuleRXData,
            SetModuleTXData,
            DriveEventDMA,
            DumpMemData,
            RECFile,
            RecordParam,
            FPGA,
            ModuleFile,
            ModuleSetting,
            PrtDMABuffOverFlow,
            ModuleParam,

            /// <summary>
            /// The RecordStatus_ members continue the same sequence, from
            /// RecordStatus_FirstAcqDrive = 34 to RecordStatus_Diagnosis = 48.
            /// </summary>
            RecordStatus_FirstAcqDrive,
            RecordStatus_MonitorPreProcess,
            RecordStatus_MonitorAcqStart,
            RecordStatus_MonitorAcq,
            RecordStatus_MonitorAcqStop,
            RecordStatus_MonitorPostProcess,
            RecordStatus_RecordStartWait,
            RecordStatus_RecordStartTriggerWait,
            RecordStatus_RecordPreProcess,
            RecordStatus_RecordAcqStart,
            RecordStatus_RecordAcq,
            RecordStatus_RecordAcqStop,
            RecordStatus_RecordPostProcess,
            RecordStatus_ShutDown,
            RecordStatus_Diagnosis,

            MemorySizeOver,
            StorageSizeOver,

            TermMoniTask,
            TermPrtDumpTask,

            UnkownModule,
            FPGAInitialize,

            TriggerFile,

            ModuleStatusTimeOut,

            /// <summary>
            /// The slot members are consecutive: ModuleInitialize_Slot1 is 57 and Slot9 is 65, so
            /// slot n maps to 56 + n.
            /// </summary>
            ModuleInitialize_Slot1,
            ModuleInitialize_Slot2,
            ModuleInitialize_Slot3,
            ModuleInitialize_Slot4,
            ModuleInitialize_Slot5,
            ModuleInitialize_Slot6,
            ModuleInitialize_Slot7,
            ModuleInitialize_Slot8,
            ModuleInitialize_Slot9,
            PCIBUSOver,
            GetOSEndPhyAddr,
            TouchScreen,
            OSInfo,
            ReStartStatus,
            OSVer,
            ComputerName,
            TimeZone,
            Language,
            Brightness,
            TurnOFFDisplay,
            IPAddress,
            DNSAddress,
            COM,
            DiskInfo,
            Date,
            Time,
            NotRemoteCtrlModule,

            SystemFile,

            DiskLabel,
            VerFile,

            RecordStartProhibited,

            FFTTask,
            UpDater,
            ModuleExecutionTedsRead,
            ModuleExecutionBAL,
            ModuleExecutionBridgeCheck,

            RecordPostProseccProhibitedWait,

            RecordSequenceTimeout,

            UIFMonitorReStartWait,
            RAErrorOSFile,
        };
        /// <summary>
        /// Update fills this from the first three words of a record: Type from word 0, Number from
        /// word 1 and Date from word 2.
        /// </summary>
        public class ErrorInfo
        {
            public UInt32 Type;                 // エラー発生状態種別
            public UInt32 Number;               // ﾁｬﾈﾙ番号
            public UInt32 Date;                 // 発生Slot番号
        }
        /// <summary>
        /// Set true by either update method when a record has a nonzero word 1; this class never
        /// resets it.
        /// </summary>
        public bool FirstDrive = false;

        /// <summary>
        /// Update adds while the count is at most this value, so the list can reach 101 entries;
        /// this class never removes entries, so once the list is full later errors are not stored.
        /// </summary>
        static private readonly UInt32 MAX_ERRLIST = 100;     // 最大エラー情報保存数

        public List<ErrorInfo> ErrorList = new List<ErrorInfo>();       // エラー情報リスト

        /// <summary>
        /// Word offsets within one record, added to the record's start index.
        /// </summary>
        static private readonly UInt32 INDEX_TYPE = 0;        //　エラー種別
        static private readonly UInt32 INDEX_NUMBER = 1;      //　Slot番号
        static private readonly UInt32 INDEX_DATE = 2;        //　発生日時
        static private readonly UInt32 INDEX_TIME_SEC = 3;    //　発生日時秒
        static private readonly UInt32 INDEX_TIME_NSEC = 4;   //　発生日時ミリ秒


        /// <summary>
        /// FirstDrive()の利用時、最初更新時に実行
        /// </summary>
        public void FirstUpdate(UwpGBM.GBMSampleDataArray<UInt32> gBMSampleData)
        {
            // エラー発生時には、エラー情報有りになる
            if (gBMSampleData.dVal[(int)INDEX_NUMBER] != 0)
            {
                // Reads word 1 of the first record only, with no stride, and never adds an
                // ErrorInfo.
                FirstDrive = true;
            }
        }

        /// <summary>
        /// ストレージにデータ保存中に、その都度、上位へ送る０でない場合に実行すればよい
        /// </summary>
        public void Update(UwpGBM.GBMSampleDataArray<UInt32> gBMSampleData, UInt32 inUpdateCount)
        {
            // Record cnt starts at (iNumberChannelElements + 2) * cnt; with iNumberChannelElements
            // = 3 the stride is 5, so record 2 has Type at 10, Number at 11 and Date at 12. An
            // inUpdateCount of 0 reads nothing.
            for (int cnt = 0; cnt < inUpdateCount; cnt++)
            {
                // エラー発生時には、エラー情報有りになる
                if (gBMSampleData.dVal[(gBMSampleData.iNumberChannelElements + 2) * cnt + INDEX_NUMBER] != 0)
                {
                    // The flag is set before the duplicate and capacity checks, so a record still
                    // sets it even when it is not stored.
                    FirstDrive = true;
                    ErrorInfo error = new ErrorInfo();
                    error.Type = gBMSampleData.dVal[(gBMSampleData.iNumberChannelElements + 2) * cnt + INDEX_TYPE];
                    error.Number = gBMSampleData.dVal[(gBMSampleData.iNumberChannelElements + 2) * cnt + INDEX_NUMBER];
                    error.Date = gBMSampleData.dVal[(gBMSampleData.iNumberChannelElements + 2) * cnt + INDEX_DATE];
                    if (ErrorList.Count <= MAX_ERRLIST)
                    {
                        // エラー種別/発生番号が同じエラー情報がリストになければ、エラー情報を保存する
                        Boolean isAdd = true;
                        // Duplicates are matched on Type and Number only; a repeat at a later Date
                        // keeps the first entry and its Date.
                        foreach (ErrorInfo info in ErrorList)
                        {
                            if ((info.Type == error.Type) && (info.Number == error.Number))
                            {
                                isAdd = false;
                                break;
                            }
                        }
                        if (isAdd)
                        {
                            ErrorList.Add(error);
                        }
                    }

                }
            }
        }
        #endregion
    }
}
