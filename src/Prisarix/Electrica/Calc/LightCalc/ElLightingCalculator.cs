/*
 * Runs the lighting calculation for a room contour and installs the chosen fixtures.
 * PrepareCalculationData reads the room's ElRoomExtension and settings, clamps the mounting height
 * and runs an initial calculation. It then lays out fixture positions for every rectangular area
 * and sums per-area recommendations into room totals. The result form and the batch command then
 * work through the ILightCalcMgr members on the same _roomData, _roomContour and
 * _currentCalculationResult, so PrepareCalculationData must run first. Index arguments use one
 * convention: 0 means the whole room and n > 0 means RectList[n - 1].
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.Extensions;

#endregion

namespace Prisarix.Electrica.Calc.LightCalc {
    /// <summary>
    /// One instance holds the state of a single room at a time; each PrepareCalculationData call
    /// replaces it, so the batch command handles its rooms strictly one after another.
    /// </summary>
    public sealed class ElLightingCalculator : ILightCalcMgr {
        private readonly Prisarix.Acad.IScaledSelectionService _acadServicesScaledSelection;
        private readonly IWsLightCalculator _lightCalc;
        private readonly ILightInstaller _lightInstaller;
        private readonly Prisarix.Acad.IUgoBaseComponent _ugoBaseComponent;
        private readonly Prisarix.Acad.IUgoTypes _ugoTypes;
        private readonly Prisarix.Platform.FormExtension.IDialogStack _dialogStack;
        private readonly IMessageBox _messageBox;
        /// <summary>
        /// Created once and reused for every room this instance prepares; SetSettings and
        /// EditSetting are both applied to it in PrepareCalculationData.
        /// </summary>
        private readonly LightCalcSettings _lightCalcSetting = new LightCalcSettings();
        private Prisarix.Electrica.CwCalculationResult _currentCalculationResult;

        /// <summary>
        /// Keeps the parameters of its latest CalcLightingPositionInRoom call, which the installer
        /// receives through LightCoordCalcParams.
        /// </summary>
        private readonly LightCoordCalc _coordCalculator = new LightCoordCalc();
        /// <summary>
        /// Exports the current result's data object from the active source for DbElBoard and casts
        /// it, giving null when the exported object is not a DbElLighting; reading it needs
        /// _currentCalculationResult to be non-null, since its LightingDataObject is dereferenced.
        /// </summary>
        private Prisarix.ObjectLib.ESN.Db.DbImpl.DbElLighting CurrentDbElLighting =>
            ((IItemObject)Prisarix.Data.AddIn.GetActiveSource(typeof(DbElBoard)).ExportSelectedObject(_currentCalculationResult.LightingDataObject)).Object as DbElLighting;

        /// <summary>
        /// Reflects whichever rectangle was laid out last, so it must be read right after the
        /// coordinate pass for the rectangle or record being installed.
        /// </summary>
        private LightCoordCalcParams LightCoordCalcParams => _coordCalculator.LastCalcParams;

        private readonly Prisarix.Acad.Interop.NativeComponent.IWoUgoManager _woUgoManager;
        private Prisarix.SCS.ElLumRoomData _roomData;
        private Prisarix.CAE.RoomsAndFloors.RoomContour _roomContour;

        /// <summary>
        /// Every dependency is required; each null check throws before any field is assigned.
        /// </summary>
        public ElLightingCalculator([NotNull] IWsLightCalculator lightCalculator, [NotNull] Prisarix.Acad.IUgoBaseComponent ugoBaseComponent,
                                    [NotNull] Prisarix.Acad.IUgoTypes ugoTypes, [NotNull] ILightInstaller lightInstaller, [NotNull] Prisarix.Acad.Interop.NativeComponent.IWoUgoManager woUgoManager,
                                    [NotNull] Prisarix.Acad.IScaledSelectionService acadServicesScaledSelection, [NotNull] IMessageBox messageBox,
                                    [NotNull] Prisarix.Platform.FormExtension.IDialogStack dialogStack) {
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(lightCalculator, nameof(lightCalculator));
            Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
            Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));
            Guard.ThrowIf.Argument.IsNull(lightInstaller, nameof(lightInstaller));
            Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
            Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
            _lightCalc               = lightCalculator;
            _ugoBaseComponent        = ugoBaseComponent;
            _ugoTypes                = ugoTypes;
            _lightInstaller          = lightInstaller;
            _woUgoManager            = woUgoManager;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _messageBox              = messageBox;
            _dialogStack             = dialogStack;
        }



        /// <summary>
        /// Подготовка данных для расчета,
        /// в процессе происходит ряд взаимодействий с пользователем 
        /// для уточнения различных параметров
        /// </summary>
        /// <param name="roomContour"></param>
        /// <returns></returns>
        private bool PrepareCalculationData(Prisarix.CAE.RoomsAndFloors.RoomContour roomContour) {
            // Stored first because the later steps and the interface members read _roomContour
            // rather than the argument.
            _roomContour = roomContour;
            var lightingData = roomContour.GetExtension<ElRoomExtension>();
            // A room without the electrical extension throws here instead of returning false.
            Guard.ThrowIf.Variable.IsNull(lightingData, nameof(lightingData));
            // A room with no rectangular areas stops before any settings are applied; the form
            // path turns false into a warning and the batch path counts it as a failed room.
            if (roomContour.CountourRectArray.Count == 0)
                return false;
            _roomData = new ElLumRoomData(lightingData);
            // Settings are loaded into the room data before EditSetting runs on that same data.
            _lightCalcSetting.SetSettings(roomContour, _roomData);
            _lightCalcSetting.EditSetting(roomContour, _roomData);
            _roomData.CopyRectsFromRoom(roomContour);
            // Clamps the mounting height: if the work surface is at or above it, the fixtures move
            // to room height. Example: work surface 800, mount 700, room 3000 gives mount 3000.
            if (lightingData.WorkSurfaceHeightMm >= _roomData.LumRoomData.LightingMountHeightMm)
                _roomData.LumRoomData.LightingMountHeightMm = _roomContour.RoomHeightMm;
            // Caps the mounting height at room height. Example: room 2700 with mount 3200 gives
            // mount 2700.
            if (_roomContour.RoomHeightMm < _roomData.LumRoomData.LightingMountHeightMm)
                _roomData.LumRoomData.LightingMountHeightMm = _roomContour.RoomHeightMm;

            // Copied after the clamps, which compared against the extension's work surface height.
            _roomData.LumRoomData.WorkSurfaceHeightMm = lightingData.WorkSurfaceHeightMm;
            // Persists the edited settings on the contour before any calculation runs.
            roomContour.Save();

            // The fixture list is loaded before the first whole-room calculation so that
            // calculation uses the current mode and series.
            _lightCalc.LightingList = GetLightingListFromDb();
            _lightCalc.GetLightingNumbers(_roomData);

            // Fills coordinates, recommended counts and room totals for every rectangle so the
            // form opens with complete results.
            CalculateAllLightParamsForAllRects(_roomData);

            return true;
        }


        /// <summary>
        /// Открытие окна расчета,
        /// предварительно рассчитываются данные для отображения
        /// </summary>
        /// <param name="roomContour"></param>
        internal void ShowCalculateLightingForm(Prisarix.CAE.RoomsAndFloors.RoomContour roomContour) {
            // False here only means the room has no rectangular areas, so the warning names the
            // room and points to the split command.
            if (!PrepareCalculationData(roomContour)) {
                _messageBox.Show(string.Format(ElectricaCalcLocalizationDictionary.Помещение__0__НеРазбитоНаПрямоугольныеОбласти_РазбитьПомещениеМожноЧерезКоманду_РазбитьПомещение_КонтекстногоМеню.GetLocalizedString(), roomContour.RoomName), PlatformLocalizationDictionary.Внимание, MessageBoxButton.OK,
                                 MessageBoxImage.Warning);
                return;
            }
            ShowResultsFrom(_roomData);
        }

        private void ShowResultsFrom(Prisarix.SCS.ElLumRoomData roomData) {
            // Если в помещении нет прямоугольных областей,
            // даже информацию о результате расчета показывать не нужно
            if (roomData.RectList.Count == 0) {
                return;
            }

            // При закрытии расчета светильников не должны распознаться,
            // т.к. мы это знаем
            try {
                // Unloading stays off for the dialog and the save after it; the finally block
                // turns it back on even if either throws.
                DataSourceUnloadSettings.IsUnloadEnabled = false;

                using (var form = new ElLightCalcResultForm()) {
                    // The form is handed this instance along with the same room data the interface
                    // members below operate on.
                    form.SetData(roomData, this);
                    form.ShowDialogOnOwner(_dialogStack);
                }
                // Saves the contour after the dialog closes so settings changed during the session
                // are kept.
                _roomContour.Save();
            }
            finally {
                DataSourceUnloadSettings.IsUnloadEnabled = true;
            }
        }

        /// <summary>
        /// In selection-tab mode the list holds just the chosen fixture, or is empty when none is
        /// set or its id is not positive; otherwise it holds every DbElLighting in the source,
        /// narrowed to the room's series when one is set.
        /// </summary>
        private List<Prisarix.Data.IDataObject> GetLightingListFromDb() {
            if (_roomData.LumRoomData.CalcMode == Prisarix.ObjectLib.ESN.LumRoomData.ElLumLtCalcMode.ElLtByLightingSelectionTab) {
                if ((_roomData.Lighting == null) || (_roomData.LumRoomData.LightingDbId <= 0))
                    return new List<Prisarix.Data.IDataObject>();
                return new List<Prisarix.Data.IDataObject>() {_roomData.LightingDataObject};
            }
            var list = _roomData.LightingDataSource.DataTypedSources[typeof(DbElLighting)].DataObjects;
            bool FilterFunc(Prisarix.Data.IDataObject dataObj) {
                var dbLighting = ((IItemObject)dataObj).Object as DbElLighting;
                // Objects that are not DbElLighting never enter the list.
                if (dbLighting == null)
                    return false;
                // An empty series disables the filter, so every fixture of the source is a
                // candidate.
                if (string.IsNullOrEmpty(_roomData.LightingSeria))
                    return true;
                return dbLighting.DbSeries == _roomData.LightingSeria;
            }
            return list.Where(FilterFunc).ToList();
        }


        /// <summary>
        /// Рассчитать освещение для выделенных помещений,
        /// отобранными по размерам помещения, среди выделенных
        /// </summary>
        public void CalculateLightingForSelectionByRoomParams(Prisarix.CAE.RoomsAndFloors.IRoomContour contour) {
            // The given contour acts as a template: its calculation parameters and fixture symbol
            // are applied to every room the user selects afterwards.
            var lightingData = contour.GetExtension<Prisarix.ObjectLib.ESN.ElContours.ElRoomExtension>();
            Prisarix.Acad.WoUgoData ugoData;
            Guard.ThrowIf.Variable.IsNull(lightingData, nameof(lightingData));
            Prisarix.Acad.GlobalId ugoId;
            // Reuses the symbol of a fixture already placed in the template room, copying its view
            // to the database; otherwise the symbol base is opened for the room's LightingDbId,
            // and declining it ends the command.
            if (!FindRoomLightingUgo(contour, out ugoData, out ugoId)) {
                if (!_ugoBaseComponent.ShowUgoBase(out ugoData, _ugoTypes.GetTypeId(typeof(ElLighting)), typeof(DbElLighting), lightingData.LumRoomData.LightingDbId, true)) {
                    return;
                }
            } else {
                _woUgoManager.CopyUgoViewToDb(ugoId, string.Empty);
            }

            var net = ((INetObject)contour).Net;
            // Repeats selection until the user cancels or selects nothing; each pass processes one
            // selection set and warns at most once.
            while (true) {
                var globalIds = _acadServicesScaledSelection.SelectWoSet("\n" + ElectricaCalcLocalizationDictionary.ВыделитеПомещения_.GetLocalizedString());
                if (globalIds == null) {
                    return;
                }
                if (globalIds.Length == 0) {
                    return;
                }
                // Non-room objects are dropped; a selection with no rooms ends the command.
                var roomList = globalIds.Select(globalId => net.OpenObject(globalId))
                                        .OfType<RoomContour>()
                                        .ToList();
                if (roomList.Count == 0)
                    return;
                // Compound &= evaluates its right side every time, so every room is still
                // calculated and installed after an earlier room fails.
                var isSuccessCalc = true;
                foreach (var room in roomList) {
                    var destination = room.GetExtension<Prisarix.ObjectLib.ESN.ElContours.ElRoomExtension>();
                    Guard.ThrowIf.Variable.IsNull(destination, nameof(destination));
                    // Parameters are copied before calculating; a room without rectangles gets no
                    // copy and then fails in PrepareCalculationData, which counts as a failure.
                    CopyCalcParamsFromRoomToRoom(lightingData, destination);
                    isSuccessCalc &= CalculateAndInstallLightingForRoom(destination, ugoData);
                }
                if (!isSuccessCalc)
                    _messageBox.Show(ElectricaCalcLocalizationDictionary.ВНекоторыхПомещенияхНеУдалосьРазместитьСветильники.GetLocalizedString(), CaeProjectLocalizationDictionary.OperationCompleted.GetLocalizedString(),
                                     MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Поиск UGО в помещении, которое было добавленно для расчета освещенности
        /// </summary>
        /// <param name="contour"></param>
        /// <param name="ugoData"></param>
        /// <param name="ugoId"></param>
        /// <returns></returns>
        private bool FindRoomLightingUgo(Prisarix.Acad.Ifaces.Contours.IAreaContour contour, out Prisarix.Acad.WoUgoData ugoData, out Prisarix.Acad.GlobalId ugoId) {
            // Defaults are set first so every false return leaves both outputs at their default
            // values.
            ugoId   = default(GlobalId);
            ugoData = default(WoUgoData);
            var lightingList = ((INetObject)contour).Net.ModelAreaData.GetObjectsInsideArea<ElLighting>(contour, true);
            if (lightingList.Count == 0)
                return false;
            foreach (var lighting in lightingList) {
                if (lighting == null) continue; //такого быть не может, но если вдруг случится исключения не будет

                var lightingData = contour.GetExtension<Prisarix.ObjectLib.ESN.ElContours.ElRoomExtension>();

                // Only fixtures whose DbId matches the room's LightingDbId qualify; the first
                // match decides the result.
                if (lighting.DbId != lightingData.LumRoomData.LightingDbId)
                    continue;
                ugoId = lighting.UgoId;
                // ugoId is already set when this returns false because GetWoUgoData did not report
                // sOK.
                return _woUgoManager.GetWoUgoData(lighting.AcId, out ugoData) == Prisarix.Acad.ErrCode.sOK;
            }
            return false;
        }


        /// <summary>
        /// Копирование параметров расчета,
        /// для выбранных помещений
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        private void CopyCalcParamsFromRoomToRoom(Prisarix.ObjectLib.ESN.ElContours.ElRoomExtension source, Prisarix.ObjectLib.ESN.ElContours.ElRoomExtension destination) {
            // A room without rectangular areas is left with its own parameters.
            if (destination.Contour.CountourRectArray.Count == 0)
                return;
            source.CopyLightingParamsToRoom(destination);
        }

        /// <summary>
        /// Расчет и установит освещения для помещения,
        /// без показа формы с результатами
        /// </summary>
        /// <param name="lightingData"></param>
        private bool CalculateAndInstallLightingForRoom(Prisarix.ObjectLib.ESN.ElContours.ElRoomExtension lightingData, WoUgoData lightingUgo) {
            // Runs the full preparation for this room, including the settings steps, replacing the
            // previous room's state.
            if (!PrepareCalculationData(lightingData.Contour)) {
                return false;
            }

            ((ILightCalcMgr)this).Calculate(lightingData.LumRoomData.CalculationType, 0);
            // After the whole-room calculation with the room's own calculation type, the record
            // for the room's fixture is looked up in TotalCalcList; no record counts as a failure.
            var calcRecord = _roomData.TotalCalcList.Find(record => record.Lighting.DbId == lightingData.LumRoomData.LightingDbId);
            if (calcRecord == null) return false;

            // The same position is then used as the record index inside each rectangle's CalcList.
            int curentlResultIndex = _roomData.TotalCalcList.IndexOf(calcRecord);
            // With index 0 this passes when any rectangle has a positive fixture count for that
            // record.
            if (!((ILightCalcMgr)this).IsEnableLightingInstall(0, curentlResultIndex)) {
                return false;
            }
            // Every rectangle's current positions must lie inside its bounds, or the room counts
            // as failed.
            if (!CheckLightingCoordsForAllRoom())
                return false;
            // Lays out this record in every rectangle so the installer gets positions and
            // LightCoordCalcParams for it.
            CalculateAllLightParamsForRecord(0, curentlResultIndex);

            // Installs with the room's own count type and the symbol chosen at the start of the
            // batch.
            _lightInstaller.InstallLightingsForRoom(_roomContour, calcRecord.Lighting as DbElLighting, _roomData, LightCoordCalcParams, lightingData.LumRoomData.LightingCountType, lightingUgo);
            return true;
        }

        #region ILightingCalculator Implementation

        /// <summary>
        /// Lumen mode calculates the whole room or one rectangle. Point-count mode calculates the
        /// chosen rectangle, or the only one when selectedRect is 0 and there is exactly one; with
        /// several rectangles and selectedRect 0 it only refreshes coordinates.
        /// </summary>
        void ILightCalcMgr.Calculate(Prisarix.ObjectLib.ESN.LumRoomData.CalculationType calculationType, int selectedRect) {
            // Reloaded on every call so a changed mode or series takes effect.
            _lightCalc.LightingList = GetLightingListFromDb();
            if (calculationType == Prisarix.ObjectLib.ESN.LumRoomData.CalculationType.CtByLumen) {
                if (selectedRect == 0) {
                    _lightCalc.GetLightingNumbers(_roomData);
                } else if (selectedRect > 0) {
                    _lightCalc.GetLightingNumbers(_roomData, _roomData.RectList[selectedRect - 1]);
                }
            }
            if (calculationType == Prisarix.ObjectLib.ESN.LumRoomData.CalculationType.CtByLightPointCount) {
                if (selectedRect > 0) {
                    CalculateByLightingNumber(_roomData.RectList[selectedRect - 1]);
                } else if (_roomData.RectList.Count == 1) {
                    CalculateByLightingNumber(_roomData.RectList.FirstOrDefault());
                }
            }
            // Index 0 or below refreshes every rectangle and the totals; a positive index
            // refreshes only that rectangle and leaves the totals as they were.
            CalculateAllLightParamsForAllRecords(_roomData, selectedRect);
        }

        /// <summary>
        /// Returns an empty list before any room is prepared.
        /// </summary>
        List<string> ILightCalcMgr.GetRectList() {
            if (_roomData == null) return new List<string>();
            var list = new List<string>();
            // The whole-room entry is added only for several rectangles, so entry 0 maps to index
            // 0. Example: three rectangles give four entries; one rectangle gives one entry at
            // position 0.
            if (_roomData.RectList.Count != 1)
                list.Add(ElectricaCalcLocalizationDictionary.ВсяКомната.GetLocalizedString());
            for (int i = 0; i < _roomData.RectList.Count; i++) {
                list.Add(_roomContour.CountourRectArray[i]);
            }
            return list;
        }

        List<ElLightCalcResultRecord> ILightCalcMgr.GetResultRecords(int index) {
            // With a single rectangle the index is ignored, matching the list that has no
            // whole-room entry.
            if (_roomData.RectList.Count == 1) {
                return GetResultRecords(_roomData.RectList[0].CalcList);
            }

            // Index 0 returns the room totals; index n returns RectList[n - 1].
            return GetResultRecords(index == 0 ? _roomData.TotalCalcList : _roomData.RectList[index - 1].CalcList);
        }


        /// <summary>
        /// Установка светильников
        /// </summary>
        /// <param name="index">
        /// Номер помещения
        /// </param>
        /// <param name="lightRecordIndex">
        /// Выбранный тип светильников
        /// </param>
        /// <param name="lightingCount">Брать светильники по норме или вычисленные</param>
        /// <returns></returns>
        bool ILightCalcMgr.InstallLight(int index, int lightRecordIndex, Prisarix.ObjectLib.ESN.LumRoomData.LightingCountType lightingCount) {
            _currentCalculationResult = null;
            // For index 0 every rectangle runs the record, and the first with a positive count
            // supplies the current result. Example: rectangle 1 has count 0 and rectangle 2 has 4,
            // so rectangle 2's result selects the fixture.
            CalculateAllLightParamsForRecord(index, lightRecordIndex);
            if (index > 0) {
                var rectData = _roomData.RectList[index - 1];
                // A rectangle with no fixtures for this record returns false without a message.
                if (rectData.CalcList[lightRecordIndex].LightingNumber <= 0)
                    return false;
                if (!CheckLightingsCoords(rectData)) {
                    _messageBox.Show(ElectricaCalcLocalizationDictionary.НеУдалосьРазместитьСветильникиПриЗаданномРазмереПотолочнойПлитки_.GetLocalizedString(),
                                     CaeProjectLocalizationDictionary.OperationCompleted.GetLocalizedString(), MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
                // The contour rectangle is taken at the same zero-based position as its rectangle
                // data.
                var contourRect = _roomContour.GetContourRect(index - 1);
                return
                    _lightInstaller.InstallLightingsForRect(_roomContour, CurrentDbElLighting, _roomData, rectData, contourRect, LightCoordCalcParams, lightingCount);
            }
            // For the whole room a single rectangle with out-of-bounds positions blocks
            // installation in all of them.
            if (!CheckLightingCoordsForAllRoom()) {
                _messageBox.Show(ElectricaCalcLocalizationDictionary.НеУдалосьРазместитьСветильникиПриЗаданномРазмереПотолочнойПлитки_.GetLocalizedString(),
                                 CaeProjectLocalizationDictionary.OperationCompleted.GetLocalizedString(), MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            return _lightInstaller.InstallLightingsForRoom(_roomContour, CurrentDbElLighting, _roomData, LightCoordCalcParams, lightingCount);
        }

        #endregion

        #region Private Methods

        private bool CheckLightingCoordsForAllRoom() {
            // Select is lazy and All stops at the first false, so rectangles after a failing one
            // are not checked; an empty RectList yields true.
            return _roomData.RectList.Select(CheckLightingsCoords).All(isCoorectCoords => isCoorectCoords);
        }

        /// <summary>
        /// A position passes when 0 &lt;= X &lt;= A and 0 &lt;= Y &lt;= B, edges included. Example:
        /// with A = 6000, X = 6000 passes and X = 6000.1 fails; a rectangle with no positions
        /// passes.
        /// </summary>
        private bool CheckLightingsCoords(CwRoomRectData rectData) {
            if (rectData == null)
                return false;
            var width = rectData.A;
            var height = rectData.B;
            foreach (Point3d position in rectData.LightPositions) {
                if (position.X > width || position.X < 0)
                    return false;
                if (position.Y > height || position.Y < 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Расчитывает габаритные параметры по всем расчетам списка 
        /// </summary>
        private void CalculateAllLightParamsForRectData(CwRoomRectData rectData) {
            for (int i = 0; i < rectData.CalcList.Count; i++) {
                CalculateAllLightParamsForCalcRes(rectData, i);
            }
        }

        /// <summary>
        /// Расчитывает для выбранного расчета CalcResult -
        /// рекомендуемые габаритные параметры, координаты
        /// и рекомендуемую освещенность
        /// </summary>
        private void CalculateAllLightParamsForCalcRes(CwRoomRectData rectData, int lightRecordIndex) {
            var curCalc = rectData.CalcList[lightRecordIndex];
            // Results with no fixtures are skipped, so their recommended values stay as they were
            // and they cannot become the current result.
            if (curCalc.LightingNumber > 0) {
                CalculateCoordinate(rectData, curCalc);
            }
        }

        /// <summary>
        /// Index 0 runs the record in every rectangle; index n runs it only in RectList[n - 1].
        /// </summary>
        private void CalculateAllLightParamsForRecord(int index, int lightRecordIndex) {
            if (index > 0) {
                var rectData = _roomData.RectList[index - 1];
                CalculateAllLightParamsForCalcRes(rectData, lightRecordIndex);
            } else {
                foreach (var rectData in _roomData.RectList) {
                    CalculateAllLightParamsForCalcRes(rectData, lightRecordIndex);
                }
            }
        }

        private void CalculateAllLightParamsForAllRecords(Prisarix.SCS.ElLumRoomData roomData, int index) {
            if (index <= 0)
                CalculateAllLightParamsForAllRects(roomData);
            else {
                CalculateAllLightParamsForRectData(_roomData.RectList[index - 1]);
            }
        }

        /// <summary>
        /// Totals are summed only after every rectangle has fresh recommended values.
        /// </summary>
        private void CalculateAllLightParamsForAllRects(Prisarix.SCS.ElLumRoomData roomData) {
            foreach (var rectData in _roomData.RectList) {
                CalculateAllLightParamsForRectData(rectData);
            }
            RecalcTotalResults(roomData);
        }

        /// <summary>
        /// For each result position i, sums recommended counts across rectangles that have an entry
        /// at i, and keeps the lowest lux with zero treated as unset. Example: starting from 0,
        /// rectangle lux 320, 280 and 300 give 280.
        /// </summary>
        private void RecalcTotalResults(Prisarix.SCS.ElLumRoomData roomData) {
            for (int i = 0; i < roomData.TotalCalcList.Count; i++) {
                var totalCalcResult = roomData.TotalCalcList[i];
                totalCalcResult.RecommendedLightingNumber = 0;
                foreach (var rectData in roomData.RectList) {
                    if (i < rectData.CalcList.Count) {
                        // The total is reset above and then summed over the rectangles, so running
                        // this again on the same TotalCalcList gives the same count.
                        totalCalcResult.RecommendedLightingNumber += rectData.CalcList[i].RecommendedLightingNumber;
                        if (totalCalcResult.RecommendedLux > rectData.CalcList[i].RecommendedLux || totalCalcResult.RecommendedLux.IsZero())
                            totalCalcResult.RecommendedLux = rectData.CalcList[i].RecommendedLux;
                    }
                }
            }
        }

        /// <summary>
        /// A single rectangle needs both a positive Eta and a positive count. Example: Eta 0.45 and
        /// count 0 give false. For the whole room, a positive count in any rectangle is enough and
        /// Eta is not checked.
        /// </summary>
        bool ILightCalcMgr.IsEnableLightingInstall(int index, int lightResultIndex) {
            if (index > 0) {
                var rect = _roomData.RectList[index - 1];
                if (rect.CalcList[lightResultIndex].Eta <= 0)
                    return false;
                if (rect.CalcList[lightResultIndex].LightingNumber <= 0)
                    return false;
                return true;
            }
            return _roomData.RectList.Any(rectData => rectData.CalcList[lightResultIndex].LightingNumber > 0);
        }


        /// <summary>
        /// Расчитывает габаритные параметры памещения,
        /// такие как, координаты светильников,
        /// а так же восстановленное количество светильников
        /// </summary>
        /// <param name="rectData">Прямоульник, для рассчета координат</param>
        /// <param name="curCalcResult">Результат расчета при котором были получены используемые параметры: Кол-во СВ, Кол-во ламп в СВ, мощность ламп, индекс помещения и Eta</param>
        private void CalculateCoordinate(CwRoomRectData rectData, CwCalculationResult curCalcResult) {
            // Only the first result seen since the last reset is kept; each coordinate pass uses
            // its own result's fixture length and width. InstallLight clears it to null
            // before recomputing, so that its record becomes the one installed.
            if (_currentCalculationResult == null) {
                _currentCalculationResult = curCalcResult;
            }
            // The rectangle's count and lux are overwritten by each pass, so after a full
            // rectangle pass they hold the last result with fixtures.
            rectData.CalculatedLightCount = curCalcResult.LightingNumber;
            rectData.Illumination = curCalcResult.ActLux;
            var width = rectData.A;
            var height = rectData.B;
            double rotAngle;
            int actualLightCount;
            List<Point3d> positions;
            // Fixture length and width are scaled by 1000 before layout; the calculator may place
            // a different number of fixtures than requested and returns the count it actually
            // placed.
            _coordCalculator.CalcLightingPositionInRoom(rectData.CalculatedLightCount, width, height, 0.4, out actualLightCount, out positions, out rotAngle, curCalcResult.Lighting.LightLength*1000,
                                                        curCalcResult.Lighting.Width*1000, rectData.StepOfCeilingTiles);
            rectData.RotAngle = rotAngle;
            rectData.ActualLightCount = actualLightCount;
            rectData.LightPositions = positions;

            // A second calculation using the count actually placed, with the same fixture, Eta and
            // room index, yields the recommended count and lux.
            var recommendedResultCalculate = new CwCalculationResult()
                                             {
                                                 LightingNumber = actualLightCount,
                                                 LightingDataObject = curCalcResult.LightingDataObject,
                                                 Eta = curCalcResult.Eta,
                                                 RoomIdx = curCalcResult.RoomIdx,
                                             };
            _lightCalc.GetLightingNumbers(_roomData, rectData, recommendedResultCalculate, true);
            // ActualIllumination holds the lux for the placed count, while Illumination keeps the
            // lux of the requested count.
            rectData.ActualIllumination = recommendedResultCalculate.ActLux;

            curCalcResult.RecommendedLightingNumber = recommendedResultCalculate.LightingNumber;
            curCalcResult.RecommendedLux = recommendedResultCalculate.ActLux;
        }

        /// <summary>
        /// Numeric values are rounded to two decimals for display, e.g. 312.456 becomes 312.46; a
        /// result with any errors is shown in red.
        /// </summary>
        private static List<ElLightCalcResultRecord> GetResultRecords(IEnumerable<CwCalculationResult> results) {
            return results.Select(resultIter => new ElLightCalcResultRecord {
                                                          LightInfo = resultIter.Lighting,
                                                          Lighting = resultIter.Lighting.Name,
                                                          LightingNumber = resultIter.LightingNumber,
                                                          LightingType = resultIter.Lighting.LightingType,
                                                          LampNumber = resultIter.Lighting.LampCount,
                                                          RecommendedLightingNumber = resultIter.RecommendedLightingNumber,
                                                          RecommendedLux = Math.Round(resultIter.RecommendedLux, 2),
                                                          ActLux = Math.Round(resultIter.ActLux, 2),
                                                          RoomIdx = Math.Round(resultIter.RoomIdx, 2),
                                                          Eta = Math.Round(resultIter.Eta, 2),
                                                          RecordColor = resultIter.ErrorList.Count == 0 ? CwColors.Black : CwColors.Red,
                                                          ErrorList = resultIter.ErrorList
                                                      })
                          .ToList();
        }

        /// <summary>
        /// A null rectangle is ignored; the room-level LightingCount is used as the requested count
        /// for the given rectangle.
        /// </summary>
        private void CalculateByLightingNumber(CwRoomRectData rectData) {
            if (rectData == null)
                return;
            _lightCalc.GetLightingNumbers(_roomData, rectData, _roomData.LightingCount);
        }

        #endregion
    }
}
