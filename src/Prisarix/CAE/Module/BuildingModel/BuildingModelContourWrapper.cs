/*
 * Shows one building contour as a leaf in the project tree. It listens to the contour's
 * PropertyChanged. A name change refreshes the label and re-sorts the contour wrappers under the
 * parent, and a TreeImages change refreshes the icons. The icons merge the contour's own images
 * with those of any extension value that is an ITreeImageProvider. Equality and hashing both use
 * the contour's AcId, so two wrappers around the same contour count as one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices.ViewModels;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel
{
	public sealed class BuildingModelContourWrapper : Item, IBuildingModelWrapper, IBimAreaContourViewModel
	{
		public BuildingModelContourWrapper(IBuildingModelContour contour)
		{
			Contour = contour;
			Contour.PropertyChanged += OnContourOnPropertyChanged;
		}

		private void OnContourOnPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			if (args.PropertyName == nameof(IBuildingModelContour.ContourName))
			{
				// The sort runs only when the parent is an ItemComposite. With no parent, or a
				// parent of another type, the label is refreshed but the order is left as it is.
				OnTextChanged();
				(Parent as ItemComposite)?.Sort<BuildingModelContourWrapper>();
			}
			if (args.PropertyName == nameof(IBuildingModelContour.TreeImages))
				OnImagesChanged();
		}
		public IBuildingModelContour Contour { get; }

		public override IEnumerable<Enum> Images
		{
			get
			{
				var result = Contour.TreeImages.ToList();
				// The extension values of the contour can add icons, and the Distinct call drops
				// repeats, so an image that appears in both sources is shown once.
				foreach (var converter in TypeExtensionUtils.ExtensionTypesService.GetExtensionValues(Contour).OfType<ITreeImageProvider>())
				{
					result.AddRange(converter.TreeImages);
				}

				return result.Distinct();
			}
		}
		public override string Text
		{
			get => Contour.ContourName;
			// The value is passed to the base class, but the getter always returns ContourName, so
			// an assigned text is never shown.
			set => base.Text = value;
		}
		public int CompareTo(object obj)
		{
			var contourModel = obj as BuildingModelContourWrapper;
			// Sorting among siblings follows the contour's own CompareTo. The argument is expected
			// to be a BuildingModelContourWrapper.
			return Contour.CompareTo(contourModel.Contour);
		}
		public IEnumerable<object> PropertyItems => new [] { Contour };

		#region equals/hashcode - они нужны для доступа к элементам-свойств проекта через контейнер DI. При их отсутствии, однотипные сущности (этажи, здания) не будут латчиться в контейнере - выкидонуться исключения.
		/// <summary>
		/// Two wrappers are equal when their contours have the same AcId, and the hash is taken
		/// from that AcId.
		/// </summary>
		public bool Equals(BuildingModelContourWrapper obj) => 
			obj is not null && obj.Contour.AcId == Contour.AcId;
		/// <summary>
		/// The hash uses the same AcId as Equals, so equal wrappers always get equal hashes.
		/// </summary>
		public override int GetHashCode() => Contour.AcId.GetHashCode();
		public override bool Equals(object obj) => Equals(obj as BuildingModelContourWrapper);
		#endregion

		public IAcadContour AreaContour => Contour;
	}
}
