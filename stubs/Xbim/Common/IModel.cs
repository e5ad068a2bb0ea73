// Stand-in for Xbim, written from the callers: the model, its instances and its transactions.
using System;
using System.Collections.Generic;
using Xbim.Common.Geometry;

namespace Xbim.Common
{
    /// <summary>
    /// A model of entity instances.
    /// </summary>
    public interface IModel
    {
        IEntityCollection Instances { get; }

        IModelFactors ModelFactors { get; }

        /// <summary>
        /// Geometry that a tessellator stored for the model; empty here, as nothing tessellates.
        /// </summary>
        IGeometryStore GeometryStore { get; }

        ITransaction BeginTransaction(string name);
    }

    /// <summary>
    /// The instances of a model. New ones can only be made inside an open transaction.
    /// </summary>
    public interface IEntityCollection : IEnumerable<IPersistEntity>
    {
        int Count { get; }

        IPersistEntity this[int label] { get; }

        T New<T>(Action<T> init = null) where T : IPersistEntity;

        IPersistEntity New(Type type);

        IEnumerable<T> OfType<T>();

        T FirstOrDefault<T>();
    }

    /// <summary>
    /// Changes made while it is open are kept by Commit; disposing it without Commit undoes them.
    /// </summary>
    public interface ITransaction : IDisposable
    {
        string Name { get; }

        void Commit();
    }

    /// <summary>
    /// Unit factors of a model, read from the units of its project.
    /// </summary>
    public interface IModelFactors
    {
        /// <summary>
        /// One length unit of the model in metres, e.g. 0.001 for a model in millimetres.
        /// </summary>
        double LengthToMetresConversionFactor { get; }
    }

    /// <summary>
    /// Unit sets a new project can be given.
    /// </summary>
    public enum ProjectUnits
    {
        /// <summary>
        /// SI units with lengths in millimetres: mm, m², m³, radian, kg, second.
        /// </summary>
        SIUnitsUK
    }
}
