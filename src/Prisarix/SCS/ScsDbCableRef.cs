/*
 * Holds, for one thread list and one segment, the database cable id, the cable count and the
 * specification flag that ScsCableOut keeps per segment. The segment is held in SegIdRef, created
 * in the constructor with this object as its owner.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.SCS
{
    [UgoType(2042, Text = "ScsDbCabelRef", Version = 4)]
    public sealed class ScsDbCableRef: INetObject
    {
        private IAcadNet _net;

        public const int Version = 4;
        [UgoProperty]
        public List<int> ThreadData { get; set; } = new List<int>();

        [UgoProperty(DefValue = true)]
        public bool IsSpec { get; set; } = true;

        private int _cabelNumber = 1;
        public ScsDbCableRef(IAcadNet net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof (net));
            _net = net;
            SegIdRef = new AcadObjectRef(this);
        }

        /// <summary>
        /// Код участка
        /// </summary>
        [Obsolete]
        [UgoProperty]
        public GlobalId SegId { set; get; }

        [UgoProperty(PrpType = PropertyType.AcadRef)]
        public AcadObjectRef SegIdRef { get; set; }

        /// <summary>
        /// Код кабеля из базы кабелей
        /// </summary>
        [UgoProperty]
        public int CabelDbId { get; set; }

        [UgoProperty]
        public int CabelNumber
        {
            // Values below 1 are stored and read as 1, so setting 0 or -5 yields a count of 1.
            get => _cabelNumber >= 1 ? _cabelNumber : 1;
            set => _cabelNumber = value >= 1 ? value : 1;
        }

        public object DbWire { get; set; }
        public IAcadNet Net => _net;
    }
}
