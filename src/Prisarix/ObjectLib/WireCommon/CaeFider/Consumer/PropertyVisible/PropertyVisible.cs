/*
 * Property-visibility filters for consumer data. QnomGreaterZero shows a property only when the
 * consumer's Qnom is above zero, and QnomLessOrEqualZero only when it is zero or below, so for any
 * Qnom other than NaN exactly one of the two is visible. Both reject a null consumer when
 * constructed.
 */
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.Consumer.PropertyVisible
{
    public class PropertyVisible
    {
        public sealed class QnomGreaterZero : IFilterPropertyProvider
        {
            private readonly IConsumerData _data;

            #region Constructors

            public QnomGreaterZero(IConsumerData data)
            {
                Guard.ThrowIf.Argument.IsNull(data);
                _data = data;
            }

            #endregion

            #region  IFilterPropertyProvider

            public bool Visible => _data.Data.Qnom > 0.0d;

            #endregion
        }

        public sealed class QnomLessOrEqualZero : IFilterPropertyProvider
        {
            private readonly IConsumerData _data;

            #region Constructors

            public QnomLessOrEqualZero(IConsumerData data)
            {
                Guard.ThrowIf.Argument.IsNull(data);
                _data = data;
            }

            #endregion

            #region IFilterPropertyProvider

            public bool Visible => _data.Data.Qnom <= 0.0d;

            #endregion
        }
    }
}
