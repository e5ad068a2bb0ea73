/*
 * Describes a canal's data and geometry. Two name and system strings are tagged for notes.
 * Geometry parts and model objects are built from CanalGeomParams, and the height is read at a
 * point.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad.BuildingModel;
using Prisarix.Studio.DocCore;
using Prisarix.Utils.Point3d;
using Prisarix.Acad.Localization;

namespace Prisarix.Acad;

public interface ICanalObject
{
    /// <summary>
    /// Canal name
    /// </summary>
    [NoteField(Text = Prisarix.Acad.Localization.CadToolwareLocalizationDictionary.ИмяКанала_Выноска_)]
    string DbCanalName { get; }

    /// <summary>
    /// Canal proof systems
    /// </summary>
    [NoteField(Text = Prisarix.Acad.Localization.CadToolwareLocalizationDictionary.СистемаКанала_Выноска_)]
    string DbCanalProofSystems { get; }

    /// <summary>
    /// Returns the geometry as a read-only collection of view parts built for the given parameters.
    /// </summary>
    ReadOnlyCollection<SectionTraceViewPart> GetGeomParts(CanalGeomParams parameters);

    double GetHeightByPosition(Point3d pos);

    /// <summary>
    /// Returns the building model objects for the same kind of parameters, as a read-only list.
    /// </summary>
    IReadOnlyList<IBuildingModelObject> GetModelObjects(CanalGeomParams parameters);
}
