/*
 * Models fire zones on a floor as they are split across rooms. FloorFireZone holds a name and an
 * install place, and keeps one FloorFireRoomZonePart per room; AddRoomZone creates a part on first
 * use and appends room fire-zone wrappers to it. A part finds its devices by scanning its room
 * contour's area objects. It keeps those whose install place matches and whose position lies
 * inside one of its wrappers. A part reports its area either as the whole room or as the sum of
 * its wrappers. FloorFireZones groups zones into main, ceiling and floor dictionaries and lists
 * them all in sorted order.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.OpsContours;
using Prisarix.Studio;
using Prisarix.Utils.Geometry3d;

namespace Prisarix.OPS.Module.PointSensorZones.ZoneBuilder
{
    /// <summary>
    /// One room's share of a fire zone: the room, the zone it belongs to, the zone's name and
    /// install place, and the room fire-zone wrappers added to it.
    /// </summary>
    public sealed class FloorFireRoomZonePart
    {
        private readonly OpsFpsInstPlace _instPlace;
        public string ZoneName { get; }
        public OpsRoom Room { get; }
        public FloorFireZone Zone {get;}
        /// <summary>
        /// Filled only through AddZone. The order of additions decides which wrapper supplies
        /// Algorithm.
        /// </summary>
        private readonly List<OpsRoomFireZonePrpWrapper> _roomZones = new List<OpsRoomFireZonePrpWrapper>();

        public FloorFireRoomZonePart(
            FloorFireZone zone, 
            OpsRoom room, 
            string zoneName,
            OpsFpsInstPlace instPlace)
        {
            _instPlace = instPlace;
            Guard.ThrowIf.Argument.IsNull(room, nameof(room));
            Room=room;
            ZoneName=zoneName;
            Zone=zone;
        }

        /// <summary>
        /// Algorithm, just below, comes from the first wrapper here, or is AlgorithmA when no
        /// wrapper has been added.
        /// </summary>
        public IReadOnlyList<OpsRoomFireZonePrpWrapper> RoomZones => _roomZones;
        /// <summary>
        /// Алгоритм согласования Извешатетелей для помещения
        /// Берется из зон помещений
        /// </summary>
        public OpsFpInstallAlgorithms Algorithm => _roomZones.FirstOrDefault()?.FireSensorAlgorithm ?? OpsFpInstallAlgorithms.AlgorithmA;
        public void AddZone(OpsRoomFireZonePrpWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _roomZones.Add(wrapper);
        }
        /// <summary>
        /// Пожарные извещатели без адресации(ИП 212-60\ИП 212-50\ИП 212-143)
        /// </summary>
        public IReadOnlyList<IOpsFirePointSensor> NotAddressSensors => SensorsInner
            .Where(x =>
            {
                // A Db that is not a DbOpsAnnunciator makes this cast throw while the list is
                // built. Only NotAdsress sensors that are neither SD nor ComboDevice are kept.
                var annunciator = (DbOpsAnnunciator)(x.Db);
                return annunciator.AddressType is OpsAddressAnnunciatorTypeEnum.NotAdsress &&
                       x.Db.FirePointSensorType != OpsFirePointSensorTypeEnum.SD &&
                       !(x.Db.FirePointSensorType == OpsFirePointSensorTypeEnum.ComboDevice);
            })
            .ToList();
        /// <summary>
        /// Пожарные извещатели с адресацией (ИП 212-64\ИП 212-45\ИП 212-3SENS\СПТ-3)
        /// </summary>
        public IReadOnlyList<IOpsFirePointSensor> AddressSensors => SensorsInner
            .Where(x =>
            {
                var annunciator = (DbOpsAnnunciator)(x.Db);
                // Adsress and AndDefAddress both count as addressed; any other address type gives
                // false.
                if((annunciator.AddressType is OpsAddressAnnunciatorTypeEnum.Adsress or OpsAddressAnnunciatorTypeEnum.AndDefAddress))                
                {
                    return x.Db.FirePointSensorType != OpsFirePointSensorTypeEnum.SD &&
                           !(x.Db.FirePointSensorType == OpsFirePointSensorTypeEnum.ComboDevice);
                }
                return false;
            })
            .ToList();
        /// <summary>
        /// Все пожарные извещатели с учетом инновационных датчиков
        /// </summary>
        public IReadOnlyList<IOpsFirePointSensor> Sensors => SensorsInner
            .ToList();
        /// <summary>
        /// Поиск всех оо устройств конкретного типа в рамках зоны помещения
        /// помещение может содержать несколько зон и устройство может находиться в нескольких 
        /// зонах
        /// </summary>
        public IEnumerable<T> GetDevices<T>() where T: IOpsDevice
        {
            // Scans every area object of the room contour, not only those in this zone, and each
            // candidate must pass both SkipSensor and BelongToRoomZone. The iterator is lazy, so
            // the scan runs again on each enumeration.
            foreach (var device in Room.Contour.AreaObjects.OfType<T>())
            {
                if (!SkipSensor(device))
                {
                    if (BelongToRoomZone(device))
                    {
                        yield return device;
                    }
                }
            }
        }
        /// <summary>
        /// Устройства, которые не считаются в Зонах:
        ///  - Поисковые СПТ-3
        /// </summary>
        private bool SkipSensor(IOpsDevice sensor)
        {
            // Only devices whose Db is a fire point sensor record can be skipped. The ComboDevice
            // and SD types are left out of every zone count, and all other devices pass.
            if (sensor.Db is IDbOpsFirePointSensor fpDb)
            {
                if (fpDb.FirePointSensorType == OpsFirePointSensorTypeEnum.ComboDevice )
                {
                    return true;
                }
                if (fpDb.FirePointSensorType == OpsFirePointSensorTypeEnum.SD)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Not cached: NotAddressSensors, AddressSensors and Sensors each rerun the scan of the
        /// room's area objects when they are read.
        /// </summary>
        private IEnumerable<IOpsFirePointSensor> SensorsInner => GetDevices<IOpsFirePointSensor>();

        /// <summary>
        /// A fire point zone device must share this part's install place; any other device counts
        /// only in a part whose install place is Room. For example, a Floor part rejects a Ceil
        /// sensor before testing its position. A device that passes belongs if its area position
        /// lies inside at least one wrapper, so a device in two wrappers of one part is still
        /// yielded once.
        /// </summary>
        private bool BelongToRoomZone(Prisarix.Acad.IAreaObject sensor)
        {
            if (sensor is IOpsFirePointZoneDevice device)
            {
                if(device.InstalationPlace!= _instPlace)
                    return false;
            }
            else
            {
                if(_instPlace != OpsFpsInstPlace.Room)
                    return false;
            }
            foreach (var roomFireZonePrpWrapper in RoomZones)
            {
                if (roomFireZonePrpWrapper.IsPointInside(sensor.AreaPosition))
                    return true;
            }

            return false;
        }

        public double CalculateArea()
        {
            // When the part holds as many wrappers as the room contour has entries in
            // CountourRectArray, the room's own RoomArea is used. Otherwise the wrappers' ZoneArea
            // values are summed; for example, 2 wrappers of a 3-entry room with areas 10 and 15
            // give 25.
            if (RoomZones.Count == Room.Contour.CountourRectArray.Count)
                return Room.Contour.RoomArea;

            double area = 0;
            foreach (var roomZone in RoomZones)
              area += roomZone.ZoneArea;
            return area;
        }
    }

    /// <summary>
    /// A named fire zone for one install place, split into room parts kept in a dictionary keyed by
    /// OpsRoom.
    /// </summary>
    public sealed class FloorFireZone
    {
        public Prisarix.OPS.Enums.OpsFpsInstPlace InstPlace => 
            _instPlace;
        /// <summary>
        /// Номер зоны пожаротушения(названия)
        /// </summary>
        public string ZoneName { get; }

        private readonly OpsFpsInstPlace _instPlace;
        private readonly Dictionary<OpsRoom, FloorFireRoomZonePart> _fireZoneRoomParts = new Dictionary<OpsRoom, FloorFireRoomZonePart>();

        /// <summary>
        /// firstRoom only sets MainRoom and gets no room part until AddRoomZone is called for it.
        /// It may be null, which HasRoom reports.
        /// </summary>
        public FloorFireZone(OpsRoom firstRoom, string zoneName, OpsFpsInstPlace instPlace)
        {
            _instPlace = instPlace;
            ZoneName=zoneName;
            MainRoom=firstRoom;
        }
        /// <summary>
        /// Проверка что зона имеет хотя бы одно помещение. Могут быть и другие зоны которые не привязаны к помещениям (стыковые)
        /// </summary>
        public bool HasRoom => MainRoom!=null;
        /// <summary>
        /// Первое добавленное помещение
        /// </summary>
        public OpsRoom MainRoom { get; }
        /// <summary>
        /// Номера помещений через запятую
        /// </summary>
        public string RoomNumbers
        {
            get
            {
                var roomNumberRes = string.Empty;
                // Joins each part's RoomName with a comma and a space, in the order the dictionary
                // yields its values. With no parts the result is empty.
                foreach (var roomZonesPart in RoomZoneParts)
                {
                    if (roomNumberRes == string.Empty)
                        roomNumberRes = roomZonesPart.Room.Contour.RoomName;
                    else
                        roomNumberRes = $"{roomNumberRes}, {roomZonesPart.Room.Contour.RoomName}";
                }

                return roomNumberRes ?? string.Empty;
            }
        }

        public string RoomNames
        {
            get
            {
                // Same walk as RoomNumbers, but each entry is the room name, a period, then the
                // room description.
                var roomNumberRes = string.Empty;
                foreach (var roomZonesPart in RoomZoneParts)
                {
                    var room = roomZonesPart.Room.Contour;
                    if (roomNumberRes == string.Empty)
                        roomNumberRes = $"{room.RoomName}. {room.RoomDescription}";
                    else
                        roomNumberRes = $"{roomNumberRes}, {room.RoomName}. {room.RoomDescription}";
                }

                return roomNumberRes;
            }
        }

        public void AddRoomZone(OpsRoom room, OpsRoomFireZonePrpWrapper roomZone)
        {
            Guard.ThrowIf.Argument.IsNull(roomZone, nameof(roomZone));
            Guard.ThrowIf.Argument.IsNull(room, nameof(room));
            // Reuses the part of a room already seen, so several wrappers of one room collect in a
            // single part. OpsRoom equality decides what counts as the same room.
            if (!_fireZoneRoomParts.TryGetValue(room, out var roomZonePart))
                {
                roomZonePart = new FloorFireRoomZonePart(this, room, ZoneName, _instPlace);
                _fireZoneRoomParts.Add(room, roomZonePart);
            }
            Guard.ThrowIf.Variable.IsNull(roomZonePart, nameof(roomZonePart));
            roomZonePart.AddZone(roomZone);
        }
        /// <summary>
        /// Поиск всех устройств определенного типа в рамках зоны помещения
        /// помещение может содержать несколько зон и устройство может находиться в нескольких 
        /// зонах
        /// </summary>
        public IReadOnlyList<T> GetDevices<T>() where T : IOpsDevice
        {
            // Concatenates the devices of each part; a device is listed once for every part that
            // accepts it.
            return RoomZoneParts.SelectMany(x=>x.GetDevices<T>()).ToList();
        }

        public IEnumerable<FloorFireRoomZonePart> RoomZoneParts => _fireZoneRoomParts.Values;

        public double CalculateArea()
        {
            // Sum of the room parts' areas, each worked out by its own whole-room-or-wrappers
            // rule.
            return RoomZoneParts.Sum(r => r.CalculateArea());
        }
    }

    /// <summary>
    /// Holds one floor's fire zones in three dictionaries keyed by zone name (main, ceiling and
    /// floor) plus the node's Id. All three dictionaries must be non-null.
    /// </summary>
    public sealed class FloorFireZones
    {
        public readonly IReadOnlyDictionary<string, FloorFireZone> MainZones;
        public readonly IReadOnlyDictionary<string, FloorFireZone> CeilZones;
        public readonly IReadOnlyDictionary<string, FloorFireZone> FloorZones;

        /// <summary>
        ///  Идентификатор для ноды.
        /// </summary>
        public GlobalId Id { get; }

        public FloorFireZones(
            GlobalId id,
            IReadOnlyDictionary<string, FloorFireZone> mainZones,
            IReadOnlyDictionary<string, FloorFireZone> ceilZones,
            IReadOnlyDictionary<string, FloorFireZone> floorZones)
        {
            Guard.ThrowIf.Argument.IsNull(floorZones, nameof(floorZones));
            Guard.ThrowIf.Argument.IsNull(ceilZones, nameof(ceilZones));
            Guard.ThrowIf.Argument.IsNull(mainZones, nameof(mainZones));
            Id=id;
            MainZones = mainZones;
            CeilZones = ceilZones;
            FloorZones = floorZones;
        }

        public IReadOnlyList<FloorFireZone> GetAllZones()
        {
            var allZones = new List<FloorFireZone>();
            allZones.AddRange(MainZones.Values);
            allZones.AddRange(CeilZones.Values);
            allZones.AddRange(FloorZones.Values);
            // Orders the combined list with FireZoneComparer: by main room contour first, then by
            // install place.
            allZones.InsertionSort(new FireZoneComparer());
            return allZones;
        }
        
        sealed class FireZoneComparer : IComparer<FloorFireZone>
        {
            /// <summary>
            /// Null zones sort after all others. Zones are ordered by their MainRoom contours
            /// through ContourComparer, and a null MainRoom is passed as a null contour. Ties fall
            /// back to install place, compared by the enum's underlying value.
            /// </summary>
            private int Comparison(FloorFireZone x, FloorFireZone y)
            {
                if (x == null) 
                    return 1;
                if (y == null)
                    return -1;
                var compareResult = _contourComparer.Compare(x.MainRoom?.Contour, y.MainRoom?.Contour);
                if (compareResult != 0)
                    return compareResult;
                
                return x.InstPlace.CompareTo(y.InstPlace);
            }

            int IComparer<FloorFireZone>.Compare(FloorFireZone? x, FloorFireZone? y) => Comparison(x, y);

            private readonly CAE.RoomsAndFloors.ContourComparer _contourComparer = new CAE.RoomsAndFloors.ContourComparer();
        }
    }
}
