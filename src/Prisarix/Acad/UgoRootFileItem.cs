/*
 * Root node of the UGO base file tree, with a localized fixed text and the UGO database icon.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Acad
{
	[ItemSerializable]
	public class UgoRootFileItem : ItemComposite
	{
		public override string Text => LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.БазыУГО);

		public override IEnumerable<System.Enum> Images
		{
			get { return new List<System.Enum> { Prisarix.Acad.Images.UgoDb }; }
		}
	}
}
