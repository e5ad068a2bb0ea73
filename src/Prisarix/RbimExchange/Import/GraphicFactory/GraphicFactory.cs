using System;
using System.Collections.Generic;
using static Guard.ThrowIf;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;

namespace Prisarix.RbimExchange.Import.GraphicFactory
{
    /// <summary>
    /// Реализует базовую фабрику для создания геометрии
    /// </summary>
    public abstract class GraphicFactory<T> : IGraphicFactoryBase where T : IEBimGraphic
    {
        /// <summary>
        /// Создает геометрию для объекта графики
        /// </summary>
        public abstract IReadOnlyList<IGeometryObject> Create(T graphic, IRevitDocument document, string materialName);

        /// <summary>
        /// Создает материал
        /// </summary>
        /// <param name="color">Цвет материала</param>
        /// <param name="document">Документ</param>
        /// <param name="materialName">Название материала</param>
        protected IRevitMaterial CreateMaterial(Prisarix.EBimSerializer.Serialize.Color color, IRevitDocument document,
                                                string materialName)
        {
            // A new material is requested on every call under the given name. Its colour and
            // transparency come from the graphic's colour.
            IRevitMaterial material = document.Create.CreateMaterial(materialName);
            material.SetColor(color.Red, color.Green, color.Blue);
            material.Transparency = color.Transparency;
            return material;
        }
    }

    /// <summary>
    /// Представляет атрибут фабрики для объекта графики
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class GraphicFactoryAttribute : Attribute
    {
        /// <summary>
        /// Возвращает тип объекта графики
        /// </summary>
        public Type Type { get; }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="GraphicFactoryAttribute"/>
        /// </summary>
        public GraphicFactoryAttribute(Type type)
        {
            // Records which graphic type the marked factory builds. Null is rejected, so Type is
            // always set.
            Argument.IsNull(type, nameof(type));

            Type = type;
        }
    }
}
