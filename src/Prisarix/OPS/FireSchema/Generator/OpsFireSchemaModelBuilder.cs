using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Kit;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.FireSchema.Model;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;
using Prisarix.Utils;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using static Prisarix.OPS.Interfaces.OpsDeviceShells.IOpsSlotSocket;

namespace Prisarix.OPS.FireSchema.Generator;

/// <summary>
/// Builds one schematic model per control panel or controller found in the drawing's net, with its
/// sockets, subordinate controllers, connected devices and fire zones.
/// </summary>
[Component]
public sealed class OpsFireSchemaModelBuilder:IOpsFireSchemaModelBuilder
{
    private readonly IAcadNetFactory _netFactory;
    private readonly IOpsBusNetBuilder _opsBusNetBuilder;

    public OpsFireSchemaModelBuilder(IAcadNetFactory netFactory, IOpsBusNetBuilder busNetBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(busNetBuilder,nameof(busNetBuilder));
        Guard.ThrowIf.Argument.IsNull(netFactory,nameof(netFactory));
        _netFactory = netFactory;
        _opsBusNetBuilder = busNetBuilder;
    }

    /// <summary>
    /// Returns one model per device from GetControlDevices, in that order; an empty list means the
    /// net has no such devices.
    /// </summary>
    public IReadOnlyList<OpsFireSchemaModel> BuildModel()
    {
        var net = _netFactory.NewNet();
        // The net must be loaded before bus wires are rerouted and zones are built, because both
        // read its nodes and wiring.
        net.Load();
        //Перетрансляция линий шины в независимые цепи
        _opsBusNetBuilder.RouteWires(net);

        //Пока что в зоны только датчики(извещатели, датчики входов объектов) попадают
        var zoneBuilder = new OpsFireZoneBuilder();
        // Zones are built once for the whole net and shared by every panel model, so a zone
        // reached from two panels is looked up, not rebuilt.
        var fireZones = zoneBuilder.BuildFireZones(net);

        var fireBidings = new List<OpsFireSchemaModel>();
        var controlDevices = GetControlDevices(net);
        foreach (var controlDevice in controlDevices)
        {
            var schemaModel = BuildControlDevices(controlDevice, fireZones);
            fireBidings.Add(schemaModel);
        }
        return fireBidings;
    }

    private IReadOnlyList<IConsumerControlDevice> GetControlDevices(IAcadNet net)
    {
        var concoleControlDevices = new List<IConsumerControlDevice>();
        // Control devices are added before controllers, so they come first in the output list and
        // in the export order.
        concoleControlDevices.AddRange(net.Nodes.OfType<IOpsControlDevice>());
        concoleControlDevices.AddRange(net.Nodes.OfType<IOpsController>());

        return concoleControlDevices;
    }

    /// <summary>
    /// The plain sockets are built before the interface sockets, so the root's own fire zones are
    /// created before those reached through subordinate controllers.
    /// </summary>
    private OpsFireSchemaModel BuildControlDevices(IOpsDevice mainControlDevice, OpsNetFireZones fireZones)
    {
        var schemaFactory = new OpsFireSchemaModelElementFactory();
        schemaFactory.Model.Name = mainControlDevice.Label;
        schemaFactory.CreateRootController(mainControlDevice);
       
        //Проходим по всем сокетам(разъемам) контроллера и добавляем их в модель
        //Также добавляем в модель связи с зонами
        BuildControllerSocketStructure(mainControlDevice, schemaFactory.Model.Controller, fireZones, schemaFactory);
        
        //Обрабатываем контроллер АСПТ
        //Проходим по всем сокетам(разъемам) контроллера интерфейсного разъема и добавляем их в модель
        //Также добавляем в модель связи с зонами
        BuildControllerInterfaceSocketStructure(mainControlDevice, schemaFactory.Model.Controller, fireZones, schemaFactory);
        return schemaFactory.Model;
    }

    /// <summary>
    /// Also used recursively for each subordinate controller, so zones and connections of every
    /// level land in the same factory model.
    /// </summary>
    private void BuildControllerSocketStructure(IAcadObject mainControlDevice, 
                                                OpsSchemaController schemaController, 
                                                OpsNetFireZones fireZones, 
                                                OpsFireSchemaModelElementFactory schemaFactory)
    {
        //Получаем все сокеты(разъемы) из контрола
        //Получаем все сокеты для датчиков
        var slotSockets = mainControlDevice.GetChildren<IOpsSlotSocket>();

        // Zones are created before any socket is walked, because CreateConnection looks devices up
        // in the zones passed in.
        BuildFireZones(slotSockets.Where(IsFireBusSocket).ToList(), fireZones, schemaFactory);

        foreach (var opsSlotSocket in slotSockets)
        {
            // Every socket gets a schema node, but only fire-bus sockets get device connections.
            var schemaSlotSocket = schemaFactory.CreateSocket(opsSlotSocket, schemaController);
            if (IsFireBusSocket(opsSlotSocket))
            {
                //Заполняем схему связями
                BuildSocketConnections(opsSlotSocket,schemaSlotSocket,schemaFactory, fireZones);
            }
        }
    }

    /// <summary>
    /// A socket counts as a fire bus only if it is a data-transfer link and lists the localized
    /// data-transfer device type. The name is compared in the current UI language, so both sides
    /// must be localized the same way.
    /// </summary>
    private bool IsFireBusSocket(IOpsSlotSocket socket)
    {
        if (socket.LinkType != OpsLinkTypeEnum.DataTransfer)
        {
            return false;
        }
        string dataTransferName = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.DataTransfer);
        if (!socket.DeviceTypes.Contains(dataTransferName))
        {
            return false;
        }
        return true;
    }
    
    private void BuildControllerInterfaceSocketStructure(IAcadObject mainControlDevice,
                                                         OpsSchemaController schemaController,
                                                         OpsNetFireZones fireZones, 
                                                         OpsFireSchemaModelElementFactory schemaFactory)
    {
        var interfaceSockets = GetOpsSlotInterfaceSockets(mainControlDevice);

        foreach (var interfaceSocket in interfaceSockets)
        {
            var schemaInterfaceSlotSocket = schemaFactory.CreateInterfaceSocket(interfaceSocket, schemaController);

            // The set keeps a controller that is reachable by several paths from being added twice
            // under the same interface socket.
            var slaveControllers = new HashSet<IOpsDevice>();
            GetSlaveControllers(interfaceSocket,ref slaveControllers);

            foreach (var slaveController in slaveControllers)
            {
                var schemaSlaveController = schemaFactory.CreateSlaveController(slaveController, schemaInterfaceSlotSocket);
                BuildControllerSocketStructure(slaveController,schemaSlaveController, fireZones, schemaFactory);
            }
        }
    }

    /// <summary>
    /// Рекурсия для получения всех подчиненных к основному контроллеру контроллеров
    /// </summary>
    private void GetSlaveControllers(IOpsSlotSocket interfaceSocket, ref HashSet<IOpsDevice> slaveControllers)
    {
        var slaveDevicesDeep = interfaceSocket.GetSlaveDevicesByNumberDeep(true);

        foreach (var device in slaveDevicesDeep)
        {
            // Already-seen devices are skipped, which also stops repeated descent through the same
            // alarm-support controller.
            if (slaveControllers.Contains(device))
            {
                continue;
            }
            
            if (device is IOpsControlDevice)
            {
                slaveControllers.Add(device);
                continue;
            }
            
            if (device is IOpsController opsController)
            {
                if (opsController.Db.DbControllerType != OpsControllerTypeEnum.AlarmSupportController)
                {
                    slaveControllers.Add(device);
                    continue;
                }

                var slaveSockets = GetOpsSlotInterfaceSockets(device);
                foreach (var slaveSocket in slaveSockets)
                {
                    GetSlaveControllers(slaveSocket, ref slaveControllers);
                }
            }
        }
    }
    
    private IReadOnlyList<IOpsSlotSocket> GetOpsSlotInterfaceSockets(IAcadObject slotSocketDevice)
    {
        //Получаем все сокеты типа интефейсный
        return slotSocketDevice.GetChildren<IOpsSlotSocket>().Where(IsInterfaceSocket).ToList();
    }

    private bool IsInterfaceSocket(IOpsSlotSocket socket)
    {
        if (socket.LinkType != OpsLinkTypeEnum.Interface)
        {
            return false;
        }
        return true;
    }

    //Заполняем схему связями
    private void BuildSocketConnections(IOpsSlotSocket socket,
                                        OpsSchemaSlotSocket schemaSlotSocket,
                                        OpsFireSchemaModelElementFactory schemaFactory,
                                        OpsNetFireZones fireZones)
    {
        //Получаем весь список устройств из сокета
        //Достаточно извещателей, т.к. в зоны контроля попадают только извещатели
        //Посадочные места и т.д. остаются не обработанными
        //Также зоны захватывают остальные устройства, но в схему мы их не отдаем
        var devicesOrdered = socket.GetOrderedDeviceList().OfType<IOpsDeviceWithKzProtection>();

        //Проходим по всему списку устройств и заполняем объекты моделью
        foreach (var device in devicesOrdered)
        {
            // Devices are passed in the socket's device order, so connections follow their order
            // on the line.
            schemaFactory.CreateConnection(device,schemaSlotSocket,fireZones);
        }
    }
    
    private void BuildFireZones(IReadOnlyList<IOpsSlotSocket> sockets, 
                               OpsNetFireZones fireZones,
                               OpsFireSchemaModelElementFactory schemaFactory)
    {
        //Получаем все зоны для сокетов с извещателями
        var controlledZones = new HashSet<FloorFireZone>();
        GetControlledZonesForSockets(controlledZones, sockets, fireZones);
        
        foreach (var zone in controlledZones)
        {
            // The set holds each zone once, so each zone node is created only once per model even
            // when sensors on several sockets share it.
            var schemaGroup = schemaFactory.CreateFireZone(zone);
            
            var sensors = zone.GetDevices<IOpsFireSensor>();
            foreach (var sensor in sensors)
            {
                schemaFactory.CreateZoneDevice(sensor, schemaGroup);
            }
        }
    }
    
    private void GetControlledZonesForSockets(ISet<FloorFireZone> zones, IReadOnlyList<IOpsSlotSocket> sockets, OpsNetFireZones fireZones)
    {
        foreach (var socket in sockets)
        {
            GetControlledZonesForSockets(zones,socket,fireZones);
        }
    }
   
    /// <summary>
    /// Recursion is one level deep: nested sockets are read with goIntoControlDevices set to false,
    /// so devices on those sockets are not opened again.
    /// </summary>
    private void GetControlledZonesForSockets(ISet<FloorFireZone> zones, IOpsSlotSocket slotSocket, OpsNetFireZones fireZones, bool goIntoControlDevices = true)
    {
        //Датчики зонируются отдельным алгоритмом
        //Все остальные устройства берут информацию о зоне, из этого списка(fireZones),
        //если датчик есть на разъеме  
        var deviceList = slotSocket.GetOrderedDeviceList();
        var fireSensorsList = deviceList.OfType<IOpsFireSensor>();
        foreach (var fireSensor in fireSensorsList)
        {
            //Зоны вычисляются по расположению датчика при помощи метода зонирования
            var zoneForDevice = fireZones.GetDeviceFloorFireZone(fireSensor);
            //Т.к. для одного устройства может быть несколько зон - для несоздания дубликатов зоны проверяем, что она еще не в списке
            if (zones.Contains(zoneForDevice))
            {
                continue;
            }
            zones.Add(zoneForDevice);
        }

        //Если не нужно ходить глубоко внутрь устройств, то уходим
        if (!goIntoControlDevices)
        {
            return;
        }

        //Если у нас на разъеме есть и другие устройства(ручные извещатели, адресные релейные выходы)
        //Которым для работы нужен интерфейс разъема посадки,
        //То нам нужно пройтись по всем устройствам сокета и получить их дочерние интерфейсные разъемы,
        //чтобы не пропустить устройства в подчиненном списке
        var opsDevicesList = deviceList.OfType<IOpsControlAndOperationDevice>();
        foreach (var device in opsDevicesList)
        {
            // Only fire-bus sockets of the device are followed, so interface links to other
            // controllers are not zoned from here.
            var fireBusSockets= device.GetChildren<IOpsSlotSocket>().Where(IsFireBusSocket).ToList();
            foreach (var fireBusSocket in fireBusSockets)
            {
                GetControlledZonesForSockets(zones,fireBusSocket, fireZones, false);
            }
        }
    }
}
