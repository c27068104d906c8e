/*
 * Holds a zoom state, made of two offsets and a factor, plus a string form of the factor for
 * display.
 */
using Prism.Mvvm;

namespace Omniace.ViewModels
{
    public class ZoomInfo : BindableBase
    {
        /// <summary>
        /// Ｘ軸のオフセット
        /// </summary>
        public double HorizontalOffset { get; set; }

        /// <summary>
        /// Ｙ軸のオフセット
        /// </summary>
        public double VerticalOffset { get; set; }
        private float _ZoomFactor;

        /// <summary>
        /// 倍率
        /// </summary>
        public float ZoomFactor
        {
            get { return _ZoomFactor; }
            set 
            { 
                // This setter raises no notification of its own; views learn of the change through
                // ZoomFactorForView, which is recomputed on every assignment.
                _ZoomFactor = value;
                UpdateZoomFactorForView();               
            }

        }

        private string _ZoomFactorForView;
        /// <summary>
        /// View用倍率
        /// </summary>
        public string ZoomFactorForView
        {
            get { return _ZoomFactorForView; }
            private set { SetProperty(ref _ZoomFactorForView, value); }
        }

        private void UpdateZoomFactorForView()
        {
            // Divides the factor by 0.375 and formats it with two decimals. Example: 0.75 / 0.375
            // = 2, shown as 2.00.
            ZoomFactorForView = ((float)(ZoomFactor / 0.375)).ToString("0.00");
        }

    }
}
