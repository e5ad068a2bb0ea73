/*
 * Holds one connection point: its position, type, ids, link limit, segment location, thread id and
 * links. The copy constructor gives the new point its own Links list. AddLink and RemoveLink
 * compare links with ==, and AddLink refuses duplicates.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl.DataContainers.Entity.CwWiseObject
{
    public sealed class WoConnectionPoint
    {
        public ConnectionType CpType { get; set; } = ConnectionType.Undefined;

        /// <summary>
        /// -1 means no id has been assigned yet; the controller assigns ids starting from 0.
        /// </summary>
        public int IdUniq { get; set; } = -1;

        public int IdUser { get; set; } = -1;

        public int LinkLimit { get; set; } = -1;

        public int CpSegVertexId { get; set; } = -1;

        [NotNull]
        public string ThreadId { get; set; } = string.Empty;

        [NotNull]
        public List<Link> Links { get; } = new List<Link>();

        public WoConnectionPoint()
        {
        }

        public WoConnectionPoint([NotNull] WoConnectionPoint srcPoint)
        {
            CpPos = srcPoint.CpPos;
            CpType = srcPoint.CpType;
            IdUniq = srcPoint.IdUniq;
            IdUser = srcPoint.IdUser;
            LinkLimit = srcPoint.LinkLimit;
            CpSegVertexId = srcPoint.CpSegVertexId;
            CpSegPos = srcPoint.CpSegPos;
            ThreadId = srcPoint.ThreadId;
            Links.Clear();
            foreach (Link link in srcPoint.Links)
            {
                // The list is new, but the Link elements are added as they are.
                Links.Add(link);
            }
        }

        public bool IsLinked => Links.Count > 0;

        public Point3d CpPos { get; set; }

        public double CpSegPos { get; set; }

        /// <summary>
        /// Returns false without adding when an equal link already exists, so this path never
        /// creates duplicates.
        /// </summary>
        public bool AddLink([NotNull] Link link)
        {
            if (Links.FindIndex(l => l == link) != -1)
            {
                return false;
            }
            Links.Add(link);
            return true;
        }

        public bool RemoveLink([NotNull] Link link)
        {
            int ind = Links.FindIndex(l => l == link);
            if (ind == -1)
            {
                return false;
            }
            Links.RemoveAt(ind);
            return true;
        }
    }
}
