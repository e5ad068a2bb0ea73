/*
 * Holds one pipe segment of the building model as a polyline with system, catalogue and insulation
 * data, and measures its length and its angle to another segment.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.BuildingModel
{
	public sealed class TubeModel : ConnectorModel
	{
		public TubeModel(GlobalId owner, IBuildingModelObjectViewCreator creator, int dbId) : base(owner, creator)
		{
			PipeDbId = dbId;
		}

		public int PipeDbId { get; set; }

		public int SystemId { get; set; }

		public bool AutoSelect { get; set; }

		public string StandPipeName { get; set; }

		public bool HasInsulation { get; set; }

		public int InsulationDbId { get; set; }

		public bool IsGapSegment { get; set; }

		public IWsSystemBaseSettings System => CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(SystemId);

		public double LengthInMeters
		{
			get
			{
				// Sums the lengths of consecutive point pairs, divides by 1000 and rounds to two
				// decimals: points (0,0,0), (3000,0,0), (3000,4000,0) give 7000, so 7.0.
				double length = 0;
				for (int i = 1; i < Points.Count; i++)
				{
					Utils.Point3d.Point3d p1 = Points[i];
					Utils.Point3d.Point3d p0 = Points[i - 1];
					
					length += (p1 - p0).Length();
				}
				return Math.Round(length / 1000, 2);
			}
		}

		public double CalcAngleToTrace(TubeModel traceSegment,double tolerance = 0.0001)
		{
			if(traceSegment.Points.Count<2 || Points.Count < 2)
				return 0;

			// Compares this segment's last leg with the first leg of traceSegment.
			var direction = Points.Last() - Points[Points.Count - 2];
			var straightVector = traceSegment.Points[1] - traceSegment.Points[0];
			if (direction.Length() < tolerance || straightVector.Length() < tolerance)
				return 0;

			// Taking the absolute dot product keeps the result within 0–90 degrees, so opposite
			// directions count as parallel.
			return Math.Acos(Math.Abs(straightVector.Normalize()*direction.Normalize()))*180 / Math.PI;
		}

		public bool CheckTraceParallelism(TubeModel traceSegment, double angle = 1, double tolerance = 0.0001)
		{
			// Degenerate input gives 0 and so passes for any non-negative angle.
			return CalcAngleToTrace(traceSegment,tolerance) <= angle;
		}
	}
}
