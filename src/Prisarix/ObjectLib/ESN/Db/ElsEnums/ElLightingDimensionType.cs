using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Форма габарита светильника. Для тел вращения (цилиндр, конус, усечённый конус, сфера)
    /// задаётся диаметр, для остальных — длина и ширина.
    /// </summary>
    [EnumAttribute(ElLightingDimensionType.Parallelepiped, ElsLocalizationDictionary.Параллелепипед,
        ElLightingDimensionType.Cylindr, ElsLocalizationDictionary.Цилиндр,
        ElLightingDimensionType.Cone, "Конус",
        ElLightingDimensionType.TruncatedСone, "Усечённый конус",
        ElLightingDimensionType.Sphere, ElsLocalizationDictionary.Сфера,
        ElLightingDimensionType.Linear, "Линейный",
        ElLightingDimensionType.Rectangle, "Прямоугольник")]
    public enum ElLightingDimensionType
    {
        Parallelepiped,
        Cylindr,
        Cone,
        TruncatedСone,
        Sphere,
        Linear,
        Rectangle,

        /// <summary>
        /// Конус вершиной вверх (3D-вид светильника строится ConeViewPart.GetConeVertexUp)
        /// </summary>
        ConeVertexUp,

        /// <summary>
        /// Конус вершиной вниз (ConeViewPart.GetConeVertexDown)
        /// </summary>
        ConeVertexDown,

        /// <summary>
        /// Параллелепипед, как его называет 3D-вид светильника (BoxViewPart)
        /// </summary>
        Box = Parallelepiped,

        /// <summary>
        /// Цилиндр, как его называет 3D-вид светильника
        /// </summary>
        Cylinder = Cylindr
    }
}
