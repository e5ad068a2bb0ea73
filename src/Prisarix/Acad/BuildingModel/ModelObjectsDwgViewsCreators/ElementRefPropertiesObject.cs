using System;
using Prisarix.Data;

namespace Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators
{
    /// <summary>
    /// содержит ссылку на объект <see cref="IDbObject"/>.
    /// </summary>
    public sealed class ElementRefPropertiesObject : IRefToDb
    {
        private readonly IDbObject _dbObject;

        /// <summary>
        /// создает новый экземпляр класса <see cref="ElementRefPropertiesObject"/>.
        /// </summary>
        /// <param name="dbObject">объект <see cref="IDbObject"/>.</param>
        public ElementRefPropertiesObject(IDbObject dbObject)
        {
            _dbObject = dbObject;
        }

        /// <summary>
        /// Пустой объект в базе данных
        /// </summary>
        public IDbObject EmptyDbRef
        {
            // Both properties return the same stored object.
            get { return _dbObject; }
        }
        /// <summary>
        /// Полноценный объект в базе данных
        /// </summary>
        public IDbObject RefToDb
        {
            get { return _dbObject; }
        }
        /// <summary>
        /// Тип объекта (getter only)
        /// </summary>
        public Type Type
        {
            // Throws if the object passed to the constructor was null.
            get { return _dbObject.GetType(); }
        }
    }
}
