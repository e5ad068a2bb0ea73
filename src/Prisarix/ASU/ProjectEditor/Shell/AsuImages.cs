/*
 * Lists named images as enum members with default values, counting up from System at zero to
 * Delete at seventeen.
 */
namespace Prisarix.ASU.ProjectEditor.Shell;

public enum AsuImages
{
    System,

    TerritorialBlock,

    FunctionalSubsystem,

    Node,

    BlackBox,

    Cabinet,

    ReadOnly,

    SplitTerritorially,

    SplitFunctionally,

    AddNodes,

    AddDevice,

    AddCabinet,

    AddController,

    AddModule,

    Connect,

    Disconnect,

    Arrangement,

    Delete
}
