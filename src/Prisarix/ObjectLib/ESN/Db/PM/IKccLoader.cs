using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.PM
{
    public interface IKccLoader
    {
        /// <summary>
        /// Разобрать файл KCC
        /// </summary>
        /// <param name="content">Содержимое KCC-файла</param>
        IKccResult Parse(string content);
    }

    public interface IKccResult
    {
        /// <summary>
        /// Получить КСС по углам отклонения
        /// </summary>
        /// <param name="verticalAngle">Вертикальный угол</param>
        /// <param name="horizontalAngle">Горизонтальный угол</param>
        double GetValueAtAngles(double verticalAngle, double horizontalAngle);

        /// <summary>
        /// Проверка корректности файла
        /// </summary>
        bool IsValid();
    }

    /// <summary>
    /// Ies and Ldt carry implicit values 0 and 1, so their order fixes stored numbers.
    /// </summary>
    [Enum(KccTypeEnum.Ies, "Ies", KccTypeEnum.Ldt, "Ldt")]
    public enum KccTypeEnum
    {
        Ies,
        Ldt
    }
}
