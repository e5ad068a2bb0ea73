/*
 * Combines database-object, category, change-notification, id and module contracts with a
 * read-only ElDeviceTypeEnum device type.
 */
using Prisarix.Data;
using Prisarix.Studio.Tree;
using System.ComponentModel;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IDbDeviceTypeProvider : IDbObject, ICategoryProvider, INotifyPropertyChanged, IDbIdProvider, IDbIsModuleProvider
    {
        ElDeviceTypeEnum DbDeviceType { get; }
    }
}
