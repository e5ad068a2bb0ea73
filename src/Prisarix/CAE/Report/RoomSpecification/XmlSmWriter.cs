/*
 * Writes the specification tree to an indented XML file, nesting Project, Building, Floor, Room,
 * Type and Item elements under BIM_Elements_Sheet. For each room, the collector supplies the full
 * object set, which is grouped by runtime type. A group is written only when the properties map
 * has a table named after the type's short name, and each item's attributes come from that table's
 * property masks. Rooms with no collected objects, and types without a table, produce no element.
 */
using System.Globalization;
using System.Linq;
using System.Xml;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Report.RoomSpecification.PropertiesMap;
using Prisarix.Platform.Wrapper;

namespace Prisarix.CAE.Report.RoomSpecification
{
    public sealed class XmlSmWriter
    {
        private readonly string _fileName;
        private readonly SmPropertiesMap _map;
        private readonly IRoomObjectCollector _objectCollector;
        public XmlSmWriter(string fileName, SmPropertiesMap map, IRoomObjectCollector objectCollector)
        {
            Guard.ThrowIf.Argument.IsNull(objectCollector, nameof(objectCollector));
            Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));
            _fileName = fileName;
            _map = map;
            _objectCollector = objectCollector;
        }

        public void SaveXmlFile(SpecRootItem rootElement)
        {
            Guard.ThrowIf.Argument.IsNull(rootElement, nameof(rootElement));
            // The using declaration disposes the writer when SaveXmlFile returns, also when an
            // exception ends it early.
            using var writer = XmlWriterWrapper.Create(
                _fileName,
                new XmlWriterSettings {Indent = true});
            Guard.ThrowIf.Variable.IsNull(writer, nameof(writer));
            // Начало XML-документа
            writer.WriteStartDocument();

            // Корневой элемент BIM_Elements_Sheet
            writer.WriteStartElement("BIM_Elements_Sheet");
            // The generator identity and version attributes are fixed strings and are not read
            // from the running program.
            writer.WriteAttributeString("Generator", "evviVel");
            writer.WriteAttributeString("GeneratorVersion", "20.0");
            writer.WriteAttributeString("FormatVersion", "1.0");

            // Элемент Project
            writer.WriteStartElement("Project");
            writer.WriteAttributeString("Name", rootElement.ProjectName);
            writer.WriteAttributeString("Source", string.Empty);

            // Элементы Building
            foreach (var building in rootElement.Buildings)
            {
                SaveBuildingToXml(writer, building);
            }

            writer.WriteEndElement(); // Project
            writer.WriteEndElement(); // BIM_Elements_Sheet
            writer.WriteEndDocument();
        }

        private void SaveBuildingToXml(XmlWriter writer, BuildingSpecItem building)
        {
            writer.WriteStartElement("Building");
            writer.WriteAttributeString("Name", building.Building.BuildingDescription ?? string.Empty);
            writer.WriteAttributeString("Id", building.Building.BuildingIndex.ToString());

            // Элементы Floor
            foreach (var floor in building.Floors)
            {
                SaveFloorToXml(writer, floor);
            }

            writer.WriteEndElement(); // Building
        }

        private void SaveFloorToXml(XmlWriter writer, FloorSpecItem floor)
        {
            writer.WriteStartElement("Floor");
            writer.WriteAttributeString("Name", floor.Floor.FloorDescription ?? string.Empty);
            // Height uses the invariant culture, so the decimal separator does not depend on the
            // machine's locale.
            writer.WriteAttributeString("Height", floor.Floor.FloorAbsolutHeight.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Id", floor.Floor.RoomFloor.ToString());

            // Элементы Room
            foreach (var room in floor.Rooms)
            {
                SaveRoomToXml(writer, room);
            }
            // The floor's EmptyRoom is written after its regular rooms and, like them, is skipped
            // when it collects no objects.
            SaveRoomToXml(writer, floor.EmptyRoom);

            writer.WriteEndElement(); // Floor
        }
        
        private void SaveRoomToXml(XmlWriter writer, RoomSpecItem room)
        {
            // The collector decides the object set; when it returns none, the method returns
            // before any element is started, so the room leaves no trace in the file.
            var roomSpecObjects = _objectCollector.CollectObjects(room.SpecObjects);
            if (roomSpecObjects.Count <= 0)
            {
                return;
            }
            // Grouping by GetType puts each runtime class into its own group, so every Type
            // element holds objects of a single class.
            var groupedRoomSpecObjects = from specObject in roomSpecObjects
                group specObject by specObject?.GetType();
            
            writer.WriteStartElement("Room");
            writer.WriteAttributeString("Number", room.Name ?? string.Empty);
            writer.WriteAttributeString("Name", room.Description ?? string.Empty);
            writer.WriteAttributeString("Id", room.Id.ToString(CultureInfo.InvariantCulture));

            foreach (var typeGroup in groupedRoomSpecObjects)
            {
                Guard.ThrowIf.Variable.IsNull(typeGroup, nameof(typeGroup));
                SaveTypeGroupToXml(writer, typeGroup);
            }
            
            writer.WriteEndElement(); // Room
        }

        private void SaveTypeGroupToXml(XmlWriter writer, IGrouping<System.Type?, IDbSpecificationObject> typeGroup)
        {
            var typeName = typeGroup.Key?.Name ?? string.Empty;
            // The lookup uses Type.Name without the namespace, so two classes with the same short
            // name share one table.
            if (!_map.Tables.TryGetValue(typeName, out var table))
            {
                return;
            }

            Guard.ThrowIf.Variable.IsNull(table, nameof(table));
            writer.WriteStartElement("Type");
            writer.WriteAttributeString("Name", table.TableName);
            // Count is the size of the whole group, taken before the filter below, so it can
            // exceed the number of Item elements written.
            writer.WriteAttributeString("Count", typeGroup.Count().ToString(CultureInfo.InvariantCulture));

            foreach (var item in typeGroup)
            {
                Guard.ThrowIf.Variable.IsNull(item, nameof(item));
                // An item is written only if IsSpec is true, it is not flagged DontUseMe, and
                // SpecCount is above zero; for example, SpecCount 0 skips it.
                var processed = item.IsSpec && item is not IDontUseMeInSpecification {DontUseMe: true} && !(item.SpecCount <= 0);
                if (!processed)
                {
                    continue;
                }
                SaveItemToXml(writer, table, item);
            }

            writer.WriteEndElement(); // Type
        }

        private void SaveItemToXml(XmlWriter writer, SmTable table, IDbSpecificationObject item)
        {
            writer.WriteStartElement("Item");

            var id = GetId(item);
            if (id != null)
            {
                writer.WriteAttributeString("Id", id);
            }

            // Each mapped property becomes one attribute named by its SM name, in dictionary
            // order; masks that resolve to nothing are written as empty strings.
            foreach (var propertyMapInfo in table.Properties.Values)
            {
                Guard.ThrowIf.Variable.IsNull(propertyMapInfo, nameof(propertyMapInfo));
                var value = table.GetProperty(propertyMapInfo, item);
                writer.WriteAttributeString(propertyMapInfo.PropertySmName, value);
            }

            writer.WriteEndElement(); // Item
        }

        /// <summary>
        /// A specification id takes precedence over AcId; objects with neither get no Id attribute.
        /// </summary>
        private string? GetId(IDbSpecificationObject item)
        {
            if (item is IDbSpecificationId dbSpecificationId)
            {
                return dbSpecificationId.SpecificationId;
            }
            if (item is IAcadObject acadObject)
            {
                return acadObject.AcId.ToString();
            }
            return null;
        }
    }
}
