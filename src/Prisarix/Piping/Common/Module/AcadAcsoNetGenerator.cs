/*
 * Builds a scheme from the objects currently selected in the drawing. GenerateAcsoSchema turns
 * each selected id into a GlobalId on the current paper and opens it in one new net. It drops the
 * object unless it is a wise object, opens, is not an ignored fixture and passes every injected
 * filter. The kept ids go to the scheme generator, after which zoomAll is called and the view is
 * set to Ortho_B. An empty selection only prints a message.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module.Acso;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Module
{
	/// <summary>
	/// Ge sceme plan by others objects
	/// </summary>
	[Component]
	public sealed class AcadAcsoNetGenerator : IAcadAcsoNetGenerator
	{
		private readonly IAcadArxService _acadArxService;
		private readonly IView3DService _view3DService;
		private readonly IAcadDBSetter _acadDBSetter;
		private readonly IWoFactory _acadServicesWoFactory;
		private readonly IWoAcsonGenerator _woAcsonGenerator;
		private readonly IAcadNetFactory _netFactory;
		private readonly ICwCadSelectionManager _selectionManager;
		private readonly IReadOnlyList<IAcadAcsoNetFilter> _filters;

		public AcadAcsoNetGenerator(
			IAcadArxService acadArxService,
			IView3DService view3DService,
			IAcadDBSetter acadDBSetter,
			IWoFactory acadServicesWoFactory,
			IWoAcsonGenerator woAcsonGenerator,
			IAcadNetFactory netFactory,
			ICwCadSelectionManager selectionManager,
			IReadOnlyList<IAcadAcsoNetFilter> filters)
		{
			Guard.ThrowIf.Argument.IsNull(filters, nameof(filters));
			Guard.ThrowIf.Argument.IsNull(selectionManager, nameof(selectionManager));
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
			Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
			Guard.ThrowIf.Argument.IsNull(view3DService, nameof(view3DService));
			Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
			Guard.ThrowIf.Argument.IsNull(acadServicesWoFactory, nameof(acadServicesWoFactory));
			Guard.ThrowIf.Argument.IsNull(woAcsonGenerator, nameof(woAcsonGenerator));

			_acadArxService = acadArxService;
			_view3DService = view3DService;
			_acadDBSetter = acadDBSetter;
			_acadServicesWoFactory = acadServicesWoFactory;
			_woAcsonGenerator = woAcsonGenerator;
			_netFactory = netFactory;
			_selectionManager = selectionManager;
			_filters = filters;
		}

		/// <summary>
		/// Генерация плана для уже выделенных объектов
		/// </summary>
		public bool GenerateAcsoSchema(bool ignoreFixture)
		{
			// Nothing is asked of the user here; only the existing selection is used.
			_selectionManager.GetObjectsSs(out ObjectId[] cadObjects);

			if (cadObjects.Length == 0)
			{
				_acadArxService.acadConsoleWrite($"\n{LocalizationManagerExtension.GetLocalizedString<PipingCommonLocalizationDictionary>(PipingCommonLocalizationDictionary.НеНайденоВыделенныхОбъектов)}");

				// False only means the selection was empty.
				return false;
			}

			List<ObjectId> toGenerate = new List<ObjectId>();
			var net = _netFactory.NewNet();

			foreach (var objectId in cadObjects)
			{
				// The paper id is the current one for every selected object.
				var globalId = new GlobalId
				{
					handle = _acadArxService.getGlobalIdByObjectId(objectId),
					paperId = _acadDBSetter.GetCurrentPaperId()
				};

				if (!_acadServicesWoFactory.IsWiseObject(globalId))
					continue;

				var cadObject = net.OpenObject(globalId);
				if (cadObject == null)
					continue;

				// Fixtures are dropped only when asked, and only for views implementing
				// ITbBuildingModelObject.
				if (ignoreFixture)
				{
					if (cadObject is ITbBuildingModelObject fixtureObject && fixtureObject.IsFixture)
						continue;
				}

				if (!IsValidObject(cadObject))
					continue;

				toGenerate.Add(objectId);
			}

			// Called even when every object was filtered out, and the method still returns true.
			_woAcsonGenerator.GenerateAcsonScheme(toGenerate.ToArray());
			_acadArxService.zoomAll();
			_view3DService.CurrentView = ViewsEnum.Ortho_B;
			
			return true;
		}

		private bool IsValidObject(IAcadObject cadObject)
		{
			// An object is kept only if all filters accept it. The first rejection stops the
			// check, and an empty filter list accepts everything.
			foreach (var filter in _filters)
			{
				if (!filter.IsValid(cadObject))
				{
					return false;
				}
			}
			return true;
		}
	}
}
