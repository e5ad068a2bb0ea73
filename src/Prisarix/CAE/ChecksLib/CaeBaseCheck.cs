/*
 * Models one node in a tree of checks, shown with an image. DoCheck resets this node's counters
 * and error list, resets images across the subtree, runs Check unless the node is unchecked, and
 * then runs the child checks. Derived checks override Check and record failures through AddError.
 * The base Check marks the node as a category, so its counters become sums over its CaeBaseCheck
 * children. ClearChecks gives each node a fresh net from the factory, and Initialize drops any
 * child that is not a check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Attributes;
using Prisarix.Acad.Net;
using static Prisarix.CAE.Images;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using CaeCheckPics = Prisarix.CAE.Images;

namespace Prisarix.CAE.ChecksLib
{
	public class CaeBaseCheck : ItemCompositeSingleImage, ICheck
	{
		/// <summary>
		/// Derived checks use this net while checking; ClearChecks replaces it with a new net for
		/// each node.
		/// </summary>
		protected IAcadNet AcadNet;

		/// <summary>
		/// A new check starts with the not-checked image and enabled; a null net throws.
		/// </summary>
		public CaeBaseCheck(IAcadNet net) : base(CaeCheckPics.NotChecked)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));

			// This assignment goes through the IsChecked override, and true leaves the image
			// alone.
			IsChecked = true;
			AcadNet = net;
		}

		public override bool IsCheckable => true;
		public override bool IsCategoryCheckable => true;

		[Property(Text = CaeProjectLocalizationDictionary.ОписаниеПроверки, Category = PlatformLocalizationDictionary.ОБЩИЕ, ReadOnly = true)]
		public string NameOfCheck { get; set; } = CaeProjectLocalizationDictionary.БезНазвания.GetLocalizedString();

		[Property(Text = CaeProjectLocalizationDictionary.Кол_воНеПрошедшихПроверкуОбъектов, Category = CaeProjectLocalizationDictionary.Результаты, ReadOnly = true)]
		public Int32 CountErrorObject
		{
			// A category node sums its children, and each child may itself be a category, so
			// totals roll up the whole subtree. For example, children reporting 2 and 3 give 5. A
			// category ignores the stored field.
			get => IsCategoryCheck ? ChildrenCountErrorObject() : _countErrorObject;
			set => _countErrorObject = value;
		}

		[Property(Text = CaeProjectLocalizationDictionary.Кол_воПрошедшихПроверкуОбъектов, Category = CaeProjectLocalizationDictionary.Результаты, ReadOnly = true)]
		public Int32 CountSuccObject
		{
			get => IsCategoryCheck ? ChildrenCountSuccObject() : _countSuccObject;
			set => _countSuccObject = value;
		}

		/// <summary>
		/// Only children of type CaeBaseCheck count; any other kind of child adds nothing.
		/// </summary>
		private Int32 ChildrenCountSuccObject() => GetChildren<CaeBaseCheck>().Sum(child => child.CountSuccObject);

		private Int32 ChildrenCountErrorObject() => GetChildren<CaeBaseCheck>().Sum(child => child.CountErrorObject);

		private Int32 _countErrorObject;
		private Int32 _countSuccObject;

		[Property(Text = CaeProjectLocalizationDictionary.Кол_воОшибок, Category = CaeProjectLocalizationDictionary.Результаты, ReadOnly = true)]
		public Int32 ErrorCount
		{
			get => IsCategoryCheck ? ChildrenCountError() : _errorCount;
			set => _errorCount = value;
		}

		private Int32 _errorCount;

		private Int32 ChildrenCountError() => GetChildren<CaeBaseCheck>().Sum(child => child.ErrorCount);

		/// <summary>
		/// Recursively puts the not-checked image back on this node and every check below it.
		/// </summary>
		private void UpdateView()
		{
			Image = CaeCheckPics.NotChecked;

			foreach (IItem child in Children)
			{
				(child as CaeBaseCheck)?.UpdateView();
			}
		}

		/// <summary>
		/// Each node in the subtree calls NewNet for its own net, and its error list is emptied.
		/// The counters are not reset here.
		/// </summary>
		internal void ClearChecks(IAcadNetFactory netFactory)
		{
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

			AcadNet = netFactory.NewNet();
			ErrorList.Clear();

			foreach (IItem child in Children)
			{
				(child as CaeBaseCheck)?.ClearChecks(netFactory);
			}
		}

		/// <summary>
		/// Clears errors and images down the tree and removes children that are not checks. Removal
		/// waits for the second loop so that Children is not changed while it is being enumerated.
		/// </summary>
		internal void Initialize()
		{
			ErrorList.Clear();
			Image = CaeCheckPics.NotChecked;

			var childrenForDelete = new List<IItem>();

			foreach (IItem child in Children)
			{
				if (child is not CaeBaseCheck check)
				{
					childrenForDelete.Add(child);
					continue;
				}

				check.Initialize();
			}

			foreach (IItem child in childrenForDelete)
			{
				Children.Remove(child);
			}
		}

		/// <summary>
		/// The error list is read-only as a property but its contents change: AddError and a
		/// failing Check add to it, and DoCheck, ClearChecks and Initialize clear it.
		/// </summary>
		public List<CaeCheckErrorObj> ErrorList { get; } = new();

		/// <summary>
		/// Each call adds one error entry, and every object in it adds one to CountErrorObject. For
		/// example, 3 objects give one entry and a count raised by 3. An empty sequence still adds
		/// an entry, with zero objects.
		/// </summary>
		protected void AddError(IEnumerable<IAcadObject> objects, String message)
		{
			Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

			var errorObj = new CaeCheckErrorObj(message);

			foreach (IAcadObject obj in objects)
			{
				errorObj.AddErrorObj(obj);
				CountErrorObject++;
			}

			ErrorList.Add(errorObj);
		}

		private Boolean IsCategoryCheck { get; set; }

		/// <summary>
		/// The counters and errors are reset before the IsChecked test, so an unchecked node
		/// reports zeros. Because it returns before DoChildrenCheck, its children do not run
		/// either.
		/// </summary>
		public void DoCheck()
		{
			CountErrorObject = 0;
			CountSuccObject = 0;
			ErrorCount = 0;

			ErrorList.Clear();

			UpdateView();

			if (IsChecked == false)
			{
				return;
			}

			try
			{
				Check();
			}
			catch (Exception e)
			{
				// An exception from Check becomes an error entry carrying its message, and the
				// children still run afterwards.
				ErrorList.Add(new CaeCheckErrorObj(e.Message));
			}

			DoChildrenCheck();

			this.UpdateImage();
		}

		/// <summary>
		/// The base implementation checks nothing. It only turns the node into a category whose
		/// counters sum its children.
		/// </summary>
		protected virtual void Check()
		{
			IsCategoryCheck = true;
		}

		/// <summary>
		/// An exception from one child is logged under that child's name, and the remaining
		/// siblings are still checked.
		/// </summary>
		private void DoChildrenCheck()
		{
			foreach (IItem child in Children)
			{
				if (child is not CaeBaseCheck check)
				{
					continue;
				}

				try
				{
					check.DoCheck();
				}
				catch (Exception e)
				{
					ExceptionLogger.Log(e, check.NameOfCheck);
				}
			}
		}

		/// <summary>
		/// IsChecked is nullable. Both null and false reset the image to not-checked before the
		/// base value is stored, while true keeps the current image.
		/// </summary>
		public override Boolean? IsChecked
		{
			get => base.IsChecked;
			set
			{
				if (value is null or false)
				{
					Image = CaeCheckPics.NotChecked;
				}

				base.IsChecked = value;
			}
		}

		protected void AddChildCheck(CaeBaseCheck childCheck)
		{
			Children.Add(childCheck);
		}
	}
}
