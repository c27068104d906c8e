/*
 * Offers a single call that converts one recording folder. It loads the folder's test data into a
 * new TestDataTableRow, marks that row as the target and passes it alone to
 * CsvConverter.ExeFileConvert. The nested static classes keep record-status values as public
 * static fields shared across the process.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage;
using DataSetTestData;
using System;

namespace RA3100FileConverterWPF
{
    /*
     * <summary>
     * NULL許容の扱いで場合分けが多く、可読性が悪い
     * Wrapperは簡単な計算のみ、空文字かNULLかは置いといて、呼び出し側での場合分けを行わない
     * </summary>
     */
    public class CsvConverterWrapper
    {
        /// <summary>
        /// If GetRecTestData reports failure, no conversion runs, and the result carries false, a
        /// fixed message and an empty debug string.
        /// </summary>
        public static async Task<(bool fileResult, string strCsvFilePath, string strDebugString)> ExeFileConvert(StorageFolder recordFolder, ProgressBarValView pbvvViewData, CancellationToken cToken)
        {
            TestDataTableRow recordProfInfoTestDataRow = new TestDataTableRow();

            var valueResult = await CsvConverter.GetRecTestData(recordFolder, recordProfInfoTestDataRow); 
            if (valueResult)
            {
                recordProfInfoTestDataRow.Target = true;
                TestDataTableRow[] rows = new TestDataTableRow[] { recordProfInfoTestDataRow };

                // The cancellation token and the progress view are passed through unchanged, and
                // both trailing string arguments are empty.
                return await CsvConverter.ExeFileConvert(cToken, rows, pbvvViewData, string.Empty, string.Empty);
            }
            return (false, $"CSV Output. FetRecordDataInfo False", string.Empty);
        }

        /// <summary>
        /// Each field starts inactive or zero. Because the fields are static, they keep their
        /// values across conversions until reassigned.
        /// </summary>
        public static class PrinterRemordStatus
        {
            public static int intRecordActive = (int)CsvConverter.enumRecordActive.RecordInactive;
            public static int intOneSampleSize = 0;
            public static int intFileNum = 0;
            public static int intMaxFileSize = 0;
        }
        public static class SSDRemordStatus
        {
            public static int intRecordActive = (int)CsvConverter.enumRecordActive.RecordInactive;
            public static int intOneSampleSize = 0;
            public static int intFileNum = 0;
            public static int intMaxFileSize = 0;
        }

        public static class MemoryRemordStatus
        {
            public static int intRecordActive = (int)CsvConverter.enumRecordActive.RecordInactive;
            public static double dbPreTriggerPosition = 0;
        }
    }
}
