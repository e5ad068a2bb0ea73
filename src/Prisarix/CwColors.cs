namespace Prisarix
{
    /// <summary>
    /// Цвета
    /// </summary>
    public static class CwColors
    {
        /// <summary>
        /// Shared opaque colours; Aqua and Cyan hold the same value and compare equal.
        /// </summary>
        static CwColors()
        {
            Aqua = new CwColor(0, 255, 255);
            Red = new CwColor(255, 0, 0);
            Green = new CwColor(0, 128, 0);
            Blue = new CwColor(0, 0, 255);
            Black = new CwColor(0, 0, 0);
            Magenta = new CwColor(255, 0, 255);
            Navy = new CwColor(0, 0, 128);
            Chocolate = new CwColor(210, 105, 30);
            DimGray = new CwColor(105, 105, 105);
            Brown = new CwColor(165, 42, 42);
            Gray = new CwColor(128, 128, 128);
            DarkRed = new CwColor(139, 0, 0);
            Violet = new CwColor(238, 130, 238);
            HotPink = new CwColor(255,105,180);
            YellowGreen = new CwColor(154,205,50);
            MediumSpringGreen = new CwColor(0,250,154);
            Yellow = new CwColor(255,255,0);
            White = new CwColor(255,255,255);
            LightGray = new CwColor(211,211,211);
            BlueViolet = new CwColor(138,43,226);
            Chartreuse = new CwColor(127,255,0);
            LightPink = new CwColor(255,182,193);
            MediumBlue = new CwColor(0 ,0,205);
            Maroon = new CwColor(128,0,0);
            LightBlue = new CwColor(173,216,230);
            Coral = new CwColor(255,127,80);
            Gold = new CwColor(255,215,0);
            DarkOrange = new CwColor(255,140,0);
            Cyan = new CwColor(0,255,255);
            MediumOrchid = new CwColor(186,85,211);
            OrangeRed = new CwColor(255,69,0);
            DodgerBlue = new CwColor(30,144,255);
            Indigo = new CwColor(75,0,130);
            DarkOrchid = new CwColor(153,50,204);
        }

        /// <summary>
        /// Aqua color.
        /// </summary>
        public static CwColor Aqua { get; private set; }

        /// <summary>
        /// Red color.
        /// </summary>
        public static CwColor Red { get; private set; }

        /// <summary>
        /// Green color.
        /// </summary>
        public static CwColor Green { get; private set; }

        /// <summary>
        /// Blue color.
        /// </summary>
        public static CwColor Blue { get; private set; }

        /// <summary>
        /// Black color.
        /// </summary>
        public static CwColor Black { get; private set; }

        /// <summary>
        /// Magenta color.
        /// </summary>
        public static CwColor Magenta { get; private set; }

        /// <summary>
        /// Navy color.
        /// </summary>
        public static CwColor Navy { get; private set; }

        /// <summary>
        /// Chocolate color.
        /// </summary>
        public static CwColor Chocolate { get; private set; }

        /// <summary>
        /// Dim gray color.
        /// </summary>
        public static CwColor DimGray { get; private set; }

        /// <summary>
        /// Brown color.
        /// </summary>
        public static CwColor Brown { get; private set; }

        /// <summary>
        /// Gray color.
        /// </summary>
        public static CwColor Gray { get; private set; }

        /// <summary>
        /// Dark red color.
        /// </summary>
        public static CwColor DarkRed { get; private set; }

        /// <summary>
        /// HotPink color.
        /// </summary>
        public static CwColor HotPink { get; private set; }

        /// <summary>
        /// Violet color.
        /// </summary>
        public static CwColor Violet { get; private set; }

        /// <summary>
        /// YellowGreen color.
        /// </summary>
        public static CwColor YellowGreen { get; private set; }

        /// <summary>
        /// MediumSpringGreen color.
        /// </summary>
        public static CwColor MediumSpringGreen { get; private set; }

        /// <summary>
        /// Yellow color.
        /// </summary>
        public static CwColor Yellow { get; private set; }

        /// <summary>
        /// White color.
        /// </summary>
        public static CwColor White { get; private set; }

        /// <summary>
        /// LightGray color.
        /// </summary>
        public static CwColor LightGray { get; private set; }

        /// <summary>
        /// BlueViolet color.
        /// </summary>
        public static CwColor BlueViolet { get; private set; }

        /// <summary>
        /// Chartreuse color.
        /// </summary>
        public static CwColor Chartreuse { get; private set; }

        /// <summary>
        /// LightPink color.
        /// </summary>
        public static CwColor LightPink { get; private set; }

        /// <summary>
        /// MediumBlue color.
        /// </summary>
        public static CwColor MediumBlue { get; private set; }

        /// <summary>
        /// Maroon color.
        /// </summary>
        public static CwColor Maroon { get; private set; }

        /// <summary>
        /// LightBlue color.
        /// </summary>
        public static CwColor LightBlue { get; private set; }

        /// <summary>
        /// Coral color.
        /// </summary>
        public static CwColor Coral { get; private set; }

        /// <summary>
        /// Gold color.
        /// </summary>
        public static CwColor Gold { get; private set; }

        /// <summary>
        /// DarkOrange color.
        /// </summary>
        public static CwColor DarkOrange { get; private set; }

        /// <summary>
        /// Cyan color.
        /// </summary>
        public static CwColor Cyan { get; private set; }

        /// <summary>
        /// MediumOrchid color.
        /// </summary>
        public static CwColor MediumOrchid { get; private set; }

        /// <summary>
        /// OrangeRed color.
        /// </summary>
        public static CwColor OrangeRed { get; private set; }

        /// <summary>
        /// DodgerBlue color.
        /// </summary>
        public static CwColor DodgerBlue { get; private set; }

        /// <summary>
        /// Indigo color.
        /// </summary>
        public static CwColor Indigo { get; private set; }

        /// <summary>
        /// DarkOrchid color.
        /// </summary>
        public static CwColor DarkOrchid { get; private set; }
    }
}
