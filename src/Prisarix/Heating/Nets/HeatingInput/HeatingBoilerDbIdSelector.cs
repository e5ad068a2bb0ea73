/*
 * Gives the property editor the catalog type for one boiler by reading its DbIdType on every call,
 * and rejects a null boiler at construction.
 */
using Prisarix.Common.Guard;
using Prisarix.Data.UI;
using System;

namespace Prisarix.Heating.Nets.HeatingInput;

public class HeatingBoilerDbIdSelector : IObjectTypeSelector
{
    private readonly HeatingBoiler _heatingBoiler;

    public HeatingBoilerDbIdSelector(HeatingBoiler heatingBoiler)
    {
        Guard.ThrowIf.Argument.IsNull(heatingBoiler, nameof(heatingBoiler));

        _heatingBoiler = heatingBoiler;
    }

    public Type SelectType()
    {
        return _heatingBoiler.DbIdType;
    }
}
