using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;

/// <summary>
/// Тексты свойств узла иерархии в проводнике здания.
/// </summary>
[LocalizationEnum("CBRes")]
internal enum CBRes
{
    /// <summary>Идентификатор</summary>
    [DefaultLocalizeValue("Идентификатор")]
    BuildingExplorerOfHierarchyNodeProperties_Id_Name,

    /// <summary>Имена контуров</summary>
    [DefaultLocalizeValue("Имена контуров")]
    BuildingExplorerOfHierarchyNodeProperties_ContourNames_Name,
}
