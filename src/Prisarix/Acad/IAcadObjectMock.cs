namespace Prisarix.Acad;

/// <summary>
/// A stand-in object that has no object of its own in the drawing; the property grid accepts it
/// among the shown objects like an extension object.
/// </summary>
public interface IAcadObjectMock
{
}
