using Prism.Mvvm;
using System;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Core;

namespace Omniace.Models
{
    public partial class FFT : BindableBase
    {

        public enum ModeType
        {
            Thumbnail,//サムネイルモード
            Monitor,//モニタモード
            Record,//レコードモード
        }







    }

}
