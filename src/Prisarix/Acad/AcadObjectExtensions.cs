/*
 * Looks up the short paper name for a CAD object's paper id, and returns a localized unknown-plan
 * text when the object, its id or the lookup gives nothing. Names are kept in a static table. On a
 * miss, the whole paper list is fetched from the project service and every listed id is cached,
 * not just the requested one.
 */
using System;
using System.Collections.Generic;

using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;


namespace Prisarix.Acad;

public static class AcadObjectExtensions
{
	public static string GetPaperName(this IAcadObject obj)
	{
		string paperName = CadToolwareLocalizationDictionary.НеизвестныйПлан.GetLocalizedString();
		if (obj == null)
		{
			return paperName;
		}

		if (obj.AcId.IsNull)
		{
			return paperName;
		}

		if (PaperNameTable.TryGetValue(obj.AcId.paperId, out string cachedPaperName))
		{
			return cachedPaperName;
		}

		IEngProjectService engProjectService = CwPlatform.ResolveNotNull<IEngProjectService>();
		ErrCode err = engProjectService.GetPaperList(out string[] pappersList, out int[] paperIdList);
		if (err == ErrCode.NoError)
		{
			for (int i = 0; i < paperIdList.Length; i++)
			{
				string paperName1 = CadToolwareLocalizationDictionary.НеизвестныйПлан.GetLocalizedString();

				try
				{
					// Keeps the text after the last backslash, so a path ending in \Floor1 gives
					// Floor1; with no backslash LastIndexOf gives -1 and the whole string is kept.
					// Any exception, such as a null entry or a name array shorter than the id
					// array, keeps the fallback for that id.
					paperName1 = pappersList[i].Substring(pappersList[i].LastIndexOf('\\') + 1);
				}
				catch
				{
					// ignored
				}

				if (paperIdList[i] == obj.AcId.paperId)
				{
					paperName = paperName1;
				}

				PaperNameTable[paperIdList[i]] = paperName1;
			}
		}

		return paperName;
	}

	private static readonly Dictionary<int, string> PaperNameTable = new();
}
