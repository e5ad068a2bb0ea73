/*
 * Creates a SceneRayHitTester for a scene, pairing it with a ray hit model that the injected
 * builder produces from the same scene; each Create call builds a new model.
 */
namespace Prisarix.Acad.RayTracing
{
	[Utils.Component]
	public sealed class SceneRayHitTesterFactory : ISceneRayHitTesterFactory
	{
		private readonly ISceneRayHitModelBuilder _sceneRayHitModelBuilder;

		public SceneRayHitTesterFactory([JetBrains.Annotations.NotNull] ISceneRayHitModelBuilder sceneRayHitModelBuilder)
		{
			_sceneRayHitModelBuilder = sceneRayHitModelBuilder;
		}

		public IContourRayHitTester Create(RayHitScene parameters)
		{
			return new SceneRayHitTester(parameters, _sceneRayHitModelBuilder.CreateRayHitModel(parameters, false));
		}
	}
}
