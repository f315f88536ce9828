/*
 * Computes a tooltip's maximum width as the rendered width of 80 copies of one digit or capital
 * letter, measured in the bound TextBlock's font, size, flow direction and alignment. When the
 * value is a TextBlock and the target is double, Convert measures each of the 36 digits and
 * capitals and picks the second-narrowest, then measures the 80-character string with
 * GetTextWidth; ConvertBack does nothing.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;

namespace Awesomium.Windows.Controls 
{
    internal class ToolTipMaxWidthConverter : IValueConverter 
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TextBlock && targetType == typeof(double)) {
                var textBlock = (TextBlock)value;
                var typeFace = new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight
                , textBlock.FontStretch);

                var widthRange = from item in "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ"
                                 select GetTextWidth(textBlock, culture, typeFace, item.ToString());
                var orderedSizes = widthRange.OrderBy(item => item);

                // orderedSizes.ToArray()[1] is the second smallest width, and IndexOf finds the
                // first character with that width, so ties go to the earlier character in
                // digit-then-letter order.
                char xChar = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ"[widthRange.ToList().IndexOf(
                             orderedSizes.ToArray()[1])];

                string x80String = new string(xChar, 80);
                // return the width of 80 chars
                return this.GetTextWidth(textBlock, culture, typeFace, x80String);
            }

            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        /// <summary>
        /// Returns the calculated width of text, based on TextBlock's font properties.
        /// </summary>
        public double GetTextWidth(TextBlock textBlock, CultureInfo culture, Typeface typeFace, string text) 
        {
            FormattedText formatted;
            formatted = new FormattedText(text, culture, textBlock.FlowDirection, 
                typeFace, textBlock.FontSize, textBlock.Foreground);
            formatted.TextAlignment = textBlock.TextAlignment;
            // Trimming is off so the measured width covers the whole string.
            formatted.Trimming = TextTrimming.None;
            return formatted.Width;
        }
    }
}
