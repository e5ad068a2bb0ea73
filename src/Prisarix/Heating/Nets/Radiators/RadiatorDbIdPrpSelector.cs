/*
 * Chooses the object type for a radiator from its fixture type: the radiator is required at
 * construction, and each SelectType call maps the radiator's current FixtureType through
 * TbFixtures.GetTypeByEnum, so later fixture changes are reflected.
 */
using System;
using Prisarix.Acad.Localization;
using Prisarix.Data.UI;
using Prisarix.WS;
namespace Prisarix.Heating.Nets.Radiators
{
    /// <summary>
    /// Выбор типа объекта по типу арматуры радиатора
    /// </summary>
    public class RadiatorDbIdPrpSelector : IObjectTypeSelector
    {
        private readonly HtRadiatorFixtures _radiator;

        public RadiatorDbIdPrpSelector(HtRadiatorFixtures radiator)
        {
            Guard.ThrowIf.Argument.IsNull(radiator, nameof(radiator));
            _radiator = radiator;
        }

        public Type SelectType()
        {
            return TbFixtures.GetTypeByEnum(_radiator.FixtureType);
        }
    }
}
