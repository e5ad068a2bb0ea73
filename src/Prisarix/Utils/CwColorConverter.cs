using System.Windows.Media;

namespace Prisarix.Utils
{
    /// <summary>
    /// Перевод цвета между <see cref="CwColor"/> и цветом WPF; канал альфа сохраняется.
    /// </summary>
    public static class CwColorConverter
    {
        public static CwColor Convert(Color color)
        {
            return new CwColor(color.A, color.R, color.G, color.B);
        }

        public static Color Convert(CwColor color)
        {
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
