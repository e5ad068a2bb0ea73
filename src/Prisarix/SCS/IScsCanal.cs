/*
 * Gathers what a canal object exposes: it is a canal object, a specification item with a database
 * id and a drawing object. It inherits the automatic canal count flag, the canal type and its
 * cable restriction. Its own members add filling, the mount system, the grooming method and
 * settings, a cable count limit, the canal count, mounting spacing, a layer name and joint length
 * and count estimates. Filling and both joint values are marked read-only in PropertyAttribute yet
 * keep setters.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using System.ComponentModel;

namespace Prisarix.SCS
{
	public interface IScsCanal : ICanalObject, IAutoCanalCountProvider, ICanalTypeRestrict, IDbSpecificationObject, IDbIdProvider, IAcadObject
	{
		/// <summary>
		/// заполнение лотка/канала
		/// </summary>
		[PropertyAttribute(Text = WireCommonLocalizationDictionary.FILLING, Category = WireCommonLocalizationDictionary.PARAMETERS_POINTS, ReadOnly = true)]
		double Filling { get; set; }

		/// <summary>
		/// база данных монтажной системы
		/// </summary>
		[SpecField(Text = PlatformLocalizationDictionary.NOMENCLATURE_NAME)]
		DbCanalMountSystem Db { get; }

		GroomingMethodEnum GroomingMethod { get; set; }
		/// <summary>
		/// Sits beside RestrictCablesType, inherited from ICanalTypeRestrict.
		/// </summary>
		int RestrictCablesCount { get; set; }

		/// <summary>
		/// Settable count, next to the AutoCanalCount flag inherited from IAutoCanalCountProvider.
		/// </summary>
		int CanalCount
		{
			get;
			set;
		}

		/// <summary>частота монтажа</summary>
		[PropertyAttribute(Text = WireCommonLocalizationDictionary.MOUNTING_SPACING,
			Category = PlatformLocalizationDictionary.PARAMETER_GROUP_MOUNT)]
		double MountFreq { get; set; }
		/// <summary>
		/// Read-only layer name, with no attributes.
		/// </summary>
		string LayerName { get; }

		/// <summary>примерная длина стыков </summary>
		[PropertyAttribute(Text = WireCommonLocalizationDictionary.APPROXIMATE_POINTS_LENGTH, Category = WireCommonLocalizationDictionary.PARAMETERS_POINTS, ReadOnly = true)]
		double CordS { get; set; }
		[PropertyAttribute(Text = WireCommonLocalizationDictionary.APPROXIMATE_POINTS_COUNT, Category = WireCommonLocalizationDictionary.PARAMETERS_POINTS, ReadOnly = true)]
		int CordN { get; set; }

		/// <summary>
		/// Параметры группировки
		/// </summary>
		GroomingSettings GroomingSettings
		{
			get;
		}

		/// <summary>
		/// Marked not visible through PropertyAttribute.
		/// </summary>
		[PropertyAttribute(Visible = false)]
		bool IsSimpleCanal { get; }
	}
}
