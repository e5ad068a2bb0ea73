namespace Prisarix.CAE.Module;

/// <summary>
/// Marks a plan object that is an element of a trace route (a vertical trace joining route
/// segments at different heights, for example).
/// </summary>
public interface IRouteElement
{
}
