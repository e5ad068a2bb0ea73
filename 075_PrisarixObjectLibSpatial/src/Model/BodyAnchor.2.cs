namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// Middle is the default, because an unset field holds zero.
/// </summary>
public enum BodyAnchor
{
    Middle,
    Bottom
}
