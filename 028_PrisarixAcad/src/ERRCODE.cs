namespace Prisarix.Acad;

/// <summary>
/// Numbering starts at 1 with sOK; eLocked is fixed at 14 and later values follow from it.
/// </summary>
public enum ErrCode
{
    sOK = 1,
    sFALSE,
    eFAIL,
    eNOINTERFACE,
    eInitAppDFailed,
    eNoPlugIn,

    eNone,
    eInvalidIndex,
    eOsnapMode,
    eAlreadyExist,
    eNotFound,
    sNo,
    eLocked = 14,
    eUserCancel,
    eInvalidInput,
    eLimit,
    eNotEnabled,
    eBadCast,
    eWriteDenied,
    eMakeMeProxy,

    sVirtual,
    sHalfReal,
    sReal,

    eNoImplementation,
    sInputKeyWord
}
