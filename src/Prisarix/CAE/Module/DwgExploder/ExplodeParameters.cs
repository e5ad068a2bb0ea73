/*
 * Holds the choices for an explode run; a new instance targets all objects, has the open-file flag
 * set and has no path.
 */
namespace Prisarix.CAE.Module.DwgExploder;

public class ExplodeParameters
{
    public ExplodeParameters()
    {
        ExplodeObjects = DwgExploder.ExplodeObjects.All;
        IsOpenFile = true;
    }
    public ExplodeObjects ExplodeObjects { get; set; }

    public string? Path { get; set; }

    public bool IsOpenFile { get; set; }
}
