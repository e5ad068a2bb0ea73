/*
 * Finds heating circulation rings by walking the network's vertex tree from its root again and
 * again, each pass heading toward objects not yet seen and stopping at the first childless object
 * it reaches. The CirclePathInfo back-links from that object up to the root become a ring through
 * the injected factory. The ring is kept only if it holds a trace object. A processed set shared
 * across passes pushes each pass onto a different route, and a progress form shows how many
 * objects have been seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Heating.Nets.Calc.IFaces;

namespace Prisarix.Heating.Nets.Calc
{
	[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
	[Utils.Component]
	internal class BfsHeatingRingsBuilder : IHeatingRingsBuilder
	{
		private readonly IHeatingRingFactory _ringFactory;

		public BfsHeatingRingsBuilder(IHeatingRingFactory ringFactory)
		{
			ThrowIf.Argument.IsNull(ringFactory, nameof(ringFactory));

			_ringFactory = ringFactory;
		}
		/// <summary>
		/// Back-link from a reached object to the step it was reached from; following ParentObject
		/// ends at the root, whose parent is null.
		/// </summary>
		private sealed class CirclePathInfo
		{
			internal readonly IHeatingCalcModelObject ModelObject;
			internal readonly CirclePathInfo ParentObject;

			public CirclePathInfo(IHeatingCalcModelObject modelObject, CirclePathInfo parentObject)
			{
				ModelObject = modelObject;
				ParentObject = parentObject;
			}
		}
		public List<IHeatingCirculatingRing> FindCirculatingRings(IHeatingCalcNetwork network)
		{
			var Rings = new List<IHeatingCirculatingRing>();
			HashSet<IHeatingCalcModelObject> processedObjects = new HashSet<IHeatingCalcModelObject>();
			using(var progressForm = new Studio.Forms.ProgressForm(network.ModelObjects.Count))
			{
				progressForm.Show();
				progressForm.ProgressHeaderText = Platform.Localization.LocalizationManagerExtension.GetLocalizedString<Localization.HtNetsLocalizationDictionary>(
					Localization.HtNetsLocalizationDictionary.ПоискЦиркуляционныхКолец);
				progressForm.Update();
				// Loops until every model object has been seen; stops early when a pass reaches no
				// new objects, as happens when some object is unreachable from the root.
				while(processedObjects.Count < network.ModelObjects.Count)
				{
					Queue<CirclePathInfo> bfsQueue = new Queue<CirclePathInfo>();
					ThrowIf.Variable.IsNull(network.Root, nameof(network.Root));
					bfsQueue.Enqueue(new CirclePathInfo(network.Root, null));
					IHeatingCirculatingRing circleObjectsCandidate = null;
					// Snapshot of the shared count: if a pass adds nothing, its candidate is
					// dropped and the outer loop ends.
					var processedObjectsCount = processedObjects.Count;
					var currentPassObjects = new HashSet<IHeatingCalcModelObject>();
					// Set by the first descent in a pass, so a childless root never yields a ring
					// by itself.
					bool childrenIsProcessed = false;
					while(bfsQueue.Any())
					{
						var pathInfo = bfsQueue.Dequeue();
						processedObjects.Add(pathInfo.ModelObject);
						if(!currentPassObjects.Add(pathInfo.ModelObject))
							continue;
						if(!pathInfo.ModelObject.ChildrenVertices.Any() && childrenIsProcessed)
						{
							circleObjectsCandidate = RestoreCirculationRing(pathInfo, _ringFactory);
							break;
						}
						var unvisitedChildren = pathInfo.ModelObject.ChildrenVertices.OfType<IHeatingCalcFixtureModelObject>()
							.Where(child => !processedObjects.Contains(child)).ToList();
						unvisitedChildren.Reverse();
						if(unvisitedChildren.Count > 0)
						{
							// Dropping the queue and this pass's seen set turns the walk into a
							// descent along the newly chosen branch only.
							bfsQueue.Clear();
							currentPassObjects.Clear();
							childrenIsProcessed = true;
							// Each reversed child gets the previous one as its parent, so the ring
							// holds them in sequence and the walk goes on only from the last.
							foreach(var lineObject in unvisitedChildren)
							{
								ThrowIf.Variable.IsNull(lineObject, nameof(lineObject));
								var childPathInfo = new CirclePathInfo(lineObject, pathInfo);
								processedObjects.Add(childPathInfo.ModelObject);
								pathInfo = childPathInfo;
							}

							bfsQueue.Enqueue(pathInfo);
						}
						else
						{
							var unvisitedChoosen =
								pathInfo.ModelObject.ChildrenVertices.FirstOrDefault(child => !processedObjects.Contains(child));
							if(unvisitedChoosen != null)
							{
								bfsQueue.Clear();
								currentPassObjects.Clear();
								childrenIsProcessed = true;
								bfsQueue.Enqueue(new CirclePathInfo(unvisitedChoosen, pathInfo));
							}
							else
							{
								// Every child is already processed, so all of them are queued to
								// let a later step reach an unvisited object deeper down; ones
								// already seen in this pass are skipped when dequeued.
								foreach(var unvistedChild in pathInfo.ModelObject.ChildrenVertices)
								{
									bfsQueue.Enqueue(new CirclePathInfo(unvistedChild, pathInfo));
								}
							}
						}
					}

					if(processedObjectsCount != processedObjects.Count && circleObjectsCandidate != null)
					{
						if(circleObjectsCandidate.Objects.Any(obj => obj is IHeatingCalcTraceModelObject))
						{
							Rings.Add(circleObjectsCandidate);
						}
					}

					progressForm.ProgressValue = Math.Min(processedObjects.Count, network.ModelObjects.Count);
					if(processedObjectsCount == processedObjects.Count)
						break;
				}
			}
			return Rings;
		}
		
		private static IHeatingCirculatingRing RestoreCirculationRing(CirclePathInfo lastObject, IHeatingRingFactory factory)
		{
			var ringObjects = new List<IHeatingCalcModelObject>();
			bool hasBalancingRingProvider = false;
			// Walks from the leaf to the root, noting whether any wrapped device is a balancing
			// ring provider.
			for(var obj = lastObject; obj != null; obj = obj.ParentObject)
			{
				if(obj.ModelObject.ModelObject is Radiators.IHeatingDeviceModelObject device && device.IsBalancingRingProvider)
					hasBalancingRingProvider = true;
				ringObjects.Add(obj.ModelObject);
			}

			// Reversed so the ring lists objects from the root to the leaf.
			ringObjects.Reverse();

			return factory.CreateRing(ringObjects, hasBalancingRingProvider);
		}
	}
}
