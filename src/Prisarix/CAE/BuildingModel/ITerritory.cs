/*
 * A territory is a process model provider whose contour holds territory objects.
 */
namespace Prisarix.CAE.BuildingModel;

public interface ITerritory : IProcessModelProvider
{
    ITerritoryObjects Contour { get; }
}
