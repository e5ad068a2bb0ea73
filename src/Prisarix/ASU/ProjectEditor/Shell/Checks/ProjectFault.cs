/*
 * One fault found by a project check, holding its message, the record at fault, an optional tree
 * location and an optional extra object. Of localizes the message key and fills its placeholders
 * from args with string.Format.
 */
using Prisarix.Data;

namespace Prisarix.ASU.ProjectEditor.Shell.Checks
{
    public sealed record ProjectFault(
        System.String Message,
        IDbObject Record,
        TreeRowKey? Place = null,
        System.Object? Outside = null)
    {
        public static ProjectFault Of(
            System.Enum message,
            IDbObject record,
            TreeRowKey place,
            params System.Object[] args)
        {
            Guard.ThrowIf.Argument.IsNull(message);
            Guard.ThrowIf.Argument.IsNull(args);

            return new(
                string.Format(Prisarix.Platform.Localization.LocalizationManager.Localize(message), args),
                record,
                place);
        }

        /// <summary>
        /// Equality ignores Place and Outside. Two faults with the same message and a record of the
        /// same runtime type and DbId are equal, so duplicates collapse in sets.
        /// </summary>
        public System.Boolean Equals(ProjectFault? other)
        {
            return other is not null &&
                this.Message == other.Message &&
                this.RecordKey == other.RecordKey;
        }

        public override System.Int32 GetHashCode()
            => System.HashCode.Combine(this.Message, this.RecordKey);

        private (System.Type? Type, System.Int32 DbId) RecordKey
            => (this.Record?.GetType(), this.Record?.DbId ?? 0);
    }
}
