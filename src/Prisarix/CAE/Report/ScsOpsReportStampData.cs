/*
 * Stamp data for SCS operations projects. It extends the base stamp with organization, project,
 * edition, stage and volume codes. Each code is marked as a `Markable` field under a localized
 * name. The codes are copied from the project only when it is a `CaeOpsScsProject`.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Project;

namespace Prisarix.CAE.Report;

public class ScsOpsReportStampData : ReportStampData
{
    public override void SetProject ( ICaeProject? caeProject )
    {
        // The base values are filled first, so an exit on a different project type still leaves
        // them set.
        base.SetProject(caeProject);

        // For other project types or null, the extra codes are left as they were, not cleared.
        if (caeProject is not CaeOpsScsProject caeOps) return;

        OrganizationNumber = caeOps.OrganizationNumber;
        ProjectNumber = caeOps.ProjectNumber;
        ProjectNumberInOrganization = caeOps.ProjectNumberInOrganization;
        ProjectEditionNumber = caeOps.ProjectEditionNumber;
        ProjectStageInNumber = caeOps.ProjectStageInNumber;
        VolumeNumber = caeOps.VolumeNumber;
    }

    [Markable(CaeProjectLocalizationDictionary.КодОрганизацииРазработчика)]
    public string? OrganizationNumber { get; set; }

    [Markable(CaeProjectLocalizationDictionary.КодКлассификационнойХарактеристикиИзделия)]
    public string? ProjectNumber { get; set; }

    [Markable(CaeProjectLocalizationDictionary.ПорядковыйНомерПроекта)]
    public string? ProjectNumberInOrganization { get; set; }

    [Markable(CaeProjectLocalizationDictionary.НомерРедакцииПроекта)]
    public string? ProjectEditionNumber { get; set; }

    [Markable(CaeProjectLocalizationDictionary.СтадияПроектаВНомере)]
    public string? ProjectStageInNumber { get; set; }

    [Markable(CaeProjectLocalizationDictionary.НомерТома)]
    public string? VolumeNumber { get; set; }

    /// <summary>
    /// `SetProject` does not set this value and it has no `Markable` attribute, so it must be
    /// assigned elsewhere.
    /// </summary>
    public string? BasicMark { get; set; }
}
