/*
 * Builds the fixed ten-line header for the Parameters.csv output of one recording folder. It reads
 * the computer name, serial number and version parts from RecordInfo.ini, and takes the data type
 * either from the folder key or from Param.ini. Before each group of ini reads it sets the shared
 * static strUseFile to the file name in use, first RecordInfo.ini and then Param.ini. Every line
 * is finally rewritten for the chosen list separator. The method returns those lines together with
 * strM4RecordType, passed back unchanged as the second tuple element.
 */
using System;
using System.Text;
using System.Linq;
using System.Windows;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RA3100FileConverterWPF
{
    /// <summary>
    /// CSV変換クラス
    /// </summary>
    internal partial class CsvConverter
    {
        #region メソッド
        #region 非同期メソッド
        #region CreateParamatersHeaderListAsync
        /// <summary>
        /// CSV変換情報リスト作成非同期処理
        /// </summary>
        /// <param name="strDataFolderPath">データフォルダパス引数 データフォルダパス</param>
        /// <param name="strTitle">データフォルダ名引数 データフォルダ名</param>
        /// <param name="strTime">記録日時引数 記録日時</param>
        /// <param name="strDataFolderKey">データフォルダキー引数 データフォルダキー</param>
        /// <param name="strSampling">サンプリング引数 サンプリング</param>
        /// <param name="strM4RecordType">記録タイプ引数 記録タイプ</param>
        /// <returns>CSV変換情報リスト作成非同期処理通信結果</returns>
        public static async Task<(string[] strHeaderList, string strCanFrameTriggered)> CreateParamatersHeaderListAsync(string strDataFolderPath, string strTitle, string strTime, string strDataFolderKey, string strSampling, string strM4RecordType)
        {
            // 「Parameters.csv」データリスト作成
            List<string> lParametersList = new List<string>();

            // RecordInfo.iniファイル使用
            strUseFile = DEF_REC_INFO_FILE_NAME;

            // [Record Info]固定値
            lParametersList.Add("[Record Info]");

            // RecordInfo.iniファイルよりコンピュータ名取得
            lParametersList.Add("Name," + await RA3100FileConverterWPF.Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_INFO_FILE_NAME), "ComputerName", "ComputerName", new UTF8Encoding(false)));

            // RecordInfo.iniファイルよりシリアルナンバー取得
            lParametersList.Add("S/N," + await RA3100FileConverterWPF.Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_INFO_FILE_NAME), "SerialNumber", "SerialNumber", new UTF8Encoding(false)));

            // RecordInfo.iniファイルよりバージョン情報取得
            lParametersList.Add("Version," + await RA3100FileConverterWPF.Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_INFO_FILE_NAME), DEF_REC_INFO_SECSION_VERSION, DEF_REC_INFO_KEY_MAJOR, new UTF8Encoding(false)) +
                                               "." + await RA3100FileConverterWPF.Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_INFO_FILE_NAME), DEF_REC_INFO_SECSION_VERSION, DEF_REC_INFO_KEY_MINOR, new UTF8Encoding(false)) +
                                               "." + await RA3100FileConverterWPF.Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_INFO_FILE_NAME), DEF_REC_INFO_SECSION_VERSION, DEF_REC_INFO_KEY_REVISION, new UTF8Encoding(false)));

            // レコードタイトル取得
            lParametersList.Add("Record Title," + strTitle);

            // レコード日時取得
            lParametersList.Add("Record Time," + strTime);

            // データフォルダKeyによって記録タイプを判定
            switch (strDataFolderKey)
            {
                // Each branch adds exactly one "Record Type" line, so the header keeps its line
                // order whatever the key. The two combined keys are compared as string literals
                // instead of constants.
                case DEF_REC_DATA_FOLDER_NAME_MEMORY:
                    // 記録タイプ - ディスクプレイ
                    lParametersList.Add("Record Type,MEMORY");
                    break;
                case DEF_REC_DATA_FOLDER_NAME_PRINTER:
                    // 記録タイプ - プリンタ
                    lParametersList.Add("Record Type,PRINTER");
                    break;
                case DEF_REC_DATA_FOLDER_NAME_STORAGE:
                    // 記録タイプ - ストレージ
                    lParametersList.Add("Record Type,SSD");
                    break;
                // A printer recording that also went to the display gets the label
                // "PRINTER+MEMORY".
                case "PrinterMemory":
                    // 記録タイプ - プリンタ + ディスクプレイ
                    lParametersList.Add("Record Type,PRINTER+MEMORY");
                    break;
                // A storage recording that also went to the display gets the label "SSD+MEMORY".
                case "StorageMemory":
                    // 記録タイプ - ストレージ + ディスクプレイ
                    lParametersList.Add("Record Type,SSD+MEMORY");
                    break;
                // An unrecognised key still writes the label with an empty value, so later lines
                // keep their positions.
                default:
                    // ここの処理は通らないはず
                    lParametersList.Add("Record Type,");
                    break;
            }

            // サンプリング取得
            lParametersList.Add("Sampling," + strSampling);

            // Param.iniファイル使用
            strUseFile = DEF_REC_PARAM_FILE_NAME;

            // データフォルダKeyによってデータタイプを判定
            switch (strDataFolderKey)
            {
                // Display recordings are always "Normal". Printer recordings, alone or combined
                // with the display, are always "P-P". Only storage keys consult Param.ini.
                case DEF_REC_DATA_FOLDER_NAME_MEMORY:
                    // データタイプ - 通常
                    lParametersList.Add("Data Type,Normal");
                    break;
                // Both printer keys share this branch, so "PrinterMemory" is treated as printer
                // data here.
                case DEF_REC_DATA_FOLDER_NAME_PRINTER:
                case "PrinterMemory":
                    // データタイプ - P-P
                    lParametersList.Add("Data Type,P-P");
                    break;
                // Both storage keys share this branch. The DataType value is read from Param.ini
                // once for each comparison.
                case DEF_REC_DATA_FOLDER_NAME_STORAGE:
                // The comparison uses exact string equality: "0" gives Normal, "1" gives P-P, and
                // any other text, including surrounding spaces, gives an empty value.
                case "StorageMemory":
                    // 全波形記録・データ記録・Param.iniファイルよりデータタイプ取得
                    if ((await RA3100FileConverterWPF.Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_PARAM_FILE_NAME), DEF_REC_PARAM_SECSION_STORAGEPARAMETERS, DEF_REC_PARAM_KEY_DATATYPE, new UTF8Encoding(false))).Equals("0"))
                    {
                        // データタイプ - 通常
                        lParametersList.Add("Data Type,Normal");
                    }
                    else if ((await RA3100FileConverterWPF.Utility.GetIniValueString(Path.Combine(strDataFolderPath, DEF_REC_PARAM_FILE_NAME), DEF_REC_PARAM_SECSION_STORAGEPARAMETERS, DEF_REC_PARAM_KEY_DATATYPE, new UTF8Encoding(false))).Equals("1"))
                    {
                        // データタイプ - P-P
                        lParametersList.Add("Data Type,P-P");
                    }
                    else
                    {
                        // ここの処理は通らないはず
                        lParametersList.Add("Data Type,");
                    }
                    break;
                // As with the record type, an unknown key writes "Data Type," with no value
                // instead of skipping the line.
                default:
                    // ここの処理は通らないはず
                    lParametersList.Add("Data Type,");
                    // After this switch a "TriggeredTime," line with an empty value is added. Then
                    // every line, including values read from the ini files, has each
                    // estrListSeparator[0] replaced by estrListSeparator[gintListSeparator]. For
                    // example, with gintListSeparator at 0 the lines stay exactly as built, and
                    // with another index every comma in "Name,PC-01" is replaced.
                    break;
            }

            // トリガCAN Frame取得
            lParametersList.Add("TriggeredTime,");

            (string[] strHeaderList, string strCanFrameTriggered) tpARes = (((from s in lParametersList select s.Replace(estrListSeparator[0], estrListSeparator[gintListSeparator])).ToArray()), strM4RecordType);

            // CSV変換情報リスト作成非同期処理通信結果返却
            return tpARes;
        }
        #endregion
        #endregion
        #endregion
    }
}
