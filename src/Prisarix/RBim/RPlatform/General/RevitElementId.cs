using System;

namespace Prisarix.RBim.RPlatform.General {
    /// <summary>
    /// ID элемента Revit.
    /// </summary>
    public sealed class RevitElementId: IEquatable<RevitElementId> {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="id">ID.</param>
        public RevitElementId(int id) {
            // Any int is accepted, including negative values; only -1 counts as invalid.
            Id = id;
        }

        /// <summary>
        /// ID.
        /// </summary>
        public int Id {
            get;
        }

        /// <summary>
        /// Невалидный ID.
        /// </summary>
        public static RevitElementId Invalid {
            // One shared instance with Id -1, the value against which IsInvalid compares.
            get;
        } = new RevitElementId(-1);

        /// <summary>
        /// Признак невалидности ID.
        /// </summary>
        public bool IsInvalid => Equals(Invalid);

        /// <summary>
        /// Признак валидности ID.
        /// </summary>
        public bool IsValid => !IsInvalid;

        /// <inheritdoc />
        public override bool Equals(object obj) {
            return Equals(obj as RevitElementId);
        }

        /// <inheritdoc />
        public override int GetHashCode() {
            // The hash is the Id itself, matching Equals, which compares only Id.
            return Id;
        }

        /// <inheritdoc />
        public bool Equals(RevitElementId other) {
            // Equality is by value, so a new RevitElementId(-1) also reports IsInvalid.
            return other != null && Id == other.Id;
        }
    }
}
