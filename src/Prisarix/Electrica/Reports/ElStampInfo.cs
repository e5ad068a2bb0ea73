/*
 * Stamp data for electrical reports. The document name, title and number first take the base class
 * value. Only when that value is null or empty do they fall back to the Schema* properties for
 * ElReportType.SCHEMA, or to the base Spec* values for any other report type. GetData adds
 * GROUP_MNG and DEP_MNG entries, taken from the current CaeProject when there is one and from this
 * stamp's own properties otherwise.
 */
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.CAE.StampInfo;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.Electrica.Reports
{
	public class ElStampInfo : CaeScsOpsStampInfo
	{
		/// <summary>
		/// Report kind recognised by the Get overrides; SCHEMA selects the Schema* properties.
		/// </summary>
		internal enum ElReportType
		{
			SCHEMA
		}

		/// <summary>
		/// Example: if the base yields "" and reportType is ElReportType.SCHEMA, the result is
		/// SchemaDocName; with the same empty base and any other reportType, it is SpecDocName.
		/// </summary>
		protected override string GetDocName(object reportType)
		{
			string res;
			res = base.GetDocName(reportType);

			if (!string.IsNullOrEmpty(res)) { return res; }

			// The is check guards the cast, so null or a foreign report type object falls through
			// to the specification value.
			if ((reportType is ElReportType) && ((ElReportType)reportType == ElReportType.SCHEMA))
			{
				return SchemaDocName;
			}

			return base.SpecDocName;
		}

		protected override string GetDocTitle(object reportType)
		{
			string res;
			res = base.GetDocTitle(reportType);

			if (!string.IsNullOrEmpty(res)) { return res; }

			if ((reportType is ElReportType) && ((ElReportType)reportType == ElReportType.SCHEMA))
			{
				return SchemaDocTitle;
			}

			return base.SpecDocTitle;
		}

		protected override string GetDocNumber(object reportType)
		{
			string res;
			res = base.GetDocNumber(reportType);

			// A non-empty base number always wins over both fallbacks below.
			if (!string.IsNullOrEmpty(res)) { return res; }

			if ((reportType is ElReportType) && ((ElReportType)reportType == ElReportType.SCHEMA))
			{
				return SchemaNumber;
			}

			return base.SpecNumber;
		}

		public override IDictionary<string, string> GetData(object reportType)
		{
			var data = base.GetData(reportType);
			// A missing project, or a current project that is not a CaeProject, both yield null
			// here and select this stamp's own GroupManager and DepManager.
			var project = CwPlatform.ResolveNotNull<ICaeApplication>().CurProject?.Object as CaeProject;
			if (project == null)
			{
				// IDictionary.Add rejects a key that is already present, so base data must not
				// already hold GROUP_MNG or DEP_MNG.
				data.Add("GROUP_MNG", GroupManager);
				data.Add("DEP_MNG", DepManager);
			}
			else
			{
				data.Add("GROUP_MNG", project.StampExManager);
				data.Add("DEP_MNG", project.StampExDepManager);
			}

			return data;
		}


		/// <summary>
		/// The bracketed descriptions use the same names as the keys that GetData fills.
		/// </summary>
		[ColumnInfo(Name = "GroupManager")]
		[PropertyOrder(305)]
		[Property(Text = CaeProjectLocalizationDictionary.GroupAdaptor,
			Category = PlatformLocalizationDictionary.Stamp,
			Description = @"[GROUP_MNG]")]
		public string GroupManager { get; set; }

		[ColumnInfo(Name = "DepManager")]
		[PropertyOrder(306)]
		[Property(Text = CaeProjectLocalizationDictionary.DepManager, Category = PlatformLocalizationDictionary.Stamp, Description = @"[DEP_MNG]")]
		public string DepManager { get; set; }


		/// <summary>
		/// Used only as the fallbacks for ElReportType.SCHEMA in the Get overrides.
		/// </summary>
		[ColumnInfo(Name = "SchemaDocName")]
		[PropertyOrder(113)]
		[Property(Text = PlatformLocalizationDictionary.DocumentName, Category = CaeProjectLocalizationDictionary.OptDocument, Description = @"[DOCUMENT_TITLE]")]
		public string SchemaDocName { get; set; }

		[ColumnInfo(Name = "SchemaDocTitle")]
		[PropertyOrder(114)]
		[Property(Text = PlatformLocalizationDictionary.DocumentType, Category = CaeProjectLocalizationDictionary.OptDocument)]
		public string SchemaDocTitle { get; set; }

		[ColumnInfo(Name = "SchemaNumber")]
		[PropertyOrder(115)]
		[Property(Text = PlatformLocalizationDictionary.DocumentCode, Category = CaeProjectLocalizationDictionary.OptDocument)]
		public string SchemaNumber { get; set; }
	}
}
