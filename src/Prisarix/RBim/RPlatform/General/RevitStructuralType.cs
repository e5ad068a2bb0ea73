namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// Structural role of a placed family instance.
    /// </summary>
    public enum RevitStructuralType
    {
        NonStructural,
        Beam,
        Brace,
        Column,
        Footing,
        UnknownFraming
    }
}
