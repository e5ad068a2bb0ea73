namespace Prisarix.OPS.Db.Interfaces;

/// <summary>
/// A catalogue record of equipment that is mounted inside a cabinet (shell): control panels,
/// controllers, reserve power supplies, amplifiers. A newly placed shell offers these records to be
/// put in it.
/// </summary>
public interface IShellable
{
}
