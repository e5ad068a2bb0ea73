/*
 * A parent check that groups the fire-protection-zone checks under one name. It registers a single
 * child, the uniqueness check, and hands that child the area model builder it was given.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule;

/// <summary>
/// Основная функция проверки для <see cref="OpsFireProtectionZoneDefinition"/>.
/// </summary>
public sealed class OpsFireProtectionZoneChecks : CaeBaseCheck
{
  #region Ctor
  /// <inheritdoc />
  public OpsFireProtectionZoneChecks(IAcadNet net, IOpsZoneAreaModelBuilder areaModelBuilder) : base(net)
  {
    // Both dependencies are checked here because the child check receives them as well.
    Guard.ThrowIf.Argument.IsNull(net, "net");
    Guard.ThrowIf.Argument.IsNull(areaModelBuilder, "areaModelBuilder");

    Text = OpsCoreLocalizationDictionary.FireProtectionZoneChecks.GetLocalizedString();
    NameOfCheck = OpsCoreLocalizationDictionary.FireProtectionZoneChecks.GetLocalizedString();

    AddChildCheck(new OpsZoneFireProtectionZoneUniquenessCheck(net, areaModelBuilder));
  }
  #endregion // Ctor
}
