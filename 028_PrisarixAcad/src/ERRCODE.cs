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
    sInputKeyWord,

    // Other names the callers give to the same codes.

    /// <summary>Success: the same code as <see cref="sOK"/>.</summary>
    Ok = sOK,
    OK = sOK,
    ecOk = sOK,
    eOk = sOK,
    E_OK = sOK,
    exOk = sOK,
    ERR_OK = sOK,
    ERR_ok = sOK,
    WU_OK = sOK,
    AU_RETCODE_OK = sOK,
    hostRet_Ok = sOK,
    Code_ok = sOK,
    AsOk = sOK,
    BaseOkay = sOK,
    Success = sOK,
    SUCCESS = sOK,
    Succ = sOK,
    Succeeded = sOK,
    succsess = sOK,
    NoErr = sOK,
    NotErr = sOK,
    NoError = sOK,
    True = sOK,
    Normal = sOK,

    /// <summary>Nothing found: the same code as <see cref="eNotFound"/>.</summary>
    NotFound = eNotFound,

    /// <summary>Cancelled by the user: the same code as <see cref="eUserCancel"/>.</summary>
    Cancel = eUserCancel,
    CANCELED = eUserCancel,
    E_CANCEL = eUserCancel,
    UserBreak = eUserCancel,
    FileCanceledByUser = eUserCancel,
    Null = eNone,
    InvalidId = eInvalidIndex,
    BadObject = eBadCast,
    RW_NULLOBJID = eNotFound,
    AcBadParameter = eInvalidInput,
    DF_FAIL = eFAIL,
    CWC_CANT_LOAD_FILE = eFAIL,
    DATA_FIELD_NAME_DUPLICATION = eAlreadyExist,

    // Members the callers name beyond the ones above.

    /// <summary>The prompt was answered: the same code as <see cref="sOK"/>.</summary>
    Done = sOK,

    /// <summary>The prompt was left without input (Enter alone): the same code as <see cref="eNone"/>.</summary>
    NoChanged = eNone,
    SHOW_SHELL_NO_SELECTED = 27
}
