/*
 * Presents a vertical-structure model object in the property grid as one editable stand pipe.
 * Reads combine the values of all its TbStandPipe parts; writes push one value to all of them and
 * save. The two selector classes tell the database-id list converters which catalog type to offer:
 * pipes or insulation. The factory wraps each vertical structure in this way for display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad.VerticalStructures;
using Prisarix.CAE.Desing;
using Prisarix.CAE.Module;
using Prisarix.Data.UI;
using Prisarix.Graphic;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Module
{
	/// <summary>
	/// Supplies the type argument of the DbIdListConverter on DbIdList, so the picker offers DbPipe
	/// records.
	/// </summary>
	public class StandPipeWrapperDbIdListSelector : IObjectTypeSelector
	{
		public Type SelectType()
		{
			return typeof(DbPipe);
		}
	}

	/// <summary>
	/// Supplies the type argument of the converter on IsolationDbIdList, so the picker offers
	/// Insulation records.
	/// </summary>
	public class StandPipeWrapperIsolationDbIdListSelector : IObjectTypeSelector
	{
		public Type SelectType()
		{
			return typeof(Insulation);
		}
	}

	internal sealed class TbStandPipeModelWrapper
	{
		private readonly VerticalStructuresModelObject _modelObject;

		private readonly IVerticalStructureNamesCache _verticalStructureNamesCache;

		public TbStandPipeModelWrapper(VerticalStructuresModelObject modelObject)
		{
			Guard.ThrowIf.Argument.IsNull(modelObject, nameof(modelObject));

			this._modelObject = modelObject;

			// Resolved once, in the constructor, so the names cache must be registered before any
			// wrapper is created.
			this._verticalStructureNamesCache = CwPlatform.ResolveNotNull<IVerticalStructureNamesCache>();
		}

		[PropertyOrder(100)]
		[Property(Text = PipingCommonLocalizationDictionary.ОбозначениеСтояка, Category = PlatformLocalizationDictionary.UnsortedPipsTagName,
			Description = PipingCommonLocalizationDictionary.ОбозначенеиеСтоякаНаПланахИСхемах)]
		[TypeConverter(typeof(VerticalStructureNamesConverter))]
		public string TitleName
		{
			get { return ((Studio.Tree.Item) this._modelObject).Text; }
			// The rename goes through the parent building when the item has one. Without such a
			// parent the rename is skipped, but the new name is still added to the names cache.
			set
			{
				(((Studio.Tree.Item) this._modelObject).Parent as VerticalStructuresBuilding)?.RenameModelObject(this._modelObject,
					((Studio.Tree.Item) this._modelObject).Text,
					value);
				this._verticalStructureNamesCache.Add(value);
			}
		}

		[PropertyOrder(200)]
		[Property(Text = PlatformLocalizationDictionary.DbId, Category = PlatformLocalizationDictionary.DbId, HasResetMenuItem = true)]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdListEditorModal), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(DbIdListConverter<StandPipeWrapperDbIdListSelector>))]
		public List<int> DbIdList
		{
			// Merges the ids of all stand pipe parts and drops duplicates, so two parts that both
			// hold id 5 show a single 5.
			get
			{
				List<int> idList = new List<int>();

				foreach(TbStandPipe part in this._modelObject.Parts.OfType<TbStandPipe>())
				{
					idList.AddRange(part.DbIdList);
				}

				return idList.Distinct().ToList();
			}
			// Only the first id is applied, to every stand pipe part. A null or empty list leaves
			// the parts untouched, unlike the insulation setter below.
			set
			{
				if(value == null || !value.Any())
				{
					return;
				}

				foreach(TbStandPipe part in this._modelObject.Parts.OfType<TbStandPipe>())
				{
					part.DbId = value.First();
					part.Save();
				}
			}
		}

		public Type DbIdListType { get { return typeof(DbPipe); } }

		[PropertyOrder(201)]
		[Property(Text = PipingDBLocalizationDictionary.Insulation, Category = PipingDBLocalizationDictionary.Insulation, HasResetMenuItem = true)]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdListEditorModal), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(DbIdListConverter<StandPipeWrapperIsolationDbIdListSelector>))]
		public List<int> IsolationDbIdList
		{
			get
			{
				List<int> idList = new List<int>();

				foreach(TbVerticalPipePart pipePart in this._modelObject.Parts.OfType<TbStandPipe>()
					.SelectMany(p => p.GetPipeParts()))
				{
					// Throws if any stand pipe yields a null pipe part.
					Guard.ThrowIf.Variable.IsNull(pipePart, nameof(pipePart));

					idList.Add(pipePart.InsulationId);
				}

				return idList.Distinct().ToList();
			}

			// A null or empty list clears the insulation by writing -1 to every pipe part. A part
			// is saved only when its id actually changes.
			set
			{
				int insulationDbId = -1;

				if(value != null && value.Any())
				{
					insulationDbId = value.First();
				}

				foreach(TbVerticalPipePart pipePart in this._modelObject.Parts.OfType<TbStandPipe>()
					.SelectMany(p => p.GetPipeParts()))
				{
					Guard.ThrowIf.Variable.IsNull(pipePart, nameof(pipePart));

					if(pipePart.InsulationId != insulationDbId)
					{
						pipePart.InsulationId = insulationDbId;
						pipePart.SaveMe();
					}
				}
			}
		}

		public Type IsolationDbIdListType { get { return typeof(Insulation); } }

		[PropertyOrder(300)]
		[Property(Text = PipingCommonLocalizationDictionary.ПодбиратьДиаметр, Category = PlatformLocalizationDictionary.Parameters)]
		public bool AutoSelect
		{
			// True only when every pipe part of every stand pipe auto-selects. With no stand pipes
			// at all, All returns true.
			get
			{
				return this._modelObject.Parts.OfType<TbStandPipe>()
					.All(stand => stand.GetPipeParts().All(part => part.AutoSelect));
			}
			// Each stand pipe is saved once, after all of its pipe parts are set.
			set
			{
				foreach(TbStandPipe stand in this._modelObject.Parts.OfType<TbStandPipe>())
				{
					foreach(TbVerticalPipePart part in stand.GetPipeParts())
					{
						part.AutoSelect = value;
					}

					stand.Save();
				}
			}
		}
	}

	public sealed class TbStandPipeModelViewWrapperFactory : IVerticalStructureModelObjectViewFactory
	{
		public object GenerateViewWrapper(VerticalStructuresModelObject verticalStructure)
		{
			Guard.ThrowIf.Argument.IsNull(verticalStructure, nameof(verticalStructure));

			return new TbStandPipeModelWrapper(verticalStructure);
		}
	}
}
