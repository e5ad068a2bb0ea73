/*
 * Stores a link from this data object to a group object and builds a display title from that
 * group. The link is kept in two forms: an embedded object reference and a saved GlobalId. The
 * Group getter rebuilds the reference from the id when the reference is empty. UpdateTitleName
 * reads the resolved reference to build the title.
 */
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using System;

namespace Prisarix.CAE
{
	[UgoType(3114, Version = 4, Name = "ElBanGroupSegment")]
	public sealed class ElBanGroupSegment : AcadData, IBaseGroupSegment
	{
		public const Int32 Version = 4;
		public ElBanGroupSegment(IAcadNet net)
			: base(net)
		{
			TitleName = WireCommonLocalizationDictionary.WRECML_EL_BAN_GROUPSEGMENT_TITLE.GetLocalizedString();
			GroupRef = new AcadObjectRef(this);
		}

		[UgoProperty(PrpType = PropertyType.DocEmbedded)]
		public AcadObjectRef GroupRef
		{
			get;
			private set;
		}

		[Property(Text = WireCommonLocalizationDictionary.WRECML_EL_GROUPSEGMENT_PRP_GROUP, Category = PlatformLocalizationDictionary.WRECML_GENERAL, ReadOnly = true)]
		public IAcadObject Group
		{
			get
			{
				// An empty reference is rebuilt from GroupId only when all three checks pass: the
				// id is set, the owning node is an ScsTrace, and the object is reported alive. If
				// any check fails, the getter returns null and leaves GroupRef untouched.
				if (GroupRef.RefObject == null)
				{
					if (GroupId.IsNull)
						return null;
					if (!(MainAcadNodeOwner is ScsTrace))
						return null;
					if (!CwPlatform.ResolveNotNull<IObjectLiveValidator>().IsObjectAlive(GroupId))
						return null;
					GroupRef.AcId = GroupId;
				}

				return GroupRef.RefObject;
			}
			// Assigned values are discarded, so the group can only be linked through GroupRef and
			// GroupId.
			set { }
		}

		[UgoProperty]
		public GlobalId GroupId
		{
			get;
			set;
		}

		public void UpdateTitleName()
		{
			if (GroupRef.RefObject == null)
				return;

			// Example: an owner titled "ShA" and a group titled "Gr1" give "ShA [Gr1]". Modify
			// runs only when the title actually changes.
			string title = GroupRef.RefObject.MainOwner.TitleName + " [" + GroupRef.RefObject.TitleName + "]";
			if (TitleName == title)
				return;

			TitleName = title;
			Modify();
		}

		public override Enum Image
		{
			get { return ObjectLib.WireCommon.Db.Images.SCS_SCL; }
		}
	}
}
