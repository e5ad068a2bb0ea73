namespace Prisarix.Data;

/// <summary>
/// Form mode of the database manager.
/// </summary>
public enum FormModeEnum
{
    APP,
    EDITOR
}
