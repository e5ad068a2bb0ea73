namespace Prisarix.CAE.Db.Evos.Models;

/// <summary>
/// Success is zero, the default value. Every other member gives why a value was not set.
/// </summary>
public enum SettingPropertyResult
{
    Success,
    EmptyPropertyWasNotFilledIn,
    NegativeValueWasNotFilledIn,
    FailedCreationSpecialValue,
    OptionalSkipped,

    // Members the callers name beyond the ones above.
    Error,
    OK = Success,
    Skipped = OptionalSkipped,
    Succeed = Success
}
