using Prisarix.Reflection;

namespace Prisarix.Acad.Interop.Enum
{
    /// <summary>
    /// Настройки канала AutoCAD
    /// </summary>
    [Enum(NoteLayerRule.AsIs, PlatformLocalizationDictionary.NoteLayerRuleAsIs,
        NoteLayerRule.FromProjectSettings, PlatformLocalizationDictionary.NoteLayerRuleFromProjectSettings,
        NoteLayerRule.FromAnnotatedObject, PlatformLocalizationDictionary.NoteLayerRuleFromAnnotatedObject,
        NoteLayerRule.FromAnnotatedObjectWithPostfix, PlatformLocalizationDictionary.NoteLayerRuleFromAnnotatedObjectWithPostfix)]
    public enum NoteLayerRule
    {
        /// <summary>
        /// as is
        /// </summary>
        AsIs,
        /// <summary>
        /// Согласно настроекам соответствия SelroLia Технология - AutoCAD (Графическое выделение)
        /// </summary>
        FromProjectSettings,
        /// <summary>
        /// взять от аннотируемого объекта
        /// </summary>
        FromAnnotatedObject,
        /// <summary>
        /// взять от аннотируемого объекта и дополнить постфиксом (Таблица, Колонка, Дерево, Узел)
        /// </summary>
        FromAnnotatedObjectWithPostfix,

        /// <summary>
        /// The callers' name for the rule the tracing notes take by default: the project's correspondence settings.
        /// </summary>
        Kr = FromProjectSettings,

        /// <summary>
        /// The CAE note layer updaters' names for the same rules.
        /// </summary>
        FromSettings = FromProjectSettings,
        FromObject = FromAnnotatedObject,
        UseParentObjectLayerWithPostfix = FromAnnotatedObjectWithPostfix
    }
}
