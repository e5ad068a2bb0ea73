/*
 * Maps a joint behaviour to one of three strategy objects. All three are created once in the
 * constructor with the same builder and parts factory, so each GetStrategy call for a given value
 * returns the same shared instance.
 */
using JetBrains.Annotations;
using Prisarix.Acad.NetBuilder.VerticalStructObject;
using System;

namespace Prisarix.Acad.NetBuilder
{
	internal class VosBuilderStrategyFactory : IVosBuilderStrategyFactory
	{
		private readonly VosBuilderStrategyMustBe _mustBeStrategy;
		private readonly VosBuilderStrategyMustNotBe _mustNotBeStrategy;
		private readonly VosBuilderStrategyIfNeed _ifNeedStrategy;

		public VosBuilderStrategyFactory(
		[NotNull] IVosVertStructBuilder vertBuilder,
		[NotNull] IVosPartsFactory partsFactory)
		{
			_mustBeStrategy = new VosBuilderStrategyMustBe(vertBuilder, partsFactory);
			_mustNotBeStrategy = new VosBuilderStrategyMustNotBe(vertBuilder, partsFactory);
			_ifNeedStrategy = new VosBuilderStrategyIfNeed(vertBuilder, partsFactory);
		}

		[NotNull]
		public IVosBuilderStrategy GetStrategy(VerticalStructJointBehaviour jointBehaviour)
		{
			switch (jointBehaviour)
			{
				case VerticalStructJointBehaviour.MustBe:
					return _mustBeStrategy;
				case VerticalStructJointBehaviour.MustNotBe:
					return _mustNotBeStrategy;
				case VerticalStructJointBehaviour.IfNeed:
					return _ifNeedStrategy;
				// Any value outside the three handled behaviours throws
				// ArgumentOutOfRangeException.
				default:
					throw new ArgumentOutOfRangeException();

			}
		}
	}
}
