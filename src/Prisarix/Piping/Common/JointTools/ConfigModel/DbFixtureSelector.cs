/*
 * Lets the user pick a different database fixture for a joint fixture item and applies the choice.
 * It opens the database picker on the item's current fixture type, swaps the picked fixture into
 * the item, and then asks the match service to find or create a joint for the changed item.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Kit.Editors;
using Prisarix.PipingDB.Valves;
using Prisarix.Reflection;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Выбирает фитинг. Заменяет элемент соединения.
    /// </summary>
    public sealed class DbFixtureSelector : ISelectObjectEditorSelector
    {
        private readonly PipeJointFixtureItem _fixtureItem;
        private readonly IJointModelMatchService _matchService;
        private readonly IDatabaseProxyComponent _dbProxy;

        /// <inheritdoc />
        public DbFixtureSelector(PipeJointFixtureItem fixtureItem,
            IJointModelMatchService matchService,
            IDatabaseProxyComponent dbProxy)
        {
            Guard.ThrowIf.Argument.IsNull(fixtureItem, nameof(fixtureItem));
            Guard.ThrowIf.Argument.IsNull(matchService, nameof(matchService));
            Guard.ThrowIf.Argument.IsNull(dbProxy, nameof(dbProxy));
            _fixtureItem = fixtureItem;
            _matchService = matchService;
            _dbProxy = dbProxy;
        }

        /// <inheritdoc />
        public object? Select()
        {
            // With no joint, or no fixture on the joint, there is nothing to replace, so null is
            // returned.
            var db = _fixtureItem.DbJoint?.Fixture;
            if (db is null)
            {
                return default;
            }

            var db2 = db.GetType();
            var elementDbId = db.DbId;
            // The picker is limited to the runtime type of the current fixture and preselects that
            // fixture's id.
            var dataObject = _dbProxy.SelectDataObject(new List<Type> { db2 }, db2, elementDbId);
            // A null result, or an object that is not a DbFixture, leaves the item untouched and
            // returns the current fixture.
            if (!(dataObject?.Object is DbFixture dbFixture))
            {
                return _fixtureItem.DbJoint!.Fixture;
            }

            // The fixture is changed before matching, so the match service works on the item with
            // its new fixture.
            _fixtureItem.ChangeGroupFixture(dbFixture);
            _matchService.MatchOrCreateJoint(_fixtureItem);
            return dataObject?.Object ?? _fixtureItem.DbJoint!.Fixture;
        }
    }
}
