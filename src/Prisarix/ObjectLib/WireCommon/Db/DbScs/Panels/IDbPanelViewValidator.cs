/*
 * Validates the view settings of one SCS panel, returning no value.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    public interface IDbPanelViewValidator
    {
        void Validate(IDbScsPanel dbScsPanel);
    }
}
