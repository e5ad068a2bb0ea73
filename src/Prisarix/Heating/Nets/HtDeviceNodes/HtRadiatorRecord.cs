/*
 * Holds a radiator node's display values as a serializable record: the housing name, the pipe
 * name, text for eight choke positions and a hidden flag for each position. Attributes drive the
 * property view. PropertyOrder sets the position, flags are marked not visible, and each choke
 * string names a PropertyVisible provider that shows it only while its flag is set. GetValues
 * builds the same picture as a flat list of localized label and value pairs. It adds a choke row
 * only when that choke's flag is true, and a bypass row from the base record's bypass fields.
 */
using System;
using System.Collections.Generic;
using Prisarix.Heating.DB.Localization;
using static Prisarix.Heating.Nets.HtDeviceNodes.PropertyVisible.PropertyVisible;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.Heating.Nets.HtDeviceNodes
{
	/// <summary>
	/// Serializable covers the whole object graph, so any property added here must also be of a
	/// serializable type.
	/// </summary>
	[Serializable]
	public sealed class HtRadiatorRecord : HtDeviceRecordBase, IHtRadiatorRecord
	{
		[PropertyOrder(102)]
		[Prisarix.Reflection.Property(Text = HtDbLocalizationDictionary.Корпус)]
		public string RadiatorName { get; set; }

		[PropertyOrder(103)]
		[Property(Text = HtNetsLocalizationDictionary.ТрубаОбвязки)]
		public string PipeName { get; set; }

		/// <summary>
		/// Each choke has a text and a flag. The string is shown only while its
		/// DynamicPropertyFilter provider reports the paired Is flag as true, and the flag itself
		/// is hidden by Visible = false.
		/// </summary>
		[PropertyOrder(104)]
		[PropertyAttribute(Text = HtDbLocalizationDictionary.ЛевоеНижнееПодключение)]
		[DynamicPropertyFilter(typeof(HtRadiatorRecordIsFirstLeftChoke))]
		public string FirstLeftChoke { get; set; }

		[PropertyOrder(105)]
		[PropertyAttribute(Text = HtDbLocalizationDictionary.ЛевоеВерхнееПодключение)]
		[DynamicPropertyFilter(typeof(HtRadiatorRecordIsSecondLeftChoke))]
		public string SecondLeftChoke { get; set; }

		[PropertyOrder(106)]
		[PropertyAttribute(Text = HtDbLocalizationDictionary.ПравоеНижнееПодключение)]
		[DynamicPropertyFilter(typeof(HtRadiatorRecordIsFirstRightChoke))]
		public string FirstRightChoke { get; set; }

		[PropertyOrder(107)]
		[PropertyAttribute(Text = HtDbLocalizationDictionary.ПравоеВерхнееПодключение)]
		[DynamicPropertyFilter(typeof(HtRadiatorRecordIsSecondRightChoke))]
		public string SecondRightChoke { get; set; }

		/// <summary>
		/// The hidden flags only control visibility and GetValues. If a flag is set but its string
		/// never is, GetValues emits a row whose value is null.
		/// </summary>
		[PropertyAttribute(Visible = false)]
		public bool IsFirstLeftChoke { get; set; }

		[PropertyAttribute(Visible = false)]
		public bool IsSecondLeftChoke { get; set; }

		[PropertyAttribute(Visible = false)]
		public bool IsFirstRightChoke { get; set; }

		[PropertyAttribute(Visible = false)]
		public bool IsSecondRightChoke { get; set; }

		[PropertyOrder(108)]
		[PropertyAttribute(Text = HtDbLocalizationDictionary.НижнееПодключениеПередний)]
		[DynamicPropertyFilter(typeof(HtRadiatorRecordIsFirstBottomChoke))]
		public string FirstBottomChoke { get; set; }
		[PropertyAttribute(Visible = false)]
		public bool IsFirstBottomChoke { get; set; }

		[PropertyOrder(109)]
		[PropertyAttribute(Text = HtDbLocalizationDictionary.НижнееПодключениеЗадний)]
		[DynamicPropertyFilter(typeof(HtRadiatorRecordIsSecondBottomChoke))]
		public string SecondBottomChoke { get; set; }
		[PropertyAttribute(Visible = false)]
		public bool IsSecondBottomChoke { get; set; }

		[PropertyOrder(108)]
		[PropertyAttribute(Text = HtDbLocalizationDictionary.ВерхнееПодключениеПередний)]
		[DynamicPropertyFilter(typeof(HtRadiatorRecordIsFirstTopChoke))]
		public string FirstTopChoke { get; set; }
		[PropertyAttribute(Visible = false)]
		public bool IsFirstTopChoke { get; set; }

		[PropertyOrder(109)]
		[PropertyAttribute(Text = HtDbLocalizationDictionary.ВерхнееПодключениеЗадний)]
		[DynamicPropertyFilter(typeof(HtRadiatorRecordIsSecondTopChoke))]
		public string SecondTopChoke { get; set; }
		[PropertyAttribute(Visible = false)]
		public bool IsSecondTopChoke { get; set; }

		/// <summary>
		/// The four fixed rows come first, in this order: name, count, housing, pipe. Choke rows
		/// follow as first left, second left, first right, second right, then the bottom pair and
		/// the top pair, each only when its flag is set. Bypass comes last. For example, a record
		/// with only IsFirstLeftChoke and IsBypass true yields six entries.
		/// </summary>
		public override List<PropertyRecord> GetValues()
		{
			var result = new List<PropertyRecord>
				{
					new PropertyRecord(HtDbLocalizationDictionary.Название.GetLocalizedString(), ProjectName),
					new PropertyRecord(PlatformLocalizationDictionary.Количество.GetLocalizedString(), Count),
					new PropertyRecord(HtDbLocalizationDictionary.Корпус.GetLocalizedString(), RadiatorName),
					new PropertyRecord(HtNetsLocalizationDictionary.ТрубаОбвязки.GetLocalizedString(), PipeName)
				};
			if (IsFirstLeftChoke)
			{
				result.Add(new PropertyRecord(HtDbLocalizationDictionary.ЛевоеНижнееПодключение.GetLocalizedString(),
								  FirstLeftChoke));
			}

			if (IsSecondLeftChoke)
			{
				result.Add(new PropertyRecord(HtDbLocalizationDictionary.ЛевоеВерхнееПодключение.GetLocalizedString(),
								  SecondLeftChoke));
			}

			if (IsFirstRightChoke)
			{
				result.Add(new PropertyRecord(HtDbLocalizationDictionary.ПравоеНижнееПодключение.GetLocalizedString(),
								  FirstRightChoke));
			}

			if (IsSecondRightChoke)
			{
				result.Add(new PropertyRecord(HtDbLocalizationDictionary.ПравоеВерхнееПодключение.GetLocalizedString(),
								  SecondRightChoke));
			}

			if (IsFirstBottomChoke)
			{
				result.Add(new PropertyRecord(HtDbLocalizationDictionary.НижнееПодключениеПередний.GetLocalizedString(),
								  FirstBottomChoke));
			}

			if (IsSecondBottomChoke)
			{
				result.Add(new PropertyRecord(HtDbLocalizationDictionary.НижнееПодключениеЗадний.GetLocalizedString(),
								  SecondBottomChoke));
			}

			if (IsFirstTopChoke)
			{
				result.Add(new PropertyRecord(HtDbLocalizationDictionary.ВерхнееПодключениеПередний.GetLocalizedString(),
								  FirstTopChoke));
			}

			if (IsSecondTopChoke)
			{
				result.Add(new PropertyRecord(HtDbLocalizationDictionary.ВерхнееПодключениеЗадний.GetLocalizedString(),
								  SecondTopChoke));
			}

			// IsBypass and Bypass come from the base record. This is the only conditional row that
			// does not depend on a choke flag.
			if (IsBypass)
			{
				result.Add(new PropertyRecord(HtNetsLocalizationDictionary.Байпас.GetLocalizedString(), Bypass));
			}
			return result;
		}
	}
}
