/*
 * Builds the single context-menu entry that runs an opposite-sensor selection command. Support
 * accepts a selection of exactly one object of TSupportedType. GetContextMenuCommands then returns
 * one MenuCommand that wraps the injected command. Its text comes from a localized template filled
 * with a sender or receiver label, chosen by the subclass's SensorType.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Guard;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.Impl.CadContexMenu.SelectOppositeSensor
{
    /// <summary>
    /// Билдер команд контекстного меню на выделение оппозитного сенсора
    /// </summary>
    public abstract class SelectOppositeSensorCommandBuilderBase<TSupportedType> : ICommandBuilder
        where TSupportedType : AcadObject
    {
        public abstract string Name { get; }

        protected SelectOppositeSensorCommandBuilderBase(ISelectOppositeSensorCadCommandBase cadCommand)
        {
            ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
            _cadCommand = cadCommand;
        }

        /// <summary>
        /// The objects argument is not read. The entry is the same for any selection, so Support is
        /// the only filter on what the menu offers.
        /// </summary>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            // Sender selects the sender label; any other SensorType value, Receiver included,
            // falls through to the receiver label.
            var complexType = SensorType == ComplexSensorType.Sender
                ? ObjectLibOpsLocalizationDictionary.LinearComplexSender.GetLocalizedString()
                : ObjectLibOpsLocalizationDictionary.LinearComplexReceiver.GetLocalizedString();

            // The chosen label is inserted into the localized template through string.Format, so
            // the template's placeholders decide where it appears.
            var text = string.Format(ObjectLibOpsLocalizationDictionary.SelectOppositeSensors.GetLocalizedString(), complexType);

            var category = PlatformLocalizationDictionary.QuicklyActions.GetLocalizedString(); //`Быстрые команды`
            // Every entry produced by this builder shares the localized quick-actions category and
            // wraps the same injected command instance.
            var menu = new MenuCommand(_cadCommand, text, category);
            return new List<MenuCommand> { menu };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            ThrowIf.Argument.IsNull(objects, nameof(objects));
            // Zero or several selected objects, or one object of another type, give false; a null
            // collection throws instead.
            return objects.Count == 1 && objects.First() is TSupportedType;
        }

        /// <summary>
        /// Каким сенсором является тот, кого мы ищем. 
        /// Сделано для того, чтобы локализация текста контекстного меню прилетала из этого класса.
        /// </summary>
        protected abstract ComplexSensorType SensorType { get; }

        /// <summary>
        /// Injected command executed by the menu entry. Which complex type it handles is fixed by
        /// the interface the subclass constructor requests.
        /// </summary>
        private readonly ISelectOppositeSensorCadCommandBase _cadCommand;
    }
}
