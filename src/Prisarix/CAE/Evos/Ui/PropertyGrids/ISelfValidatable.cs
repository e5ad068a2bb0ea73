namespace Prisarix.CAE.Evos.Ui.PropertyGrids;

/// <summary>
/// Lets a view model check itself; errorMessage carries the reason when Validate returns false.
/// </summary>
public interface ISelfValidatable
{
    /// <summary>
    /// Проверяет, является ли VM валидной.
    /// </summary>
    bool Validate(out string errorMessage);
}
