namespace Prisarix.Acad;

/// <summary>
/// A point widget of a report block: its id and its position on the page.
/// </summary>
public interface IRpPoint : IRpWidget
{
}
