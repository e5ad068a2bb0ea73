/*
 * Maps a building row reference to its level building.
 */
namespace Prisarix.ObjectLib.Spatial.Model;

public interface ILevelBuildings
{
    LevelBuilding Of(RowRef building);
}
