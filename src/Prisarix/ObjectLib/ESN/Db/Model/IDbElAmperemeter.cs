namespace Prisarix.ObjectLib.ESN.Db.Model
{
    /// <summary>
    /// Признак записи базы амперметра среди контрольно-измерительных приборов.
    /// </summary>
    public interface IDbElAmperemeter
    {
    }
}
