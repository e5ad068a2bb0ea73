using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System;

namespace Prisarix.CAE
{ 
    /// <summary>
    /// The mask string is paired with a type, and LabelMaskType says how LabelMask should be read.
    /// </summary>
    public interface ILabeledObjectWithPersonalMask : ILabeledObject
    {
        /// <summary>
        /// Тип у маски метки
        /// </summary>
        public Type LabelMaskType { get; }

        /// <summary>
        /// Строка с маской метки
        /// </summary>
        public string LabelMask { get; }
    }
}
