/*
 * Holds filter providers whose Visible flag decides whether a fider property is shown. Each nested
 * provider keeps the wrapper passed to its constructor and evaluates Visible from the wrapper's
 * current fider on every read, so the answer follows later changes to the fider.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.ViewModel.PropertyVisible;

public class PropertyVisible
{
    public sealed class IstartGreaterICalc : IFilterPropertyProvider
    {
        private readonly ICaeConnGroupFiderWrapper _wrapper;

        public IstartGreaterICalc(ICaeConnGroupFiderWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// The comparison is strict, so equal Istart and Icalc values hide the property.
        /// </summary>
        public bool Visible => _wrapper.CaeFider.CalcResult.Istart > _wrapper.CaeFider.CalcResult.Icalc;
    }
    public sealed class PhaseCountOne : IFilterPropertyProvider
    {
        private readonly ICaeConnGroupFiderWrapper _wrapper;

        public PhaseCountOne(ICaeConnGroupFiderWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// Compares against the single-phase enum member, so any other phase count hides the
        /// property.
        /// </summary>
        public bool Visible => _wrapper.CaeFider.PhaseCount == Db.DbFider.PhaseCountEnum._1;
    }
    public sealed class PhaseCountThree : IFilterPropertyProvider
    {
        private readonly ICaeConnGroupFiderWrapper _wrapper;

        public PhaseCountThree(ICaeConnGroupFiderWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        public bool Visible => _wrapper.CaeFider.PhaseCount == Db.DbFider.PhaseCountEnum._2;
    }
}
