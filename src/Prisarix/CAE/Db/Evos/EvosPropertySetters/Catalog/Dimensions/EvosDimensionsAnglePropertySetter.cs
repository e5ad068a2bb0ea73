/*
 * Writes an angle given in degrees to the catalog angle property, converting it to radians and
 * wrapping it as a PrincipalAngle before setting it.
 */
using Prisarix.CAE.Db.Evos.Models;
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;

public sealed class EvosDimensionsAnglePropertySetter : EvosPropertySetter<double>
{
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, double propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        // When PrincipalAngle.TryCreate rejects the radian value, the property is left untouched
        // and FailedCreationSpecialValue is returned instead of Success.
        if (!PrincipalAngle.TryCreate(
            ValueObjectsAccess.Radian.FromDegree(propertyValue),
            out var angle))
        {
            return SettingPropertyResult.FailedCreationSpecialValue;
        }

        evosProperties.SetValue(CommonFamilies.КаталогРазмерыУгол.Угол, angle);
        return SettingPropertyResult.Success;
    }
}
