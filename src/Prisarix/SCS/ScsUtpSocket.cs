/*
 * A UTP socket port object mapped to DbScsUtpSocket and registered with UGO type 2010. In
 * specification reports it does not appear directly. It returns a single proxy picked from the
 * socket type in the database, and that proxy lists the socket's ports.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Platform;
using Prisarix.Utils;
using Prisarix.Utils.Point2d;
using Prisarix.CAE.Model.BoM.Spec;

namespace Prisarix.SCS
{
    /// <summary>
    /// Розетка UTP
    /// </summary>
    [DbMapType(typeof(DbScsUtpSocket))]
    [UgoType(2010, Text = ObjectLibScsLocalizationDictionary.ScsUtpSocket, Version = ScsUtpSocket.Version)]
    public sealed class ScsUtpSocket : ScsPortObject, IDbSpecificationObject
    {
        /// <summary>
        /// Версия
        /// </summary>
        public const int Version = 5;

        /// <summary>
        /// Gets the dependency container from the platform, so callers only need the net.
        /// </summary>
        public ScsUtpSocket(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        public ScsUtpSocket(IAcadNet net, IContainer container)
            : base(net, container)
        {
        }

        /// <summary>
        /// Объект БД
        /// </summary>
        [SpecField(Text = Prisarix.PlatformLocalizationDictionary.DbObject)]
        public DbScsUtpSocket Db => DbRef as DbScsUtpSocket;

        /// <inheritdoc />
        protected override IDbObject EmptyDbRef()
        {
            // The base class uses this when no matching database object is referenced.
            return DbScsUtpSocket.EmptyObjRef;
        }

        /// <summary>
        /// An explicit interface implementation, so it runs only when called through
        /// IDbSpecificationObject. The proxy chosen by ScsUtpSocketProxyCreator is the only child
        /// returned.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            ScsUtpSocketSpecProxy specProxy = ScsUtpSocketProxyCreator.Create(this);
            return new List<IDbSpecificationObject>
            {
                specProxy
            };
        }
    }
}
