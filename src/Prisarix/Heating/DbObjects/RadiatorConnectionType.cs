namespace Prisarix.Heating.DbObjects
{
    /// <summary>
    /// How the pipes come to a heating device: which of its stubs the filling templates may use.
    /// </summary>
    public enum RadiatorConnectionType
    {
        /// <summary>Not given: every template fits.</summary>
        Unknown = 0,

        /// <summary>From one side, left or right.</summary>
        Side,

        /// <summary>From the left side.</summary>
        Left,

        /// <summary>From the right side.</summary>
        Right,

        /// <summary>From above, through stubs on both sides.</summary>
        Up,

        /// <summary>From below, through the two bottom stubs.</summary>
        DownAndSide2,

        /// <summary>From below at the right side, through the two bottom stubs.</summary>
        DownAndRightSide2,

        /// <summary>From below at the left side, through the two bottom stubs.</summary>
        DownAndLeftSide2,

        /// <summary>Through the two top stubs.</summary>
        DownUpAndSide2,

        /// <summary>Diagonally: the first top stub and the second bottom stub.</summary>
        CrossScheme,

        /// <summary>Diagonally mirrored: the second top stub and the first bottom stub.</summary>
        SingleScheme
    }
}
