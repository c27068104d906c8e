/*
 * Parses a memory-record header text into a block count and a list of per-block records. Load
 * reads the whole file, splits it on "\n" and walks the lines. A "[MemoryRecordHeader]" line makes
 * the value on the next line the block count. Each "[Block" line, together with the four key=value
 * lines after it, becomes one MemoryRecordBlockInfo. While blocks are added, Load tracks the block
 * with the smallest TotalSampleCountAtTriggerPoint and stores its number as StartBlockNumber; Load
 * never sets EndBlockNumber.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Windows.Storage;

namespace Omniace.Models
{
    // [メモリ記録] ヘッダファイル
    public class MemoryRecordHeader
    {
        private string[] strArray;
        private string strBuffer;

        // 記録ブロック数
        public int RecordBlockNumber { get; private set; }


        // 取得開始ブロック番号(記録ブロック数-先頭サンプル数が最少のブロック）
        public int StartBlockNumber { get; private set; }
        // 取得終了ブロック番号
        public int EndBlockNumber { get; set; }

        // 各ブロック情報
        public System.Collections.ObjectModel.ObservableCollection<MemoryRecordBlockInfo> MemoryRecordBlockInfos = new System.Collections.ObjectModel.ObservableCollection<MemoryRecordBlockInfo>();

        public async Task Load(StorageFile filePath)
        {
            strBuffer = await FileIO.ReadTextAsync(filePath);
            strArray = strBuffer.Split("\n");

            // Clearing first means a second Load replaces the earlier blocks instead of appending
            // to them.
            MemoryRecordBlockInfos?.Clear();

            long minTriggerPoint = long.MaxValue;
            long maxTriggerPoint = 0;
            int minTriggerBlockNo = 0, maxTriggerBlockNo = 0;

            for (int i = 0; i < strArray.Length; i++)
            {
                if (strArray[i].Contains("[MemoryRecordHeader]"))
                {
                    int st = strArray[i + 1].IndexOf("=");
                    // The length leaves out the line's last character, which with CRLF endings is
                    // the "\r" left by splitting on "\n": for "Count=12\r", st is 5 and
                    // Substring(6, 2) gives "12".
                    string value = strArray[i + 1].Substring(st + 1, strArray[i + 1].Length - st - 2);
                    RecordBlockNumber = Convert.ToInt32(value);
                    // Skips the value line just consumed; a header tag on the file's last line
                    // would index past the array.
                    i++;
                }
                else if (strArray[i].Contains("[Block"))
                {
                    var blockInfo = new MemoryRecordBlockInfo();
                    // "[Block" is six characters, and two more are dropped at the end: for
                    // "[Block3]\r" (length 9), Substring(6, 1) gives "3".
                    blockInfo.No = Convert.ToInt32(strArray[i].Substring(6, strArray[i].Length - 8));

                    // Key order among the four lines does not matter because each is matched by
                    // name, but every value must parse as Int64 or Convert throws.
                    for (int j = 1; j <= 4; j++)
                    {
                        int p = strArray[i + j].IndexOf("=");
                        string strKey = strArray[i + j].Substring(0, p);
                        string strVal = strArray[i + j].Substring(p + 1, strArray[i + j].Length - p - 2);
                        long Val = Convert.ToInt64(strArray[i + j].Substring(p + 1, strArray[i + j].Length - p - 2));
                        switch (strKey)
                        {
                            case "SamplingCount":
                                blockInfo.SamplingCount = Val;
                                break;
                            case "OneSampleSize":
                                blockInfo.OneSampleSize = (int)Val;
                                break;
                            case "TriggerPoint":
                                blockInfo.TriggerPoint = Val;
                                break;
                            case "TotalSampleCountAtTriggerPoint":
                                blockInfo.TotalSampleCountAtTriggerPoint = Val;
                                break;
                        }
                    }
                    MemoryRecordBlockInfos.Add(blockInfo);
                    // Moves past the four key lines so the outer loop resumes at the next tag.
                    i += 4;
                    // The strict comparison keeps the earlier block on ties: for trigger counts
                    // 500, 200, 200, the second block wins; long.MaxValue as the start value
                    // guarantees the first block sets it.
                    if (minTriggerPoint > blockInfo.TotalSampleCountAtTriggerPoint)
                    {
                        minTriggerPoint = blockInfo.TotalSampleCountAtTriggerPoint;
                        minTriggerBlockNo = blockInfo.No;
                    }

                    if (maxTriggerPoint < blockInfo.TotalSampleCountAtTriggerPoint)
                    {
                        maxTriggerPoint = blockInfo.TotalSampleCountAtTriggerPoint;
                        maxTriggerBlockNo = blockInfo.No;
                    }
                }
            }
            // With no block sections, StartBlockNumber becomes 0.
            StartBlockNumber = minTriggerBlockNo;
        }
    }

    /// <summary>
    /// One block's values, filled by Load from the four key lines after a "[Block" tag, with No
    /// taken from the number inside the tag.
    /// </summary>
    public class MemoryRecordBlockInfo
    {
        // ブロック
        public int No { get; set; }
        // ブロックのサンプリング数
        public long SamplingCount { get; set; }
        // 1サンプリングのサイズ
        public int OneSampleSize { get; set; }
        // トリガデータの書き込み開始アドレス
        public long TriggerPoint { get; set; }
        // トリガの直前までのサンプリング数
        public long TotalSampleCountAtTriggerPoint { get; set; }
    }
}
