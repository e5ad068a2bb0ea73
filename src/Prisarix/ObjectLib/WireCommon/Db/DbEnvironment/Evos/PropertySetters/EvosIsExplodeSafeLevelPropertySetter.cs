/*
 * Writes no value of its own; it removes the explosion-protection family from the exchange record
 * when the item has no explosion protection.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.Common.Guard;

namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;

/// <inheritdoc />
public sealed class EvosIsExplodeSafeLevelPropertySetter : EvosPropertySetter<EnvExplSafeBoolEnum>
{
    /// <inheritdoc />
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, EnvExplSafeBoolEnum propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));

        // EXPL_SAFE_YES keeps the family and reports EmptyPropertyWasNotFilledIn. The family's
        // values come from EvosExplodeSafeLevelPropertySetter.
        if (propertyValue == EnvExplSafeBoolEnum.EXPL_SAFE_YES)
        {
            return SettingPropertyResult.EmptyPropertyWasNotFilledIn;
        }

        evosProperties.ExcludeFamilyDescription(CommonFamilies.КаталогВзрывозащита.Description);

        return SettingPropertyResult.Success;
    }
}
