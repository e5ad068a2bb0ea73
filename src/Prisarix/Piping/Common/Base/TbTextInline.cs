/*
 * Registers a pipe text element as UGO type 6025, version 3, passing the net and an optional
 * default text size to AcadTextElement.
 */
using Prisarix.Acad;
using Prisarix.Piping.Common.Localization;

namespace Prisarix.Piping.Common.Base
{
	[UgoType(6025, Text = PipingCommonLocalizationDictionary.Текстовый_элемент_Трубы_, Version = 3)]
	public sealed class TbTextInline : AcadTextElement
	{
		public const int Version = 3;

		public TbTextInline(IAcadNet net) : base(net) { }
		public TbTextInline(IAcadNet net, double defTextSize) : base(net, defTextSize) { }
	}
}
