/*
 * Declares a node type that is registered with the drawing but hidden from the property page,
 * adding no behaviour beyond its base node.
 */
using System;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.Impl.Devices
{
    [UgoType(5030, Version = Version, Text = ObjectLibOpsLocalizationDictionary.ObjClassSignFireSucurity, IsShowInPropPage = false)]
    public sealed class OpsSignFireSucurity : AcadNode, IOpsSignFireSucurity
    {
        #region Version
        public const int Version = 3;
        #endregion
        public OpsSignFireSucurity(IAcadNet net)
            : base(net)
        {
        }

        /// <summary>
        /// Returns null rather than an empty record, so no placeholder Db object is supplied for
        /// this node.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return null;
        }
    }
}
