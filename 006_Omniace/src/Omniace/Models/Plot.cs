/*
 * Holds one chart point: X and Y values, its index in the plot array, and display texts. An Index
 * below zero marks a point with no data, and both texts then read the not-set constant. The text
 * getters always format the current values, so the stored text fields are never returned;
 * assigning them only raises change notification when the text differs.
 */
using System.Text;
using Omniace.Converters;
using Prism.Mvvm;

namespace Omniace.Models
{
    public class Plot : BindableBase
    {
        public float ValueY
        {
            get { return _ValueY; }
            set { _ValueY = value; }
        }
        public float ValueX
        {
            get { return _ValueX; }
            set { _ValueX = value; }
        }
        /// <summary>
        /// −1 means unset, which switches both texts to the not-set constant.
        /// </summary>
        public int Index { get; set; } = -1;

        private float _ValueY = float.MinValue;
        private float _ValueX = 0.0f;
        private string _ValueXText;
        public string ValueXText
        {
            get { return GetXText(); }
            set { SetProperty(ref _ValueXText, value); }
        }

        private string _ValueYText;
        public string ValueYText
        {
            get { return GetYText(); }
            set { SetProperty(ref _ValueYText, value); }
        }

        /// <summary>
        /// Pushes the formatted texts through the setters so that bindings get notified; the
        /// getters compute the same strings from the current values.
        /// </summary>
        public void UpdateText()
        {
            if (Index < 0)
            {
                ValueXText = Constant.FftPeakValueNotSet;
                ValueYText = Constant.FftPeakValueNotSet;
                return;
            }
            ValueXText = ValueToStringWithMetricPrefixConverter.Convert(ValueX);
            ValueYText = ValueToStringWithMetricPrefixConverter.Convert(ValueY);
        }
        private string GetXText()
        {
            if (Index < 0)
            {
                return Constant.FftPeakValueNotSet;
            }
            return ValueToStringWithMetricPrefixConverter.Convert(ValueX);
        }
        private string GetYText()
        {
            if (Index < 0)
            {
                return Constant.FftPeakValueNotSet;
            }
            return ValueToStringWithMetricPrefixConverter.Convert(ValueY);
        }
    }
}
