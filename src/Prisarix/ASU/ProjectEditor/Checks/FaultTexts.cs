using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Prisarix.Platform.Localization;
using AsuProjectEditorLocalizationDictionary = Prisarix.ASU.ProjectEditor.Localization.AsuProjectEditorLocalizationDictionary;
using DeviceConnection = Prisarix.ASU.Core.ProjectModel.Signals.DeviceConnection;
using MarkingMasks = Prisarix.ASU.Core.ProjectModel.Marking.MarkingMasks;
using PartSize = Prisarix.ASU.Arrangement.PartSize;

namespace Prisarix.ASU.ProjectEditor.Checks
{
	/// <summary>
	/// The row fragments the fault notices are built from, spelled identically everywhere.
	/// </summary>
	internal static class FaultTexts
	{
		/// <summary>
		/// These separators keep lists and sizes spelled the same in every notice.
		/// </summary>
		private const string ListSeparator = ", ";
		private const string SizeSeparator = " × ";

		/// <summary>
		/// <paramref name="text"/> in the interface language, filled with <paramref name="args"/>.
		/// </summary>
		public static string Format(AsuProjectEditorLocalizationDictionary text, params object[] args)
		{
			Guard.ThrowIf.Argument.IsNull(args);

			// The format string comes from the interface language, so each placeholder index must
			// match the args given.
			return string.Format (text.GetLocalizedString (), args);
		}

		/// <summary>
		/// <paramref name="items"/> separated by commas.
		/// </summary>
		public static string List(IEnumerable<string> items)
		{
			Guard.ThrowIf.Argument.IsNull(items);

			return string.Join (ListSeparator, items);
		}

		/// <summary>
		/// The tags of <paramref name="signals"/> under <paramref name="masks"/>.
		/// </summary>
		public static string Tags(IEnumerable<DeviceConnection> signals, MarkingMasks masks)
		{
			Guard.ThrowIf.Argument.IsNull(signals);
			Guard.ThrowIf.Argument.IsNull(masks);

			return List (signals.Select (signal => signal.TagBy (masks)));
		}

		/// <summary>
		/// <paramref name="value"/> in the invariant culture.
		/// </summary>
		public static string Number(int value) => value.ToString (CultureInfo.InvariantCulture);

		/// <summary>
		/// A size's three sides.
		/// </summary>
		public static string Size(PartSize size) =>
			string.Join (SizeSeparator, new[] { size.Width, size.Height, size.Depth }
				.Select (value => value.ToString ("0.#", CultureInfo.CurrentCulture)));
	}
}
