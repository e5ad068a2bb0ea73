/*
 * Keeps insert-area matrices per hierarchy node. LoadData brings them in, GetMatrices lists a
 * node's matrices, SelectMatrix picks one given a default name, and SetLastUsed records the matrix
 * last chosen for a node.
 */
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection.Coordinates;

public interface IAreaHierarchyTransformationStorageService
{
	void LoadData();

	IReadOnlyList<AreaHierarchyInsertAreaMatrix> GetMatrices(AreaHierarchyNode node);

	AreaHierarchyInsertAreaMatrix SelectMatrix(AreaHierarchyNode node, string defaultName);

	void SetLastUsed(AreaHierarchyNode node, AreaHierarchyInsertAreaMatrix matrix);
}
