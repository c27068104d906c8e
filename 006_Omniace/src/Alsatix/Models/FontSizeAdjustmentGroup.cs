/*
 * Keeps a group of TextBlocks at one shared font size, small enough for each block's text to fit
 * its set Width and Height. Adding a block measures a copy of it at shrinking sizes, and a smaller
 * fit lowers every member. Removing a block changes no sizes.
 */
using System.Collections.Generic;
using Windows.Foundation;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;


namespace Omniace.Models
{
    class FontSizeAdjustmentGroup
    {
        public List<TextBlock> list { get; set; } = new List<TextBlock>();
        /// <summary>
        /// Set from the first block added and only lowered afterwards.
        /// </summary>
        private double FontSize;
        public void Add(TextBlock tb)
        {
            if (list.Count == 0)
            {
                FontSize = tb.FontSize;
            }
            list.Add(tb);
            adjust(tb);
        }
        public bool Remove(TextBlock tb)
        {
            return list.Remove(tb);
        }
        private void adjust(TextBlock tb)
        {
            // Trial sizes go to this copy so tb is not changed while measuring.
            TextBlock tbT = new TextBlock();

            if (FontSize < tb.FontSize)
            {
                tb.FontSize = FontSize;
            }

            tbT.Text = tb.Text;
            tbT.FontSize = tb.FontSize;
            tbT.FontFamily = tb.FontFamily;
            tbT.FontWeight = tb.FontWeight;
            tbT.FontStyle = tb.FontStyle;
            tbT.FontStretch = tb.FontStretch;
            tbT.TextWrapping = tb.TextWrapping;
            if (tb.TextWrapping != TextWrapping.NoWrap)
            {
                tbT.Width = tb.Width;
            }
            var size = new Size(double.PositiveInfinity, double.PositiveInfinity);
            tbT.Measure(size);
            // Steps down one unit per pass until the copy fits both limits.
            while (tbT.DesiredSize.Width > tb.Width || tbT.DesiredSize.Height > tb.Height)
            {
                tbT.FontSize--;
                tbT.Measure(size);
            }
            // Clears the fixed size so the block follows its smaller text.
            if (tb.TextWrapping == TextWrapping.NoWrap)
            {
                tb.Width = double.NaN;
            }
            tb.Height = double.NaN;
            if (tbT.FontSize < FontSize)
            {
                FontSize = tbT.FontSize;
                list.ForEach(d => d.FontSize = tbT.FontSize);
            }
        }
    }
}
