/*
 * Tree item for one UGO file whose icon depends on whether its Text exactly matches a file the UGO
 * manager reports.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Acad
{
	[ItemSerializable]
	public class UgoFileItem : ItemComposite
	{
		private readonly IWoUgoManager _acadServicesUgo;

		public UgoFileItem()
		{
			_acadServicesUgo = CwPlatform.ResolveNotNull<IWoUgoManager>();
		}

		public override IEnumerable<System.Enum> Images
		{
			get
			{
				return IsLoaded ? new List<System.Enum> { Prisarix.Acad.Images.Dwg } : new List<System.Enum> { Prisarix.Acad.Images.Remove };
			}
		}

		public bool IsLoaded
		{
			get
			{
				string[] loadedFiles;
				_acadServicesUgo.GetUgoFiles(out loadedFiles);
				// Uses an exact, case-sensitive string comparison; every read of IsLoaded,
				// including each read of Images, queries the manager again.
				return loadedFiles.Any(fileIter => fileIter == Text);
			}
		}
	}
}
