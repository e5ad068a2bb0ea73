using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Тип габаритов оборудования
    /// </summary>
    [EnumAttribute(ElDimensionType.Parallelepiped, ElsLocalizationDictionary.Параллелепипед
        , ElDimensionType.Cylinder, ElsLocalizationDictionary.Цилиндр)]
    public enum ElDimensionType
    {
        /// <summary>
        /// Параллелепипед
        /// </summary>
        Parallelepiped = 1,
        /// <summary>
        /// Цилиндр
        /// </summary>
        Cylinder = 2
    }
}
