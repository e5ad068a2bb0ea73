/*
 * Pairs a name and a length with a list of types, for serialization.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Prisarix.Electrica
{
	[Serializable]
	public class LengthRecord
	{
		public LengthRecord()
		{
		}

		public LengthRecord(string name, List<Type> types, double len)
		{
			Name = name;
			Length = len;
			Types = types;
		}

		// ReSharper disable once MemberCanBePrivate.Global
		public String Name { get; set; }

		// ReSharper disable once MemberCanBePrivate.Global
		public double Length { get; set; }

		/// <summary>
		/// XML serialization skips Types, so a record read back from XML keeps Name and Length but
		/// has Types null.
		/// </summary>
		[XmlIgnore]
		public List<Type> Types { get; set; }
	}
}
