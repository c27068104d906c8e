/*
 * Pairs a conversion type value with its display text, for a selection list.
 */
using System;

using static Omniace.Modules.ConversionSetting;

namespace Omniace.ViewModels
{
    public class ConversionTypeItem
    {
        //コンバージョンタイプ
        public ConversionTypeEnum ConversionType { get; set; }

        //表示用
        public String ConversionTypeText { get; set; }
    }
}
