using System;
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel.IFaces;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel;

/// <summary>
/// Корневой фиксированный раздел проекта в дереве объектов модели.
/// </summary>
public sealed class ProjectModel : ItemComposite, IProjectModel, IExpandByDefault
{
    /// <inheritdoc />
    public override string Text => CaeProjectLocalizationDictionary.Структура.GetLocalizedString();

    /// <inheritdoc />
    public override IEnumerable<Enum> Images => [Prisarix.CAE.Images.ProjectModel];
}
