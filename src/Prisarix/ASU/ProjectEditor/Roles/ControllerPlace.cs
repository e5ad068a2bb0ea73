/*
 * Models one drop target for dragged controllers: a possibly null cabinet in an AsuProjectModel,
 * with a title and an image for display. Take runs the dragged nodes and devices through the Takes
 * checks, then places the nodes and moves the devices inside a single model Attempt.
 */
#nullable enable

using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ObjectLib.ASU.Db.Project;

using static Guard.ThrowIf;

namespace Prisarix.ASU.ProjectEditor.Roles
{
    /// <summary>
    /// Место контроллера -- одна из целей для перетягивания.
    /// </summary>
    /// <param name="model"> Проект ACУ ТП. </param>
    /// <param name="cabinet"> Шкаф в проекте. </param>
    /// <param name="title"> Заголовок цели. </param>
    /// <param name="image"> Картинка цели. </param>
    public sealed class ControllerPlace
    {
        private readonly AsuProjectModel _model;
        private readonly DbAsuCabinet? _cabinet;

        internal ControllerPlace
            (AsuProjectModel model, DbAsuCabinet? cabinet, string title, Shell.AsuImages image)
        {
            Argument.IsNull(model, nameof(model));
            Argument.IsNull(title, nameof(title));

            _model = model;
            _cabinet = cabinet;
            Title = title;
            Image = image;
        }

        /// <summary>
        /// Заголовок цели.
        /// </summary>
        public string Title { get; }
        /// <summary>
        /// Картинка цели.
        /// </summary>
        public Shell.AsuImages Image { get; }

        internal bool Takes(DbAsuNodeInstance node)
        {
            Argument.IsNull(node, nameof(node));
            // A node qualifies only when the cabinet holding it differs by id from this one; if
            // both are null the ids match, so the node is skipped.
            return _model.Cabinets.Holding(node)?.DbId != _cabinet?.DbId;
        }

        internal bool Takes(DbAsuCabinetDevice device)
        {
            Argument.IsNull(device, nameof(device));
            // With a null cabinet no device is taken, and the model is not asked.
            return _cabinet != null && _model.CabinetDevices.CanMoveDevice(device, _cabinet);
        }

        internal bool Take
            (ImmutableArray<DbAsuNodeInstance> nodes, ImmutableArray<DbAsuCabinetDevice> devices)
        {
            // Items are deduplicated by DbId first, so none is placed or moved twice.
            var movingNodes = nodes.DistinctBy(node => node.DbId).Where(Takes).ToImmutableArray();
            var movingDevices = devices.DistinctBy(device => device.DbId)
                .Where(Takes)
                .ToImmutableArray();
            // With nothing to move this returns false and Attempt is never called. Otherwise nodes
            // go first, and All stops at the first failure, so a failed node placement skips every
            // device move.
            return (!movingNodes.IsEmpty || !movingDevices.IsEmpty)
                && _model.Attempt
                        (() => movingNodes.All(node => _model.Cabinets.Place(node, _cabinet))
                            && movingDevices.All(Move));
        }

        private bool Move(DbAsuCabinetDevice device)
            => _cabinet != null && _model.CabinetDevices.MoveDevice(device, _cabinet);
    }
}
