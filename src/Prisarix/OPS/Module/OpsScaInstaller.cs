/*
 * Places access-control devices on the drawing in a repeating cycle, one kind at a time, as set in
 * the application's sensor installation settings. InstallSca reads the device names and heights
 * once. For each non-empty name it prints a prompt, builds the device through CreateObject, binds
 * it to a database record chosen through the database proxy with a per-kind filter and
 * initializer, and sets its mounting height. SetDeviceHeight lifts a device by the raised floor of
 * the room it stands in, using rooms loaded once by LoadRooms. The cycle repeats until a creation
 * step returns null; with no names configured it makes one empty pass and stops.
 */
using System.Collections.Generic;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using static Prisarix.Data.AddIn;
using Prisarix.OPS.Db.DbTables;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.OpsModule;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.OPS.Module
{

    /// <summary>
    /// All fields are readonly injected services, so the class keeps no state of its own between
    /// InstallSca calls.
    /// </summary>
    [Component]
    public sealed class OpsScaInstaller : IOpsScaInstaller
    {

        private readonly IOpsAppSettingService _opsAppSettingService;

        private readonly IObjectBankCollection _objectBankCollection;

        private readonly IAcadArxService _acadArxService;

        private readonly IWoObjectFactory _woObjectFactory;

        private readonly IDatabaseProxyComponent _databaseProxyComponent;

        private readonly IWoUgoManager _woUgoManager;

        private readonly IAcadNetFactory _netFactory;

        public OpsScaInstaller(
            IDatabaseProxyComponent databaseProxyComponent,
            IWoObjectFactory woObjectFactory,
            IAcadArxService acadArxService,
            IOpsAppSettingService opsAppSettingService,
            IObjectBankCollection objectBankCollection,
            IWoUgoManager woUgoManager,
            IAcadNetFactory netFactory)
        {
            // Every dependency is required and each is checked before any field is assigned, so
            // construction fails on the first null argument.
            Guard.ThrowIf.Argument.IsNull(objectBankCollection, nameof(objectBankCollection));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
            Guard.ThrowIf.Argument.IsNull(opsAppSettingService, nameof(opsAppSettingService));
            Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));

            _databaseProxyComponent = databaseProxyComponent;
            _woObjectFactory = woObjectFactory;
            _acadArxService = acadArxService;
            _opsAppSettingService = opsAppSettingService;
            _objectBankCollection = objectBankCollection;
            _woUgoManager = woUgoManager;
            _netFactory = netFactory;
        }

        public void InstallSca()
        {
            // The active source for the fire point sensor table supplies the database form whose
            // title is changed during each selection; with no active source nothing is installed
            // and no prompt is written.
            var dataSource = Prisarix.Data.AddIn.GetActiveSource(typeof(DbOpsFirePointSensor));

            if (dataSource == null)
                return;

            // Rooms are loaded once, before the loop, so every device placed in this run is
            // matched against the same room set.
            var rooms = LoadRooms();

            // Names and heights, the latter in millimetres, are read once; changes to the settings
            // during the run take effect only on the next InstallSca call.
            string scaController = _opsAppSettingService.SensorInstData.ScaController;
            double scaControllerHeight = _opsAppSettingService.SensorInstData.ScaControllerHeightMm;
            string reservePowerSupply = _opsAppSettingService.SensorInstData.ReservePowerSupply;
            double reservePowerSupplyHeight = _opsAppSettingService.SensorInstData.ReservePowerHeightMm;
            string entranceChecker = _opsAppSettingService.SensorInstData.EntranceChecker;
            double entranceCheckerHeight = _opsAppSettingService.SensorInstData.EntranceCheckerHeightMm;
            string exitChecker = _opsAppSettingService.SensorInstData.ExitChecker;
            double exitCheckerHeight = _opsAppSettingService.SensorInstData.ExitCheckerHeightMm;
            string exitButton = _opsAppSettingService.SensorInstData.ButtonExit;
            double exitButtonHeight = _opsAppSettingService.SensorInstData.ButtonExitHeightMm;
            string locker = _opsAppSettingService.SensorInstData.Lock;
            double lockerHeight = _opsAppSettingService.SensorInstData.LockHeightMm;
            string doorSensor = _opsAppSettingService.SensorInstData.SensorConditionOfDoor;
            double doorSensorHeight = _opsAppSettingService.SensorInstData.SensorConditionOfDoorHeightMm;
            string doorSpringing = _opsAppSettingService.SensorInstData.CloserOfDoor;
            double doorSpringingHeight = _opsAppSettingService.SensorInstData.CloserOfDoorHeightMm;
            // Becomes true at the first configured device and is never reset. After one pass with
            // any configured name, the loop ends only through a break when a creation step returns
            // null.
            bool installed = false;

            // One net is shared by every device created during the run.
            var net = _netFactory.NewNet();

            do
            {
                // Reused for every device kind; it is only checked for null and passed to
                // SetDeviceHeight.
                IOpsDevice? ctrl;

                #region Контроллер

                // A null or empty name skips this kind without affecting the others in the pass.
                if (!string.IsNullOrEmpty(scaController))
                {
                    installed = true;

                    _acadArxService.acadConsoleWrite("\n" + OpsCoreLocalizationDictionary.УстановитеКонтроллерСКУД_.GetLocalizedString());

                    ctrl = CreateObject<IOpsController, DbOpsController>(
                        net,
                        scaController,
                        ControllerSuitable,
                        CreateNewController,
                        OpsCoreLocalizationDictionary.ВыборКонтроллераСКУД.GetLocalizedString(),
                        dataSource);

                    // Null means the UGO lookup or object creation failed. The break leaves the
                    // whole cycle, so the kinds after this one in the current pass are not placed.
                    if (ctrl == null)
                        break;

                    // The configured height is the base; the raised floor of the containing room,
                    // if any, is added on top.
                    SetDeviceHeight(rooms, ctrl, scaControllerHeight);
                }

                #endregion Контроллер

                #region Резервный источник питания

                if (!string.IsNullOrEmpty(reservePowerSupply))
                {
                    installed = true;

                    _acadArxService.acadConsoleWrite("\n" + OpsCoreLocalizationDictionary.УстановитеРезервныйИсточникПитания_.GetLocalizedString());

                    ctrl = CreateObject<IOpsReservePowerSupply, DbOpsReservePowerSupply>(
                        net,
                        reservePowerSupply,
                        RipSuitable,
                        CreateNewRip,
                        OpsCoreLocalizationDictionary.ВыборКонтроллераСКУД.GetLocalizedString(),
                        dataSource);

                    if (ctrl == null)
                        break;

                    SetDeviceHeight(rooms, ctrl, reservePowerSupplyHeight);
                }

                #endregion Резервный источник питания

                #region Считыватель на вход

                if (!string.IsNullOrEmpty(entranceChecker))
                {
                    installed = true;

                    _acadArxService.acadConsoleWrite("\n" + OpsCoreLocalizationDictionary.УстановитеСчитывательНаВход_.GetLocalizedString());

                    // Entry readers, exit readers and exit buttons share one table and differ only
                    // by this kind, which CreateScaDev uses both to filter records and to stamp
                    // new ones.
                    var scaType = OpsScaTypeEnum.EntryPoint;
                    ctrl = CreateScaDev(
                        net,
                        entranceChecker,
                        OpsCoreLocalizationDictionary.ВыборСчитывателяНаВход.GetLocalizedString(),
                        scaType,
                        dataSource
                        );

                    if (ctrl == null)
                        break;

                    SetDeviceHeight(rooms, ctrl, entranceCheckerHeight);
                }
                #endregion Считыватель на вход

                #region Считыватель на выход

                if (!string.IsNullOrEmpty(exitChecker))
                {
                    installed = true;
                    _acadArxService.acadConsoleWrite("\n" + OpsCoreLocalizationDictionary.УстановитеСчитывательНаВыход_.GetLocalizedString());

                    var scaType = OpsScaTypeEnum.Exit;
                    ctrl = CreateScaDev(net,
                        exitChecker,
                        OpsCoreLocalizationDictionary.ВыборСчитывателяНаВыход.GetLocalizedString(),
                        scaType,
                        dataSource);

                    if (ctrl == null)
                        break;

                    SetDeviceHeight(rooms, ctrl, exitCheckerHeight);
                }

                #endregion Считыватель на выход

                #region Кнопка на выход

                if (!string.IsNullOrEmpty(exitButton))
                {
                    installed = true;
                    _acadArxService.acadConsoleWrite("\n" + OpsCoreLocalizationDictionary.УстановитеКнопкуНаВыход_.GetLocalizedString());

                    var scaType = OpsScaTypeEnum.ExitButton;
                    ctrl = CreateScaDev(net,
                        exitButton,
                        OpsCoreLocalizationDictionary.ВыборКнопкиНаВыход.GetLocalizedString(),
                        scaType,
                        dataSource);

                    if (ctrl == null)
                        break;

                    SetDeviceHeight(rooms, ctrl, exitButtonHeight);
                }

                #endregion Кнопка на выход

                #region Замок

                if (!string.IsNullOrEmpty(locker))
                {
                    installed = true;

                    _acadArxService.acadConsoleWrite("\n" + OpsCoreLocalizationDictionary.УстановитеЗамок_.GetLocalizedString());

                    // Locks and door closers share the executive device table; LockSuitable and
                    // CreateNewLock keep locks apart by ExecDevType.
                    ctrl = CreateObject<IOpsExecutiveDevice, DbOpsExecutiveDevice>(
                        net,
                        locker,
                        LockSuitable,
                        CreateNewLock,
                        OpsCoreLocalizationDictionary.ВыборЗамка.GetLocalizedString(),
                        dataSource);

                    if (ctrl == null)
                        break;

                    SetDeviceHeight(rooms, ctrl, lockerHeight);
                }

                #endregion Замок

                #region Датчик состояния двери

                if (!string.IsNullOrEmpty(doorSensor))
                {
                    installed = true;
                    _acadArxService.acadConsoleWrite("\n" + OpsCoreLocalizationDictionary.УстановитеДатчикСостоянияДвери_.GetLocalizedString());

                    // Door state sensors come from the guard annunciator table, whose filter
                    // accepts every record.
                    ctrl = CreateObject<IOpsGuardAnnunciator, DbOpsGuardAnnunciator>(
                        net,
                        doorSensor,
                        GuardAnnSuitable,
                        CreateNewGuardAnn,
                        OpsCoreLocalizationDictionary.ВыборОхранногоИзвещателя.GetLocalizedString(),
                        dataSource);

                    if (ctrl == null)
                        break;

                    SetDeviceHeight(rooms, ctrl, doorSensorHeight);
                }

                #endregion Датчик состояния двери

                #region Доводчик

                if (!string.IsNullOrEmpty(doorSpringing))
                {
                    installed = true;
                    _acadArxService.acadConsoleWrite("\n" + OpsCoreLocalizationDictionary.УстановитеДоводчик_.GetLocalizedString());

                    // Same table as the lock, separated by the DoorCloser type through
                    // DoorCloserSuitable and CreateNewDoorCloser.
                    ctrl = CreateObject<IOpsExecutiveDevice, DbOpsExecutiveDevice>(
                        net,
                        doorSpringing,
                        DoorCloserSuitable,
                        CreateNewDoorCloser,
                        OpsCoreLocalizationDictionary.ВыборДоводчика.GetLocalizedString(),
                        dataSource);

                    if (ctrl == null)
                        break;

                    SetDeviceHeight(rooms, ctrl, doorSpringingHeight);
                }

                #endregion Доводчик
            }
            while (installed);

            // Ends the console output with a newline whether the cycle ended by a break or had
            // nothing to place.
            _acadArxService.acadConsoleWrite("\n");
        }

        /// <summary>
        /// Sets the given height, then adds the raised floor height of the first room with a raised
        /// floor whose contour contains the device's area position. Rooms without a raised floor
        /// are skipped before the point test. For example, 1200 in a room with a 300 raised floor
        /// gives 1500, and a device outside every such room keeps 1200. The device is saved in both
        /// cases.
        /// </summary>
        private void SetDeviceHeight(IEnumerable<RoomContour> rooms, IOpsDevice dev, double height)
        {
            dev.MountingHeightMm = height;

            foreach (var room in rooms)
            {
                var roomExt = room.GetExtension<OpsRoomExtension>();

                if (roomExt.HasRaisedFloor)
                    if (room.IsPointInside(dev.AreaPosition))
                    {
                        dev.MountingHeightMm += roomExt.RaisedFloorHeightMm;
                        // Stops at the first containing room so that overlapping contours cannot
                        // add a raised floor twice.
                        break;
                    }
            }

            dev.SaveMe();
        }

        /// <summary>
        /// Opens every room contour id from the object bank on its own net and keeps only those
        /// that open as RoomContour; ids that open as anything else are dropped without notice.
        /// </summary>
        private List<RoomContour> LoadRooms()
        {
            var rooms = _objectBankCollection.GetObjects(typeof(IRoomContour), true);
            var net = _netFactory.NewNet();
            var roomsList = new List<RoomContour>();

            foreach (var gid in rooms)
            {
                if (net.OpenObject(gid) is RoomContour roomContour)
                    roomsList.Add(roomContour);
            }

            return roomsList;
        }

        #region Предикаты для проверки базы

        /// <summary>
        /// Accepts every record, so the reserve power supply selection is unfiltered.
        /// </summary>
        private bool RipSuitable(DbOpsReservePowerSupply rip)
        {
            return true;
        }

        /// <summary>
        /// Accepts every controller record.
        /// </summary>
        private bool ControllerSuitable(DbOpsController controller)
        {
            return true;
        }

        /// <summary>
        /// Accepts every guard annunciator record.
        /// </summary>
        private bool GuardAnnSuitable(DbOpsGuardAnnunciator ann)
        {
            return true;
        }

        /// <summary>
        /// Accepts only Sentry executive devices; CreateNewLock sets this same value, so a record
        /// it initializes passes this filter.
        /// </summary>
        private bool LockSuitable(DbOpsExecutiveDevice dev)
        {
            return dev.ExecDevType == OpsExecutiveDeviceTypeEnum.Sentry;
        }

        /// <summary>
        /// Accepts only DoorCloser executive devices, the value CreateNewDoorCloser writes, so the
        /// two stay consistent.
        /// </summary>
        private bool DoorCloserSuitable(DbOpsExecutiveDevice dev)
        {
            return dev.ExecDevType == OpsExecutiveDeviceTypeEnum.DoorCloser;
        }

        #endregion Предикаты для проверки базы

        #region Фабрики для Базы

        /// <summary>
        /// Leaves a new reserve power supply record as created.
        /// </summary>
        private void CreateNewRip(object obj)
        {
        }

        /// <summary>
        /// Stamps a new controller record with controller type One; an object that is not a
        /// DbOpsController is ignored.
        /// </summary>
        private void CreateNewController(object obj)
        {
            var controller = obj as DbOpsController;

            if (controller == null)
                return;

            controller.DbControllerType = OpsControllerTypeEnum.One;
        }

        /// <summary>
        /// Marks a new executive device record as Sentry so it matches LockSuitable; other object
        /// types are ignored.
        /// </summary>
        private void CreateNewLock(object obj)
        {
            var lck = obj as DbOpsExecutiveDevice;

            if (lck == null)
                return;

            lck.ExecDevType = OpsExecutiveDeviceTypeEnum.Sentry;
        }

        /// <summary>
        /// Marks a new executive device record as DoorCloser so it matches DoorCloserSuitable;
        /// other object types are ignored.
        /// </summary>
        private void CreateNewDoorCloser(object obj)
        {
            var lck = obj as DbOpsExecutiveDevice;

            if (lck == null)
                return;

            lck.ExecDevType = OpsExecutiveDeviceTypeEnum.DoorCloser;
        }

        private void CreateNewGuardAnn(object obj)
        {
        }

        /// <summary>
        /// Wraps CreateObject for the shared access device table. The filter accepts records whose
        /// DbScaType equals scaType, and the initializer writes that same scaType onto a new
        /// record, so both lambdas capture the one argument.
        /// </summary>
        private IOpsSystemControlAccessDevice? CreateScaDev(IAcadNet net, string ugoName, string dbMsg, OpsScaTypeEnum scaType, IDataSource dataSource)
        {
            return CreateObject<IOpsSystemControlAccessDevice, DbOpsSystemControlAccessDevice>(
                        net,
                        ugoName,
                        scaDev => scaDev.DbScaType == scaType,
                        obj =>
                        {
                            if (obj is not DbOpsSystemControlAccessDevice scaDev)
                                return;

                            scaDev.DbScaType = scaType;
                        },
                        dbMsg,
                        dataSource);
        }

        #endregion Фабрики для Базы

        /// <summary>
        /// Builds one device: looks up UGO data by name, creates a T model from it on the given
        /// net, has the database proxy select a D record under the dbMsg form title, then saves.
        /// Null is returned only when the lookup does not return ERR_OK or the factory does not
        /// yield a T. If the selection gives no D, the device is still saved and returned with its
        /// DbId unchanged.
        /// </summary>
        private T? CreateObject<T, D>(
            IAcadNet net,
            string ugoName,
            System.Predicate<D> constraintsPredicate,
            NewFiltredObjectDelegate newObjPred,
            string dbMsg,
            IDataSource dataSource)
            where T : class, IOpsDevice, IDbIdProvider
            where D : class, IDbObject

        {
            var ret = _woUgoManager.GetUgoData(ugoName, out WoUgoData data);

            if (ret != ErrCode.ERR_OK)
                return null;

            var type = OpsModelFactory.NewT<T>();

            if (_woObjectFactory.CreateObject(net, data, type) is not T obj)
                return null;

            try
            {
                // The title is changed only for this selection; the finally block restores the
                // default even if selection throws, so dbMsg never stays on later forms.
                dataSource.SetDatabaseFormTitle(dbMsg);

                if (_databaseProxyComponent.SelectDbObject(constraintsPredicate, newObjPred) is D selectedDbObject)
                {
                    // DbId is set before obj.Db is read, so OpsReplaceChanger runs on the data of
                    // the newly chosen record.
                    obj.DbId = selectedDbObject.DbId;
                    var changer = new OpsReplaceChanger(obj);
                    changer.Change(obj.Db);
                }
            }
            finally
            {
                dataSource.SetDefaultDatabaseFormTitle();
            }

            // Runs after the selection, whether or not a record was chosen.
            obj.Save();

            return obj;
        }

    }
}
