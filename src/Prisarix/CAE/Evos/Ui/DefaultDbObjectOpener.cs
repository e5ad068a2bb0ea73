/*
 * Resolves a UI object to a database id and type and asks the database proxy to select that
 * object. Show and CanShow both go through TryGetDbId, so CanShow is true exactly when Show would
 * call SelectDbObject. Priority is a fixed 999 unless overridden, and GetObjectText always yields
 * an empty string.
 */
namespace Prisarix.CAE.Evos.Ui
{
    using System;
    using Db.DatabaseProxyComponent;
    using Graphic.Interfaces;
    using Interfaces;
    using Utils;
using Prisarix.Utils;

    [Component]
    public class DefaultDbObjectOpener : IDbObjectOpener
    {
        private readonly IDatabaseProxyComponent _databaseProxyComponent;

        public DefaultDbObjectOpener(IDatabaseProxyComponent databaseProxyComponent)
        {
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));

            _databaseProxyComponent = databaseProxyComponent;
        }

        public virtual int Priority { get; } = 999;

        public void Show(object o)
        {
            // Nothing is selected when the object cannot be resolved, so calling Show on an
            // unsupported object does nothing.
            if (TryGetDbId(o, out int id, out Type dbType))
            {
                _databaseProxyComponent.SelectDbObject(dbType, id);
            }
        }

        public virtual bool CanShow(object o)
        {
            return TryGetDbId(o, out _, out _);
        }

        public virtual string GetObjectText(object o)
        {
            return string.Empty;
        }

        /// <summary>
        /// Tries three cases in order. An IDbIdProvider succeeds with its own id and runtime type.
        /// An IRefToDb takes the referenced object's id and type. An IDbGraphicProvider gets its id
        /// read, but the method returns false, so such objects are never shown. Anything else gets
        /// id -1 and false.
        /// </summary>
        private bool TryGetDbId(object o, out int id, out Type dbType)
        {
            // This is the default type, or null for a null object. Only the IDbIdProvider branch
            // keeps it unchanged.
            dbType = o?.GetType();

            if (o is Data.IDbIdProvider idModel)
            {
                id = idModel.DbId;
                return true;
            }

            if (o is Data.IRefToDb refModel)
            {
                id = refModel.RefToDb?.DbId ?? -1;
                dbType = refModel.RefToDb?.GetType();

                // For example, a null RefToDb gives id -1 and a null type, so the result is false.
                // A reference with DbId 0 also fails.
                return id > 0 && dbType != null;
            }

            if (o is IDbGraphicProvider idGraphic)
            {
                id = idGraphic.DbId;
                return false;
            }

            id = -1;
            return false;
        }
    }
}
