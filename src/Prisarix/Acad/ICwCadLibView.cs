using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;

namespace Prisarix.Acad;

/// <summary>
/// Интерфейс объекта для предоставления CAD-графики в CAD-библиотеки.
/// Необходимо, чтобы объект реализовывал этот интерфейс. 
/// </summary>
public interface ICwCadLibView
{
    #region Functions

    #region 3D elements

    /// <summary>
    /// Add new 3D Sphere.
    /// </summary>
    /// <param name="center">Sphere origin point.</param>
    /// <param name="radius">Sphere radius.</param>
    /// <param name="color">Entity color.</param>
    /// <returns>Sucsess status.</returns>
    bool buildSphere(Point3d center, double radius, EntityColor color);

    /// <summary>
    /// Add new polyline in builder.
    /// </summary>
    /// <param name="vertices">Set of verticies in sequence.</param>
    /// <param name="color">Entity color.</param>
    /// <returns>Sucsess status.</returns>
    bool buildPolyline(Point3d[] vertices, EntityColor color);

    /// <summary>
    /// Add new 3D Box.
    /// </summary>
    /// <param name="pos">Box's position.</param>
    /// <param name="lenght">Lenght dimension of the box.</param>
    /// <param name="width">Width dimension of the box</param>
    /// <param name="height">Height dimension of the box.</param>
    /// <param name="color">Entity color.</param>
    /// <returns>Sucsess status.</returns>
    bool buildBox(Point3d pos, double lenght, double width, double height, EntityColor color);

    /// <summary>
    /// Add new 3D Cone.
    /// </summary>
    /// <param name="pos">Cone's position.</param>
    /// <param name="r1">Cone's radius of top face.</param>
    /// <param name="r2">Cone's radius of bottom face.</param>
    /// <param name="height">Cone's height.</param>
    /// <param name="color">Entity color.</param>
    /// <returns>Sucsess status.</returns>
    bool buildCone(Point3d pos, double r1, double r2, double height, EntityColor color);

    /// <summary>
    /// Add new 3D Cylinder.
    /// </summary>
    /// <param name="pos">Cylinder's position.</param>
    /// <param name="r">Radius of cylinder.</param>
    /// <param name="height">Height of cylinder.</param>
    /// <param name="color">Entity color.</param>
    /// <returns>Sucsess status.</returns>
    bool buildCone(Point3d pos, double r, double height, EntityColor color);

    /// <summary>
    /// Add new 3D triangle mesh.
    /// </summary>
    /// <param name="vertices">Set of verticies.</param>
    /// <param name="faces">Set of face vertex indexes.</param>
    /// <param name="color">Entity color.</param>
    /// <returns>Sucsess status.</returns>
    bool addMesh(IReadOnlyList<Point3d> vertices, IReadOnlyList<int> faces, EntityColor color);

    /// <summary>
    /// Add new cadlibview
    /// </summary>
    /// <param name="view">View of addition entities</param>
    /// <param name="color">Add color</param>
    void addCadLibView(ICwCadLibView view, EntityColor color);

    #endregion 3D elements

    #region 3D operations

    /// <summary>
    /// circle profile
    /// </summary>
    /// <param name="center">center of profile</param>
    /// <param name="r">radius</param>
    /// <param name="fPoint">first point of normal</param>
    /// <param name="sPoint">second point of normal</param>
    /// <param name="color">color of future entity</param>
    void addCircleProfile(Point3d center, double r, Point3d fPoint, Point3d sPoint, EntityColor color);

    /// <summary>
    /// polyline profile
    /// </summary>
    /// <param name="profilePoints">points of polyline</param>
    /// <param name="fPoint">first point of normal</param>
    /// <param name="sPoint">second point of normal</param>
    /// <param name="color">color of future entity</param>
    void addPolylineProfile(Point3d[] profilePoints, Point3d fPoint, Point3d sPoint, EntityColor color);

    /// <summary>
    /// Apply matrix to view
    /// </summary>
    /// <param name="center">New builder origin</param>
    /// <param name="axeX">New builder axe X</param>
    /// <param name="axeY">New builder axe Y</param>
    /// <param name="axeZ">New builder axe Z</param>
    void transformBy(Point3d center, Point3d axeX, Point3d axeY, Point3d axeZ);

    #endregion 3D operations

    #endregion Functions
}
