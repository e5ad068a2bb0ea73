namespace Prisarix.SCS.AddIn;

/// <summary>
/// Images of the SCS add-in, looked up by member name.
/// </summary>
public enum Images
{
    /// <summary>
    /// Стояк (post) of the structural schema report
    /// </summary>
    Post,
}
