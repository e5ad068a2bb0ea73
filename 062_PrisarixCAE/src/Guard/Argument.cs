namespace Guard
{
    /// <summary>
    /// The argument checks of <see cref="Prisarix.Guard.ThrowIf.Argument"/> straight under the
    /// namespace <c>Guard</c>, for code that writes <c>Argument.IsNull(x)</c> after <c>using Guard;</c>.
    /// </summary>
    public abstract class Argument : Prisarix.Guard.ThrowIf.Argument
    {
    }
}
