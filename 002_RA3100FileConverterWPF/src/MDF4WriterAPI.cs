using System;
using System.Runtime.InteropServices;

namespace RA3100FileConverterWPF
{
    /// <summary>
    /// MDF ver.4.1.1 ファイル生成ライブラリ 呼び出し（テスト用）
    /// </summary>
    public class MDF4WriterAPI
    {
        /// <summary>
        /// アプリケーション名 固定値
        /// </summary>
        public const String DEF_MDF4_APP_NAME = "RA3100";

        /// <summary>
        /// バージョン情報 固定値
        /// </summary>
        public const Int32 DEF_MDF4_VERSION = 410;

        /// <summary>
        /// HDブロックに記載する任意文字列
        /// </summary>
        public const String DEF_MDF4_HD_COMMENT = "<HDcomment><TX></TX>" +
            "<common_properties>" +
            "<e name=\"author\"></e>" +
            "<e name=\"department\"></e>" +
            "<e name=\"project\"></e>" +
            "<e name=\"subject\"></e>" + 
            "</common_properties></HDcomment>";


        /// <summary>
        /// FHブロックに記載する任意文字列
        /// </summary>
        public const String DEF_MDF4_FH_COMMENT = "<FHcomment><TX>created</TX><tool_id>RA3100 FileConverter</tool_id>" +
            "<tool_vendor>Example Instruments Co., Ltd.</tool_vendor><tool_version>{0}</tool_version></FHcomment>";

        /// <summary>
        /// データ書き込み最大サイズ(0x400000=4MB)
        /// </summary>
        public const Int32 DEF_WRITE_DATA_MAX_SIZE = (0x400000);

        /// <summary>
        /// データブロックを一時蓄積する最大数
        /// </summary>
        public const Int32 DEF_WRITE_BLOCK_MAX_COUNT = 1;    // ブロック数を1固定にしてAPI内でのメモリ獲得の無駄を無くす

        /// <summary>
		/// MDF-4ファイル作成
		/// </summary>
		/// <param name="strFilePath">MDF4ファイルパス</param>
		/// <param name="strProg">アプリケーション名 (DEF_MDF4_APP_NAMEを指定)</param>
		/// <param name="intVersion">MDFバージョン (DEF_MDF4_VERSIONを指定)</param>
		/// <param name="strLanguage">言語定義(.NETでの新規追加用)</param>
		/// <returns>true:成功 / false:失敗</returns>
		[DllImport("AND_MDF4Writer.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Boolean CreateMDF4([MarshalAs(UnmanagedType.LPWStr)] String strFilePath,
                                                       [MarshalAs(UnmanagedType.LPWStr)] String strProg, Int32 intVersion,
                                                       [MarshalAs(UnmanagedType.LPWStr)] String strLanguage);

        /// <summary>
        /// MDF-4ファイル セーブ
        /// </summary>
        [DllImport("AND_MDF4Writer.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Boolean SaveMDF4();

        /// <summary>
        /// MDF-4ファイル Close
        /// </summary>
        [DllImport("AND_MDF4Writer.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void CloseMDF4();

        /// <summary>
        /// HDブロック作成
        /// </summary>
        /// <param name="strComment">HDブロックに記載する任意文字列(DEF_MDF4_HD_COMMENTを指定)</param>
        /// <param name="uintRecTime">レコーディング時間(ns)</param>
        /// <param name="uintTimeFlags">タイムゾーンとサマータイムからなるフラグ</param>
        [DllImport("AND_MDF4Writer.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void CreateHD([MarshalAs(UnmanagedType.LPWStr)] String strComment, UInt64 uintRecTime, UInt32 uintTimeFlags);
       
        /// <summary>
        /// FHブロック作成
        /// </summary>
        /// <param name="strComment">FHブロックに記載する任意文字列(DEF_MDF4_FH_COMMENTを指定)</param>
        [DllImport("AND_MDF4Writer.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void CreateFH([MarshalAs(UnmanagedType.LPWStr)] String strComment);

        /// <summary>
        /// DGブロック作成
        /// </summary>
        [DllImport("AND_MDF4Writer.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void CreateDG();

        /// <summary>
        /// CGブロック作成（チャネルグループの作成）
        /// </summary>
        /// <param name="strName">CG名</param>
        /// <param name="strComment">コメント文</param>
        /// <param name="intDataBytes">このチャネルグループに含まれるデータの1レコードのバイト数</param>
        [DllImport("AND_MDF4Writer.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void CreateCG([MarshalAs(UnmanagedType.LPWStr)] String strName,
                                                  [MarshalAs(UnmanagedType.LPWStr)] String strComment,
                                                  Int32 intDataBytes);

        /// <summary>
        /// チャネルデータのデータ形式
        /// </summary>
        public enum enum_cn_data_type
        {
            /// <summary>
            /// These numbers reach the native library as Int32 through intCNDataType, so existing
            /// members must keep their values.
            /// </summary>
            CN_D_UINT_LE = 0,   // 符号なし整数型 リトルエンディアン
            CN_D_UINT_BE = 1,   // 符号なし整数型 ビッグエンディアン
            CN_D_SINT_LE = 2,   // 符号付き整数型 リトルエンディアン
            CN_D_SINT_BE = 3,   // 符号付き整数型 ビッグエンディアン
            CN_D_FLOAT_LE = 4,  // 単精度浮動小数点型(IEEE_754)　4バイト　リトルエンディアン
            CN_D_FLOAT_BE = 5,  // 単精度浮動小数点型(IEEE_754)　4バイト　ビッグエンディアン
            CN_D_STRING = 6,    // 文字列データ型
            CN_D_UTF8 = 7,      // UTF8データ型
            CN_D_UTF16_LE = 8,  // UTF16データ型 リトルエンディアン
            CN_D_UTF16_BE = 9,  // UTF16データ型 ビッグエンディアン
            CN_D_BYTES = 10,    // バイト配列データ型
            CN_D_SAMPLE = 11,   // サンプルデータ(ブロックサイズあり)型
            CN_D_STREAM = 12,   // ストリームデータ(ブロックサイズなし)型
            CN_D_CODATE = 13,   // 日付データ型
            CN_D_COTIME = 14,   // 時刻データ型
        }
        /// <summary>
        /// Synchronisation typeのデータ形式
        /// </summary>
        public enum enum_cn_sync_type
        {
            /// <summary>
            /// Passed as Int32 through intCNSyncType, so existing values must not be renumbered.
            /// </summary>
            CN_S_NONE = 0,   // Synchronisation typeなし
            CN_S_TIME = 1,   // 時刻
            CN_S_ANGLE = 2,   // 角度
            CN_S_DISTANCE = 3,   // 距離
            CN_S_INDEX = 4,   // インデックス(ラップ)
        }
        /// <summary>
        /// Channel type の列挙型
        /// </summary>
        public enum enum_cn_type
        {
            /// <summary>
            /// Passed as Int32 through intCNType, so existing values must not be renumbered.
            /// </summary>
            CN_T_FIXEDLEN = 0,   // 一定長データ
            CN_T_VLSD = 1,   // 可変長データ
            CN_T_MASTER = 2,   // マスターチャンネル
            CN_T_VMASTER = 3,   // バーチャルマスターチャンネル
            CN_T_SYNC = 4,   // 同期信号
            CN_T_MAXLENDATACN = 5,   // 最大可変長データ
            CN_T_VIRTUALDATACN = 6,   // バーチャルデータ
        }

        /// <summary>
        /// 信号情報（拡張情報も含む）
        /// CNブロック作成のための信号情報入力
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
        public struct stChannelInfo
        {
            /// <summary>
            /// Sequential layout with Pack = 1 marshals the fields byte for byte in this order.
            /// Adding, removing, reordering or resizing a field moves every later offset seen by
            /// the native CreateCN. This field holds an enum_cn_type value cast to Int32.
            /// </summary>
            public Int32 intCNType;												/* 信号形式（一定長データ・可変長データ・マスター等）*/
            /// <summary>
            /// Holds an enum_cn_sync_type value cast to Int32.
            /// </summary>
            public Int32 intCNSyncType;											/* 同期形式（時間・角度・距離）*/
            /// <summary>
            /// Holds an enum_cn_data_type value cast to Int32.
            /// </summary>
            public Int32 intCNDataType;											/* 信号データ形式（INT32の10, IEEE754（big Endian）の5等） */
            public Int32 intCNBitOffset;										/* レコード内オフセットビット位置（0～記録バイト数-1） */
            public Int32 intCNBitCount;											/* レコード内データビット長（目的に合わせて任意指定可） */
            public Int32 intCNFlags;											/* 信号フラグ情報（0 もしくは Normal字型指定）*/
            public double dblCNRangeMin;											/* 信号範囲物理下限値（マスターの0.0とか） */
            public double dblCNRangeMax;										/* 信号範囲物理上限値（マスターの例：80.0等　※0.0～80.0）*/
            /// <summary>
            /// ByValTStr with SizeConst 512 and CharSet.Unicode embeds a fixed buffer of 512 UTF-16
            /// characters. Longer text is cut by the marshaller, and the last slot holds the
            /// terminating null, so at most 511 characters reach the library. The same applies to
            /// every 512-size string below.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public String chCNTXName;											/* 信号名 */
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public String chCNTXUnit;											/* 物理量単位名 */
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public String chCNTXComment;											/* コメント */
            public double dblCCRangeMin;											/* 物理値範囲下限（CCブロックに記載することで、物理値への協調が考慮される）*/
            public double dblCCRangeMax;											/* 物理値範囲上限（CCブロックに記載することで、物理値への協調が考慮される）*/
            /// <summary>
            /// Worked example: offset 1.5, gain 0.01 and stored value 200 give 1.5 + 0.01 × 200 =
            /// 3.5.
            /// </summary>
            public double dblCCValOffset;											/* オフセット値（CCブロックに記載、物理値＝オフセット値＋R×格納値　Rはゲイン値）*/
            public double dblCCValGain;											/* ゲイン値（CCブロックに記載、物理値＝オフセット値＋R×格納値　Rはゲイン値）*/
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public String chCCTXName;											/* CCブロックに入れる物理値名称（信号名が記載されているはず） */
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public String chCCTXUnit;											/* CCブロックに入れる、物理値単位名称（mmなど） */
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public String chCCTXComment;											/* CCのコメント（信号名） */
        };

        /// <summary>
		/// CNブロック（チャネル情報設定）
		/// </summary>
		[DllImport("AND_MDF4Writer.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void CreateCN(IntPtr input);

		/// <summary>
		/// 指定されているチャネルグループにおいて過去に作ったチャネル数
		/// </summary>
		[DllImport("AND_MDF4Writer.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCGCycleCount(UInt64 intCycleCount);
        /// <summary>
        /// データ、レコード数を獲得する(最大4MByteずつ) [SaveMDF4() 内で読込み・書込み実施]
        /// </summary>
        [DllImport("AND_MDF4Writer.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void WriteData(IntPtr input, Int32 intLen, UInt32 uintBlockSize);
    }
}
