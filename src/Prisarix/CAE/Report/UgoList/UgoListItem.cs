/*
 * Serializable, checkable tree item that shows its Description as text with a fixed image, and
 * persists a device id and its check state.
 */
using System;
using System.Collections.Generic;

using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Report.UgoList
{
    [ItemSerializable]
    public sealed class UgoListItem : ItemComposite
    {
        /// <summary>
        /// Starts as false rather than null, though the nullable type still lets a caller store the
        /// indeterminate state.
        /// </summary>
        private bool? _isChecked = false;

        /// <summary>
        /// Идентификатор из УГО
        /// </summary>
        [ItemPropertySerializable]

        public int DeviceId { get; set; }

        [ItemPropertySerializable]
        public string? Description { get; set; }

        public override string? Text => Description;
        public override IEnumerable<Enum> Images => new List<Enum> { CAE.Images.ugolistitem };
        public override bool IsCheckable => true;

        [ItemPropertySerializable]
        public override bool? IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                // Raised on every assignment, even when the new value equals the old one.
                OnCheckedChanged();
            }
        }
    }
}
