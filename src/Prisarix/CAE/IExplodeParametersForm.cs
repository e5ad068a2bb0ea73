using Prisarix.CAE.Module.DwgExploder;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс описывает успешность записи параметров взрыва.
    /// </summary>
    public interface IExplodeParametersForm
    {
        /// <summary>
        /// Запись параметров взрыва.
        /// </summary>
        bool ShowDialog(ExplodeParameters explodeParameters);

        /// <summary>
        /// Класс описывает объекты, которые необходимо взорвать.
        /// </summary>
        ExplodeObjects ExplodeObjects { get; }
    }
}
