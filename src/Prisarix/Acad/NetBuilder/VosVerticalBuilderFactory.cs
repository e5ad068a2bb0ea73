/*
 * Lazily creates and caches process-wide builder objects. VosBuilder wires one parts factory into
 * the part creator, level data provider, structure builder and strategy factory, then wraps them
 * in the trace-level builder. LevelDataProvider creates its own parts factory and provider,
 * separate from those inside VosBuilder.
 */
using JetBrains.Annotations;
using Prisarix.Acad.NetBuilder.VerticalStructObject;

namespace Prisarix.Acad.NetBuilder
{
	public static class VosVerticalBuilderFactory
	{
		static IVerticalStructBuilder _vosBuilder;
		static IVosBuilderHLevelDataProvider _levelDataProvider;

		[NotNull]
		public static IVerticalStructBuilder VosBuilder
		{
			get
			{
				// Built on first access only; later calls return the same instance.
				if (_vosBuilder == null)
				{
					VosPartsFactory partsFactory = new VosPartsFactory();
					VosVertStructPartCreator vsPartsCreator = new VosVertStructPartCreator(partsFactory);
					VosBuilderHLevelDataProvider hLevelDataProvider = new VosBuilderHLevelDataProvider(partsFactory);
					RemainingSegmentsProvider remainingSegmentsProvider = new RemainingSegmentsProvider();
					VosVertStructBuilder vertStructBuilder = new VosVertStructBuilder(vsPartsCreator, hLevelDataProvider, remainingSegmentsProvider);
					VosBuilderStrategyFactory strategyFactory = new VosBuilderStrategyFactory(vertStructBuilder, partsFactory);
					_vosBuilder = new VosVerticalBuilder(strategyFactory);
				}
				return _vosBuilder;
			}
		}

		[NotNull]
		public static IVosBuilderHLevelDataProvider LevelDataProvider
		{
			get
			{
				if (_levelDataProvider == null)
				{
					VosPartsFactory partsFactory = new VosPartsFactory();
					_levelDataProvider = new VosBuilderHLevelDataProvider(partsFactory);
				}
				return _levelDataProvider;
			}
		}
	}
}
