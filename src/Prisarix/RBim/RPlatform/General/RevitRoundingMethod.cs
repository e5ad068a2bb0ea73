namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// How a displayed value is rounded, numbered as the host's rounding method.
    /// </summary>
    public enum RevitRoundingMethod
    {
        Nearest = 0,
        Up = 1,
        Down = 2
    }
}
