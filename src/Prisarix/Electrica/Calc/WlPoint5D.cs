namespace Prisarix.Electrica.Calc
{
	public class WlPoint5D
	{
		/// <summary>
		/// Every coordinate starts at 0.
		/// </summary>
		public WlPoint5D( )
		{
			Eta = Ro3 = Ro2 = Ro1 = I = 0;
		}

		public double Ro1 { get; set; }

		public double Ro2 { get; set; }

		public double Ro3 { get; set; }

		public double I { get; set; }

		public double Eta { get; set; }
	}
}
