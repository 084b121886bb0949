using System.Globalization;
using System.Windows.Media;

namespace GraphingClaculator
{
    /// <summary>
    /// Reads a colour from its text; Silverlight has no ColorConverter.
    /// </summary>
    public static class ColorConverter
    {
        /// <summary>
        /// The Color of "#AARRGGBB" or "AARRGGBB" text.
        /// </summary>
        public static Color ConvertFromString(string value)
        {
            uint argb = uint.Parse(value.TrimStart('#'), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            // The top byte is alpha: FF8000C0 gives A 255, R 128, G 0, B 192.
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }
}
