/*
 * Carries one build's working state between the level data provider and the structure builder.
 * Once IsModify is set it stays set and makes the builder save the parent.
 */
using JetBrains.Annotations;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;

namespace Prisarix.Acad.NetBuilder
{
	public sealed class VosHLevelData
	{
		[NotNull]
		public List<AcadHeightLevel> HLevels { get; set; } = new List<AcadHeightLevel>();

		public VosHLevelData()
		{
			Pipes = new List<AcadLevelPipe>();
			UsedObjects = new List<IAcadObject>();
			OrderedStruct = new List<IAcadObject>();
			IsModify = false;
		}

		public bool IsModify { get; private set; }

		public void Modify()
		{
			IsModify = true;
		}

		public Point3d Position { get; set; }
		[NotNull]
		public List<AcadLevelPipe> Pipes { get; }
		[NotNull]
		public List<IAcadObject> OrderedStruct { get; }
		[NotNull]
		public List<IAcadObject> UsedObjects { get; }
		[NotNull]
		public List<IAcadTrace> Traces =>
				Pipes.Select(acadLevelPipe => acadLevelPipe.Pipe).OfType<IAcadTrace>().ToList();

		/// <summary>
		/// Highest level among pipes not of type UP. Max throws on an empty selection, so at least
		/// one such pipe is needed. CutHeightDown mirrors this with DOWN and Min.
		/// </summary>
		public double CutHeightUp =>
				Pipes.Where(x => x.JointType != AcadJointType.UP).Max(x => x.Level);

		public double CutHeightDown =>
				Pipes.Where(x => x.JointType != AcadJointType.DOWN).Min(x => x.Level);
	}
}
