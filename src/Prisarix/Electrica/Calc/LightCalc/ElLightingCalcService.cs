/*
 * Provides lighting calculation for room contours through two service interfaces. The component is
 * activated automatically. Its constructor checks and stores ten dependencies. It then registers
 * DbElLighting as the lighting type in ScsLumRoomData and exposes itself through the static
 * ElRoomExtension.KiCalcLightService. Each calculation call builds a new ElLightingCalculator from
 * the stored dependencies, so no state is kept between calls. CopyLightingParams opens a room by
 * id through a new net, and CalcLight shows the calculation form for a RoomContour.
 */
using Prisarix.Platform.PlatformIfaces;


using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.ObjectLib.ESN.Ifaces;

namespace Prisarix.Electrica.Calc.LightCalc
{
    /// <summary> расчет освещенности </summary>
    [Component(AutoActivate = true)]
    [UsedImplicitly]
    public sealed class ElLightingCalcService : IElLightingCalcService, ILightCalcService
    {
        #region конструкторы
        public ElLightingCalcService(IWsLightCalculator lightCalculator, ICaeApplication caeApplication,
            IUgoBaseComponent ugoBaseComponent, IUgoTypes ugoTypes, ILightInstaller lightInstaller,
            IWoUgoManager woUgoManager, IScaledSelectionService acadServicesScaledSelection, IAcadNetFactory netFactory,
            IMessageBox messageBox, IDialogStack dialogStack)
        {
            // Every argument is checked before any field or static value is set, so a null
            // dependency throws without registering anything.
            Guard.ThrowIf.Argument.IsNull(messageBox, "messageBox");
            Guard.ThrowIf.Argument.IsNull(dialogStack, "dialogStack");
            Guard.ThrowIf.Argument.IsNull(netFactory, "netFactory");
            Guard.ThrowIf.Argument.IsNull(lightCalculator, "lightCalculator");
            Guard.ThrowIf.Argument.IsNull(caeApplication, "caeApplication");
            Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, "ugoBaseComponent");
            Guard.ThrowIf.Argument.IsNull(ugoTypes, "ugoTypes");
            Guard.ThrowIf.Argument.IsNull(lightInstaller, "lightInstaller");
            Guard.ThrowIf.Argument.IsNull(woUgoManager, "woUgoManager");
            Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, "acadServicesScaledSelection");

            _lightCalculator = lightCalculator;
            _caeApplication = caeApplication;
            _ugoBaseComponent = ugoBaseComponent;
            _ugoTypes = ugoTypes;
            _lightInstaller = lightInstaller;
            _woUgoManager = woUgoManager;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _netFactory = netFactory;
            _messageBox = messageBox;
            _dialogStack = dialogStack;

            // This sets static, process-wide state, and each new instance sets it again.
            ScsLumRoomData.SetLightingType(typeof(DbElLighting));

            // Other room code reaches this service through this static property, and a later
            // instance replaces the earlier one.
            ElRoomExtension.KiCalcLightService = this;
        }
        #endregion

        #region Поля
        private readonly IWsLightCalculator _lightCalculator;
        private readonly ICaeApplication _caeApplication;
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUgoTypes _ugoTypes;
        private readonly ILightInstaller _lightInstaller;
        private readonly IWoUgoManager _woUgoManager;
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        private readonly IAcadNetFactory _netFactory;
        private readonly IMessageBox _messageBox;
        private readonly IDialogStack _dialogStack;
        #endregion

        #region Реализация интерфейса IElLightingCalcService
        /// <summary>Текст команды</summary>
        public string CommandText
        {
            // The text is looked up on every read, so it follows the localization that is active
            // when the property is read.
            get { return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.LGT_OBJECT); }
        }

        /// <summary> копировать параметры подсветки </summary>
        public void CopyLightingParams(GlobalId[] objIds)
        {
            // With no open project, the call does nothing.
            if (_caeApplication.CurProject == null)
                return;

            // A fresh net is created on every call and used only to open the room object.
            var net = _netFactory.NewNet();

            // Only the first id is used. An empty array throws here, and an object that is not an
            // IRoomContour makes the method return quietly.
            var room = net.OpenObject(objIds[0]) as IRoomContour;
            if (room == null)
                return;

            // Each call builds a new calculator from the stored dependencies, so repeated calls
            // share no calculator state.
            ElLightingCalculator lightingForm = new ElLightingCalculator(_lightCalculator, _ugoBaseComponent,
                _ugoTypes, _lightInstaller, _woUgoManager, _acadServicesScaledSelection, _messageBox, _dialogStack);

            // The opened room is passed to the calculator's by-room-params routine, which does the
            // actual work.
            lightingForm.CalculateLightingForSelectionByRoomParams(room);
        }
        #endregion

        #region Реализация интерфейса ILightCalcService
        /// <summary> Расчет освещенности ко комнате </summary>
        /// <param name="acadContour"> комната </param>
        public void CalcLight(IAcadContour acadContour)
        {
            // Only the concrete RoomContour type is accepted, which is narrower than the
            // IRoomContour check in CopyLightingParams. Any other contour is silently ignored.
            RoomContour room = acadContour as RoomContour;
            if (room == null)
                return;

            ElLightingCalculator lightingForm = new ElLightingCalculator(_lightCalculator, _ugoBaseComponent,
                _ugoTypes, _lightInstaller, _woUgoManager, _acadServicesScaledSelection, _messageBox, _dialogStack);

            // This opens the calculation form for this single room.
            lightingForm.ShowCalculateLightingForm(room);
        }

        /// <summary>Может ли расчитать освещенность</summary>
        /// <param name="contour">Контур</param>
        /// <returns>Есть ли</returns>
        public bool CanCalcLight(IAcadContour contour)
        {
            // This uses the same type test as CalcLight, so it returns true exactly when CalcLight
            // would go past its check. A null contour gives false.
            return (contour is RoomContour);
        }

        /// <summary>Расчет освещенности</summary>
        /// <param name="contours"></param>
        public void CalcLightMulti(ReadOnlyList<IAcadContour> contours)
        {
        }

        /// <summary>Поддерживает групповой расчет</summary>
        public bool SupportsMultiple
        {
            // A constant false, so this service reports single-contour calculation only.
            get { return false; }
        }

        /// <summary>Имя команды</summary>
        public string CommandName
        {
            // This is a fixed identifier and is not localized, unlike CommandText.
            get { return "CW_CALC_LIGHT_KI"; }
        }
        #endregion
    }
}
