using Prisarix.CAE.Composer;

namespace Prisarix.Electrica.Composers;

/// <summary>
/// Создатель кабельных выводов, которые компоновщик корпуса добавляет дочерними объектами.
/// </summary>
public interface ICableOutCreatror : IComposeChildCreator
{
}
