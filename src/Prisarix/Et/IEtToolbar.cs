namespace Prisarix.Et;

/// <summary>
/// A toolbar an application add-in puts on the model window: its name and command items.
/// </summary>
public interface IEtToolbar : IEtMenu
{
}
