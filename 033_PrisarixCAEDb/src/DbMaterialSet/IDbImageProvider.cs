using System;

namespace Prisarix.CAE.Db.DbMaterialSet
{
    /// <summary>
    /// Database object with its own image, shown for the utility units linked to it.
    /// </summary>
    public interface IDbImageProvider
    {
        Enum Image { get; }
    }
}
