/*
 * Status codes for lighting calculations. default(ErrCode) is eNotFound, not sOK.
 */
namespace Prisarix.Electrica.Calc
{
    public enum ErrCode
    {
        eNotFound,
        sOK,
        eInvalidInput,
        eFailed
    }
}
