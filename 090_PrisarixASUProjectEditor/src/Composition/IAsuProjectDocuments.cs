using System.Collections.Immutable;
using Prisarix.ASU.ProjectEditor.Checks;
using Prisarix.ObjectLib.Spatial.Import;

namespace Prisarix.ASU.ProjectEditor.Composition;

/// <summary>
/// The documents of the project that the drawing gives: the schemes it draws, and the tables and buildings read from
/// files.
/// </summary>
public interface IAsuProjectDocuments
{
    /// <summary>Draws the division scheme of the project.</summary>
    void DrawDivisionScheme();

    /// <summary>Draws the structural scheme of the technical means.</summary>
    void DrawStructuralScheme();

    /// <summary>Draws the automation scheme of the whole project.</summary>
    void DrawAutomationScheme();

    /// <summary>Draws the automation scheme of the nodes with the ids <paramref name="nodeIds"/>.</summary>
    void DrawAutomationSchemeOf(ImmutableArray<int> nodeIds);

    /// <summary>Reads the input-output table of the file <paramref name="path"/> to reconcile the project with it.</summary>
    ReconciliationReading ReadIoTable(string path);

    /// <summary>Reads the rooms of the buildings of an IFC file the user picks; null when it gives no building.</summary>
    SourceBuilding? ReadIfcRooms();
}
