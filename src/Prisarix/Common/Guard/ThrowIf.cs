namespace Prisarix.Common.Guard
{
    /// <summary>
    /// The guard clauses of <see cref="global::Prisarix.Guard.ThrowIf"/> under the namespace <c>Prisarix.Common.Guard</c>.
    /// </summary>
    public static class ThrowIf
    {
        /// <inheritdoc cref="global::Prisarix.Guard.ThrowIf.Argument"/>
        public abstract class Argument : global::Prisarix.Guard.ThrowIf.Argument
        {
        }

        /// <inheritdoc cref="global::Prisarix.Guard.ThrowIf.Variable"/>
        public abstract class Variable : global::Prisarix.Guard.ThrowIf.Variable
        {
        }

        /// <inheritdoc cref="global::Prisarix.Guard.ThrowIf.Field"/>
        public abstract class Field : global::Prisarix.Guard.ThrowIf.Field
        {
        }

        /// <inheritdoc cref="global::Prisarix.Guard.ThrowIf.Precondition"/>
        public abstract class Precondition : global::Prisarix.Guard.ThrowIf.Precondition
        {
        }

        /// <inheritdoc cref="global::Prisarix.Guard.ThrowIf.Invariant"/>
        public abstract class Invariant : global::Prisarix.Guard.ThrowIf.Invariant
        {
        }

        /// <inheritdoc cref="global::Prisarix.Guard.ThrowIf.Postcondition"/>
        public abstract class Postcondition : global::Prisarix.Guard.ThrowIf.Postcondition
        {
        }
    }
}
