using Prisarix.Acad.NetBuilder;

namespace Prisarix.Acad
{
    /// <summary>
    /// A device placed on a vertical structure at a height (a fitting, a fixture, a consumer); the
    /// structure builder makes a level of the trace at its height.
    /// </summary>
    public abstract class VerticalStructDevice : VsDataObject, IVerticalStructDevice
    {
        protected VerticalStructDevice(IAcadNet net) : base(net)
        {
        }

        /// <summary>
        /// The height of the device on the trace, in millimetres.
        /// </summary>
        [UgoProperty]
        public virtual double Height { get; set; }

        /// <summary>
        /// The distance between the device's lower and upper connections along the trace; 0 for a
        /// device that joins the trace at one height.
        /// </summary>
        public virtual double VertAxleSpacing => 0.0;
    }
}
