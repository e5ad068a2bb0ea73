/*
 * Holds a root tree item and a list of cable records of a settable type, exposes overridable hooks
 * for editing and resetting records, and lets callers notify subscribers that the cable table
 * should be built.
 */
using System;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;

namespace Prisarix.Et
{
    public class EtConnGroupNet
    {
        public EtConnNetItem RootItem { get; set; }

        public List<object> CabelRecords { get; } = new List<object>();

        public Type CabelRecordType { get; set; }

        public virtual ElWire EditRecord(object target)
        {
            throw new NotImplementedException("EditRecord");
        }

        public virtual ElWire EditRecords(ReadOnlyList<object> targets)
        {
            throw new NotImplementedException("EditRecords");
        }

        public virtual bool ResetRecord(object target)
        {
            throw new NotImplementedException("ResetRecord");
        }


        public event EventHandler<EventArgs> OnBuildCableTable;

        /// <summary>
        /// Raises OnBuildCableTable with EventArgs.Empty; when nothing is subscribed, the
        /// null-conditional call does nothing.
        /// </summary>
        public void RiseOnBuildCableTable()
        {
            OnBuildCableTable?.Invoke(this, EventArgs.Empty);
        }
    }
}
