namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// Something displayed flat on the floor, such as a mark tile.
/// </summary>
public abstract record PlaceLook
{
    /// <summary>Deterministic identity of this display.</summary>
    public abstract string Canon { get; }

    /// <summary>Double dispatch. The visitor is the seam between this model and the renderers.</summary>
    public abstract T Accept<T>(IPlaceLookVisitor<T> visitor);

    /// <summary>This look with the given sign; a look that carries no sign returns itself.</summary>
    public virtual PlaceLook WithSign(string sign, int? signType) => this;
}
