/*
 * Contract that builds a drawing document from RtmViewRecord rows; GenerateRtmReport calls it.
 */
using System.Collections.Generic;

namespace Prisarix.Electrica
{
	public interface IRtmReportDocBuilder
	{
		void BuildDwgDocument(List<RtmViewRecord> rtmRecords);
	}
}
