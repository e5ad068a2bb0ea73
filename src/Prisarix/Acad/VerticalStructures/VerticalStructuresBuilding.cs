using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net.VerticalObjects;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.Acad.VerticalStructures
{
    /// <summary>
    /// Tree item of one building with its risers: the parts of the vertical structures of the
    /// building grouped by their post name, one <see cref="VerticalStructuresModelObject"/> a riser.
    /// </summary>
    public sealed class VerticalStructuresBuilding : ItemComposite
    {
        private int _buildingIndex;

        /// <summary>
        /// Index of the building; the item shows it as "Building No. N".
        /// </summary>
        public int BuildingIndex
        {
            get => _buildingIndex;
            set
            {
                _buildingIndex = value;
                Text = string.Format(CadToolwareLocalizationDictionary.Здание__0_.GetLocalizedString(), value);
            }
        }

        /// <summary>
        /// Adds the part to the riser of its post name, making the riser when there is none yet.
        /// </summary>
        public void AddVerticalStructureObject(IVerticalStructureObject part)
        {
            if (part == null)
            {
                throw new ArgumentNullException(nameof(part));
            }

            var key = part.PostName ?? string.Empty;
            var riser = FindRiser(key);
            if (riser == null)
            {
                riser = new VerticalStructuresModelObject { Text = key };
                Children.Add(riser);
            }

            riser.Parts.Add(part);
        }

        /// <summary>
        /// The riser of the given post name (the parts on every floor that share it), or null when the
        /// building has none.
        /// </summary>
        public VerticalStructuresModelObject GetVerticalStructure(string postName) => FindRiser(postName ?? string.Empty);

        /// <summary>
        /// Orders the risers (multi-part ones first, then by name) and the parts of each riser
        /// (from the top floor down).
        /// </summary>
        public void Sort()
        {
            var risers = Risers.ToList();
            risers.Sort((left, right) => left.CompareTo(right));

            foreach (var riser in risers)
            {
                var parts = riser.Parts.ToList();
                parts.Sort((left, right) => left.CompareTo(right));
                riser.Parts.Clear();
                foreach (var part in parts)
                {
                    riser.Parts.Add(part);
                }
            }

            Children.BeginUpdate();
            try
            {
                foreach (var riser in risers)
                {
                    Children.Remove(riser);
                }

                foreach (var riser in risers)
                {
                    Children.Add(riser);
                }
            }
            finally
            {
                Children.EndUpdate();
            }
        }

        /// <summary>
        /// Sets the stand type of every part from its place in its riser (parts ordered from the top
        /// down): a riser of one part is Single; otherwise the top part goes Down, the bottom part
        /// goes Up and the parts between are UpDown (passing through).
        /// </summary>
        public void AutoInstallVerticalStructuresTypes()
        {
            foreach (var riser in Risers)
            {
                var count = riser.Parts.Count;
                for (var index = 0; index < count; index++)
                {
                    var type = count == 1
                        ? VerticalStandType.Single
                        : index == 0
                            ? VerticalStandType.Down
                            : index == count - 1
                                ? VerticalStandType.Up
                                : VerticalStandType.UpDown;
                    var part = riser.Parts[index];
                    if (part.StandType != type)
                    {
                        part.StandType = type;
                    }
                }
            }
        }

        /// <summary>
        /// Gives the riser known under the old name the new name, for the riser and all its parts.
        /// When another riser already has the new name, the parts join that riser and the renamed
        /// one is removed. The risers are sorted and the stand types set again afterwards.
        /// </summary>
        public void RenameModelObject(VerticalStructuresModelObject modelObject, string oldName, string newName)
        {
            if (modelObject == null)
            {
                throw new ArgumentNullException(nameof(modelObject));
            }

            newName ??= string.Empty;
            if (string.Equals(oldName, newName, StringComparison.Ordinal))
            {
                return;
            }

            var riser = Risers.Contains(modelObject) ? modelObject : FindRiser(oldName ?? string.Empty) ?? modelObject;
            foreach (var part in riser.Parts)
            {
                part.PostName = newName;
            }

            var target = FindRiser(newName);
            if (target != null && !ReferenceEquals(target, riser))
            {
                foreach (var part in riser.Parts.ToList())
                {
                    target.Parts.Add(part);
                }

                Children.Remove(riser);
            }
            else
            {
                riser.Text = newName;
            }

            Sort();
            AutoInstallVerticalStructuresTypes();
        }

        private IEnumerable<VerticalStructuresModelObject> Risers => Children.OfType<VerticalStructuresModelObject>();

        private VerticalStructuresModelObject FindRiser(string name) =>
            Risers.FirstOrDefault(riser => string.Equals(riser.Text ?? string.Empty, name, StringComparison.Ordinal));
    }
}
