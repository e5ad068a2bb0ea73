namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// The host's built-in parameter groups, reached from the application.
    /// </summary>
    public interface IBuiltInParameterGroups
    {
    }
}
