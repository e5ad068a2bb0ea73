/*
 * One row of the group's wire summary, holding a wire, its parallel count and its total length,
 * and ordered by length.
 */
using System;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.SCS;

namespace Prisarix.CAE
{
    public class ElGroupWireInfo : IComparable, IComparable<ElGroupWireInfo>
    {
        public ElWire Wire { get; set; }

        public double Length { get; set; }

        public int CableNumber { get; set; }
        
        public string CableName
        {
            get
            {
                if (Wire == null) 
                    return string.Empty;
                var s = string.Empty;
                // A count of 3 puts 3x before the wire name, and a count of 1 or less shows the
                // name alone.
                if (CableNumber > 1)
                {
                    s = CableNumber + "x";
                }
                return s + Wire.DbName;
            }
        }

        public int CompareTo(object obj)
        {
            // Сравнение сделано наоборот.
            return (obj as ElGroupWireInfo).Length.CompareTo(Length);
        }

        /// <summary>
        /// Comparing other to this reverses the order, so longer rows sort first.
        /// </summary>
        public int CompareTo(ElGroupWireInfo other)
        {
            return other.Length.CompareTo(Length);
        }
    }
}
