/*
 * Places line-based family instances along connector polylines in a Revit document, one per
 * segment, and reconciles instances placed earlier with the connector's current points. Create
 * groups the model's connectors by name and resolves the family once per group. It then passes
 * each connector to the inherited CreateOrUpdate. CreateElement places instances for a new
 * connector, and ReplaceIfNeeded keeps, updates, rebuilds or deletes existing ones. Both walk
 * consecutive point pairs, skip pairs ConnectorValidator rejects, and build instances through
 * CreateFamilyInstance on a temporary reference plane.
 */
namespace Prisarix.RbimExchange.Import {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Prisarix.EBimSerializer.Serialize;
    using Prisarix.Extensions;
    using Prisarix.Geometry.Objects;
    using Prisarix.RbimExchange.Import.ProgressWindow;
    using Prisarix.RBim.RPlatform.General;
    using Prisarix.RBim.RPlatform.Geometry;
    using Prisarix.ValueObjects.Common;
    using Resources;

    public sealed class ConnectorCreator : ObjectCreator<Connector> {
        /// <summary>
        /// Tolerance for matching an existing instance's location to a segment start in
        /// ReplaceIfNeeded. It is a tenth of the 1 mm minimum segment length.
        /// </summary>
        private const double ConnectorPointsEpsilonInMm = 0.1;
        
        public IEnumerable<string> Create(IRevitDocument document,
                                          Model model,
                                          ProgressWindowViewModel progressWindowViewModel,
                                          CancellationToken token,
                                          string familiesPath,
                                          Dictionary<string, List<RevitElementId>> idConformityCache) {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(progressWindowViewModel, nameof(progressWindowViewModel));
            Guard.ThrowIf.Argument.IsNull(model, nameof(model));
            Guard.ThrowIf.Argument.IsNull(familiesPath, nameof(familiesPath));
            Guard.ThrowIf.Argument.IsNull(idConformityCache, nameof(idConformityCache));
            var skippedConnectors = new List<string>();
            // Grouping by name means the family is looked up once per distinct name. A missing
            // family stops the whole import with an exception rather than skipping that group.
            foreach (var connectors in model.Connectors.GroupBy(connector => connector.Name)) {
                // Cancellation is checked before each group and before each connector, so a
                // cancelled run returns only the results collected so far.
                if (token.IsCancellationRequested) {
                    return skippedConnectors;
                }
                var family = document.GetFamily(connectors.First().Name);
                if (family == null) {
                    throw  new Exception(Strings.СемействоНеНайдено);
                }
                foreach (var connector in connectors) {
                    if (token.IsCancellationRequested) {
                        return skippedConnectors;
                    }
                    skippedConnectors.Add(CreateOrUpdate(connector, document, family, idConformityCache));
                    // Progress advances by exactly one per connector processed.
                    progressWindowViewModel.Value++;
                }
            }
            return skippedConnectors;
        }

        protected override List<RevitElementId> CreateElement(IRevitDocument document, Connector connector, IRevitFamily family) {
            var familyInstances = new List<RevitElementId>();
            var connectorPoints = connector.Points.ToList();
            // The points form a polyline, so n points give at most n - 1 instances; fewer than two
            // points give an empty list.
            for (var i = 0; i < connectorPoints.Count - 1; i++) {
                var firstPoint = connectorPoints[i];
                var secondPoint = connectorPoints[i + 1];
                // Segments under 1 mm are dropped without a placeholder, so the returned ids need
                // not line up with segment indexes.
                if (ConnectorValidator.IsInvalid(connectorPoints[i], connectorPoints[i + 1])) {
                    continue;
                }
                var familyInstance = CreateFamilyInstance(document, connector, family, firstPoint, secondPoint);
                familyInstances.Add(familyInstance.Id);
            }

            return familyInstances;
        }

        private static IRevitFamilyInstance CreateFamilyInstance(IRevitDocument document, Connector connector, IRevitFamily family, Position3D firstPoint, Position3D secondPoint) {
            // Only the family's first symbol is used, and it is activated before an instance of it
            // is placed.
            var familySymbol = document.GetFamilySymbol(family.FamilySymbols.First().Id);
            familySymbol.Activate();
            var vectorFrom = new CoordinateSystem3D(Position3D.Zero,
                                                    connector.Transformation.AxisX,
                                                    connector.Transformation.AxisY,
                                                    connector.Transformation.AxisZ);
            // GetYVector gives a vector perpendicular to the segment direction. Expressed through
            // the connector's axes and offset by the first point, it becomes the third point that
            // fixes the reference plane together with both segment ends.
            var yVector = GetYVector((secondPoint - firstPoint).ToVector());
            var yPosition = yVector.ToPosition().ToNewCoordinateSystem(vectorFrom) + firstPoint;
            var referencePlane = document.Create.CreateReferencePlaneByThreePoints(secondPoint, firstPoint, yPosition, document.ActiveView);
            var familyInstance = document.Create.NewFamilyInstance(referencePlane.Reference,
                                                                   firstPoint,
                                                                   Vector3D.Zero,
                                                                   familySymbol);
            // The length is optional: if the family has no such parameter, nothing is set. The
            // value is the segment length in feet.
            familyInstance.GetParameter(Strings.Длина)?.Set(firstPoint.DistanceTo(secondPoint).GetValueInFt().Value);
            SetParameters(familyInstance, connector.Properties.Where(p => p.IsInstanceProperty));
            // The temporary plane is deleted only after the instance has been placed and its
            // parameters written.
            document.Delete(referencePlane.Id);
            return familyInstance;
        }

        protected override List<IRevitFamilyInstance> ReplaceIfNeeded(List<IRevitFamilyInstance> familyInstances, Connector connector, IRevitFamily family) {
            var result = new List<IRevitFamilyInstance>();
            // This copy acts as a pool. Each matched instance is removed so it serves one segment
            // only, and whatever remains at the end is deleted.
            var instances = new List<IRevitFamilyInstance>(familyInstances);
            // The list must not be empty, because the first instance supplies the document for
            // creating and deleting instances.
            var firstFamilyInstance = familyInstances.First();
            for (var i = 0; i < connector.Points.Count - 1; i++) {
                if (ConnectorValidator.IsInvalid(connector.Points[i + 1], connector.Points[i])) {
                    continue;
                }

                var isSuitedFamilyFound = false;
                foreach (var familyInstance in instances) {
                    // A match needs a point location within 0.1 mm of the segment start; instances
                    // with any other kind of location never match.
                    if (!(familyInstance.Location is IRevitLocationPoint location) || !location.Position.Equals(connector.Points[i], Distance.FromMm(ConnectorPointsEpsilonInMm))) {
                        continue;
                    }
                    var handOrientation = familyInstance.HandOrientation;
                    var points = connector.Points;
                    // A match is kept only if its hand orientation equals the normalized segment
                    // direction within 1E-5 and its family name equals the connector name;
                    // otherwise it is rebuilt on the same points.
                    if (!handOrientation.Equals((points[i + 1] - points[i]).ToVector().GetNormalized(), 1E-5) || !familyInstance.Symbol.Family.Name.Equals(connector.Name)) {
                        result.Add(ReplaceFamilyInstance(familyInstance, connector, connector.Points[i], connector.Points[i + 1], family));
                    }
                    else {
                        var lengthParameter = familyInstance.GetParameter(Strings.Длина);
                        var proposedLength = connector.Points[i].DistanceTo(connector.Points[i + 1]).GetValueInFt().Value;
                        // The length is written only when it differs from the segment length in
                        // feet by more than 1E-05.
                        if (lengthParameter != null && !lengthParameter.AsDouble().EqualsWithEpsilon(proposedLength, 1E-05)) {
                            lengthParameter.Set(proposedLength);
                        }

                        result.Add(familyInstance);
                    }
                    isSuitedFamilyFound = true;
                    // Removing from the pool during the foreach is possible only because the loop
                    // breaks immediately afterwards.
                    instances.Remove(familyInstance);
                    break;
                }
                
                if (isSuitedFamilyFound) {
                    continue;
                }
                // Example: for points A, B, C with instances at A and D, the A instance is kept or
                // rebuilt, B to C gets a new instance here, and the D instance is deleted below.
                result.Add(CreateFamilyInstance(firstFamilyInstance.Document, connector, family, connector.Points[i], connector.Points[i + 1]));
            }

            var document = firstFamilyInstance.Document;
            instances.ForEach(instance => document.Delete(instance.Id));
            return result;
        }

        private static IRevitFamilyInstance ReplaceFamilyInstance(IRevitElement familyInstance, Connector connector, Position3D firstPoint, Position3D secondPoint, IRevitFamily family) {
            // Writable parameters whose names do not start with the RBim resource string are
            // copied by name onto the new instance.
            var parameters = familyInstance.GetOrderedParameters().Where(p => !p.IsReadOnly && !p.Name.StartsWith(Strings.RBim));
            var replacedInstance = CreateFamilyInstance(familyInstance.Document, connector, family, firstPoint, secondPoint);
            foreach (var parameter in parameters) {
                var newParameter = replacedInstance.GetParameter(parameter.Name);
                CopyParameterValue(parameter, newParameter);
            }
            
            // The old instance is deleted last, because the parameters copied above are read from
            // it.
            familyInstance.Document.Delete(familyInstance.Id);
            return replacedInstance;
        }
        
        private static Vector3D GetYVector(Vector3D zAxis) {
            // Returns a vector perpendicular to zAxis, treating components within 1E-05 of zero as
            // zero. For example, (1, 2, 3) gives (2, -1, 0), (3, 4, 0) gives (0, 0, -1), (2, 0, 5)
            // gives (5, 0, -2), and (0, 0, 5) gives (5, 0, 0). The result is not normalized.
            if (!zAxis.X.IsZero(1E-05) && !zAxis.Y.IsZero(1E-05) && !zAxis.Z.IsZero(1E-05)) {
                return new Vector3D(zAxis.Y, -zAxis.X, 0);
            }
            
            if (!zAxis.X.IsZero(1E-05) && !zAxis.Y.IsZero(1E-05)) {
                return new Vector3D(0, 0, -1);
            }
            
            if (!zAxis.X.IsZero(1E-05) && !zAxis.Z.IsZero(1E-05)) {
                return new Vector3D(zAxis.Z, 0, -zAxis.X);
            }
            
            if (!zAxis.Y.IsZero(1E-05) && !zAxis.Z.IsZero(1E-05)) {
                return new Vector3D(0, zAxis.Z, -zAxis.Y);
            }

            if (!zAxis.X.IsZero(1E-05) || !zAxis.Y.IsZero(1E-05)) {
                return new Vector3D(0, 0, -1);
            }

            // Only Z can be non-zero here; a zero vector gives a zero vector.
            return new Vector3D(zAxis.Z, 0, 0);
        }
    }
}
