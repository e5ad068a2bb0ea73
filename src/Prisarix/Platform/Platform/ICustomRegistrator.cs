using System.Collections.Generic;

namespace Prisarix.Platform.Platform;

/// <summary>
/// Предоставляет возможность использовать кастомный регистратор(отличается от стандартного набора регистратов)
/// </summary>
public interface ICustomRegistrator
{
	/// <summary>
	/// Возвращает список зарегистрированных типов
	/// </summary>
	IReadOnlyList<IRegistration> GetRegistrations();
}
