namespace Prisarix.CAE.Db.DbMaterialSet
{
    /// <summary>
    /// Database object that names the unit its quantity is counted in (pieces, metres, ...).
    /// </summary>
    public interface IDbUnitOfMeasureProvider
    {
        string MeasureUnits { get; }
    }
}
