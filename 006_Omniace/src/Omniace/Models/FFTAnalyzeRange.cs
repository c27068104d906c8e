using System;
using Windows.UI.Xaml;
using Omniace.ViewModels;

namespace Omniace.Models
{
    /// <summary>
    /// FFT解析範囲
    /// </summary>
    public partial class FFTAnalyzeRange
    {
        /// <summary>
        /// サンプリング終了回数
        /// </summary>
        public UInt64 EndSamplingCount { get; set; }

        /// <summary>
        /// サンプリング点数
        /// </summary>
        public int SamplingPoints { get; set; }

        /// <summary>
        /// Clone実装
        /// </summary>
        /// <returns></returns>
        public Object Clone()
        {
            // Both properties are value types, so this shallow copy shares nothing with the
            // source.
            return this.MemberwiseClone();
        }
    }

}
