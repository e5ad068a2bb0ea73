/*
 * Links this data object to a group object, typically a CaeFider, and exposes that group's owner
 * name, number and label as note-table fields. Each field shows "-" when the group is not a
 * CaeFider. Group is resolved lazily from GroupId and the embedded GroupRef. UpdateTitleName
 * builds the title from the owner and group titles. Height is a stored section size shown
 * read-only.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model;
using Prisarix.Data;
using Prisarix.ObjectLib;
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
	[UgoType(3045, Version = 3, Name = "ElGroupSegment")]
	[NoteTable(Text = WireCommonLocalizationDictionary.WRECML_EL_GROUPSEGMENT_TITLE, Visible = false)]
	public sealed class ElGroupSegment : AcadData, IGroupSegment, IBaseGroupSegment
	{
		public const Int32 Version = 3;
		public ElGroupSegment(IAcadNet net)
			: base(net)
		{
			IsMaster = false;
			IsSlave = false;
			TitleName = WireCommonLocalizationDictionary.WRECML_EL_GROUPSEGMENT_TITLE.GetLocalizedString();
			GroupRef = new AcadObjectRef(this);
		}

		[UgoProperty]
		[NoteField(Text = PlatformLocalizationDictionary.WRECML_SECTION_SIZE)]
		[Property(Text = PlatformLocalizationDictionary.WRECML_SECTION_SIZE, Category = PlatformLocalizationDictionary.WRECML_GENERAL, ReadOnly = true)]
		public Double Height
		{
			get;
			set;
		}

		[UgoProperty(PrpType = PropertyType.DocEmbedded)]
		public AcadObjectRef GroupRef
		{
			get;
			private set;
		}

		[NoteField(Text = WireCommonLocalizationDictionary.WRECML_EL_GROUPSEGMENT_PRP_GROUP_OWNER_NAME)]
		public String GroupOwnerName
		{
			get
			{
				// A CaeFider yields its owner name, any other group yields its title, and no group
				// yields "-".
				CaeFider fider = Group as CaeFider;
				if (fider != null)
					return fider.FiderOwnerName;
				if (Group != null)
					return Group.TitleName;
				return "-";
			}
		}

		[NoteField(Text = WireCommonLocalizationDictionary.WRECML_EL_GROUPSEGMENT_PRP_GROUP_NUMBER)]
		public String GroupNumber
		{
			get
			{
				CaeFider fider = Group as CaeFider;
				if (fider != null)
					return fider.FiderNumber;
				return "-";
			}
		}

		[NoteField(Text = WireCommonLocalizationDictionary.WRECML_EL_GROUPSEGMENT_PRP_GROUP_LABEL)]
		public String GroupLabel
		{
			get
			{
				CaeFider fider = Group as CaeFider;
				if (fider != null)
					return fider.Label;
				return "-";
			}
		}

		[NoteField(Text = WireCommonLocalizationDictionary.WRECML_EL_GROUPSEGMENT_PRP_GROUP)]
		[Property(Text = WireCommonLocalizationDictionary.WRECML_EL_GROUPSEGMENT_PRP_GROUP, Category = PlatformLocalizationDictionary.WRECML_GENERAL, ReadOnly = true)]
		public IAcadObject Group
		{
			get
			{
				// An empty reference is restored from GroupId only when the id is set, the owner
				// node is an ScsTrace and the object is alive. Otherwise the getter returns null.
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
			// Assignments are ignored; linking goes through GroupRef and GroupId.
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

			// Example: owner "ShA" with group "Gr1" gives "ShA [Gr1]". Modify is skipped when the
			// title is unchanged.
			string title = GroupRef.RefObject.MainOwner.TitleName + " [" + GroupRef.RefObject.TitleName + "]";
			if (TitleName == title)
				return;

			TitleName = title;
			Modify();
		}

		#region IGroupSegment

		String IGroupSegment.GroupName
		{
			get
			{
				// Returns the fixed text "CaeFider" whenever any group resolves, even one that is
				// not a CaeFider.
				if (Group == null)
					return "-";
				return "CaeFider";
			}
		}

		String IGroupSegment.SrcName
		{
			get
			{
				// Uses the Marking of the group's main owner when that owner is an ILabeledObject.
				// Returns "-" when there is no group or the owner is not labeled.
				ILabeledObject caeFider = Group?.MainOwner as ILabeledObject;
				if (caeFider == null)
					return "-";
				return caeFider.Marking;
			}
		}

		#endregion

		public override Enum Image
		{
			get { return ObjectLib.WireCommon.Db.Images.SCS_SB; }
		}
	}
}
