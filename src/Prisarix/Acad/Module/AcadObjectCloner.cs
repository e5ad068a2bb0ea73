/*
 * Copies data from one IAcadObject into another through four static entry points. Each throws on a
 * null source, does nothing for a null destination, and runs the copy in the destination's net and
 * paper.
 */
using Prisarix.Utils;

namespace Prisarix.Acad.Module;

public static class AcadObjectCloner {
    /// <summary>
    /// Копирует только поля, принадлежащие IAcadObject
    /// </summary>
    public static void CloneFields(IAcadObject sourceObject, IAcadObject destinationObject) {
        Guard.ThrowIf.Argument.IsNull(sourceObject);

        if (destinationObject == null) {
            return;
        }
        // Both flags are false and there is no fourth argument, the narrowest of the three
        // AcadObjectStructureCloner settings used here.
        var clonningStructure = new AcadObjectStructureCloner(destinationObject.AcId.paperId, false, false, null);
        clonningStructure.CloneData(destinationObject.Net, sourceObject, destinationObject);
    }

    public static void DeepClone(IAcadObject sourceObject, IAcadObject destinationObject, bool copyOwnerData = true) {
        Guard.ThrowIf.Argument.IsNull(sourceObject);

        if (destinationObject == null) {
            return;
        }
        var cloningStructure = new AcadObjectStructureCloner(destinationObject.AcId.paperId, false, true,
            copyOwnerData ? null : sourceObject);
        cloningStructure.CloneData(destinationObject.Net, sourceObject, destinationObject);
    }

    public static void DeepCloneWithReferences(IAcadObject sourceObject, IAcadObject destinationObject) {
        Guard.ThrowIf.Argument.IsNull(sourceObject);

        if (destinationObject == null) {
            return;
        }
        // Sets both flags, and is the only call here that sets the first one.
        var cloningStructure = new AcadObjectStructureCloner(destinationObject.AcId.paperId, true, true, null);
        cloningStructure.CloneData(destinationObject.Net, sourceObject, destinationObject);
    }

    public static void CopyFieldsWithReferences(IAcadObject sourceObject, IAcadObject destinationObject) {
        Guard.ThrowIf.Argument.IsNull(sourceObject);

        if (destinationObject == null) {
            return;
        }
        // Uses AcadObjectStructureMover in place of the structure cloner and takes no settings.
        var movingStructure = new AcadObjectStructureMover();
        movingStructure.CloneData(destinationObject.Net, sourceObject, destinationObject);
    }
}
