/*
 * Tells an object type selector which database type to pick from by returning the heating
 * fixture's DbIdType, read afresh on each call.
 */
using System;
using Prisarix.Data.UI;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.IFaces;
using Prisarix.Piping.Common.SelectEquipment;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems;

public class HeatRegulationDbIdSelector : IObjectTypeSelector
{
    private readonly IHeatingFixtureNode _heating;

    public HeatRegulationDbIdSelector( IHeatingFixtureNode heating )
    {
       
        _heating = heating;
    }

    public Type SelectType()
    {
        return _heating.DbIdType;
    }
}
