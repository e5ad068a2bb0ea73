using Prisarix.EBimSerializer.Serialize;
using Prisarix.Geometry.Objects;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Prisarix.EBimSerializer.Serialize.SerializableObjects;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RbimExchange.Import.ProgressWindow;
using Prisarix.RbimExchange.Resources;

namespace Prisarix.RbimExchange.Import
{
	/// <summary>
    /// Класс создания элементов.
    /// </summary>
	public sealed class ElementCreator : ObjectCreator<Element>
	{
		/// <summary>
		/// Создает элементы в проекте.
		/// </summary>
		/// <param name="document">Проект Revit, в который нужно создать элементы.</param>
		/// <param name="model">Модель с данными об элементах.</param>
		/// <param name="progressWindowViewModel">Модель опредставления окна состояния выполнения процесса создания элементов.</param>
		/// <param name="token">Токен отмены операции.</param>
		/// <param name="familiesPath">Путь к папке в которую сохраняются файлы семейств.</param>
		/// <param name="idConformityCache"> Словарь с информацией о созданных id-соответствиях.</param>
		/// <returns>Список id созданных элементов.</returns>
		public IEnumerable<string> Create(IRevitDocument document, Model model, ProgressWindowViewModel progressWindowViewModel, CancellationToken token, string familiesPath, Dictionary<string, List<RevitElementId>> idConformityCache)
		{
			Guard.ThrowIf.Argument.IsNull(document, nameof(document));
			Guard.ThrowIf.Argument.IsNull(progressWindowViewModel, nameof(progressWindowViewModel));
			Guard.ThrowIf.Argument.IsNull(model, nameof(model));
            Guard.ThrowIf.Argument.IsNull(familiesPath, nameof(familiesPath));
            Guard.ThrowIf.Argument.IsNull(idConformityCache, nameof(idConformityCache));

			var createdIds = new List<string>();

			// Elements are grouped by family name so each family is looked up once; a group whose
			// family is not loaded in the document is skipped entirely, and its elements are
			// neither created nor counted in progress.
			var groups = model.Elements.GroupBy(element => element.FamilyName);

			foreach (var group in groups)
			{
				// Cancellation is checked before every group and every element, so a cancelled run
				// returns the ids created so far rather than an empty list.
				if (token.IsCancellationRequested)
					return createdIds;

				var family = document.GetFamily(group.First().FamilyName);
				if (family == null)
					continue;

				foreach (var element in group)
				{
					if (token.IsCancellationRequested)
						return createdIds;

                    // One id is added per model element, in model order, whether the element was
                    // created or updated.
                    createdIds.Add(CreateOrUpdate(element, document, family, idConformityCache));
					progressWindowViewModel.Value++;
				}
			}

			return createdIds;
		}

		/// <summary>
		/// Создает элемент, описанный в <see cref="Element"/> и заполняет его параметры значениями из этого элемента, если соответствующие им параметры в элементе существуют.
		/// </summary>
		/// <param name="document">Проект, в котором нужно создать элемент.</param>
		/// <param name="element">Описание создаваемого элемента.</param>
		/// <param name="family">Семейство, экземпляр которого нужно создать.</param>
		/// <returns>Список id созданных элементов.</returns>
		protected override List<RevitElementId> CreateElement(IRevitDocument document, Element element, IRevitFamily family)
		{
			var familyInstance = CreateFamilyInstance(document, element, family);

		    return new List<RevitElementId> {familyInstance.Id};
        }

        /// <summary>
        /// Создает экземпляр семейства. 
        /// </summary>
        /// <param name="document">Проект, в котором создается экземпляр семейства.</param>
        /// <param name="element">Описание создаваемого элемента.</param>
        /// <param name="family">Семейство, экземпляр которого нужно создать.</param>
        /// <returns>Созданный экземпляр семейства.</returns>
        private static IRevitFamilyInstance CreateFamilyInstance(IRevitDocument document, Element element, IRevitFamily family)
        {
            // Always the first type of the family is placed; if the family has no types, First
            // throws.
            var symbol = document.GetFamilySymbol(family.FamilySymbols.First().Id);
            symbol.Activate();

            var position = element.Position;
            // These two points, together with the position, define a plane through the element's
            // origin that is spanned by its X and Y axes; the instance is hosted on that plane so
            // it takes the element's orientation.
            var moveVector = element.Position - element.Transformation.AxisX.ToPosition();
            var rotateVector = element.Position - element.Transformation.AxisY.ToPosition();
            var referencePlane = document.Create.CreateReferencePlaneByThreePoints(position, moveVector, rotateVector, document.ActiveView);
            var familyInstance = document.Create.NewFamilyInstance(referencePlane.Reference, position, Vector3D.Zero, symbol);

            // Only instance-level properties are copied; type properties would change every
            // instance of the same type.
            SetParameters(familyInstance, element.Properties.Where(p => p.IsInstanceProperty));
            // The reference plane is only needed while placing the instance and is removed so it
            // is not left in the project.
            document.Delete(referencePlane.Id);
            return familyInstance;
        }

        /// <summary>
        /// Метод, проверяющий необходимость замены существующего в документе элемента создаваемым и, при необходимости, выполняющий замену.
        /// </summary>
        /// <param name="familyInstances">Коллекция экземпляров семейства.</param>
        /// <param name="element">Элемент модели.</param>
        /// <param name="family">Семейство.</param>
        /// <returns>Коллекция созданных или заменённых экземпляров семейств.</returns>
        protected override List<IRevitFamilyInstance> ReplaceIfNeeded(List<IRevitFamilyInstance> familyInstances, Element element, IRevitFamily family)
        {
            // Only the first existing instance is compared and updated; any others in the list are
            // returned unchanged.
            var familyInstance = familyInstances.First();
            // Axes are compared with a tolerance of 1e-05, so tiny floating-point drift does not
            // force a replacement.
            var isEqualAxis = familyInstance.HandOrientation.Equals(element.Transformation.AxisX, 1e-05) && familyInstance.FacingOrientation.Equals(element.Transformation.AxisY, 1e-05);
            var nameEquals = familyInstance.Symbol.Family.Name.Equals(element.FamilyName);
            // A change of orientation or family cannot be applied in place, so the instance is
            // recreated instead of being moved.
            if(!isEqualAxis || !nameEquals)
                return new List<IRevitFamilyInstance> { ReplaceFamilyInstance(familyInstance, element, family) };
            
            var familyPoint = familyInstance.Location as IRevitLocationPoint;
            if (familyPoint != null && !element.Position.Equals(familyPoint.Position))
            {
                var vector = (element.Position - familyPoint.Position).ToVector();
                // The zero-vector check guards against a move when the positions differ only
                // within Vector tolerance.
                if(!vector.IsZero)
                    familyPoint.Move(vector);
            }

            return familyInstances;
        }

        /// <summary>
        /// Метод, заменяющий экземпляр семейства на новый.
        /// </summary>
        /// <param name="familyInstance">Экземпляр семейства, который необходимо заменить.</param>
        /// <param name="element">Элемент модели.</param>
        /// <param name="family">Семейство.</param>
        /// <returns>Новый экземпляр семейства.</returns>
        private static IRevitFamilyInstance ReplaceFamilyInstance(IRevitElement familyInstance, Element element, IRevitFamily family)
        {
            // Writable parameters, except those whose names start with the RBim prefix, are
            // collected from the old instance so that values set by the user survive the
            // replacement.
            var parameters = familyInstance.GetOrderedParameters().Where(p => !p.IsReadOnly && !p.Name.StartsWith(Strings.RBim));

            var familyInstanceNew = CreateFamilyInstance(familyInstance.Document, element, family);
            foreach (var parameter in parameters)
            {
                var elementParameter = familyInstanceNew.GetParameter(parameter.Name);
                CopyParameterValue(parameter, elementParameter);
            }
            // The old instance is deleted only after its parameter values have been copied to the
            // new one.
            familyInstance.Document.Delete(familyInstance.Id);
            return familyInstanceNew;
        }
	}
}
