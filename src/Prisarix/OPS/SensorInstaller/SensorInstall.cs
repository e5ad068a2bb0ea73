/*
 * Defines the settings object that holds equipment and sensor choices, and the selectors the
 * property grid uses to fill its name fields. Each name is a string picked through
 * SelectObjectEditor with a selector subclass. Each height comes as a pair: an obsolete metre
 * property with a column name, and a millimetre property shown in the grid. A selector opens the
 * Ugo base dialog filtered by the Ugo type of a device interface's implementation and returns the
 * chosen Ugo name.
 */
using JetBrains.Annotations;
using Prisarix.Design;
using Prisarix.Kit.Editors;
using Prisarix.Reflection;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.OPS.SensorInstaller
{
    /// <summary>
    /// Only properties marked with ColumnInfo carry a column name. The millimetre heights have none
    /// and share their value with the obsolete metre properties that do.
    /// </summary>
    [UsedImplicitly]
    public class OpsSensorInstData
    {
        /// <summary>
        /// Column names are literal strings, so renaming a property leaves its column name
        /// unchanged. SenderUgoName and ReceiverUgoName have no PropertyOrder, unlike the other
        /// grid entries.
        /// </summary>
        [ColumnInfo(Name = "SenderUgoName"),
         Property(Text = OpsCoreLocalizationDictionary.Излучатель, Category = OpsCoreLocalizationDictionary.УГОЛинейногоПожарногоИзвещателя, EditorType = typeof(SelectObjectEditor<SenderUgoNameSelector>), HasResetMenuItem = true)]
        public string SenderUgoName { get; set; }

        [ColumnInfo(Name = "ReceiverUgoName"),
         Property(Text = OpsCoreLocalizationDictionary.Приемник, Category = OpsCoreLocalizationDictionary.УГОЛинейногоПожарногоИзвещателя, EditorType = typeof(SelectObjectEditor<ReceiverUgoNameSelector>), HasResetMenuItem = true)]
        public string ReceiverUgoName { get; set; }

        /// <summary>
        /// The metre value is derived and not stored: it reads and writes NotifierHeightMm. For
        /// example, setting 2.3 stores 2300 mm, and the 2300 default reads back as 2.3.
        /// </summary>
        [ColumnInfo(Name = "NotifierHeight")]
        [System.Obsolete]
        public double NotifierHeight
        {
            get => NotifierHeightMm / 1000.0;
            set => NotifierHeightMm = value * 1000.0;
        }

        /// <summary>
        /// Orders 1 to 16 interleave each equipment name with its millimetre height in this
        /// category.
        /// </summary>
        [ColumnInfo(Name = "ScaController"),
         PropertyOrder(1),
         Property(Text = OpsCoreLocalizationDictionary.КонтроллерСКУД, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД, EditorType = typeof(SelectObjectEditor<ScaControllerSelector>), HasResetMenuItem = true)]
        public string ScaController { get; set; }

        /// <summary>
        /// Reading divides ScaControllerHeightMm by 1000 and writing multiplies by 1000, so both
        /// forms always agree.
        /// </summary>
        [ColumnInfo(Name = "ScaControllerHeight")]
        [System.Obsolete]
        public double ScaControllerHeight
        {
            get => ScaControllerHeightMm / 1000.0;
            set => ScaControllerHeightMm = value * 1000.0;
        }

        /// <summary>
        /// With no initializer, this height starts at 0 mm until it is set directly or through
        /// ScaControllerHeight.
        /// </summary>
        [PropertyOrder(2)]
        [Property(Text = OpsCoreLocalizationDictionary.ВысотаКонтроллераСКУД_Мм, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД)]
        public double ScaControllerHeightMm { get; set; }

        [ColumnInfo(Name = "ReservePowerSupply"),
         PropertyOrder(3),
         Property(Text = OpsCoreLocalizationDictionary.РИП_резервныйИсточникПитания_, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД, EditorType = typeof(SelectObjectEditor<ReservePowerSupplySelector>), HasResetMenuItem = true)]
        public string ReservePowerSupply { get; set; }

        /// <summary>
        /// Writing 1.5 here sets ReservePowerHeightMm to 1500.
        /// </summary>
        [ColumnInfo(Name = "ReservePowerHeight")]
        [System.Obsolete]
        public double ReservePowerHeight
        {
            get => ReservePowerHeightMm / 1000.0;
            set => ReservePowerHeightMm = value * 1000.0;
        }

        [PropertyOrder(4)]
        [Property(Text = OpsCoreLocalizationDictionary.ВысотаРИП_Мм, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД)]
        public double ReservePowerHeightMm { get; set; }

        /// <summary>
        /// EntranceChecker, ExitChecker and ButtonExit share CheckerSelector, so each opens the
        /// same selector type.
        /// </summary>
        [ColumnInfo(Name = "EntranceChecker"),
         PropertyOrder(5),
         Property(Text = ObjectLibOpsLocalizationDictionary.Считыватель_на_вход, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД, EditorType = typeof(SelectObjectEditor<CheckerSelector>), HasResetMenuItem = true)]
        public string EntranceChecker { get; set; }

        [ColumnInfo(Name = "EntranceCheckerHeight")]
        [System.Obsolete]
        public double EntranceCheckerHeight
        {
            get => EntranceCheckerHeightMm / 1000.0;
            set => EntranceCheckerHeightMm = value * 1000.0;
        }

        [PropertyOrder(6)]
        [Property(Text = OpsCoreLocalizationDictionary.ВысотаСчитывателяНаВход_Мм, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД)]
        public double EntranceCheckerHeightMm { get; set; }

        [ColumnInfo(Name = "ExitChecker"),
         PropertyOrder(7),
         Property(Text = ObjectLibOpsLocalizationDictionary.Считыватель_на_выход, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД, EditorType = typeof(SelectObjectEditor<CheckerSelector>), HasResetMenuItem = true)]
        public string ExitChecker { get; set; }

        [ColumnInfo(Name = "ExitCheckerHeight")]
        [System.Obsolete]
        public double ExitCheckerHeight
        {
            get => ExitCheckerHeightMm / 1000.0;
            set => ExitCheckerHeightMm = value * 1000.0;
        }

        [PropertyOrder(8)]
        [Property(Text = OpsCoreLocalizationDictionary.ВысотаСчитывателяНаВыход_Мм, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД)]
        public double ExitCheckerHeightMm { get; set; }

        [ColumnInfo(Name = "ButtonExit"),
         PropertyOrder(9),
         Property(Text = ObjectLibOpsLocalizationDictionary.Кнопка_для_прохода_наружу, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД, EditorType = typeof(SelectObjectEditor<CheckerSelector>), HasResetMenuItem = true)]
        public string ButtonExit { get; set; }

        /// <summary>
        /// Only this metre form has a column name. ButtonExitHeightMm below is the grid-facing side
        /// of the same value.
        /// </summary>
        [ColumnInfo(Name = "ButtonExitHeight")]
        [System.Obsolete]
        public double ButtonExitHeight
        {
            get => ButtonExitHeightMm / 1000.0;
            set => ButtonExitHeightMm = value * 1000.0;
        }

        [PropertyOrder(10)]
        [Property(Text = OpsCoreLocalizationDictionary.ВысотаКнопкиНаВыход_Мм, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД)]
        public double ButtonExitHeightMm { get; set; }

        [ColumnInfo(Name = "Lock"),
         PropertyOrder(11),
         Property(Text = ObjectLibOpsLocalizationDictionary.Замок, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД, EditorType = typeof(SelectObjectEditor<LockSelector>), HasResetMenuItem = true)]
        public string Lock { get; set; }

        [ColumnInfo(Name = "LockHeight")]
        [System.Obsolete]
        public double LockHeight
        {
            get => LockHeightMm / 1000.0;
            set => LockHeightMm = value * 1000.0;
        }

        [PropertyOrder(12)]
        [Property(Text = OpsCoreLocalizationDictionary.ВысотаЗамка_Мм, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД)]
        public double LockHeightMm { get; set; }

        /// <summary>
        /// SensorConditionOfDoorSelector filters the dialog by the guard annunciator interface.
        /// </summary>
        [ColumnInfo(Name = "SensorConditionOfDoor"),
         PropertyOrder(13),
         Property(Text = OpsCoreLocalizationDictionary.ДатчикСостоянияДвери, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД, EditorType = typeof(SelectObjectEditor<SensorConditionOfDoorSelector>), HasResetMenuItem = true)]
        public string SensorConditionOfDoor { get; set; }

        [ColumnInfo(Name = "SensorConditionOfDoorHeight")]
        [System.Obsolete]
        public double SensorConditionOfDoorHeight
        {
            get => SensorConditionOfDoorHeightMm / 1000.0;
            set => SensorConditionOfDoorHeightMm = value * 1000.0;
        }

        [PropertyOrder(14)]
        [Property(Text = OpsCoreLocalizationDictionary.ВысотаДатчикаСостоянияДвери_Мм, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД)]
        public double SensorConditionOfDoorHeightMm { get; set; }

        /// <summary>
        /// This is the last entry of the equipment group. Its label comes from
        /// ObjectLibOpsLocalizationDictionary, like the checker, button and lock labels.
        /// </summary>
        [ColumnInfo(Name = "CloserOfDoor"),
         PropertyOrder(15),
         Property(Text = ObjectLibOpsLocalizationDictionary.Доводчик_двери, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД, EditorType = typeof(SelectObjectEditor<DoorCloserSelector>), HasResetMenuItem = true)]
        public string CloserOfDoor { get; set; }

        /// <summary>
        /// Legacy column in metres, converted into CloserOfDoorHeightMm.
        /// </summary>
        [ColumnInfo(Name = "CloserOfDoorHeight")]
        [System.Obsolete]
        public double CloserOfDoorHeight
        {
            get => CloserOfDoorHeightMm / 1000.0;
            set => CloserOfDoorHeightMm = value * 1000.0;
        }

        /// <summary>
        /// Like the other heights, a stored value arrives through the obsolete metre column.
        /// </summary>
        [PropertyOrder(16)]
        [Property(Text = OpsCoreLocalizationDictionary.ВысотаДоводчика_Мм, Category = OpsCoreLocalizationDictionary.УГООборудованиеСКУД)]
        public double CloserOfDoorHeightMm { get; set; }


        /// <summary>
        /// Order 0 puts this first in its category. A new instance, such as the one created when no
        /// stored settings are found, starts at 2300 mm.
        /// </summary>
        [PropertyOrder(0)]
        [Property(Text = OpsCoreLocalizationDictionary.ВысотаОповещателя_Мм, Category = ObjectLibOpsLocalizationDictionary.Настройки_схемы)]
        public double NotifierHeightMm { get; set; } = 2300.0;


        /// <summary>
        /// Starts as true on a new instance, and is edited with BoolConverter rather than a
        /// selector.
        /// </summary>
        [ColumnInfo(Name = "InstallSameFps")]
        [PropertyOrder(100)]
        [Property(Text = OpsCoreLocalizationDictionary.УстанавливатьИзвещателиОдногоТипа, Category = ObjectLibOpsLocalizationDictionary.Пожарная_тревога, EditorType = typeof(BoolConverter))]
        public bool InstallSameFps { get; set; } = true;

        /// <summary>
        /// The name properties above start as null. These three point-sensor names start as empty
        /// strings, the same value a selection that returns false gives.
        /// </summary>
        [ColumnInfo(Name = "UgoFpsSmoke")]
        [PropertyOrder(101)]
        [Property(Text = OpsCoreLocalizationDictionary.УГОТочечногоИзвещателя, Category = ObjectLibOpsLocalizationDictionary.Пожарная_тревога, EditorType = typeof(SelectObjectEditor<UgoFpsSelector>), HasResetMenuItem = true)]
        public string UgoFpsSmoke { get; set; } = string.Empty;

        [ColumnInfo(Name = "UgoFpsRaisedFloor")]
        [PropertyOrder(102)]
        [Property(Text = OpsCoreLocalizationDictionary.УГОТочечногоИзвещателяДляФальшпола, Category = ObjectLibOpsLocalizationDictionary.Пожарная_тревога, EditorType = typeof(SelectObjectEditor<UgoFpsSelector>), HasResetMenuItem = true)]
        public string UgoFpsRaisedFloor { get; set; } = string.Empty;

        [ColumnInfo(Name = "UgoFpsRaisedCeil")]
        [PropertyOrder(103)]
        [Property(Text = OpsCoreLocalizationDictionary.УГОТочечногоИзвещателяДляФальшпотолка, Category = ObjectLibOpsLocalizationDictionary.Пожарная_тревога, EditorType = typeof(SelectObjectEditor<UgoFpsSelector>), HasResetMenuItem = true)]
        public string UgoFpsRaisedCeil { get; set; } = string.Empty;
    }

    /// <summary>
    /// Base for every selector here. T names a device interface and only serves to find the Ugo
    /// type to filter by.
    /// </summary>
    public abstract class UgoSensorSelector<T> : ISelectObjectEditorSelector
        where T : class
    {
        private readonly Acad.IUgoBaseComponent _ugoBaseComponent;
        private readonly Acad.IUgoTypes _ugoTypes;

        /// <summary>
        /// Both services are resolved once, when a selector is constructed, not on each Select
        /// call.
        /// </summary>
        protected UgoSensorSelector()
        {
            _ugoBaseComponent = CwPlatform.ResolveNotNull<Acad.IUgoBaseComponent>();
            _ugoTypes = CwPlatform.ResolveNotNull<Acad.IUgoTypes>();
        }

        /// <summary>
        /// Returns the chosen name as object, the return type ISelectObjectEditorSelector declares.
        /// </summary>
        public object Select()
        {
            Acad.WoUgoData ugoData;
            // The filter is the type id IUgoTypes gives for the implementation type that
            // OpsModelFactory maps T to. The third argument is passed as false.
            if (_ugoBaseComponent.ShowUgoBase(out ugoData, _ugoTypes.GetTypeId(OpsModelFactory.GetImplType<T>()), false))
                return ugoData.UgoName;
            // A false dialog result gives string.Empty, never null.
            return string.Empty;
        }
    }

    /// <summary>
    /// Each empty subclass only fixes T and inherits a public parameterless constructor. This lets
    /// an attribute name it as a concrete type argument of SelectObjectEditor.
    /// </summary>
    public class SenderUgoNameSelector : UgoSensorSelector<IOpsLinearSensorSender>
    {
    }

    /// <summary>
    /// Filters by the linear receiver interface and is used by ReceiverUgoName.
    /// </summary>
    public class ReceiverUgoNameSelector : UgoSensorSelector<IOpsLinearSensorReceiver>
    {
    }

    /// <summary>
    /// Used by ScaController.
    /// </summary>
    public class ScaControllerSelector : UgoSensorSelector<IOpsController>
    {
    }

    /// <summary>
    /// Used by ReservePowerSupply.
    /// </summary>
    public class ReservePowerSupplySelector : UgoSensorSelector<IOpsReservePowerSupply>
    {
    }

    public class SensorConditionOfDoorSelector : UgoSensorSelector<IOpsGuardAnnunciator>
    {
    }

    /// <summary>
    /// Shared by the three point-sensor name properties.
    /// </summary>
    public class UgoFpsSelector : UgoSensorSelector<IOpsFirePointSensor>
    {
    }
}
