/*
 * Wraps an extensible storage entity and reads or writes its string field, the one declared by
 * StringExtensibleStorageService.CreateSchema.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Application {
    public sealed class StringExtensibleData: IExtensibleData {
        public IRevitEntity Entity { get; }

        public StringExtensibleData(IRevitEntity entity) {
            Guard.ThrowIf.Argument.IsNull(entity, nameof(entity));
            Entity = entity;
        }

        public string StringValue {
            get {
                // This field name must match the one declared in CreateSchema.
                return Entity.Get<string>("StringValue");
            }
            set {
                Entity.Set("StringValue", value);
            }
        }
    }
}
