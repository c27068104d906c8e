using Omniace.Models;
using static Omniace.Models.PdfWriter;
using Prism.Windows.Mvvm;
using System;
using Windows.ApplicationModel.Resources;

namespace Omniace.ViewModels
{
    /// <summary>
    /// PDFPageSize一覧用
    /// </summary>
    public class PdfPageSizeItem
    {
        /// <summary>
        /// PDFPageSizeenum
        /// </summary>
        public PDFOutput.PageSizeEnum Enum { get; set; }

        /// <summary>
        /// 一覧表示用文字
        /// </summary>
        public string ListText { get; set; }
        /// <summary>
        /// 一覧で非表示時(コンボボックスで選択中)の表示文字
        /// </summary>
        public string SelectedText { get; set; }
    }
}
