/*
 * Wraps a database object together with a sub-element number so that a prefab element's properties
 * can be published as a product instance sub-element. Both database-reference properties return
 * the same wrapped object. The IFC name and the IFC description both come from its DbName, and the
 * IFC object type is always null.
 */
using System;

using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.Data;
using Prisarix.Utils;

namespace Prisarix.CAE.Objects.Prefab
{
    /// <summary>
    /// Объект для хранения свойств префаба из ифс-модели.
    /// </summary>
    [EvosProductInstance(typeof(SubElementProductInstancePublisher))]
    public sealed class PrefabElementPropertiesObject :
        IEvosSubElementObject,
        IRefToDb,
        IBuildingModelObjectSubId,
        IIfcObjectDataProvider
    {
        private readonly IDbObject _dbObject;

        /// <summary>
        /// A null database object is rejected up front, so every property that dereferences it can
        /// rely on it. The subId is stored as given, with no range check.
        /// </summary>
        public PrefabElementPropertiesObject(IDbObject dbObject, int subId)
        {
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            _dbObject = dbObject;
            SubId = subId;
        }

        /// <inheritdoc />
        public IDbObject EmptyDbRef => _dbObject;

        /// <inheritdoc />
        public IDbObject RefToDb => _dbObject;

        /// <inheritdoc />
        public Type Type => _dbObject.GetType();

        #region Impl. IBuildingModelObjectSubId

        /// <inheritdoc />
        public int SubId { get; }

        #endregion

        #region Impl. IIfcObjectDataProvider

        /// <inheritdoc />
        public string IfcName => _dbObject.DbName;

        /// <inheritdoc />
        public string IfcDescription => _dbObject.DbName;

        /// <inheritdoc />
        public string IfcObjectType => null;

        #endregion
    }
}
