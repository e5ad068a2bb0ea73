/*
 * Keeps an in-memory set of markers, each with its own values, inside a single MarkerManagerInfo
 * object that ClearMarkers and Load replace as a whole. New markers and values get unique
 * generated names, and markers get increasing ids. The whole set is stored as XML in a fixed file
 * name inside a given directory. Loading first clears the state. If the file is missing, it is
 * first copied from settings through IDirectories, and any failure leaves an empty set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Extensions;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.Acad.Markers
{
    /// <summary> Менеджер маркёров </summary>
    [Component]
    public sealed class MarkerManager : IMarkerManager
    {
        private readonly IDirectories _directories;
        private const string FileName = "MarkerValues.xml";
        /// <summary>
        /// The whole manager state; it is replaced rather than emptied, so Markers always reads
        /// whichever instance is current.
        /// </summary>
        private MarkerManagerInfo _managerInfo = new MarkerManagerInfo();

        public MarkerManager(IDirectories directories)
        {
            Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));
            _directories = directories;
        }

        public void SetActiveMarkersToObject(IMarkableObject obj)
        {
            // A null object is ignored; otherwise every marker's active value is written onto it.
            if (obj == null) return;
            Markers.ForEach(m => obj.SetMarkerValue(m, m.ActiveMarkerValue));
        }

        public void ClearMarkers() => _managerInfo = new MarkerManagerInfo();

        /// <inheritdoc />
        public IEnumerable<IMarker> Markers => _managerInfo.Markers;

        private IMarker AddMarker(string name)
        {
            // Names are compared with ordinal ==, so an existing marker with the same name is
            // returned instead of adding a duplicate.
            var exist = _managerInfo.Markers.FirstOrDefault(m => m.Name == name);
            if (exist != null) return exist;

            // LastId is incremented before use: with LastId 3 the new marker gets id 4 and LastId
            // becomes 4. Removal never lowers LastId, so ids are not reused.
            _managerInfo.Markers.Add(new Marker(name, ++_managerInfo.LastId));
            // Add appends, so Last() is the marker just created.
            return _managerInfo.Markers.Last();
        }

        public IMarker CreateNewMarker()
        {
            // The name is the localized marker prefix plus the smallest positive number not
            // already taken by a marker name.
            return AddMarker(GenerateNewName(new HashSet<string>(Markers.Select(m => m.Name)), LocalizationManagerExtension.GetLocalizedString<CadToolwareLocalizationDictionary>(CadToolwareLocalizationDictionary.Маркер)));
        }

        public MarkerValue CreateNewMarkerValue(int id)
        {
            var marker = Markers.FirstOrDefault(m => m.Id == id);
            // An unknown marker id yields null and no value is created.
            if (marker == null) return null;
            return marker.AddMarkerValue(GenerateNewName(new HashSet<string>(marker.MarkerValues.Select(m => m.Name)), LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Значение)));
        }

        private string GenerateNewName(HashSet<string> existed, string prefix)
        {
            // Counting starts at 1 and fills gaps: with existing {"P1","P2","P4"} and prefix "P",
            // the loop tries P1 and P2, then returns P3; with an empty set it returns "P1".
            int suffix = 0;
            string name;
            do
            {
                suffix++;
                name = $"{prefix}{suffix}";
            } while (existed.Contains(name));
            return name;
        }

        public void RemoveMarker(int id)
        {
            // The type pattern removes only markers that are concrete Marker instances; an unknown
            // id does nothing.
            if (Markers.FirstOrDefault(m => m.Id == id) is Marker marker)
                _managerInfo.Markers.Remove(marker);
        }

        public void RemoveMarkerValue(int id, int valueId)
        {
            var marker = Markers.FirstOrDefault(m => m.Id == id);
            // An unknown marker id does nothing.
            marker?.RemoveValue(valueId);
        }

        public void SaveAtDirectory(string path)
        {
            // A null path is silently ignored here, while LoadFromDirectory throws on null.
            if (path == null) return;
            Save(PathCombiner.Combine(path, FileName));
        }

        public void LoadFromDirectory(string path)
        {
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));

            Load(PathCombiner.Combine(path, FileName));
        }

        private void Load(string path)
        {
            // Clearing first means that any failure below leaves an empty set rather than the
            // previously loaded markers.
            ClearMarkers();
            var serializer = new XmlSerializer(typeof(MarkerManagerInfo));
            try
            {
                if (!System.IO.File.Exists(path))
                {
                    try
                    {
                        // A missing file is seeded from settings; if there is no such source
                        // either, loading ends with the empty set.
                        _directories.CopyFileFromSettingsTo(path);
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        return;
                    }
                }
                using var reader = new System.IO.StreamReader(path);
                // A null deserialization result becomes an empty info; any other exception is
                // swallowed by the outer catch, and the state stays cleared.
                _managerInfo = serializer.Deserialize(reader) as MarkerManagerInfo ?? new MarkerManagerInfo();
            }
            catch (Exception)
            {
            }
        }

        private void Save(string path)
        {
            var serializer = new XmlSerializer(typeof(MarkerManagerInfo));
            try
            {
                // StreamWriter overwrites an existing file at the path.
                using var writer = new System.IO.StreamWriter(path);
                serializer.Serialize(writer, _managerInfo);
            }
            catch (Exception)
            {
                //FileName может быть недоступен
            }
        }
    }
}
