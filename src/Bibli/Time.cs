/*
 * Keeps a time of day as a count of seconds since midnight, built from a DateTime, an "h:m:s"
 * string or zero, and formats it back as HH:mm:ss.
 */
using System;

namespace Bibli 
{

	public class Time
	{
		public Time(DateTime mdate)
		{
			seconde=HtoS(mdate);			
		}
		public Time()
		{
			seconde=0;			
		}
		public Time(string mt)
		{
			seconde=StringToS(mt);			
		}
		public override string  ToString()
		{
			return StoH(seconde);
		}
		public string  getTime()
		{
			return StoH(seconde);
		}
										
		/// <summary>
		/// Splits tps into parts, so 3725 gives 1 h, 2 min and 5 s, then reparses "1:2:5" to pad it
		/// as "01:02:05"; 24 hours or more do not parse.
		/// </summary>
		public static string StoH(int tps)
		{
			int heures, minutes ,secondes;
			secondes=tps%60;
			minutes=((tps-secondes)%3600)/60;
			heures=(tps-(secondes+(minutes *60)))/3600;
			string resultat=heures.ToString()+":"+minutes.ToString()+":"+secondes.ToString();
			return Convert.ToDateTime(resultat).ToString("HH:mm:ss");
		}
		
		public static int HtoS(DateTime  mtime)
		{
			return (mtime.Hour*3600)+(mtime.Minute*60)+mtime.Second;
		}

		public static int StringToS(string mt) 
		{
			string [] tt=mt.Split(':');
			return Convert.ToInt32(tt[0])*3600+Convert.ToInt32( tt[1])*60+Convert.ToInt32(tt[2]);
		}

		private int seconde;

	}
}
