namespace Garterel
{
	/// <summary>
	/// Récapitulatif de CH_frame.
	/// </summary>
	public class CH_frame
	{	
		public CH_frame()
		{
		}
	}
}
