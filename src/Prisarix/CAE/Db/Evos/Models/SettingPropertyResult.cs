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

    /// <summary>
    /// The value was not given, and the property's default was written; counts as set.
    /// </summary>
    DefaultValue,

    // The export log's names of the reasons: the value could not be made (Exception), a
    // negative value was refused (ParseError), an empty value was not filled in (NotInitialized).
    Exception = FailedCreationSpecialValue,
    ParseError = NegativeValueWasNotFilledIn,
    NotInitialized = EmptyPropertyWasNotFilledIn,
    OK = Success,
    Skipped = OptionalSkipped,
    Succeed = Success
}
