/*
 * Lets the user pick a database object of type TDb for the element referenced by a fitting item's
 * joint, and returns the choice. It changes nothing on the item and makes no match-service call.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Kit.Editors;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Выбирает фитинг. Заменяет элемент соединения.
    /// </summary>
    public sealed class DbSelector<TJointFittingBranches, TDb> : ISelectObjectEditorSelector
        where TJointFittingBranches : JointFittingBranches
        where TDb : IDbObject
    {
        private readonly PipeJointFittingBaseItem<TJointFittingBranches> _fittingItem;
        private readonly IDatabaseProxyComponent _databaseProxy;

        /// <inheritdoc />
        public DbSelector(PipeJointFittingBaseItem<TJointFittingBranches> fittingItem,
            IDatabaseProxyComponent databaseProxy)
        {
            Guard.ThrowIf.Argument.IsNull(fittingItem, nameof(fittingItem));
            Guard.ThrowIf.Argument.IsNull(databaseProxy, nameof(databaseProxy));
            _fittingItem = fittingItem;
            _databaseProxy = databaseProxy;
        }

        /// <inheritdoc />
        public object? Select()
        {
            // Without a joint there is no element to preselect, so null is returned.
            if (_fittingItem.DbJoint is null)
            {
                return default;
            }

            var dataObject = _databaseProxy.SelectDataObject(new List<Type> { typeof(TDb) }, typeof(TDb),
                _fittingItem.DbJoint.GetJointElementDbId());
            // A null picker result keeps the joint's current element as the answer.
            if (dataObject is null)
            {
                return _fittingItem.DbJoint.GetJointElementDb();
            }

            // An object picked from a data source other than the joint's own is not returned;
            // ArgumentException is thrown instead.
            if (_fittingItem.DbJoint!.DataSource != dataObject.DataSource)
            {
                throw new ArgumentException();
            }

            return dataObject.Object;
        }
    }
}
