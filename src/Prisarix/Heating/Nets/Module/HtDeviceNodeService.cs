/*
 * Groups heating devices from a drawing net into nodes of identical devices. It names those nodes
 * and copies them to and from database records of type DbHtDeviceNode. CollectHtDeviceNodes loads
 * the net and adds each device to a matching DeviceItemOnFloor, comparing properties marked with
 * HtDeviceNodePropertyAttribute and children marked with HtDeviceNodeAttribute. It then matches
 * each node to a record or gives it a new letter name, and writes that name back to every grouped
 * device. Export and import copy the same properties, chokes, bypass and fixtures in opposite
 * directions. Initialize creates the per-type generators and must run before collecting or
 * exporting.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.ModuleBase;
using Prisarix.Piping.Common.Base;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Heating.Nets.HtDeviceNodes;

namespace Prisarix.Heating.Nets.Module
{
    [Component]
    public sealed class HtDeviceNodeService : CwComponent, IHtDeviceNodeService
    {
        /// <summary>
        /// Yields the letters A through Z, rebuilt on each access. GenerateHtDeviceNodeName tries
        /// them in order before it falls back to A1, A2 and so on.
        /// </summary>
        private static IEnumerable<string> Alphabet => Enumerable.Range(65, 26).Select(i => Convert.ToString((char) i)).ToArray();
        private readonly IAcadNetFactory _netFactory;
        /// <summary>
        /// Maps a device's exact runtime type to the generator that builds its node and its
        /// database name. It is set only in Initialize, so a lookup before that fails on null, and
        /// a device type missing from the map throws KeyNotFoundException.
        /// </summary>
        private Dictionary<Type, IHtDeviceNodeGenerator> _generators;

        public HtDeviceNodeService([NotNull] IAcadNetFactory netFactory)
        {
            ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            _netFactory = netFactory;
        }

        public override void Initialize()
        {
            _generators = new Dictionary<Type, IHtDeviceNodeGenerator>
                          {
                              {typeof (Radiator), new RadiatorNodeGenerator()},
                              {typeof (SmoothPipesCase), new SmoothPipeCaseNodeGenerator()},
                          };
        }

        /// <summary>
        /// Works in three passes: it groups every HeatingReDrawableDevice of a newly loaded net,
        /// sets counts and names by matching the groups against the database, then saves each name
        /// onto the grouped drawing objects. The grouping and matching passes share one property
        /// cache, so each type is reflected only once.
        /// </summary>
        public ICollection<DeviceItemOnFloor> CollectHtDeviceNodes()
        {
            var result = new List<DeviceItemOnFloor>();
            var net = _netFactory.NewNet();
            net.Load(null);
            var propertyCache = new Dictionary<Type, List<PropertyInfo>>();
            foreach (var heatingReDrawableDevice in net.GetNodes<HeatingReDrawableDevice>())
            {
                ProcessDevice(heatingReDrawableDevice, result, propertyCache);
            }

            SetProjectParameters(result, propertyCache);
            MarkHtDevicesProjectNames(result);
            return result;
        }

        private static void MarkHtDevicesProjectNames(ICollection<DeviceItemOnFloor> nodes)
        {
            foreach (var node in nodes)
            {
                // Each device in a node receives the node's ProjectName. That name is set by
                // SetProjectParameters, so this step must run after it.
                node.Device.HtDevices.ForEach(device => SetHtDeviceProjectName(device, node.Device.ProjectName));
            }
        }

        private static void SetHtDeviceProjectName(IHeatingReDrawableDevice radiator, string projectName)
        {
            // The object is saved right after the assignment so that the name persists. The cast
            // throws if a grouped device is not an IAcadObject.
            radiator.ProjectName = projectName;
            ((IAcadObject) radiator).SaveMe();
        }

        private void SetProjectParameters(ICollection<DeviceItemOnFloor> nodes, Dictionary<Type, List<PropertyInfo>> propertyCache)
        {
            // When no database source is active, every node gets a new name chosen against an
            // empty set.
            var source = GetDataSource();
            var existedNames = source is null ? new HashSet<string>() : GetExistedNames(source);
            // Nodes are visited in HtDeviceNodeComparer order, so generated names follow that
            // order. For example, if A is already taken, the first unmatched node gets B and the
            // next one gets C.
            foreach (var deviceNode in nodes.OrderBy(deviceNode => deviceNode.Device, new HtDeviceNodeComparer()))
            {
                // The count is set before matching, so it is updated whether or not a record is
                // found.
                deviceNode.Device.Count = deviceNode.TotalCount;
                // Only the first device of a node is compared, because grouping already made all
                // devices in a node equal. The first record whose marked properties and children
                // match is used.
                var device = source?.DataObjects.ToList().FirstOrDefault(
                    dataObject => IsSameHtDeviceAndDbHtDevice(deviceNode.Device.HtDevices[0], dataObject.Object as DbKitItem, propertyCache));
                if (device is null)
                {
                    deviceNode.Device.ProjectName = GenerateHtDeviceNodeName(existedNames);
                    continue;
                }

                // A matched record that is not a DbHtDeviceNode leaves the node without a name or
                // a database link.
                if (device.Object is DbHtDeviceNode dbDevise)
                {
                    deviceNode.Device.DbName = dbDevise.DbName;
                    deviceNode.Device.ProjectName = dbDevise.ProjectName;
                    deviceNode.Device.DbObject = dbDevise;
                }
            }
        }

        /// <summary>
        /// Each returned name is added to existedNames, so repeated calls with the same set give
        /// distinct names. Example: with A and B taken the result is C, and once all 26 letters are
        /// taken it is A1, then A2. The empty string is returned only if A1 through A2147483646 are
        /// all taken.
        /// </summary>
        private string GenerateHtDeviceNodeName(ISet<string> existedNames)
        {
            foreach (var name in Alphabet.Where(name => !existedNames.Contains(name)))
            {
                existedNames.Add(name);
                return name;
            }

            var i = 1;
            do
            {
                var name = $"A{i}";
                if (!existedNames.Contains(name))
                {
                    existedNames.Add(name);
                    return name;
                }

                i++;
            } while (i != int.MaxValue);

            return string.Empty;
        }

        private HashSet<string> GetExistedNames(IDataTypedSource source)
        {
            var existedNames = new HashSet<string>();
            // Names are upper-cased, so a stored lower-case c still blocks a generated C. Each
            // data object is cast to DbHtDeviceNode, and an object of any other type throws
            // InvalidCastException.
            foreach (var name in source.DataObjects.Select(device => ((DbHtDeviceNode) device.Object).ProjectName))
            {
                existedNames.Add(name.ToUpper());
            }

            return existedNames;
        }

        /// <summary>
        /// Exports every radiator against one shared source. It then asks the active source to
        /// select the record returned for the last radiator, whether that record is new or already
        /// existed. Nothing is selected when the list is empty or the last export returns null.
        /// </summary>
        public void ExportRadiators(List<Radiator> radiators)
        {
            DbHtDeviceNode device = null;
            var source = GetDataSource();
            foreach (var radiator in radiators)
            {
                device = ExportRadiator(radiator, true, source);
            }
            if (device == null)
            {
                return;
            }

            var dataSource = Prisarix.Data.AddIn.GetActiveSource(typeof(DbHtDeviceNode).Assembly);
            dataSource?.UserSelect(typeof (DbHtDeviceNode), device.DbId);
        }

        /// <summary>
        /// If a record already has marked properties and children equal to the radiator's, that
        /// record is returned, so exporting the same radiator twice gives one record. Otherwise a
        /// new data object is added and filled between paired begin and end update calls. The
        /// finally block closes both updates even if copying throws, and the object is saved only
        /// after they close.
        /// </summary>
        public DbHtDeviceNode ExportRadiator(Radiator radiator, bool generateName = true, IDataTypedSource source = null)
        {
            if(radiator is null)
                return null;

            if(source is null)
                source = GetDataSource();
            if(source is null)
                return null;

            var existedDevice = GetExistedDevice(source, radiator);
            if (existedDevice != null)
            {
                return existedDevice.Object as DbHtDeviceNode;
            }

            var datObject = source.AddNewDataObject();
            // If the new data object does not hold a DbHtDeviceNode, null is returned without
            // filling or saving it.
            if(!(datObject.Object is DbHtDeviceNode device))
                return null;

            try
            {
                datObject.BeginUpdate();
                device.Children.BeginUpdate();
                if (generateName)
                {
                    // Names already in the source are read again here, so the new name differs
                    // from all of them. When generateName is false, ProjectName and DbName are not
                    // set.
                    device.ProjectName = GenerateHtDeviceNodeName(GetExistedNames(source));
                    device.DbName = _generators[radiator.GetType()].GenerateName(radiator);
                }

                device.Category = radiator.RadiatorFillingConfigName;
                CopyHtDeviceNodePropsToDb(device, radiator);
                CopyChokesToDb(device, radiator);
                CopyBypassToDb(device, radiator);
            }
            finally
            {
                device.Children.EndUpdate();
                datObject.StopUpdate();
            }

            datObject.SaveObject(device, false);
            return device;
        }

        /// <summary>
        /// A bypass is written only when it is present. Its marked properties and marked fixture
        /// children become a DbBypass child, with the bypass title as its text.
        /// </summary>
        private void CopyBypassToDb(IItemComposite device, HeatingReDrawableDevice radiator)
        {
            if (radiator.Bypass.IsPresent)
            {
                var dbBypass = new DbBypass();
                CopyHtDeviceNodePropsToDb(dbBypass, radiator.Bypass);
                CopyHtDeviceNodeFixturesToDb(dbBypass, radiator.Bypass);
                dbBypass.Text = radiator.Bypass.TitleName;
                device.Children.Add(dbBypass);
            }
        }

        /// <summary>
        /// Each present choke becomes a DbChoke child and absent chokes are skipped. ImportRadiator
        /// later sets IsPresent false on any radiator choke the record lacks.
        /// </summary>
        private void CopyChokesToDb(IItemComposite device, IAcadObject radiator)
        {
            var chokes = radiator.GetChildren<Choke>();
            foreach (var choke in chokes)
            {
                if (choke.IsPresent)
                {
                    var dbChoke = new DbChoke();
                    device.Children.Add(dbChoke);
                    CopyHtDeviceNodePropsToDb(dbChoke, choke);
                    CopyHtDeviceNodeFixturesToDb(dbChoke, choke);
                    dbChoke.Text = choke.TitleName;
                }
            }
        }

        /// <summary>
        /// A new property cache is made on each call, so the reflection is repeated for every
        /// export.
        /// </summary>
        private IDataObject GetExistedDevice(IDataTypedSource source, IAcadObject radiator)
        {
            var propertyCache = new Dictionary<Type, List<PropertyInfo>>();
            return source.DataObjects.FirstOrDefault(dbDevice => IsSameHtDeviceAndDbHtDevice(radiator, dbDevice.Object as DbKitItem, propertyCache));
        }

        /// <summary>
        /// Copies values by property name. Each public property marked with
        /// HtDeviceNodePropertyAttribute, including inherited attributes, is written to the record
        /// property of the same name if that property exists and has a public setter. All other
        /// properties are skipped without error.
        /// </summary>
        private void CopyHtDeviceNodePropsToDb(DbKitItem device, IAcadObject radiator)
        {
            var deviceType = radiator.GetType();
            foreach (var deviceProp in deviceType.GetProperties())
            {
                if (deviceProp.GetCustomAttributes(typeof(HtDeviceNodePropertyAttribute), true).Length == 0)
                    continue;
                var dbProp = device.GetType().GetProperty(deviceProp.Name);
                if (dbProp != null && dbProp.GetSetMethod() != null)
                {
                    dbProp.SetValue(device, deviceProp.GetValue(radiator, null), null);
                }
            }
        }

        private void CopyHtDeviceNodeFixturesToDb(DbKitItem device, IAcadObject obj)
        {
            // Only children whose type carries HtDeviceNodeAttribute become DbRadiatorFixture
            // records, each with the child's marked properties and title.
            foreach (var child in obj.ContentList)
            {
                if (child.GetType().GetCustomAttributes(typeof (HtDeviceNodeAttribute), true).Length == 0)
                    continue;

                var fixture = new DbRadiatorFixture {Text = child.TitleName};
                CopyHtDeviceNodePropsToDb(fixture, child);
                device.Children.Add(fixture);
            }
        }

        /// <summary>
        /// A null record means nothing is imported; otherwise every radiator receives the same
        /// record's values.
        /// </summary>
        public void ImportRadiators(List<Radiator> radiators, DbHtDeviceNode htDeviceNode)
        {
            if (htDeviceNode is null)
                return;

            foreach (var radiator in radiators)
            {
                ImportRadiator(radiator, htDeviceNode);
            }
        }

        /// <summary>
        /// The steps run in order: radiator properties, then each recorded choke found by ChokeId,
        /// then chokes the record lacks are switched off, then the bypass. DeviceStructureChanged
        /// comes last, so it is raised after the structure is complete. A missing DbBypass leaves
        /// the radiator's bypass unchanged.
        /// </summary>
        public void ImportRadiator(Radiator radiator, DbHtDeviceNode device)
        {
            CopyHtDevicePropsFromDb(radiator, device);
            var existingChokes = new List<Choke>();
            foreach (var dbChoke in device.GetChildren<DbChoke>())
            {
                var choke = radiator.GetChoke(dbChoke.ChokeId);
                CopyHtDevicePropsFromDb(choke, dbChoke);
                CopyHtDeviceNodeFixturesFromDb(choke, dbChoke);
                existingChokes.Add(choke);
            }
            // Every radiator choke that GetChoke did not return for a recorded ChokeId above gets
            // IsPresent set to false.
            foreach (var choke in radiator.GetChildren<Choke>())
            {
                if (!existingChokes.Contains(choke))
                {
                    choke.IsPresent = false;
                }
            }

            var dbBypass = device.GetChild<DbBypass>();
            if (dbBypass != null)
            {
                CopyHtDevicePropsFromDb(radiator.Bypass, dbBypass);
                CopyHtDeviceNodeFixturesFromDb(radiator.Bypass, dbBypass);
            }

            radiator.DeviceStructureChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Works like CopyHtDeviceNodePropsToDb in the other direction. Here the drawing object's
        /// marked property is the target and must have a public setter, while the record property
        /// of the same name only has to exist.
        /// </summary>
        private void CopyHtDevicePropsFromDb(IAcadObject obj, DbKitItem device)
        {
            foreach (var acadProp in obj.GetType().GetProperties())
            {
                if (acadProp.GetCustomAttributes(typeof (HtDeviceNodePropertyAttribute), true).Length == 0)
                    continue;

                var devProp = device.GetType().GetProperty(acadProp.Name);
                if (devProp != null && acadProp.GetSetMethod() != null)
                {
                    acadProp.SetValue(obj, devProp.GetValue(device, null), null);
                }
            }
        }

        private void CopyHtDeviceNodeFixturesFromDb(IAcadObject obj, DbKitItem device)
        {
            // Existing HtRadiatorFixtures children are removed first, so an import replaces the
            // fixtures rather than adding to them. Each DbKitItem child of the record becomes a
            // new fixture created on the object's paper.
            obj.ContentList.RemoveRange(obj.GetChildren<HtRadiatorFixtures>());
            foreach (var dbFixture in device.Children.OfType<DbKitItem>())
            {
                var newObject = (HtRadiatorFixtures)obj.Net.ObjectFactory.CreateDo(typeof(HtRadiatorFixtures), obj.AcId.paperId);
                CopyHtDevicePropsFromDb(newObject, dbFixture);
                obj.AddChild(newObject);
            }
        }

        /// <summary>
        /// Returns null when no source is active or when the active source has no typed source for
        /// DbHtDeviceNode. Callers treat null as having no database.
        /// </summary>
        private IDataTypedSource GetDataSource()
        {
            var activeSource = Prisarix.Data.AddIn.GetActiveSource(typeof (DbHtDeviceNode).Assembly);
            if (activeSource is null)
                return null;

            var htDeviceSource = activeSource.DataTypedSources.FirstOrDefault(
                dataTypedSource => dataTypedSource.DataType.Type == typeof (DbHtDeviceNode));
            return htDeviceSource;
        }

        /// <summary>
        /// Adds the device to the first node whose first device passes IsSameHtDevice, or starts a
        /// new node from the type's generator. A device without a TbFloorContour is dropped. DbName
        /// is regenerated for each device added, so the last device decides it.
        /// </summary>
        private void ProcessDevice(HeatingReDrawableDevice radiator, ICollection<DeviceItemOnFloor> nodes, Dictionary<Type, List<PropertyInfo>> propertyCache)
        {
            HtDeviceNodeItemBase existingRadiator = 
                nodes.Select(n => n.Device).FirstOrDefault(existedRadiator => existedRadiator.HtDevices.Count != 0 && IsSameHtDevice(existedRadiator.HtDevices[0], radiator, propertyCache));
            var contour = radiator.GetContour<TbFloorContour>();
            if (contour is null)
                return;

            if (existingRadiator == null)
            {
                existingRadiator = _generators[radiator.GetType()].GenerateHtDeviceNode();
                nodes.Add(new DeviceItemOnFloor(existingRadiator));
            }
            nodes.First(n => n.Device == existingRadiator).AddOneToFloor(contour);
            existingRadiator.HtDevices.Add(radiator);
            existingRadiator.DbName = _generators[radiator.GetType()].GenerateName(radiator);
        }

        /// <summary>
        /// Devices of different runtime types never match. Two chokes with the same ChokeId, or two
        /// bypasses, match at once when neither is present. Otherwise every marked property must be
        /// equal by Equals, with two nulls counted as equal, and then the children must match.
        /// </summary>
        private bool IsSameHtDevice(IAcadObject device, IAcadObject otherDevice, Dictionary<Type, List<PropertyInfo>> propertyCache)
        {
            if (device.GetType() != otherDevice.GetType())
                return false;

            if (device is IRadiatorChild)
            {
                if (device is Choke choke)
                {
                    var otherChoke = (Choke) otherDevice;
                    if (choke.ChokeId == otherChoke.ChokeId && !choke.IsPresent && !otherChoke.IsPresent)
                        return true;
                }

                if (device is Bypass bypass)
                {
                    var otherBypass = (Bypass) otherDevice;
                    if (!bypass.IsPresent && !otherBypass.IsPresent)
                        return true;
                }
            }

            foreach (var deviceProp in GetPrps(propertyCache, device))
            {
                var value = deviceProp.GetValue(device, null);
                var otherValue = deviceProp.GetValue(otherDevice, null);
                if (value != null && !value.Equals(otherValue))
                {
                    return false;
                }
                if (value == null && otherValue != null)
                {
                    return false;
                }
            }

            return CompareChildren(device, otherDevice, propertyCache);
        }

        private bool CompareChildren(IAcadObject device, IAcadObject otherDevice, Dictionary<Type, List<PropertyInfo>> propertyCache)
        {
            var deviceChildren = device.ContentList;
            var otherDeviceChildren = otherDevice.ContentList;
            if (deviceChildren.Count != otherDeviceChildren.Count)
            {
                return false;
            }

            // Records every child of the other device matched by some child of this device, so
            // that the final check can require that no marked child on the other side is left unmatched.
            var sameChildren = new List<IAcadObject>();
            for (int i = 0; i < deviceChildren.Count; i++)
            {
                // Unmarked children are left out of matching, but the count check above still
                // includes them.
                if (deviceChildren[i].GetType().GetCustomAttributes(typeof (HtDeviceNodeAttribute), true).Length == 0)
                    continue;

                int i1 = i;
                // Each marked child must claim a child of the other device that is not yet
                // matched, taking the first equal one it finds.
                if (!otherDeviceChildren.Any(child =>
                {
                    if (sameChildren.Contains(child))
                        return false;
                    var isSameHtDevice = IsSameHtDevice(child, deviceChildren[i1], propertyCache);
                    if (isSameHtDevice)
                    {
                        sameChildren.Add(child);
                        return true;
                    }

                    return false;
                }))
                {
                    return false;
                }
            }

            // Matching is one to one, so each child on the other side can be matched only once;
            // this check ensures every marked child on the other side was matched.
            return otherDeviceChildren.All(child => child.GetType().GetCustomAttributes(typeof (HtDeviceNodeAttribute), true).Length == 0 || sameChildren.Contains(child));
        }

        /// <summary>
        /// Two nulls count as the same and a single null counts as different. A marked property
        /// with no record property of the same name is skipped. The remaining properties must be
        /// equal, and then IsChildrenSame compares the children.
        /// </summary>
        private bool IsSameHtDeviceAndDbHtDevice(IAcadObject device, DbKitItem dbDevice, Dictionary<Type, List<PropertyInfo>> propertyCache)
        {
            if (device is null && dbDevice is null)
                return true;
            if (device is null || dbDevice is null)
                return false;

            foreach (var deviceProp in GetPrps(propertyCache, device))
            {
                var dbProp = dbDevice.GetType().GetProperty(deviceProp.Name);
                if (dbProp == null)
                    continue;

                var value = deviceProp.GetValue(device, null);
                var otherValue = dbProp.GetValue(dbDevice, null);

                if (value != null && !value.Equals(otherValue))
                {
                    return false;
                }
                if (value == null && otherValue != null)
                {
                    return false;
                }
            }

            return IsChildrenSame(device, dbDevice, propertyCache);
        }

        /// <summary>
        /// Each record child must claim a different drawing child that it matches. A record child
        /// that is not a DbKitItem is compared as null, so it never matches a non-null drawing
        /// child.
        /// </summary>
        private bool IsChildrenSame(IAcadObject device, DbKitItem dbDevice, Dictionary<Type, List<PropertyInfo>> propertyCache)
        {
            var deviceChildren = dbDevice.Children;
            List<IAcadObject> sameChildren = new List<IAcadObject>();
            for (int i = 0; i < deviceChildren.Count; i++)
            {
                int i1 = i;
                if (!device.ContentList.Any(child =>
                {
                    if (sameChildren.Contains(child))
                        return false;
                    if (!IsSameHtDeviceAndDbHtDevice(child, deviceChildren[i1] as DbKitItem, propertyCache))
                        return false;
                    sameChildren.Add(child);
                    return true;
                }))
                {
                    return false;
                }
            }
            // For a radiator, children that are not IRadiatorChild are not checked here, and a
            // radiator child that is not present may stay unmatched. This fits export, which
            // writes no record for an absent choke.
            if (device is Radiator)
            {
                return device.ContentList.OfType<IRadiatorChild>().All(child => !child.IsPresent || sameChildren.Contains((IAcadObject)child));
            }
            // For any other object, every drawing child must have been matched by some record
            // child.
            foreach (var child in device.ContentList)
            {
                if (!sameChildren.Contains(child))
                {
                    return false;
                }

                sameChildren.Remove(child);
            }

            return sameChildren.Count == 0;
        }

        /// <summary>
        /// Reflects the marked public properties of a runtime type once and stores the list in the
        /// caller's cache. Later calls for the same type return that stored list.
        /// </summary>
        private List<PropertyInfo> GetPrps(IDictionary<Type, List<PropertyInfo>> propertyCache, object device)
        {
            if (!propertyCache.TryGetValue(device.GetType(), out var deviceProperties))
            {
                deviceProperties = new List<PropertyInfo>();
                foreach (var deviceProp in device.GetType().GetProperties())
                {
                    if (deviceProp.GetCustomAttributes(typeof(HtDeviceNodePropertyAttribute), true).Length != 0)
                        deviceProperties.Add(deviceProp);
                }

                propertyCache[device.GetType()] = deviceProperties;
            }

            return deviceProperties;
        }
    }
}
