/*
 * Tree node whose check state is stored in a MarkerFilterRecord.
 */
namespace Prisarix.CAE
{
	internal class MarkerFilterRecordWrapper : MarkerTreeWrapper
	{
		private readonly MarkerFilterRecord _record;

		public MarkerFilterRecordWrapper(MarkerFilterRecord record)
		{
			_record = record;
		}

		public override bool? IsChecked
		{
			get
			{
				return _record.Show;
			}
			set
			{
				// A null value is stored as false, but the base setter still receives the original
				// value.
				_record.Show = value.HasValue && value.Value;

				base.IsChecked = value;
			}
		}
	}
}
