/*
 * Holds the record-management view model reference, a static log-line writer, and the two calls
 * that start and stop a test print by changing state that the print monitoring loop reads.
 */
using System;
using Omniace.Models;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// 記録データ管理画面のビューモデル。画面が一覧を表示している間だけ入り、
        /// 作り直した記録データ一覧はここへ渡す。
        /// </summary>
        public UctlSettingKirokuManageViewModel kirokuManageViewModel;

        /// <summary>
        /// 1 行のログ (日時、種別、書いた場所、内容をタブで区切る) を UI データログに追記する。
        /// 書込みは待たずに進む。
        /// </summary>
        public static void WriteLogDefault(LoggerWrapper.LoggingType type, PageInfo pageInfo, string message)
        {
            // The fields are tab-separated and the line ends with Environment.NewLine. The
            // returned task is discarded, so write failures never reach the caller.
            _ = UIOutputTextFile.OutputText($"{DateTime.Now:yyyy/MM/dd HH:mm:ss.fff}\t{type}\t{pageInfo}\t{message}{Environment.NewLine}");
        }

        /// <summary>
        /// テスト印字を始める。印字していないときだけ、印字監視ループに TestPrinting を渡す
        /// (ループがヘッダー情報の取得、ヘッダー印字、パターン印字を進める)。
        /// </summary>
        public void StartTestPrint()
        {
            // Waiting also covers the aliases Off, Idle, None and the rest, so a request made
            // during any print or feed is ignored.
            if (PrintStatus == PrintKeyStatusEnum.Waiting)
            {
                PrintStatus = PrintKeyStatusEnum.TestPrinting;
            }
        }

        /// <summary>
        /// テスト印字の停止を予約する。印字監視ループがパターン印字の区切りで閉じる。
        /// </summary>
        public void StopTestPrint()
        {
            if (PrintStatus == PrintKeyStatusEnum.TestPrinting)
            {
                // Only the flag is set here; PrintStatus stays TestPrinting until the loop acts on
                // the flag.
                reservedTestPrintStop = true;
            }
        }
    }
}
