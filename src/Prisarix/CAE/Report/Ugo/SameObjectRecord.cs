/*
 * Holds an object together with its name and database id; records compare by DbId alone, so
 * sorting orders them by id.
 */
using System;
using Prisarix.Acad;

namespace Prisarix.CAE.Report.Ugo
{
	public sealed class SameObjectRecord :
        IComparable<SameObjectRecord>
	{
		public string UgoName
		{
			get;
			set;
		}

		public int DbId
		{
			get;
			set;
		}

		public IAcadObject Obj
		{
			get;
			set;
		}

        public int CompareTo(SameObjectRecord other)
        {
            return DbId.CompareTo(other.DbId);
        }
    }
}
