/*
 * The abstract base for socket specification proxies. It passes through the wrapped socket's Db,
 * DbId, SpecCount and IsSpec. The setters throw values away, so the socket is never changed
 * through a proxy. Its children in a report are the socket's ports that pass the given filter.
 * Subclasses differ only in the spec table they declare.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    internal abstract class ScsUtpSocketSpecProxy : IDbSpecificationObject, IDbIdProvider
    {
        protected ScsUtpSocketSpecProxy(ScsUtpSocket socket)
        {
            Guard.ThrowIf.Argument.IsNull(socket, nameof(socket));

            Socket = socket;
        }

        [SpecField(Text = Prisarix.PlatformLocalizationDictionary.DbObject)]
        public DbScsUtpSocket Db => Socket.Db;

        public int DbId
        {
            get => Socket.DbId;
            // The interface needs a setter, but assignments are ignored and the socket's value
            // always wins.
            set { }
        }

        [SpecField(Text = Prisarix.PlatformLocalizationDictionary.Count)]
        public double SpecCount
        {
            get => Socket.SpecCount;
            set { }
        }

        public bool IsSpec
        {
            get => Socket.IsSpec;
            set { }
        }

        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            // Copies the port list to an array, then keeps only the ports that ShowObject accepts;
            // 4 ports with 1 hidden give 3 children.
            return new List<IDbSpecificationObject>(Socket.PortList.ToArray().Where(specFiltersInfo.ShowObject));
        }

        /// <summary>
        /// Set once in the constructor, after a null check, so it is never null.
        /// </summary>
        protected readonly ScsUtpSocket Socket;
    }
}
