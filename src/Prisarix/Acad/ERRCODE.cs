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
    SHOW_SHELL_NO_SELECTED = 27,

    // The CAE callers' names.

    /// <summary>Success as the paper display reports it: the same code as <see cref="sOK"/>.</summary>
    Eok = sOK,

    /// <summary>Cancelled: the same code as <see cref="eUserCancel"/>.</summary>
    eCancel = eUserCancel,

    /// <summary>A keyword was given instead of a value, so the prompt is asked again: the same code as <see cref="sInputKeyWord"/>.</summary>
    Reset = sInputKeyWord,

    /// <summary>Not yet known: a result holder before the call that sets it.</summary>
    ERR_undefined = 28,

    /// <summary>The data could not be written to the temporary database.</summary>
    ERR_errTempCannotSetData = 29,

    /// <summary>Nothing is selected to act on.</summary>
    NoSel = 30,

    /// <summary>A dialog was closed with OK and asks to be shown again (the wizard loop goes on).</summary>
    OKCancel = 31,

    /// <summary>The drawing goes on: the input is not finished yet.</summary>
    Continue = 32
}
