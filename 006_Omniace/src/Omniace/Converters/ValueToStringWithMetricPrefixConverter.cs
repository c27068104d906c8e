/*
 * Formats a number with an SI prefix from p to T, three significant digits. The static Convert
 * picks the prefix from the base-1000 exponent, then rounds the scaled value. The binding entry
 * point only feeds it.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Omniace.Converters
{
    /// <summary>
    /// A number as text with an SI prefix and three significant digits: 1234 → "1.23k", 0.00005 → "50.0µ".
    /// </summary>
    public class ValueToStringWithMetricPrefixConverter : IValueConverter
    {
        private static readonly string[] Prefixes = { "p", "n", "µ", "m", "", "k", "M", "G", "T" };

        public static string Convert(double value)
        {
            // Log10 of zero is negative infinity, and NaN or infinity would break the exponent, so
            // these return plain text.
            if (value == 0 || double.IsNaN(value) || double.IsInfinity(value)) return value.ToString();
            int exponent = (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3);
            // The exponent is clamped to the prefix table, so 5e15 stays at exponent 4 with
            // mantissa 5000 and gives "5000T".
            exponent = Math.Max(-4, Math.Min(4, exponent));
            double mantissa = value / Math.Pow(1000, exponent);
            // Decimals give three significant digits: 50 has floor(log10) 1, so 1 decimal. The cap
            // of 15 keeps Math.Round within its limit, and the floor of 0 handles mantissas of
            // 1000 or more after clamping.
            int decimals = Math.Min(15, Math.Max(0, 2 - (int)Math.Floor(Math.Log10(Math.Abs(mantissa)))));
            mantissa = Math.Round(mantissa, decimals);
            // Rounding can reach 1000 (999.96 → "1.00k").
            if (Math.Abs(mantissa) >= 1000 && exponent < 4)
            {
                exponent++;
                mantissa /= 1000;
                decimals = 2;
            }
            // Index exponent + 4 maps −4..4 onto Prefixes, e.g. −2 → "µ". A negative value keeps
            // its sign in the mantissa.
            return mantissa.ToString("F" + decimals) + Prefixes[exponent + 4];
        }

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Null gives empty text. Other values must convert to double.
            return value == null ? string.Empty : Convert(System.Convert.ToDouble(value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
