/*
 * Keeps extra cable lengths per kind of equipment, plus a CabelProperties object, and saves both
 * as XML by hand. Each LengthRecord pairs a localized name with the equipment types it covers and
 * a length. GetAddLength looks a record up by type for calculations, while loading and conversion
 * look records up by name. Construction always fills in the default records first, so reading XML
 * or converting an older CableSettingsContainer only updates the lengths of records that already
 * exist.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.Electrica
{
	[Serializable]
	public class CableSettingsContainerNew : IXmlSerializable
	{
		private List<LengthRecord> _lengths = new List<LengthRecord>();

		public CableSettingsContainerNew()
		{
			SetDefaultValues();
		}

		/// <summary>
		/// Chaining to this() creates the default records first; every name looked up below is
		/// among them, otherwise GetLengthRecord would return null and the assignment would throw.
		/// </summary>
		public CableSettingsContainerNew(CableSettingsContainer oldContainer)
			: this()
		{
			CabelProperties = new CabelProperties();

			// The default records for reactive power compensation and for boxes with a transformer
			// get no old value here and keep 0.5 and 0.3.
			GetLengthRecord(ElectricaCalcLocalizationDictionary.СиловойТрансформатор_М.GetLocalizedString()).Length = oldContainer.AddLengthPowerTransformer;
			GetLengthRecord(ElectricaCalcLocalizationDictionary.РаспределительныеУстройства_М.GetLocalizedString()).Length = oldContainer.AddLengthShell;
			GetLengthRecord(ElectricaCalcLocalizationDictionary.ТехнологическоеОборудование_М.GetLocalizedString()).Length = oldContainer.AddLengthTE;
			GetLengthRecord(ElectricaCalcLocalizationDictionary.ЭлектроустановочныеИзделия_М.GetLocalizedString()).Length = oldContainer.AddLengthEmDevice;
			GetLengthRecord(ElectricaCalcLocalizationDictionary.Светильники_М.GetLocalizedString()).Length = oldContainer.AddLengthLighting;
			GetLengthRecord(ElectricaCalcLocalizationDictionary.Ящики_М.GetLocalizedString()).Length = oldContainer.AddLengthBox;
			GetLengthRecord(ElectricaCalcLocalizationDictionary.ПостыУправления_М.GetLocalizedString()).Length = oldContainer.AddLengthPost;
			GetLengthRecord(ElectricaCalcLocalizationDictionary.ОтдельностоящиеКоммутационныеАппараты_М.GetLocalizedString()).Length = oldContainer.AddLengthSingleBox;
			GetLengthRecord(ElectricaCalcLocalizationDictionary.ЧастотныеПреобразователи_М.GetLocalizedString()).Length = oldContainer.AddLengthFreqTransformer;

			// The old container's single RoundPowerSupCables flag is copied into the power,
			// distribution and group rounding settings.
			CabelProperties.RoundControlCables = oldContainer.RoundControlCables;
			CabelProperties.RoundPowerCables = oldContainer.RoundPowerSupCables;
			CabelProperties.RoundDistributionCables = oldContainer.RoundPowerSupCables;
			CabelProperties.RoundGroupCables = oldContainer.RoundPowerSupCables;
			CabelProperties.ReserveCabelLengthCoeff = oldContainer.ReserveCabelLengthCoeff;
			CabelProperties.ReserveCableLengthToSpecCoef = oldContainer.ReserveCableLengthToSpecCoef;
		}

		[XmlIgnore]
		public List<LengthRecord> Lengths
		{
			get { return _lengths; }
			set { _lengths = value; }
		}

		/// <summary>
		/// Replaces any existing records, so lengths loaded earlier are lost; the order of this
		/// list matters because the lookups return the first match.
		/// </summary>
		public void SetDefaultValues()
		{
			Lengths.Clear();
			Lengths.AddRange(new[]
			{
				new LengthRecord(ElectricaCalcLocalizationDictionary.СиловойТрансформатор_М.GetLocalizedString(), new List<Type>(){typeof(ElTransformer)}, 1.5),
				new LengthRecord(ElectricaCalcLocalizationDictionary.УстановкиКомпенсацииРеактивнойМощности_М.GetLocalizedString(), new List<Type>(){typeof(ElCompensatorReactivePower)}, 0.5),
				new LengthRecord(ElectricaCalcLocalizationDictionary.РаспределительныеУстройства_М.GetLocalizedString(), new List<Type>(){typeof(IShell)}, 1.5),
				new LengthRecord(ElectricaCalcLocalizationDictionary.Ящики_М.GetLocalizedString(), new List<Type>(){typeof(ElBox)}, 0.5),
				new LengthRecord(ElectricaCalcLocalizationDictionary.ЯщикиСТрансформатором_М.GetLocalizedString(), new List<Type>(){typeof(ElShieldingUnit)}, 0.3),
				new LengthRecord(ElectricaCalcLocalizationDictionary.ЧастотныеПреобразователи_М.GetLocalizedString(), new List<Type>(){typeof(ElFrequenceTransformerBox)}, 0.3),
				new LengthRecord(ElectricaCalcLocalizationDictionary.ОтдельностоящиеКоммутационныеАппараты_М.GetLocalizedString(), new List<Type>(){typeof(ElSingleBox)}, 0.3),
				new LengthRecord(ElectricaCalcLocalizationDictionary.ТехнологическоеОборудование_М.GetLocalizedString(), new List<Type>(){typeof(ElLoadingEq)}, 0.3),										
				new LengthRecord(ElectricaCalcLocalizationDictionary.Светильники_М.GetLocalizedString(), new List<Type>(){typeof(ElLighting)}, 0.2),
				new LengthRecord(ElectricaCalcLocalizationDictionary.ЭлектроустановочныеИзделия_М.GetLocalizedString(), new List<Type>(){typeof(ElSocket), typeof(ElSwitch), typeof(ElCSwitch), typeof(ElCase)}, 0.2),
				new LengthRecord(ElectricaCalcLocalizationDictionary.ПостыУправления_М.GetLocalizedString(), new List<Type>(){typeof(ElPushButtonStation), typeof(ElCentralControlStation), typeof(ElLocalControlStation)}, 0.2)
			});
			CabelProperties = new CabelProperties();
		}

		private LengthRecord GetLengthRecord(Type type)
		{
			// IsAssignableFrom lets a record that lists an interface or base type match derived
			// types; for example, any type implementing IShell gets the 1.5 record. The first
			// matching record in list order wins.
			return Lengths.FirstOrDefault(l => l.Types.Any(t => t.IsAssignableFrom(type)));
		}

		public double GetAddLength(Type objType)
		{
			// Returns 0 when no record covers the type: ElSwitch gives 0.2, and an unlisted type
			// gives 0.
			return GetLengthRecord(objType)?.Length ?? 0;
		}

		#region Реализация интерфейса IXmlSerializable

		[SubProperty]
		public CabelProperties CabelProperties { get; set; }

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// Steps past the start of this object's own element so that the nested serializers
			// meet the list element first.
			reader.Read();

			var slengths = new XmlSerializer(typeof(List<LengthRecord>));
			// Must be read in the same order that WriteXml writes: lengths first, then
			// CabelProperties.
			List<LengthRecord> o1 = slengths.Deserialize(reader) as List<LengthRecord>;

			var scab = new XmlSerializer(typeof(CabelProperties));
			CabelProperties o2 = scab.Deserialize(reader) as CabelProperties;

			reader.ReadEndElement();

			// A null result keeps the current CabelProperties, which on a fresh instance are the
			// defaults.
			if (o2 != null)
			{
				CabelProperties = o2;
			}

			if (o1 == null) return;

			// Merges by exact name: loaded lengths update matching existing records, unknown names
			// are dropped, and each record's types stay as they were before loading.
			foreach (LengthRecord l in o1)
			{
				LengthRecord lr = GetLengthRecord(l.Name);

				if (lr != null)
				{
					lr.Length = l.Length;
				}
			}
		}

		private LengthRecord GetLengthRecord(string name)
		{
			return Lengths.FirstOrDefault(l => l.Name == name);
		}

		public void WriteXml(XmlWriter writer)
		{
			// Writes the two children with no wrapper of its own; the enclosing element comes from
			// the caller, and ReadXml's Read and ReadEndElement depend on that element.
			var s1 = new XmlSerializer(typeof(List<LengthRecord>));
			s1.Serialize(writer, Lengths);

			var s2 = new XmlSerializer(typeof(CabelProperties));
			s2.Serialize(writer, CabelProperties);
		}

		#endregion Реализация интерфейса IXmlSerializable
	}
}
