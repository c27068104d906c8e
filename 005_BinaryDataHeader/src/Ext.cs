using System;
using System.Xml.Serialization;

namespace BinaryDataHeader
{
    /// <summary>
    /// エレメント名Extにおける
    /// システム・プリンターのエラー情報と
    /// オーバーレンジ情報を保持するクラスです。
    /// </summary>
    [Serializable]
    public class Ext
    {
        /// <summary>
        /// システムエラー情報を保持します。
        /// </summary>
        private OnOff systemError;

        /// <summary>
        /// エレメント名SystemErrorの読み出し/書き込みができる
        /// SystemErrorプロパティを取得/設定します。
        /// </summary>
        public OnOff SystemError { get => systemError; set => systemError = value; }

        /// <summary>
        /// プリンターエラー情報を保持します。
        /// </summary>
        private OnOff printerError;

        /// <summary>
        /// エレメント名PrinterErrorの読み出し/書き込みができる
        /// PrinterErrorプロパティを取得/設定します。
        /// </summary>
        public OnOff PrinterError { get => printerError; set => printerError = value; }

        /// <summary>
        /// オーバーレンジ情報を保持します。
        /// </summary>
        private OnOff overrange;

        /// <summary>
        /// エレメント名Overrangeの読み出し/書き込みができる
        /// Overrangeプロパティを取得/設定します。
        /// </summary>
        public OnOff Overrange { get => overrange; set => overrange = value; }
    }
}
