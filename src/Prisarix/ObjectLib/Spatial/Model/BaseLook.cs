/*
 * A single shared look for ordinary places. Both constructors are private, so outside code gets it
 * through Instance. It reports the canon "base" and sends visitors to their Base case. The
 * written-out ToString, PrintMembers, GetHashCode and Equals all defer to the base record, so
 * equality comes from PlaceLook's own members.
 */
using System.Text;
using Prisarix.Common.Guard;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
///     Required behaviour for an ordinary place.
/// </summary>
public sealed record BaseLook : PlaceLook
{
    /// <summary>
    ///     Shared behaviour.
    /// </summary>
    public static BaseLook Instance { get; } = new();

    /// <inheritdoc />
    public override string Canon => "base";

    /// <inheritdoc />
    public override T Accept<T>(IPlaceLookVisitor<T> visitor)
    {
        ThrowIf.Argument.IsNull(visitor);
        return visitor.Base(this);
    }

    /// <inheritdoc />
    public override string ToString()
    {
        var builder = new StringBuilder();
        builder.Append("BaseLook");
        builder.Append(" { ");
        // PrintMembers reports whether it wrote anything, and the extra space is added only then,
        // so a look with no printed members shows as "BaseLook { }".
        if (PrintMembers(builder)) builder.Append(' ');

        builder.Append('}');
        return builder.ToString();
    }

    /// <inheritdoc />
    protected override bool PrintMembers(StringBuilder builder)
    {
        return base.PrintMembers(builder);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <inheritdoc />
    public bool Equals(BaseLook? other)
    {
        // The reference check settles Instance compared with itself at once; any other pair falls
        // to base record equality.
        return ReferenceEquals(this, other) || base.Equals(other);
    }

    /// <summary>
    /// Private, so no code outside the record can call new BaseLook().
    /// </summary>
    private BaseLook()
    {
    }

    private BaseLook(BaseLook original) : base(original)
    {
    }
}
