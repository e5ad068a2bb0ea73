namespace Prisarix.Utils
{
    /// <summary>
    /// The program's colour as a WPF colour.
    /// </summary>
    public static class CwColorMediaExtensions
    {
        /// <summary>
        /// The same alpha, red, green and blue as a WPF colour.
        /// </summary>
        public static System.Windows.Media.Color Convert(this CwColor color)
        {
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
