/*
 * Thrown when a kit space contains itself within its own hierarchy.
 */
using System;

namespace Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;

public sealed class KitRecursionException(string message) : Exception(message);
