namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// An item of a menu.
    /// </summary>
    public interface IMenuItem : IControl
    {
    }
}
