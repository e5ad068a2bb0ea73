/*
 * Drawing complex for a schema box frame. It stores a name and a tooltip as object properties, and
 * its tooltip text is the stored Tooltip string.
 */
using Prisarix.Acad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio.DocCore;

namespace Prisarix.SCS.Reports.SchemaGenerator
{
	[UgoType(2085, Text = "ScsSchemaBox", Version = ScsSchemaBox.Version)]
	[NoteTable(Text = AddIn.Localization.ScsAddinLocalizationDictionary.СхемаСети_Рамка, Category = WireCommonLocalizationDictionary.КонструктивныеСтроительные)]
	public sealed class ScsSchemaBox : AcadComplex
	{
		public const int Version = 4;

		public ScsSchemaBox(IAcadNet net) : base(net)
		{
		}

		/// <summary>
		/// The shown tooltip is whatever was last assigned to Tooltip, and null if it was never
		/// set.
		/// </summary>
		protected override string GetTooltipString()
		{
			return Tooltip;
		}

		[UgoProperty]
		[NoteField(Text = PlatformLocalizationDictionary.ОбщиеЭлементыИнтерфейса_Имя)]
		public string BoxName
		{
			get;
			set;
		}

		[UgoProperty]
		public string Tooltip
		{
			get;
			set;
		}
	}
}
