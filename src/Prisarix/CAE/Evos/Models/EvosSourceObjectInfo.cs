/*
 * Holds optional text for a source object, null until set.
 */
namespace Prisarix.CAE.Evos.Models;

public sealed class EvosSourceObjectInfo
{
    #region Properties

    public string? Text { get; set; }
    
    #endregion // Properties
}
