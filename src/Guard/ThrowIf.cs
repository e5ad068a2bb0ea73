namespace Guard
{
    /// <summary>
    /// The guard clauses of <see cref="Prisarix.Guard.ThrowIf"/> under the namespace <c>Guard</c>.
    /// </summary>
    public static class ThrowIf
    {
        /// <inheritdoc cref="Prisarix.Guard.ThrowIf.Argument"/>
        public abstract class Argument : Prisarix.Guard.ThrowIf.Argument
        {
        }

        /// <inheritdoc cref="Prisarix.Guard.ThrowIf.Variable"/>
        public abstract class Variable : Prisarix.Guard.ThrowIf.Variable
        {
        }

        /// <inheritdoc cref="Prisarix.Guard.ThrowIf.Field"/>
        public abstract class Field : Prisarix.Guard.ThrowIf.Field
        {
        }

        /// <inheritdoc cref="Prisarix.Guard.ThrowIf.Precondition"/>
        public abstract class Precondition : Prisarix.Guard.ThrowIf.Precondition
        {
        }

        /// <inheritdoc cref="Prisarix.Guard.ThrowIf.Invariant"/>
        public abstract class Invariant : Prisarix.Guard.ThrowIf.Invariant
        {
        }

        /// <inheritdoc cref="Prisarix.Guard.ThrowIf.Postcondition"/>
        public abstract class Postcondition : Prisarix.Guard.ThrowIf.Postcondition
        {
        }
    }
}
