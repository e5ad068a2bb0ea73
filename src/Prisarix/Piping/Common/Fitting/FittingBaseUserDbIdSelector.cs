using System;
using Guard;
using Prisarix.Data.UI;

namespace Prisarix.Piping.Common.Fitting;

///<summary>Селектор типа WO-объекта доступных для подбора с участием данной фитинговой детали</summary>
public class FittingBaseUserDbIdSelector : IObjectTypeSelector
{
    /// <summary>
    /// Provides the catalogue type that selection is limited to.
    /// </summary>
    private readonly ITbFittingDbProviderElement _fitting;

    public FittingBaseUserDbIdSelector(ITbFittingDbProviderElement fitting)
    {
        ThrowIf.Argument.IsNull(fitting, nameof(fitting));

        _fitting = fitting;
    }

    /// <summary>
    /// Asked each time, so a later change of the fitting's bound type is picked up.
    /// </summary>
    public Type SelectType() => _fitting.UserDbIdType;
}
