namespace Garterel
{
	/// <summary>
	/// R猥apitulatif de CH_frame.
	/// </summary>
	public class CH_frame
	{	
		public CH_frame()
		{
		}
	}
}
