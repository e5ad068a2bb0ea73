/*
 * Immutable description of one shared parameter: its Guid, the category ids it binds to, its
 * parameter group id, and whether it is bound per instance or per type.
 */
using System;
using System.Collections.Generic;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Application {
    /// <summary>
    /// Параметр
    /// </summary>
    public sealed class SharedParameterInfo {
        public SharedParameterInfo(Guid guid, IEnumerable<RevitElementId> categories, RevitElementId parameterGroup, ParameterBindingType bindingType) {
            Guard.ThrowIf.Argument.IsNull(categories, nameof(categories));
            Guard.ThrowIf.Argument.IsNull(parameterGroup, nameof(parameterGroup));

            Guid = guid;
            // The sequence is kept as passed, not copied, so a lazy or later-modified source is
            // seen anew on each enumeration of Categories.
            Categories = categories;
            ParameterGroup = parameterGroup;
            BindingType = bindingType;
        }

        public Guid Guid { get; }

        public IEnumerable<RevitElementId> Categories { get; }

        public RevitElementId ParameterGroup { get; }

        public ParameterBindingType BindingType { get; }
    }
}
