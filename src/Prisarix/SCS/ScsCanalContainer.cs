/*
 * Obsolete node that holds cable-canal units, with per-node height and mounting-frequency lists
 * stored as Ugo properties. The constructor gives both lists empty instances and sets a localized
 * title. Through IStructureCompose it accepts children but cannot itself be removed or moved up or
 * down.
 */
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
	/// <summary>
	/// Контейнер узлов для кабельных каналов.
	/// </summary>
	[UgoType((int)ScsDevices.CanalContainer, Text = "AcadCanalContainer",
		Version = Version, IsVisibleInUgoEditor = false)]
	[Obsolete]
	public sealed class ScsCanalContainer : AcadNode, IStructureCompose
	{
		/// <summary>
		/// Версия.
		/// </summary>
		public const int Version = 4;

		/// <summary>
		/// Высота расположения узла.
		/// </summary>
		[UgoProperty]
		public List<double> HeightList { get; set; }

		[UgoProperty]
		public List<double> MountFreqList { get; set; }

		public ScsCanalContainer(IAcadNet net) : base(net)
		{
			MountFreqList = new List<double>();
			TitleName = WireCommonLocalizationDictionary.SCS_CANAL_TITLE.GetLocalizedString();
			HeightList = new List<double>();
			MountFreqList = new List<double>();
		}

		public override Enum Image => ObjectLib.WireCommon.Db.Images.Element;
		bool IStructureCompose.IsCanAddToObj => true;
		bool IStructureCompose.IsCanRemoveObj => false;
		bool IStructureCompose.IsCanUpObj => false;
		bool IStructureCompose.IsCanDownObj => false;
	}
}
