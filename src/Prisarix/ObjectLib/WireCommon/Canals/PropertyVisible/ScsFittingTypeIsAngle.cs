/*
 * Property filter that makes a property visible only while the wrapped fitting's type is ANGLE.
 * Visible re-reads the fitting on each call, so it follows later type changes.
 */
using Prisarix.Kit.Reflection;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.PropertyVisible;

public class PropertyVisible
{
    /// <summary>
    /// Видимость свойства, только для отводов.
    /// </summary>
    public sealed class ScsFittingTypeIsAngle : IFilterPropertyProvider
    {
        private readonly IScsFitting _fitting;

        public ScsFittingTypeIsAngle(IScsFitting fitting)
        {
            Guard.ThrowIf.Argument.IsNull(fitting, nameof(fitting));
            _fitting = fitting;
        }

        public bool Visible => _fitting.FittingType == ScsFittingTypeEnum.ANGLE;
    }
}
