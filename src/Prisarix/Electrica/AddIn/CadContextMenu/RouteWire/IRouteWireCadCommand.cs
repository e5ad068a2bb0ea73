using Prisarix.Acad.CadCommand;

namespace Prisarix.Electrica.AddIn.CadContextMenu.RouteWire
{
    /// <summary>
    /// Marker interface through which the command builder receives this command.
    /// </summary>
    public interface IRouteWireCadCommand : ICadCommand
    {
    }
}
