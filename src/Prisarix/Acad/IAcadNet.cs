/*
 * Contract for the loaded object net of a drawing. It exposes its repository, database, factory,
 * data access, linker, graph iterator, area and vertical-structure data, shortest-path and error
 * components. It opens and saves objects by global id, loads everything, a type-filtered set, one
 * paper, notes, the current document or only joint links, and lists its nodes, optionally by type.
 */
using System.Collections.Generic;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Common.Nets;

namespace Prisarix.Acad;

public interface IAcadNet
{
    IModelRepository ModelObjects { get; }
    IModelDatabase DatabaseObjects { get; }
    INetObjectFactory ObjectFactory { get; }
    IObjectDataAccessComponent ObjectDataAccess { get; }
    IWoHLGraphIterator WoHlGraphIterator { get; }
    IAcadWoLinker ObjectLinker { get; }
    IModelAreaData ModelAreaData { get; }
    IModelVerticalStructData ModelVerticalStructData { get; }
    IModelNetDijkstra DijkstraAlgorithm { get; }
    IModelErrors ModelErrors { get; }
    IAcadObject OpenObject(GlobalId id);
    /// <summary>
    /// Returns false instead of throwing when the id cannot be opened as T.
    /// </summary>
    bool TryOpenObjectAs<T>(GlobalId id, out T openedObject) where T : class, IAcadObject;
    void SaveObject(IAcadObject obj, bool deepSave, int paperId);
    void Load(System.Predicate<int> typeFilter = null);
    void Load(bool is3D, System.Predicate<int> typeFilter = null);
    void Load(int paperId);
    void LightLoad();
    void LoadNotes();
    void LoadCurrentDocument();
    void LoadJointsLinksInExistingNet();

    IEnumerable<INode> Nodes { get; }
    IReadOnlyList<T> GetNodes<T>() where T : class;
}
