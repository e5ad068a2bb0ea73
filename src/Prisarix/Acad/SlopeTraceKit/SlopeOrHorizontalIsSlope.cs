/*
 * Decides whether the trace properties it filters appear in the property grid. It keeps the trace
 * given to its constructor and reports them as visible only while that trace's mode is Slope.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.Acad.SlopeTraceKit
{
    /// <summary>
    /// Правило доступности свойств таблицы свойств трассы.
    /// </summary>
    public sealed class SlopeOrHorizontalIsSlope : IFilterPropertyProvider
    {
        #region Поля

        private readonly ISlopeTrace _trace;
        #endregion

        #region IFilterPropertyProvider Members
        /// <summary>
        /// Видимость свойств в таблице свойств.
        /// </summary>
        public bool Visible
        {
            get { return _trace.SlopeOrHorizontal == SlopeOrHorizontal.Slope; }
        }
        #endregion

        #region Конструкторы

        public SlopeOrHorizontalIsSlope(ISlopeTrace trace)
        {
            // Rejecting a null trace here keeps Visible from failing later when it reads the mode.
            Guard.ThrowIf.Argument.IsNull(trace, "trace");
            _trace = trace;
        }
        #endregion
    }
}
