/*
 * Places fire sensors into rooms picked in the drawing. The outer service only keeps its injected
 * services. On each InstallSensors call it builds a fresh helper from them and the given
 * quantizer, so the helper's per-run fields (raised-level flags, the current install level,
 * computed mounting heights) start anew every run. The helper gathers rooms from the current
 * selection or a prompt, lets the user pick a sensor record, and then takes one of two paths.
 * Point sensors are laid out per room rectangle for the main level and, optionally, for raised
 * floor and raised ceiling levels; linear sensors are laid out as sender and receiver nodes joined
 * into a complex. Before placing, a room's existing point sensors and linear complexes are
 * deleted, new objects become slaves of the room, the room is saved, and two exception types are
 * reported per room without stopping the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using static Prisarix.Acad.AcadContour;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.RoomsAndFloors.EntityInstaller;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.OpsModule;
using Prisarix.OPS.SensorInstaller;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Settings;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Module.SensorInstaller
{
    /// <summary>
    /// Holds only injected services, which are not changed after construction; all per-run work and
    /// state belong to the nested helper created in InstallSensors.
    /// </summary>
    [Component]
    sealed class OpsSensorInstallerService:IOpsSensorInstallerService
    {
        /// <summary>
        /// These sixteen fields are assigned once in the constructor and handed unchanged to the
        /// helper's constructor on every run.
        /// </summary>
        private readonly IOpsAppSettingService _opsAppSettingService;
        private readonly IOpsDeviceCreator _opsDeviceCreator;
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IAcadLayerService _acadLayerService;
        private readonly ISettingsService _settingsService;
        private readonly Prisarix.CAE.Db.DatabaseProxyComponent.IDatabaseProxyComponent _databaseProxyComponent;
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUgoTypes _ugoTypes;
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        private readonly IWoUgoManager _woUgoManager;
        private readonly IAcadNetFactory _netFactory;
        private readonly IPointEntityPositionCalculator _firePointEntityPositionCalculator;
        private readonly IMessageBox _messageBox;
        private readonly IRoomRectsUIChecker _roomRectsUIChecker;
        private readonly IOpsFirePointSensorDistances _firePointSensorDistances;
        private readonly ICadSelectionService _cadSelectionService;

        /// <summary>
        /// All sixteen arguments go through Guard.ThrowIf.Argument.IsNull before any field is
        /// assigned, so the null checks are finished before the instance stores anything.
        /// </summary>
        public OpsSensorInstallerService([NotNull]IOpsAppSettingService opsAppSettingService, 
            [NotNull]IOpsDeviceCreator opsDeviceCreator,
            [NotNull]IWoObjectFactory woObjectFactory,
            [NotNull]IAcadLayerService acadLayerService,
            [NotNull]ISettingsService settingsService,
            [NotNull]Prisarix.CAE.Db.DatabaseProxyComponent.IDatabaseProxyComponent databaseProxyComponent,
            [NotNull]IUgoBaseComponent ugoBaseComponent,
            [NotNull]IUgoTypes ugoTypes,
            [NotNull]IScaledSelectionService acadServicesScaledSelection,
            [NotNull]IWoUgoManager woUgoManager,
            [NotNull] IAcadNetFactory netFactory, [NotNull] IPointEntityPositionCalculator firePointEntityPositionCalculator,
            [NotNull] IMessageBox messageBox,
            [NotNull] IRoomRectsUIChecker roomRectsUIChecker,
            [NotNull] IOpsFirePointSensorDistances firePointSensorDistances,
            [NotNull] ICadSelectionService cadSelectionService)
        {
            Guard.ThrowIf.Argument.IsNull(cadSelectionService, nameof(cadSelectionService));
            Guard.ThrowIf.Argument.IsNull(firePointSensorDistances, nameof(firePointSensorDistances));
            Guard.ThrowIf.Argument.IsNull(roomRectsUIChecker, nameof(roomRectsUIChecker));
            Guard.ThrowIf.Argument.IsNull(firePointEntityPositionCalculator, nameof(firePointEntityPositionCalculator));            
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
            Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
            Guard.ThrowIf.Argument.IsNull(opsAppSettingService, nameof(opsAppSettingService));
            Guard.ThrowIf.Argument.IsNull(opsDeviceCreator, nameof(opsDeviceCreator));
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            Guard.ThrowIf.Argument.IsNull(acadLayerService, nameof(acadLayerService));
            Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
            Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));
            _opsAppSettingService = opsAppSettingService;
            _opsDeviceCreator = opsDeviceCreator;
            _woObjectFactory = woObjectFactory;
            _acadLayerService = acadLayerService;
            _settingsService = settingsService;
            _databaseProxyComponent = databaseProxyComponent;
            _ugoBaseComponent = ugoBaseComponent;
            _ugoTypes = ugoTypes;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _woUgoManager = woUgoManager;
            _netFactory = netFactory;
            _firePointEntityPositionCalculator = firePointEntityPositionCalculator;
            _messageBox = messageBox;
            _roomRectsUIChecker = roomRectsUIChecker;
            _firePointSensorDistances = firePointSensorDistances;
            _cadSelectionService = cadSelectionService;
        }

        /// <summary>
        /// A new helper per call means two runs never share raised-level flags or heights; the
        /// quantizer is forwarded as is and reaches the position calculations of both the point and
        /// the linear path.
        /// </summary>
        public void InstallSensors(Quantizer quantizer)
        {
            var installer = new OpsSensorInstallerServiceHelper(_opsAppSettingService, _opsDeviceCreator, _woObjectFactory,
                _acadLayerService, _settingsService, _databaseProxyComponent, _ugoBaseComponent, _ugoTypes, _acadServicesScaledSelection,
                _woUgoManager, _netFactory, _firePointEntityPositionCalculator,
                _messageBox, _roomRectsUIChecker, _firePointSensorDistances, _cadSelectionService, quantizer);
            // The whole run, including its dialogs and drawing changes, happens inside this call.
            installer.InstallSensors();
        }

        /// <summary>
        /// Carries the state of one installation run: flags and heights written by one step and
        /// read by a later one, so its methods depend on being called in the order that
        /// InstallSensors and SetFpsOnContour use.
        /// </summary>
        sealed class OpsSensorInstallerServiceHelper
        {
            /// <summary>
            /// Set by GetSelectedRooms: true when at least one selected room, including a room
            /// later rejected for its area, has a raised ceiling whose height is not zero; it
            /// decides whether the raised-ceiling record and Ugo data are asked for at all.
            /// </summary>
            private bool _hasRaisedCeil;
            /// <summary>
            /// Same rule as _hasRaisedCeil, but for a raised floor with non-zero height.
            /// </summary>
            private bool _hasRaisedFloor;
            /// <summary>
            /// The level currently being filled; CalculateSensorCount, CalcOffset, GetHeight and
            /// SetSensorsOnPlan all read it, so it has to be set before InstallFps and kept until
            /// SetSensorsOnPlan finishes for that level.
            /// </summary>
            private OpsFpsInstPlace _pointInstallMode;
            /// <summary>
            /// Mounting heights in millimetres for the main, raised-ceiling and raised-floor
            /// levels, recomputed per room by CalculateHeights and chosen by GetHeight according to
            /// _pointInstallMode.
            /// </summary>
            private double _sensorHeight;
            private double _sensorHeightCeilHeight;
            private double _sensorRaisedFloorHeight;
            private readonly IOpsAppSettingService _opsAppSettingService;
            private readonly IOpsDeviceCreator _opsDeviceCreator;
            private readonly IWoObjectFactory _woObjectFactory;
            private readonly IAcadLayerService _acadLayerService;
            private readonly ISettingsService _settingsService;
            private readonly Prisarix.CAE.Db.DatabaseProxyComponent.IDatabaseProxyComponent _databaseProxyComponent;
            private readonly IUgoBaseComponent _ugoBaseComponent;
            private readonly IUgoTypes _ugoTypes;
            private readonly IScaledSelectionService _acadServicesScaledSelection;
            private readonly IWoUgoManager _woUgoManager;
            private readonly IAcadNetFactory _netFactory;
            private readonly IPointEntityPositionCalculator _firePointEntityPositionCalculator;
            private readonly IMessageBox _messageBox;
            private readonly IRoomRectsUIChecker _roomRectsUIChecker;
            private readonly IOpsFirePointSensorDistances _firePointSensorDistances;
            private readonly ICadSelectionService _cadSelectionService;
            private readonly Quantizer _quantizer;
            /// <summary>
            /// Start as true but are overwritten in InstallPointSensor, first from _hasRaisedCeil
            /// and _hasRaisedFloor and then by the result of SetPointInstallData, before
            /// SetFpsOnContour reads them.
            /// </summary>
            private bool _installRaicedCeilSensor = true;
            private bool _installRaicedFloorSensor = true;

            /// <summary>
            /// Checks the same sixteen services as the outer constructor; quantizer is stored
            /// without a guard call.
            /// </summary>
            public OpsSensorInstallerServiceHelper([NotNull]IOpsAppSettingService opsAppSettingService, 
                [NotNull]IOpsDeviceCreator opsDeviceCreator,
                [NotNull]IWoObjectFactory woObjectFactory,
                [NotNull]IAcadLayerService acadLayerService,
                [NotNull]ISettingsService settingsService,
                [NotNull] Prisarix.CAE.Db.DatabaseProxyComponent.IDatabaseProxyComponent databaseProxyComponent,
                [NotNull] IUgoBaseComponent ugoBaseComponent,
                [NotNull] IUgoTypes ugoTypes,
                [NotNull] IScaledSelectionService acadServicesScaledSelection,
                [NotNull] IWoUgoManager woUgoManager, [NotNull] IAcadNetFactory netFactory, 
                [NotNull] IPointEntityPositionCalculator firePointEntityPositionCalculator,
                [NotNull] IMessageBox messageBox, [NotNull] IRoomRectsUIChecker roomRectsUIChecker,
                [NotNull] IOpsFirePointSensorDistances firePointSensorDistances,
                [NotNull] ICadSelectionService cadSelectionService,
                [NotNull] Quantizer quantizer)
            {
                Guard.ThrowIf.Argument.IsNull(cadSelectionService, nameof(cadSelectionService));
                Guard.ThrowIf.Argument.IsNull(firePointSensorDistances, nameof(firePointSensorDistances));
                Guard.ThrowIf.Argument.IsNull(roomRectsUIChecker, nameof(roomRectsUIChecker));
                Guard.ThrowIf.Argument.IsNull(firePointEntityPositionCalculator, nameof(firePointEntityPositionCalculator));
                Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
                Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
                Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
                Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
                Guard.ThrowIf.Argument.IsNull(opsAppSettingService, nameof(opsAppSettingService));
                Guard.ThrowIf.Argument.IsNull(opsDeviceCreator, nameof(opsDeviceCreator));
                Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
                Guard.ThrowIf.Argument.IsNull(acadLayerService, nameof(acadLayerService));
                Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
                Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
                Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
                Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));
                
                _opsAppSettingService = opsAppSettingService;
                _opsDeviceCreator = opsDeviceCreator;
                _woObjectFactory = woObjectFactory;
                _acadLayerService = acadLayerService;
                _settingsService = settingsService;
                _databaseProxyComponent = databaseProxyComponent;
                _ugoBaseComponent = ugoBaseComponent;
                _ugoTypes = ugoTypes;
                _acadServicesScaledSelection = acadServicesScaledSelection;
                _woUgoManager = woUgoManager;
                _netFactory = netFactory;
                _firePointEntityPositionCalculator = firePointEntityPositionCalculator;
                _messageBox = messageBox;
                _roomRectsUIChecker = roomRectsUIChecker;
                _firePointSensorDistances = firePointSensorDistances;
                _cadSelectionService = cadSelectionService;
                _quantizer = quantizer;
            }

            /// <summary>
            /// Runs one installation. Rooms come first, because GetSelectedRooms sets the
            /// raised-level flags that InstallPointSensor needs; then the sensor record is chosen,
            /// then the point or linear branch runs.
            /// </summary>
            public void InstallSensors()
            {
                // This net is used to open the selected rooms and to create point sensors; linear
                // sensors are created through nets made later in SetLinearSensorsOnPlan.
                IAcadNet net = _netFactory.NewNet();
                List<IRoomContour> rooms = GetSelectedRooms(net);
                // The rectangle check runs on the accepted rooms even when that list is empty.
                _roomRectsUIChecker.CheckRects(rooms);
                // With no usable room the run stops before any sensor dialog is shown.
                if (rooms.Count == 0) return;

                // Null when no data source is active or nothing is picked; IsSensorSuitable limits
                // the choice to linear records and three point sensor types.
                var sensor = SelectDbSensor();

                // point is null for records that are not DbOpsFirePointSensor and linear is null
                // for records that are not DbOpsFireLinearSensor; both are null when sensor is
                // null.
                var point = sensor as DbOpsFirePointSensor;
                DbOpsFireLinearSensor linear = null;
                if (sensor is DbOpsFireLinearSensor)
                    linear = sensor as DbOpsFireLinearSensor;

                // Cancelling the sensor choice ends the run with no room changed, since nothing
                // has been deleted yet.
                if (sensor == null)
                {
                    return;
                }

                // A record of another DbOpsFireSensor type matches neither branch, and the run
                // ends with nothing placed.
                if (sensor is DbOpsFirePointSensor) // точечный ПИ
                {
                    InstallPointSensor(rooms, net, point, _quantizer);
                }
                else if (sensor is DbOpsFireLinearSensor)
                {
                    InstallLinearSensorsToContour(rooms, linear, _quantizer);
                }              
            }

            /// <summary>
            /// The data source is looked up by the point sensor type, but the selection itself is
            /// over DbOpsFireSensor filtered by IsSensorSuitable, so linear records can be picked
            /// as well.
            /// </summary>
            private DbOpsFireSensor SelectDbSensor()
            {
                var ds = Prisarix.Data.AddIn.GetActiveSource(typeof(DbOpsFirePointSensor));
                if (ds == null)
                {
                    return null;
                }

                // The finally block puts back the default form title even if the selection throws,
                // so later database forms do not keep this title.
                try
                {
                    ds.SetDatabaseFormTitle(OpsCoreLocalizationDictionary.ВыборТипаПожарногоИзвещателя.GetLocalizedString());
                    return _databaseProxyComponent.SelectDbObject<DbOpsFireSensor>(IsSensorSuitable) as DbOpsFireSensor;
                }
                finally
                {
                   ds.SetDefaultDatabaseFormTitle();
                }
            }

            /// <summary>
            /// Collects every user choice first (main Ugo data, then optional raised-floor and
            /// raised-ceiling records and Ugo data) and only then changes rooms, so a cancelled
            /// main Ugo choice leaves every room as it was.
            /// </summary>
            private void InstallPointSensor(IReadOnlyList<IRoomContour> rooms, IAcadNet net, DbOpsFirePointSensor dbFps, Quantizer quantizer)
            {
                // These initial values are replaced by the out arguments of GetUgoData and
                // SetPointInstallData; floor and ceiling data stay empty when their level is not
                // asked for.
                WoUgoData fpsUgoData = new WoUgoData();
                WoUgoData floorHideUgoData = new WoUgoData();
                WoUgoData ceilHideUgoData = new WoUgoData();

                // выбрать УГО для точечного ПИ
                if (!GetUgoData(out fpsUgoData, _opsAppSettingService.SensorInstData.UgoFpsSmoke,
                    OpsModelFactory.GetImplType<IOpsFirePointSensor>(),
                    OpsCoreLocalizationDictionary.ВыборУГОТочечногоПожарногоИзвещателя.GetLocalizedString(), true))
                {
                    // Returning here happens before any room is touched.
                    return;
                }

                // A raised level is asked for only when at least one selected room has it with a
                // non-zero height; SetFpsOnContour still checks each room on its own.
                _installRaicedFloorSensor = _hasRaisedFloor;
                _installRaicedCeilSensor = _hasRaisedCeil;

                DbOpsFirePointSensor dbFpsFloor = null;
                DbOpsFirePointSensor dbFpsCeil = null;

                // If the user cancels here the flag becomes false, and rooms still get main-level
                // sensors but none on raised floors.
                if (_installRaicedFloorSensor)
                {
                    // выбрать DB для точечного ПИ фальшпола
                    _installRaicedFloorSensor = SetPointInstallData(ref dbFpsFloor, out floorHideUgoData,
                        _opsAppSettingService.SensorInstData.UgoFpsRaisedFloor,
                        OpsCoreLocalizationDictionary.ВыборТипаТочечногоПожарногоИзвещателяДляФальшпола.GetLocalizedString(),
                        OpsCoreLocalizationDictionary.ВыборУГОТочечногоПожарногоИзвещателяДляФальшпола.GetLocalizedString(),
                        dbFps);
                }
                // Same for the raised ceiling; dbFpsFloor and dbFpsCeil stay null when their level
                // is skipped, and SetFpsOnContour only uses them when the matching flag is true.
                if (_installRaicedCeilSensor)
                {
                    // выбрать DB для точечного ПИ фальшпотолка
                    _installRaicedCeilSensor = SetPointInstallData(ref dbFpsCeil, out ceilHideUgoData,
                        _opsAppSettingService.SensorInstData.UgoFpsRaisedCeil,
                        OpsCoreLocalizationDictionary.ВыборТипаТочечногоПожарногоИзвещателяДляФальшпотолка.GetLocalizedString(),
                        OpsCoreLocalizationDictionary.ВыборУГОТочечногоПожарногоИзвещателяДляФальшпотолка.GetLocalizedString(),
                        dbFps);
                }
            
                // Each room is handled separately: a room that throws one of the two caught
                // exceptions is reported and the loop moves to the next room, while any other
                // exception leaves the loop.
                foreach (IRoomContour room in rooms)
                {
                    try
                    {
                        SetFpsOnContour(room, net, dbFps, dbFpsFloor, dbFpsCeil, quantizer, fpsUgoData, floorHideUgoData, ceilHideUgoData);
                    }
                    catch (NoRectInRoomException exception)
                    {
                        // Shows the exception's own message as a warning, for example for a room
                        // with no rectangles.
                        _messageBox.Show(exception.Message, PlatformLocalizationDictionary.Сообщение, MessageBoxButton.OK,
                            MessageBoxImage.Warning);
                    }
                    catch (RecordNotFoundException exception)
                    {
                        // The message names the room and the table taken from the exception.
                        _messageBox.Show(
                            string.Format(OpsCoreLocalizationDictionary.РасстановкаПрервана_ДляПомещения__0__НеУдалосьНайтиДанныеВТаблице__1___.GetLocalizedString(),
                                room.RoomName, exception.TableName), CaeProjectLocalizationDictionary.WarningResult.GetLocalizedString(), MessageBoxButton.OK,
                            MessageBoxImage.Information);
                    }
                }
            }

            /// <summary>
            /// Fills the record and Ugo data for one raised level. With InstallSameFps set, the
            /// main record dbFps is reused without a dialog; otherwise the user picks a record, and
            /// a missing data source or an empty pick returns false with ugoData empty. A true
            /// result always comes with dbData set, which the null guards in SetFpsOnContour
            /// expect.
            /// </summary>
            private bool SetPointInstallData(ref DbOpsFirePointSensor dbData, out WoUgoData ugoData, string ugoName, string dbFormText, string ugoFormText, DbOpsFirePointSensor dbFps)
            {
                ugoData = new WoUgoData();
                if (!_opsAppSettingService.SensorInstData.InstallSameFps)
                {
                    var ds = Prisarix.Data.AddIn.GetActiveSource(typeof(DbOpsFirePointSensor));
                    if (ds == null)
                    {
                        return false;
                    }

                    try
                    {
                        ds.SetDatabaseFormTitle(dbFormText);
                        // The cast result is checked next, so a cancelled dialog ends this level's
                        // setup with false.
                        dbData = _databaseProxyComponent.SelectDbObject<DbOpsFirePointSensor>(IsSensorSuitable) as DbOpsFirePointSensor;
                        if (dbData == null)
                        {
                            return false;
                        }
                    }
                    finally
                    {
                        ds.SetDefaultDatabaseFormTitle();
                    }
                }
                else
                {
                    dbData = dbFps;
                }

                // Runs in both branches; a failed Ugo lookup returns false even when a record was
                // chosen, and the caller then skips the level.
                return GetUgoData(out ugoData, ugoName, OpsModelFactory.GetImplType<IOpsFirePointSensor>(),
                    ugoFormText, true);
            }

            /// <summary>
            /// Checks the record and gets both Ugo data sets before any room is touched; a zero
            /// sender-receiver distance or a failed Ugo choice ends the run with all rooms
            /// unchanged.
            /// </summary>
            private void InstallLinearSensorsToContour(IReadOnlyList<IRoomContour> rooms, DbOpsFireLinearSensor dbLinearSensor, Quantizer quantizer)
            {
                if (!CheckLinearSensor(dbLinearSensor))
                    return;

                if (!SelectLinearUgo(out WoUgoData senderUgoData, out WoUgoData receiverUgoData))
                {
                    return;
                }

                foreach (IRoomContour room in rooms)
                {
                    try
                    {
                        // Resets the shared level to the main one before each room.
                        _pointInstallMode = OpsFpsInstPlace.OnFloor;
                        InstallLinearSensorToContour(room, dbLinearSensor, senderUgoData, receiverUgoData, quantizer);
                    }
                    catch (NoRectInRoomException exception)
                    {
                        _messageBox.Show(exception.Message, PlatformLocalizationDictionary.Сообщение, MessageBoxButton.OK,
                            MessageBoxImage.Warning);
                    }
                    catch (RecordNotFoundException exception)
                    {
                        _messageBox.Show(
                            string.Format(OpsCoreLocalizationDictionary.РасстановкаПрервана_ДляПомещения__0__НеУдалосьНайтиДанныеВТаблице__1___
                                .GetLocalizedString(), room.RoomName, exception.TableName),
                            CaeProjectLocalizationDictionary.WarningResult.GetLocalizedString(), MessageBoxButton.OK,
                            MessageBoxImage.Information);
                    }
                }
            }

            /// <summary>
            /// Order matters: heights first because GetHeight reads them, then old sensors are
            /// deleted, then the main level, raised floor and raised ceiling are filled in turn,
            /// each with _pointInstallMode set before InstallFps so offsets, install data and
            /// heights match the level. An exception from InstallFps comes after the deletion, so
            /// the room's old sensors are already gone when it is reported.
            /// </summary>
            private void SetFpsOnContour(IRoomContour contour, IAcadNet net, 
                DbOpsFirePointSensor dbFps, DbOpsFirePointSensor dbFpsFloor, DbOpsFirePointSensor dbFpsCeil,
                Quantizer quantizer, WoUgoData fpsUgoData, WoUgoData floorHideUgoData, WoUgoData ceilHideUgoData)
            {
                CalculateHeights(contour);
                DetachAllFpsFromRoom(contour);
                                
                _pointInstallMode = OpsFpsInstPlace.OnFloor;
                SetSensorsOnPlan(InstallFps(contour, dbFps, quantizer), contour, fpsUgoData, dbFps.DbId, net);
                var extension = contour.GetExtension<OpsRoomExtension>();
                // Three conditions must hold: the room has a raised floor, this run installs on
                // raised floors, and the raised floor height is not zero within 1E-05; a room with
                // HasRaisedFloor but height 0 gets no raised-floor sensors.
                if (extension.HasRaisedFloor && (_installRaicedFloorSensor &&
                                                  !Prisarix.Extensions.DoubleExtensions.EqualsWithEpsilon(
                                                      extension.RaisedFloorHeightMm, 0d, 1E-05)))
                {
                    // dbFpsFloor is set whenever the install flag is true, because
                    // SetPointInstallData returns true only after assigning it.
                    Guard.ThrowIf.Variable.IsNull<DbOpsFirePointSensor>(dbFpsFloor,"dbFpsFloor");
                    // Set before InstallFps so CalcOffset and GetInstallData work on the
                    // raised-floor level.
                    _pointInstallMode = OpsFpsInstPlace.OnFakeFloor;
                    SetSensorsOnPlan(InstallFps(contour, dbFpsFloor, quantizer), contour, floorHideUgoData, dbFpsFloor.DbId,
                        net);
                }

                // The same three-way check, for the raised ceiling.
                if (extension.HasRaisedCeil && (_installRaicedCeilSensor &&
                                                 !Prisarix.Extensions.DoubleExtensions.EqualsWithEpsilon(
                                                     extension.RaisedCeilHeightMm, 0, 1E-05)))
                {
                    Guard.ThrowIf.Variable.IsNull<DbOpsFirePointSensor>(dbFpsCeil,"dbFpsCeil");
                    _pointInstallMode = OpsFpsInstPlace.OnFakeCeil;
                    SetSensorsOnPlan(InstallFps(contour, dbFpsCeil, quantizer), contour, ceilHideUgoData, dbFpsCeil.DbId,
                        net);
                }
                // One save covers the slave links added for all levels of this room.
                contour.Save();
            }
            
            /// <summary>
            /// Lays out one level of one room: each rectangle of the contour gets its own
            /// positions, the rectangles are sorted, and their positions are concatenated in that
            /// sorted order.
            /// </summary>
            private IReadOnlyList<EntityInstData> InstallFps(IRoomContour contour,
                DbOpsFirePointSensor sensor, Quantizer quantizer)
            {
                List<EntityInstData> list = new List<EntityInstData>();
                ReadOnlyList<RoomRectZone> contourRects = contour.GetContourRects();
                // Thrown up to the per-room loop in InstallPointSensor, which reports it and moves
                // on.
                if (contourRects.Count == 0)
                {
                    throw new NoRectInRoomException(contour);
                }

                // Double cover is on for every address type except the two line input module
                // types; a record with LineInputModuleWithRelay, for example, gets single cover.
                bool doubleCover = GetNeedFpsCount(sensor) >= 2;

                List<RoomRect<EntityInstData>> resPositions = new List<RoomRect<EntityInstData>>();
                foreach (RoomRectZone rectZone in contourRects)
                {
                    // Positions are worked out on the ToUpLeft form of the zone, which
                    // CalculateSensorCount then passes through ConvertPointsToRoomCoords.
                    RoomRectZone roomRectZone = rectZone.ToUpLeft();
                    IReadOnlyList<EntityInstData> resPos = CalculateSensorCount(roomRectZone, contour, doubleCover, sensor, quantizer);
                    // RoomArea is Hsize times Wsize of the same zone the positions came from, e.g.
                    // 6000 by 4000 gives 24000000.
                    resPositions.Add(new RoomRect<EntityInstData>
                    {
                        EntityDataList = resPos,
                        RoomArea = roomRectZone.Rect.Hsize*roomRectZone.Rect.Wsize,
                    });
                }

                // The output order of sensors follows RoomRectComparer's order of rectangles, not
                // the order GetContourRects returned.
                CollectionUtills.InsertionSort(resPositions, new RoomRectComparer<EntityInstData>());
                foreach (RoomRect<EntityInstData> roomRect in resPositions)
                {
                    // Each element was added above with new, so this check passes for every entry
                    // built here.
                    Guard.ThrowIf.Variable.IsNull(roomRect, nameof(roomRect));
                    list.AddRange(roomRect.EntityDataList);
                }

                return list;
            }
            
            /// <summary>
            /// Builds the numbers the layout calculators work from: the rectangle sides in metres,
            /// the sensor height in metres for the given level, the fire zone algorithm and the
            /// room's twin install method. With revertSizes the two sides are swapped, which lets
            /// GetLinearSensorsToRect try both orientations of the same rectangle.
            /// </summary>
            private IEntityToRectZoneInstallData GetInstallData(RoomRectZone rectZone, IRoomContour contour, OpsFpsInstPlace installPlace,
                Prisarix.OPS.Db.Enums.OpsFirePointSensorTypeEnum firePointSensorType, bool revertSizes = false)
            {
                const double mmInM = 1000d;
                
                // Sides are rounded to four decimals in millimetres before division, so Hsize
                // 6000.00004 becomes 6000 and then w = 6.0; w comes from Hsize and h from Wsize.
                var w = Math.Round(rectZone.Rect.Hsize, 4) / mmInM;
                var h = Math.Round(rectZone.Rect.Wsize, 4) / mmInM;
                
                if (revertSizes)
                {
                    double temp = h;
                    h = w;
                    w = temp;
                }

                var roomExtension = contour.GetExtension<IOpsRoomExtension>();
                Guard.ThrowIf.Variable.IsNull(roomExtension, nameof(roomExtension));
                // The fire zone depends on both the rectangle and the level.
                var fireZone = roomExtension.GetFireZone(rectZone, installPlace);

                // Raised heights count only when their Has flag is set; otherwise they are zero.
                var buildingHeight = contour.RoomHeightMm / mmInM;
                var raisedFloorHeight = roomExtension.HasRaisedFloor 
                    ? roomExtension.RaisedFloorHeightMm / mmInM : 0; 
                var raisedCeilHeight = roomExtension.HasRaisedCeil 
                    ? roomExtension.RaisedCeilHeightMm / mmInM : 0;
                double sensorHeight;
                switch (installPlace)
                {
                    case OpsFpsInstPlace.OnFloor:
                        // The main level gets what remains between the raised floor and the raised
                        // ceiling: a 3000 mm room with a 400 mm raised ceiling and a 300 mm raised
                        // floor gives 3.0 - 0.4 - 0.3 = 2.3 m, and a negative result is clamped to
                        // zero.
                        sensorHeight = buildingHeight - raisedCeilHeight - raisedFloorHeight;
                        if (sensorHeight < 0)
                        {
                            sensorHeight = 0;
                        }
                        break;
                    // On raised levels the height passed is the raised space itself: 0.4 m for the
                    // ceiling and 0.3 m for the floor in the example above.
                    case OpsFpsInstPlace.OnFakeCeil:
                        sensorHeight = raisedCeilHeight;
                        break;
                    case OpsFpsInstPlace.OnFakeFloor:
                        sensorHeight = raisedFloorHeight;
                        break;
                    // Any other enum value throws, so a new install place needs a case here and in
                    // GetHeight.
                    default:
                        throw new ArgumentOutOfRangeException(nameof(installPlace), installPlace, null);
                }
                
                // The distances from _firePointSensorDistances and the sensor type are passed
                // along with the computed values.
                return new OpsSensorInstallData(_firePointSensorDistances,w, h, sensorHeight, 
                    fireZone.FireSensorAlgorithm, roomExtension.TwinSensorInstallMethod, firePointSensorType);
            }

            /// <summary>
            /// Gives the signed offset handed to the position calculator for the current level:
            /// zero on the main level, and opposite signs for raised ceiling and raised floor on
            /// the same rectangle.
            /// </summary>
            private double CalcOffset(AcadCountourRect contourRect, double offsetDistance)
            {
                var delta = contourRect.Vertecies[2] - contourRect.Vertecies[0];
                // The diagonal from vertex 0 to vertex 2 decides the sign; its Y is rounded to one
                // decimal first, so a Y of 0.04 counts as not horizontal and a Y of 3000 counts as
                // horizontal.
                bool isHorizontal = Math.Round(delta.Y, 1) > 0;

                if (_pointInstallMode == OpsFpsInstPlace.OnFakeCeil)
                {
                    // With offsetDistance 200 on a rectangle counted as horizontal, the raised
                    // ceiling gets -200 and the raised floor +200; on the other orientation the
                    // signs are reversed.
                    return isHorizontal ? -offsetDistance : offsetDistance;
                }

                if (_pointInstallMode == OpsFpsInstPlace.OnFakeFloor)
                {
                    return isHorizontal ? offsetDistance : -offsetDistance;
                }

                return 0;
            }

            /// <summary>
            /// Returns 1 for the two line input module types and 2 for any other address type;
            /// InstallFps treats a result of 2 or more as double cover.
            /// </summary>
            private int GetNeedFpsCount(IAddressDevice sensor)
            {                
                if (sensor.AddressType == OpsAddressAnnunciatorTypeEnum.LineInputModule)
                {
                    return 1;
                }
                if (sensor.AddressType == OpsAddressAnnunciatorTypeEnum.LineInputModuleWithRelay)
                {
                    return 1;
                }

                return 2;
            }
            
            /// <summary>
            /// Filter for the sensor dialogs: every linear record passes, a point record passes
            /// only for the three listed types, and any other DbOpsFireSensor fails.
            /// </summary>
            private bool IsSensorSuitable(DbOpsFireSensor sensor)
            {
                if (sensor is DbOpsFireLinearSensor)
                {
                    return true;
                }

                var point = sensor as DbOpsFirePointSensor;
                if (point == null)
                {
                    return false;
                }

                if (point.FirePointSensorType == OpsFirePointSensorTypeEnum.HensHeatInfraRedSensor ||
                    point.FirePointSensorType == OpsFirePointSensorTypeEnum.HensHeatSensor ||
                    point.FirePointSensorType == OpsFirePointSensorTypeEnum.FiGasSensorInfraRedSensor
                )
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Turns the selected ids into rooms and sets the raised-level flags for the run,
            /// resetting them first so a previous selection cannot leave them true. Null ids and
            /// objects that are not IRoomContour are skipped without a message.
            /// </summary>
            private List<IRoomContour> GetSelectedRooms(IAcadNet net)
            {
                var foundRooms = new List<IRoomContour>();
                var rooms = SelectRooms();

                _hasRaisedFloor = false;
                _hasRaisedCeil = false;
                
                foreach (var fireRoomId in rooms)
                {
                    if (fireRoomId.IsNull)
                    {
                        continue;
                    }

                    var fireRoom = net.OpenObject(fireRoomId) as IRoomContour;
                    if (fireRoom == null)
                    {
                        continue;
                    }

                    // Flags are set before the area check, so a room rejected for its area can
                    // still cause the raised-level dialogs to appear.
                    var extension = fireRoom.GetExtension<OpsRoomExtension>();
                    
                    // установить флаги фальшпотолка и фальшпола
                    if(extension.HasRaisedCeil && !extension.RaisedCeilHeightMm.EqualsWithEpsilon(0)) 
                        _hasRaisedCeil = true;

                    if(extension.HasRaisedFloor && !extension.RaisedFloorHeightMm.EqualsWithEpsilon(0))
                        _hasRaisedFloor = true;

                    // A room with RoomArea above 50000 is reported and left out; a room of exactly
                    // 50000 is still accepted.
                    if (fireRoom.RoomArea > 50000)
                    {
                        _messageBox.Show(string.Format(OpsCoreLocalizationDictionary.Помещение__0__ИмеетСлишкомБольшуюПлощадь_ПроизвестиАвтоматическуюУстановкуИзвещателейНевозможно.GetLocalizedString(), fireRoom.RoomName), PlatformLocalizationDictionary.Сообщение, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                        foundRooms.Add(fireRoom);
                }

                return foundRooms;
            }

            /// <summary>
            /// Uses the current selection when there is one; only an empty selection leads to the
            /// prompt, and a null prompt result becomes an empty array, so the caller never
            /// receives null.
            /// </summary>
            private GlobalId[] SelectRooms()
            {
                var rooms = _cadSelectionService.GetSelectedGlobalIds().ToArray();
                if (rooms.Length == 0)
                {
                    rooms = _acadServicesScaledSelection.SelectWoSet("\n" + OpsCoreLocalizationDictionary.УкажитеНаборПомещений.GetLocalizedString());
                }
                return rooms ?? Array.Empty<GlobalId>();
            }

            /// <summary>
            /// Returns positions, not a count: builds install data for _pointInstallMode, gets the
            /// offset from CalcOffset using the install data's OffsetDistance, asks the calculator
            /// for positions, and returns the same list after ConvertPointsToRoomCoords has been
            /// applied to it.
            /// </summary>
            private IReadOnlyList<EntityInstData> CalculateSensorCount(RoomRectZone rectZone, IRoomContour room, 
                bool doubleCover, IDbOpsFirePointSensor sensor, Quantizer quantizer)
            {
                IEntityToRectZoneInstallData installData = GetInstallData(rectZone, room, _pointInstallMode, sensor.FirePointSensorType);
                IReadOnlyList<EntityInstData> setPositions = _firePointEntityPositionCalculator.GetPositions(installData,
                    quantizer, doubleCover, CalcOffset(rectZone.Rect, installData.OffsetDistance));
                rectZone.ConvertPointsToRoomCoords(setPositions);
                return setPositions;
            }
        
            /// <summary>
            /// Creates one point sensor per position at the current level, links it to the room and
            /// saves it. The factory's property page flag is switched off for the batch and
            /// restored in finally, even if creation throws.
            /// </summary>
            private void SetSensorsOnPlan(IReadOnlyList<EntityInstData> setPositions, IAcadContour room, WoUgoData ugoData, int dbId, IAcadNet net)
            {                
                bool isShowProp = _woObjectFactory.IsShowPropPageOnCreate;
                _woObjectFactory.IsShowPropPageOnCreate = false;

                // The same scale is passed to CreateObject for every sensor of the batch.
                var scale = new Point3d(0, 0, 1);
                try
                {
                            foreach (var point in setPositions)
                            {
                                IOpsFirePointSensor fps = OpsModelFactory.CreateObject<IOpsFirePointSensor>(ugoData, net,
                                    new Point3d(point.Position), point.EntityAngle, scale);
                                Guard.ThrowIf.Variable.IsNull(fps,nameof(fps));
                                // Each sensor gets the record id, then OpsReplaceChanger is
                                // applied with its Db, then it is added as a slave of the room,
                                // which is how GetDeviceToDelete finds it on the next run.
                                fps.DbId = dbId;                                
                                new OpsReplaceChanger(fps).Change(fps.Db);
                                ((IAcadMasterSlaveObject)room).AddSlave((IAcadMasterSlaveObject)fps);
                                // Height and install place come from the current level, while
                                // ZoneRadius comes from the calculated position.
                                fps.MountingHeightMm = GetHeight();
                                fps.InstalationPlace = _pointInstallMode;
                                fps.ZoneRadius = point.ZoneRadius;
                                // Only raised-ceiling sensors change layer, to the layer named
                                // after the sensor's runtime type with "_CEIL" appended, and only
                                // if the settings return such a layer.
                                if (_pointInstallMode == OpsFpsInstPlace.OnFakeCeil)
                                {
                                    var layer = _settingsService.LayerSettings.GetLayer(fps.GetType().Name + "_CEIL");
                                    if (layer != null)
                                        _acadLayerService.SetObjectLayer(fps as AcadNode, layer);
                                }

                                fps.Save();
                            }
                }
                finally
                {
                    _woObjectFactory.IsShowPropPageOnCreate = isShowProp;
                }
            }

            /// <summary>
            /// Maps the current level to the height CalculateHeights stored, so it only gives the
            /// right value after CalculateHeights has run for the same room.
            /// </summary>
            private double GetHeight()
            {
                switch (_pointInstallMode)
                {
                    case OpsFpsInstPlace.OnFloor:
                        return _sensorHeight;
                    case OpsFpsInstPlace.OnFakeCeil:
                        return _sensorHeightCeilHeight;
                    case OpsFpsInstPlace.OnFakeFloor:
                        return _sensorRaisedFloorHeight;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            /// <summary>
            /// All three heights are reset first so a room without raised levels does not inherit
            /// values from the previous room. A 3000 mm room with a 400 mm raised ceiling and a 300
            /// mm raised floor gives main 2600, raised ceiling 3000 and raised floor 300; with no
            /// raised ceiling the main height is 3000 and the ceiling height stays 0.
            /// </summary>
            private void CalculateHeights(IRoomContour contour)
            {
                _sensorHeight = _sensorRaisedFloorHeight = _sensorHeightCeilHeight = 0;
                var extension = contour.GetExtension<OpsRoomExtension>();
                if (!extension.HasRaisedCeil)
                {
                    _sensorHeight = contour.RoomHeightMm;
                }
                else
                {
                    _sensorHeight = contour.RoomHeightMm - extension.RaisedCeilHeightMm;
                    _sensorHeightCeilHeight = contour.RoomHeightMm;
                }

                if (extension.HasRaisedFloor)
                {
                    _sensorRaisedFloorHeight = extension.RaisedFloorHeightMm;
                }
            }

            /// <summary>
            /// Places linear sensors in one room: checks for rectangles before deleting anything,
            /// deletes old sensors, lays out every rectangle that needs coverage, sorts the
            /// rectangles, places the pairs, and saves the room once.
            /// </summary>
            private void InstallLinearSensorToContour(IRoomContour contour,
                DbOpsFireLinearSensor dbLinearSensor, WoUgoData senderUgoData, WoUgoData receiverUgoData, Quantizer quantizer)
            {
                ReadOnlyList<RoomRectZone> rects = contour.GetContourRects();
                if (rects.Count == 0)
                    throw new NoRectInRoomException(contour);

                DetachAllFpsFromRoom(contour);

                List<RoomRect<LinearSensorCoord>> resPositions = new List<RoomRect<LinearSensorCoord>>();
                // Double cover here depends only on the PowerAndLineInputModule address type,
                // unlike the point path, which uses GetNeedFpsCount.
                var doubleCover = dbLinearSensor.AddressType == OpsAddressAnnunciatorTypeEnum.PowerAndLineInputModule;
                foreach (var rectZone in rects)
                {
                    var rect = rectZone.Rect;
                    // Main-level install data with the FiShortCircuitSensor type is used here only
                    // to ask whether the rectangle needs any sensor; a result of 0 skips the
                    // rectangle.
                    var instalData = GetInstallData(rectZone, contour, OpsFpsInstPlace.OnFloor,
                        Prisarix.OPS.Db.Enums.OpsFirePointSensorTypeEnum.FiShortCircuitSensor);

                    if (instalData.GetPointEntitiesToCoverZone() == 0)
                    {
                        continue;
                    }

                    // DbDistanceSenderReceiver is passed as the maximum length of one
                    // sender-receiver pair.
                    IReadOnlyList<LinearSensorCoord> resPos = GetLinearSensorsToRect(rectZone, contour, dbLinearSensor.DbDistanceSenderReceiver, doubleCover, dbLinearSensor, quantizer);
                resPositions.Add(new RoomRect<LinearSensorCoord>
                {
                    EntityDataList = resPos,
                    RoomArea = rect.Hsize*rect.Wsize,
                });
                }
                // As in InstallFps, placement follows RoomRectComparer's order of rectangles.
                CollectionUtills.InsertionSort(resPositions,  new RoomRectComparer<LinearSensorCoord>());
                foreach (RoomRect<LinearSensorCoord> roomRect in resPositions)
                {
                    Guard.ThrowIf.Variable.IsNull(roomRect, nameof(roomRect));
                    // Each rectangle's pairs are created through SetLinearSensorsOnPlan, which
                    // opens its own net.
                    SetLinearSensorsOnPlan(roomRect.EntityDataList, contour, dbLinearSensor, senderUgoData, receiverUgoData);
                }
                contour.Save();
            }

            /// <summary>
            /// Both Ugo lookups run even when the first fails, so the second dialog or message can
            /// still appear; the result is true only when both succeed.
            /// </summary>
            private bool SelectLinearUgo(out WoUgoData senderUgoData, out WoUgoData receiverUgoData)
            {
                string ugoName = _opsAppSettingService.SensorInstData.SenderUgoName;
                bool showUgoBase = GetUgoData(out senderUgoData, ugoName,
                    OpsModelFactory.GetImplType<IOpsLinearSensorSender>(),
                    OpsCoreLocalizationDictionary.ВыборУГОИсточникаЛинейногоПожарногоИзвещателя.GetLocalizedString(),
                    true);

                string ugoName2 = _opsAppSettingService.SensorInstData.ReceiverUgoName;
                bool showUgoBase2 = GetUgoData(out receiverUgoData, ugoName2,
                    OpsModelFactory.GetImplType<IOpsLinearSensorReceiver>(),
                    OpsCoreLocalizationDictionary.ВыборУГОПриемникаЛинейногоПожарногоИзвещателя.GetLocalizedString(),
                    true);

                return showUgoBase && showUgoBase2;
            }

            private bool CheckLinearSensor(DbOpsFireLinearSensor dbLinearSensor)
            {
                // EqualsWithEpsilon is called with its default tolerance; a zero distance shows a
                // message and stops the linear run.
                if (dbLinearSensor.DbDistanceSenderReceiver.EqualsWithEpsilon(0))
                {
                    _messageBox.Show(OpsCoreLocalizationDictionary.НеверноеЗначениеРасстояниеМеждуИсточникомИПриемником.GetLocalizedString());
                    return false;
                }

                return true;
            }
            
            /// <summary>
            /// Resolves Ugo data for a device type. With an empty name the ShowUgoBase dialog
            /// opens, titled formTitle and filtered by the type id from _ugoTypes, and cancelling
            /// returns false; with a name, the data is looked up by name, and a failed lookup shows
            /// the name in a message and returns false. The out value is set to a new WoUgoData
            /// first, so it is assigned even on the early return.
            /// </summary>
            private bool GetUgoData(out WoUgoData senderUgoData, string ugoName,
                Type type, string formTitle, bool setForEmptyString)
            {
                senderUgoData = new WoUgoData();
                if (string.IsNullOrEmpty(ugoName))
                {
                    if (!setForEmptyString)
                    {
                        return false;
                    }

                    if (!_ugoBaseComponent.ShowUgoBase(out senderUgoData, _ugoTypes.GetTypeId(type), formTitle))
                    {
                        return false;
                    }
                }
                else if (_woUgoManager.GetUgoData(ugoName, out senderUgoData) != ErrCode.Success)
                {
                    _messageBox.Show(
                        string.Format(OpsCoreLocalizationDictionary.НеНайденЭлемент__0_.GetLocalizedString(), ugoName));
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Lays out sender and receiver pairs in one rectangle. The layout is computed twice,
            /// with the sides as given and swapped, and the one with fewer pairs wins, ties going
            /// to the unswapped one; 3 pairs against 2, for example, picks the swapped layout, adds
            /// π/2 to the rotation and swaps X and Y of every point. The points are then rotated by
            /// the rectangle's edge angle and moved to its start vertex.
            /// </summary>
            private IReadOnlyList<LinearSensorCoord> GetLinearSensorsToRect(RoomRectZone rectZone,IRoomContour room, 
                double sensorMaxLength, bool doubleCover, IDbOpsFireLinearSensor dbLinearSensor, Quantizer quantizer)
            {
                AcadCountourRect rect = rectZone.Rect;
                // Angle of the edge from vertex 1 to vertex 2 against the X axis; a negative Y of
                // that edge turns it into a negative angle.
                var newPoint = rect.Vertecies[2] - rect.Vertecies[1];
                double angle = MathUtils.AngleBetweenVectors(new Point3d(1, 0, 0), rect.Vertecies[2] - rect.Vertecies[1]);
                if (newPoint.Y < 0)
                {
                    angle *= -1;
                }
                // Computed the same way as angle, and kept separately because the swapped layout
                // adds π/2 to it.
                var sensorRotation = GetSensorRotation(rect);

                var installData = GetInstallData(rectZone, room, OpsFpsInstPlace.OnFloor,
                    Prisarix.OPS.Db.Enums.OpsFirePointSensorTypeEnum.FiShortCircuitSensor);
                // Twin mode is on for double cover or when the rectangle needs two point entities.
                var generator = new OpsLinearFirePointCoordinateGenerator(quantizer, dbLinearSensor.FireSensorType, GetTwinMode(installData, doubleCover));
                IReadOnlyList<LinearSensorCoord> posVert = generator.GetPoints(installData, sensorMaxLength);

                installData = GetInstallData(rectZone, room, OpsFpsInstPlace.OnFloor,
                    Prisarix.OPS.Db.Enums.OpsFirePointSensorTypeEnum.FiShortCircuitSensor, true);
                var flippedGenerator = new OpsLinearFirePointCoordinateGenerator(quantizer, dbLinearSensor.FireSensorType, GetTwinMode(installData, doubleCover));
                IReadOnlyList<LinearSensorCoord> horizontalPos = flippedGenerator.GetPoints(installData, sensorMaxLength);
                
                IReadOnlyList<LinearSensorCoord> resPos;
                bool flipSensorCoords = false;
                if (posVert.Count <= horizontalPos.Count)
                {
                    resPos = posVert;
                }
                else
                {
                    resPos = horizontalPos;
                    sensorRotation += Math.PI / 2;
                    flipSensorCoords = true;
                }

                if (flipSensorCoords)
                    resPos = FlipSensorCoords(resPos);

                // The start vertex depends on the rectangle's winding: vertex 1 when
                // IsNotClockwise, otherwise vertex 0.
                Point3d pos0 = rect.IsNotClockwise ? rect.Vertecies[1] : rect.Vertecies[0];
                // Entries are changed in place: each endpoint is rotated around the Z axis by
                // angle and then shifted by pos0, and every pair gets the same rotation. With
                // angle 0 and pos0 (1000, 2000, 0), a point (500, 0, 0) ends at (1500, 2000, 0).
                foreach (LinearSensorCoord linearSensorCoord in resPos)
                {
                    linearSensorCoord.FirstC1 = linearSensorCoord.FirstC1.GetRotated(new Point3d(0, 0, 1), angle);
                    linearSensorCoord.FirstC1 = pos0 + linearSensorCoord.FirstC1;
                    linearSensorCoord.FirstC2 = linearSensorCoord.FirstC2.GetRotated(new Point3d(0, 0, 1), angle);
                    linearSensorCoord.FirstC2 = pos0 + linearSensorCoord.FirstC2;
                    linearSensorCoord.Angle = sensorRotation;
                }

                return resPos;
            }

            /// <summary>
            /// Builds new coordinates with X and Y swapped and Z set to 0, so (2, 5, 7) becomes (5,
            /// 2, 0); only the two endpoints are copied, and the caller sets Angle afterwards.
            /// </summary>
            private IReadOnlyList<LinearSensorCoord> FlipSensorCoords(IReadOnlyList<LinearSensorCoord> resPos)
            {
                List<LinearSensorCoord> resComplex = new List<LinearSensorCoord>();
                foreach (LinearSensorCoord linearSensorCoord in resPos)
                {
                    Point3d firstC1 = new Point3d(linearSensorCoord.FirstC1.Y, linearSensorCoord.FirstC1.X, 0.0);
                    Point3d firstC2 = new Point3d(linearSensorCoord.FirstC2.Y, linearSensorCoord.FirstC2.X, 0.0);
                    LinearSensorCoord item = new LinearSensorCoord(firstC1, firstC2);
                    resComplex.Add(item);
                }
                return resComplex;
            }

            /// <summary>
            /// True for double cover or when GetPointEntitiesToCoverZone returns 2.
            /// </summary>
            private bool GetTwinMode(IEntityToRectZoneInstallData installData, bool doubleCover)
            {
                if (doubleCover)
                {
                    return true;
                }
                if (installData.GetPointEntitiesToCoverZone() == 2)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Signed angle of the edge from vertex 1 to vertex 2 against the X axis, taking its
            /// sign from the edge's Y.
            /// </summary>
            private double GetSensorRotation(AcadCountourRect contourRect)
            {

                var newPoint = contourRect.Vertecies[2] - contourRect.Vertecies[1];
                double angle = MathUtils.AngleBetweenVectors(new Point3d(1, 0, 0), contourRect.Vertecies[2] - contourRect.Vertecies[1]);
                if (newPoint.Y < 0)
                {
                    angle *= -1;
                }
                
                return angle;
            }

            /// <summary>
            /// Creates one complex per coordinate pair at a fixed height below the room ceiling:
            /// RoomHeightMm minus OpsSettingFields.LinearFireSensorCeilDistance. A new net is made
            /// for each call, and the property page flag is restored in finally.
            /// </summary>
            private void SetLinearSensorsOnPlan(IReadOnlyList<LinearSensorCoord> resPos, IRoomContour room, 
                DbOpsFireLinearSensor dbLinearSensor, WoUgoData senderUgoData, WoUgoData receiverUgoData)
            {
                bool showPropPage = _woObjectFactory.IsShowPropPageOnCreate;
                _woObjectFactory.IsShowPropPageOnCreate = false;
                IAcadNet net = _netFactory.NewNet();
                try
                {
                    foreach (LinearSensorCoord resCalc in resPos)
                    {
                        LinearSensorCoord res = resCalc;

                        var createLinearSensor = CreateLinearSensor(
                            room, net,
                            res.FirstC1, res.FirstC2,
                            room.RoomHeightMm - OpsSettingFields.LinearFireSensorCeilDistance,
                            res.Angle,
                            dbLinearSensor, senderUgoData, receiverUgoData);
                        // A null complex, from any failed step in CreateLinearSensor, is skipped
                        // without a message.
                        createLinearSensor?.Save();
                    }
                }
                finally
                {
                    _woObjectFactory.IsShowPropPageOnCreate = showPropPage;
                }
            }

            /// <summary>
            /// Creates the sender, then the receiver, then joins them. Returns null as soon as a
            /// type cannot be resolved or a node cannot be created, and adds the complex to the
            /// room's slaves only when CreateFpsComplex returns one.
            /// </summary>
            private IOpsLinearFpsComplex CreateLinearSensor(IAcadContour room, IAcadNet net, Point3d pos1,
                Point3d pos2,
                double height, double angle, DbOpsFireLinearSensor dbLinearSensor, WoUgoData senderUgoData, WoUgoData receiverUgoData)
            {
                Type senderType = OpsModelFactory.NewT<IOpsLinearSensorSender>();
                if (senderType == null)
                {
                    return null;
                }
                            
                Type receiverType = OpsModelFactory.NewT<IOpsLinearSensorReceiver>();
                if (receiverType == null)
                {
                    return null;
                }
                
                IAcadNode senderNode = CreateLinearObj(net, pos1, senderUgoData, senderType, angle, height, dbLinearSensor);
                if (senderNode == null)
                {
                    return null;
                }
                
                IAcadNode receiverNode = CreateLinearObj(net, pos2, receiverUgoData, receiverType, angle, height, dbLinearSensor);
                if (receiverNode == null)
                {
                    return null;
                }

                // The complex is built from the AcIds of the two nodes just created.
                IOpsLinearFpsComplex resComplex = _opsDeviceCreator.CreateFpsComplex(senderNode.AcId, receiverNode.AcId);

                if (resComplex != null)
                {
                    ((IAcadMasterSlaveObject)room).AddSlave(resComplex as IAcadMasterSlaveObject);
                }

                return resComplex;
            }

            /// <summary>
            /// Creates one node of the given type at position, with the record's id and the
            /// mounting height; returns null when the factory result is not an IOpsDevice.
            /// </summary>
            private IAcadNode CreateLinearObj(IAcadNet net, Point3d position, WoUgoData ugoData, Type devType,
                double angle, double height, DbOpsFireLinearSensor dbLinearSensor)
            {
                Point3d scale = new Point3d(0.0, 0.0, 1.0);
                var iOpsDevice = _woObjectFactory.CreateObject(net, ugoData, devType, position, angle, scale) as IOpsDevice;
                if (iOpsDevice == null)
                {
                    return null;
                }
                // DbId is set before Load and MountingHeightMm after it; then OpsReplaceChanger
                // runs and the device is saved.
                iOpsDevice.DbId = dbLinearSensor.DbId;                
                iOpsDevice.Load();
                iOpsDevice.MountingHeightMm = height;
                new OpsReplaceChanger(iOpsDevice).Change(iOpsDevice.Db);
                iOpsDevice.Save();
                return iOpsDevice as IAcadNode;
            }

            /// <summary>
            /// Удаляет все пожарные извещатели, связанные с помещением.
            /// </summary>
            /// <param name="room">Помещение.</param>
            private void DetachAllFpsFromRoom(IAcadContour room)
            {
                // The list is collected completely before any Delete call, so nothing is deleted
                // while SlaveList is being enumerated.
                var deviceList = GetDeviceToDelete(room);
                foreach (var device in deviceList)
                {
                    device.Delete();
                }
            }

            /// <summary>
            /// Возвращает список извещателей помещения для удаления.
            /// </summary>
            /// <param name="room">Помещение.</param>
            /// <returns>Список извещателей для удаления.</returns>
            private IReadOnlyList<IAcadObject> GetDeviceToDelete(IAcadContour room)
            {
                // Only linear complexes and point sensors are collected; other slaves of the room
                // stay.
                List<IAcadObject> delList = new List<IAcadObject>();
                foreach (AcadObjectRef link in ((IAcadMasterSlaveObject)room).SlaveList)
                {
                    var device = link.RefObject;
                    
                    if (device is IOpsLinearFpsComplex || device is IOpsFirePointSensor)
                    {
                        delList.Add(link.RefObject);
                    }
                }

                return delList;
            }
        }
    }
}
