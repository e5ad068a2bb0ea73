namespace Prisarix.SCS
{
    /// <summary>
    /// A UTP switch panel, as the property filters of panels take it; the filters compare its
    /// concrete type.
    /// </summary>
    public interface IScsSwitchUtpPanel
    {
    }
}
