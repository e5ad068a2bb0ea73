/*
 * Opens the database view on the joint record behind a joint item, first making sure the item has
 * one. The match service always runs first. If the item then holds a DbJoint, that record is
 * selected by type and id and returned.
 */
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Kit.Editors;
using Prisarix.PipingDB.Fittings.Joints;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Выбирает фитинг. Заменяет элемент соединения.
    /// </summary>
    public sealed class DbPipeJointSelector<TDb> : ISelectObjectEditorSelector where TDb : DbTubeBaseJoint
    {
        private readonly IPipeJointBaseItemT<TDb> _jointItem;
        private readonly IJointModelMatchService _matchService;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;

        /// <inheritdoc />
        public DbPipeJointSelector(IPipeJointBaseItemT<TDb> jointItem, IJointModelMatchService matchService,
            IDatabaseProxyComponent databaseProxyComponent)
        {
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            Guard.ThrowIf.Argument.IsNull(matchService, nameof(matchService));
            Guard.ThrowIf.Argument.IsNull(jointItem, nameof(jointItem));
            _jointItem = jointItem;
            _matchService = matchService;
            _databaseProxyComponent = databaseProxyComponent;
        }

        /// <inheritdoc />
        public object? Select()
        {
            // Matching first lets an item without a joint obtain one. If it still has none
            // afterwards, null is returned.
            _matchService.MatchOrCreateJoint(_jointItem);
            if (_jointItem.DbJoint is null)
            {
                return default;
            }

            // DbJoint is read again for the return value, so the caller gets whatever the item
            // holds after the selection call.
            _databaseProxyComponent.SelectDbObject(typeof(TDb), _jointItem.DbJoint.DbId);
            return _jointItem.DbJoint;
        }
    }
}
