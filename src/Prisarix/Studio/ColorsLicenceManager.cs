/*
 * Supplies the colors for bar backgrounds and captions, each property choosing between two fixed
 * palettes by ProjectInfoService.IsFv: blues and oranges when it is true, reds when it is false.
 * The flag is read on every access, so a change shows on the next read.
 */
using System.Drawing;
using Prisarix.Platform.Project;

namespace Prisarix.Studio
{
    public static class ColorsLicenceManager
    {
        public static Color BarBackground => ProjectInfoService.IsFv ? Color.FromArgb(158, 190, 255) : Color.FromArgb(210, 0, 0);

        public static Color BarBackgroundGradient => ProjectInfoService.IsFv ? Color.FromArgb(158, 190, 255) : Color.FromArgb(210, 0, 0);

        public static Color BarCaption => ProjectInfoService.IsFv ? Color.FromArgb(134, 173, 231) : Color.FromArgb(220, 0, 0);

        public static Color BarCaptionGradient => ProjectInfoService.IsFv ? Color.FromArgb(227, 237, 255) : Color.FromArgb(250, 20, 20);

        /// <summary>
        /// Caption text is black under both palettes.
        /// </summary>
        public static Color BarCaptionText => Color.FromArgb(0, 0, 0);

        public static Color ActiveBarCaption => ProjectInfoService.IsFv ? Color.FromArgb(250, 199, 97) : Color.FromArgb(250, 70, 100);

        public static Color ActiveBarCaptionGradient => ProjectInfoService.IsFv ? Color.FromArgb(248, 230, 213) : Color.FromArgb(250, 50, 50);

        public static Color ActiveBarCaptionText => Color.FromArgb(0, 0, 0);
    }
}
