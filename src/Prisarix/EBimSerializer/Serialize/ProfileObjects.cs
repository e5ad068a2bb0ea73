/*
 * Append-only list of profiles. Add returns the index of the new entry, which stays valid because
 * nothing removes entries.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.EBimSerializer.Serialize.Profiles;

namespace Prisarix.EBimSerializer.Serialize
{
    public sealed class ProfileObjects
    {
        private readonly List<IEBimProfile> _profiles = new List<IEBimProfile>();

        /// <summary>
        /// Despite its name, the graphicObject parameter takes a profile.
        /// </summary>
        public int Add(IEBimProfile graphicObject)
        {
            Guard.ThrowIf.Argument.IsNull(graphicObject, nameof(graphicObject));
            _profiles.Add(graphicObject);
            return _profiles.Count - 1;
        }

        public IEBimProfile this[int index] => _profiles[index];

        public int Count => _profiles.Count;
    }
}
