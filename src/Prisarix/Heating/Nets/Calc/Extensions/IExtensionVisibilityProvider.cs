using JetBrains.Annotations;

namespace Prisarix.Heating.Nets.Calc.Extensions;

/// <summary> Описывает провайдер видимости расширения. </summary>
[PublicAPI]
public interface IExtensionVisibilityProvider
{
    /// Возвращает и задает признак отображения.
    bool IsVisible { get; set; }
}
