/*
 * A scripted context-menu command that reverses the output orientation of each collector among the
 * currently selected CAD objects. Invoke reads the selection through the injected open service and
 * skips anything that is not a collector. For each collector it assigns the reversed orientation,
 * saves the collector, then refreshes its view, in that order.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;

namespace Prisarix.Heating.Nets.CadContextMenu.ReverseCollectorOutputs {
    /// <summary>
    ///     <see cref="ICadCommand" />
    ///     для реверса коллектора
    /// </summary>
    [CadCommand]
    public sealed class ReverseCollectorOutputsCadCommand : IReverseCollectorOutputsCadCommand {

        #region Поля

        private readonly ICadOpenService _openService;
        #endregion

        #region CTOR

        /// <param name="openService">
        ///     <see cref="ICadOpenService" />
        /// </param>
        public ReverseCollectorOutputsCadCommand(ICadOpenService openService) {
            Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));

            _openService = openService;
        }

        #endregion


        #region Свойства

        /// <inheritdoc />
        public string Group => "CONTEXT_MENU_COMMANDS";

        /// <inheritdoc />
        public string Name {
            get { return "REVERSE_COLLECTOR_OUTPUTS"; }
        }

        /// <inheritdoc />
        public CadCommandTypeEnum Type => CadCommandTypeEnum.Scripted;
        #endregion

        #region Методы

        /// <inheritdoc />
        public void Invoke() {
            var objects = _openService.GetSelectedAcadObjects();

            Guard.ThrowIf.Variable.IsNull(objects, nameof(objects));

            // OfType drops nulls and non-collector objects, so a selection with no collectors
            // changes nothing.
            foreach (var collector in objects.OfType<ICollector>()) {
                collector.OutputOrientation = collector.OutputOrientation.Reverse();
                collector.Save();

                collector.UpdateView(false);
            }
        }
        #endregion
    }
}
