/*
 * Base for database objects. It identifies an object by DbId (default -1) and DbName, offers an
 * overridable hook for receiving the type's empty prototype, and pins Category to an empty string
 * whose setter ignores any value.
 */
namespace Prisarix.Data
{
    using System.ComponentModel;
    using Prisarix.Platform.PlatformIfaces;
    using Prisarix.Studio;
    using Prisarix.Studio.Tree;

    public abstract class DbObject : CategoryUtilsProviderBase, IDbObject, ICategoryProvider, INotifyPropertyChanged,
        IDbIdProvider, IMultyPPCompable
    {
        public abstract string DbName { get; set; }

        public virtual void SetEmptyObject(IDbObject emptyObject)
        {
        }

        public virtual string DbTitle => DbName;

        public bool IsDbSerialization { get; set; }

        public IDataObject DataObject { get; set; }

        /// <inheritdoc />
        public override string Category
        {
            get => string.Empty;
            set
            {
            }
        }

        protected void SetCategoryChangedValue<T>(ref T valRef, T newValue)
        {
            CategoryUtils.SetCategoryChangedValue(ref valRef, newValue, this, false);
        }

        public bool Compare(object anotherVal)
        {
            if (!(anotherVal is DbObject other))
            {
                return false;
            }

            // Equal only for two DbObjects with the same full type name, DbId and DbName. Any
            // other argument, null included, gives false.
            return other.GetType().FullName == GetType().FullName && DbId == other.DbId && DbName == other.DbName;
        }

        public int DbId { get; set; } = -1;
    }
}
