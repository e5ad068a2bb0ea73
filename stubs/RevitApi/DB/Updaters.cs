// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ChangePriority
    {
        GridsLevelsReferencePlanes = 0,
        Masses = 1,
        FloorsRoofsStructuralWalls = 2,
        Structure = 3,
        InteriorWalls = 4,
        DoorsOpeningsWindows = 5,
        MEPFixtures = 6,
        RoomsSpacesZones = 7,
        MEPCalculations = 8,
        FreeStandingComponents = 9,
        Connections = 10,
        Rebar = 11,
        MEPAccessoriesFittingsSegmentsWires = 12,
        MEPSystems = 13,
        Views = 14,
        DetailComponents = 15,
        Annotations = 16,
    }

    /// <summary>The id of an add-in.</summary>
    public class AddInId
    {
        public AddInId(Guid val) { Guid = val; }
        public Guid Guid { get; }
        public Guid GetGUID() => Guid;
        public string GetAddInName() => Guid.ToString();
        public override bool Equals(object obj) => obj is AddInId other && other.Guid == Guid;
        public override int GetHashCode() => Guid.GetHashCode();
    }

    public class UpdaterId
    {
        public UpdaterId(AddInId addInId, Guid updaterGuid)
        {
            AddInId = addInId;
            UpdaterGuid = updaterGuid;
        }

        public AddInId AddInId { get; }
        public Guid UpdaterGuid { get; }
        public Guid GetGUID() => UpdaterGuid;
        public AddInId GetAddInId() => AddInId;
        public override bool Equals(object obj) => obj is UpdaterId other && other.UpdaterGuid == UpdaterGuid && Equals(other.AddInId, AddInId);
        public override int GetHashCode() => UpdaterGuid.GetHashCode();
    }

    public interface IUpdater
    {
        void Execute(UpdaterData data);
        UpdaterId GetUpdaterId();
        ChangePriority GetChangePriority();
        string GetUpdaterName();
        string GetAdditionalInformation();
    }

    /// <summary>What changed in the transaction an updater is run for.</summary>
    public class UpdaterData
    {
        private readonly Document _document;
        private readonly List<ElementId> _added;
        private readonly List<ElementId> _deleted;
        private readonly List<ElementId> _modified;

        public UpdaterData(Document document, ICollection<ElementId> added, ICollection<ElementId> deleted, ICollection<ElementId> modified)
        {
            _document = document ?? throw new ArgumentNullException(nameof(document));
            _added = added?.ToList() ?? new List<ElementId>();
            _deleted = deleted?.ToList() ?? new List<ElementId>();
            _modified = modified?.ToList() ?? new List<ElementId>();
        }

        public Document GetDocument() => _document;
        public ICollection<ElementId> GetAddedElementIds() => _added.ToList();
        public ICollection<ElementId> GetDeletedElementIds() => _deleted.ToList();
        public ICollection<ElementId> GetModifiedElementIds() => _modified.ToList();
        /// <summary>
        /// The changeType argument is ignored, so any added, modified or deleted element counts as
        /// triggered. Revit answers true only for the change type that was asked about.
        /// </summary>
        public bool IsChangeTriggered(ElementId id, ChangeType changeType) => _added.Contains(id) || _modified.Contains(id) || _deleted.Contains(id);
    }

    public class ChangeType
    {
        private ChangeType() { }
        /// <summary>
        /// Both arguments are ignored and the result carries no change types, unlike Revit, which
        /// returns a change type combining the two.
        /// </summary>
        public static ChangeType ConcatenateChangeTypes(ChangeType a, ChangeType b) => new ChangeType();
    }

    /// <summary>The registered updaters of the session.</summary>
    public static class UpdaterRegistry
    {
        private static readonly Dictionary<Guid, IUpdater> Updaters = new Dictionary<Guid, IUpdater>();

        public static void RegisterUpdater(IUpdater updater) => RegisterUpdater(updater, false);

        /// <summary>
        /// isOptional is ignored here. In Revit it marks the updater as optional, so a document
        /// holding its changes opens without the missing-updater warning.
        /// </summary>
        public static void RegisterUpdater(IUpdater updater, bool isOptional)
        {
            var id = updater.GetUpdaterId();
            lock (Updaters)
            {
                if (Updaters.ContainsKey(id.UpdaterGuid))
                    throw new Exceptions.ArgumentException("The updater is already registered.");
                Updaters[id.UpdaterGuid] = updater;
            }
        }

        public static void UnregisterUpdater(UpdaterId id)
        {
            lock (Updaters)
                Updaters.Remove(id.UpdaterGuid);
        }

        public static bool IsUpdaterRegistered(UpdaterId id)
        {
            lock (Updaters)
                return Updaters.ContainsKey(id.UpdaterGuid);
        }
    }
}
