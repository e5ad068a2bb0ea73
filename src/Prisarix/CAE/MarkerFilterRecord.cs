/*
 * Plain record holding an id, a value id and a show flag.
 */
namespace Prisarix.CAE
{
	public sealed class MarkerFilterRecord
	{
		public int Id { get; set; }
		public int ValueId { get; set; }
		public bool Show { get; set; }
	}
}
