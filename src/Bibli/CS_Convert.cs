using System;

namespace Bibli
{
	/// <summary>
	/// Classe qui permet de tester si une chaine de caractère correspond à un des types suivant : entier positif, décimal positif et heure (hh:mm:ss)
	/// </summary>
	public class CS_Convert
    {
		/// <summary>
		/// Constructeur.
		/// </summary>
		public CS_Convert()
		{	
		}

		/// <summary>
		/// Destructeur.
		/// </summary>
		~CS_Convert()
		{	
		}

		/// <summary>
		/// Fonction de test de la chaine (= string), regarde si celle-ci correspond à un entier.
		/// </summary>
		/// <param name="mvalue">String</param>
		/// <returns>TRUE si la string correspond à un entier</returns>
		public static bool isEntier(string mvalue)
        {
			// An empty string passes, since no character is tested; signs and separators fail.
			int i;
			//parcour de chaque caractère (char) composant la chaine (string)
			for(i=0;i<mvalue.Length;i++)
				if(mvalue[i]<'0' || mvalue[i]>'9')
					return false;
			return true;
        }
		
		/// <summary>
		/// fonction retournant True si la chaine = string est (une heure valide (true) ou non(false))
		/// </summary>
		public static bool stringtotime(string mvalue)
        {
			if(isHeure(mvalue)==false)
				return false;
			// A parse failure is reported as false rather than thrown.
			try
			{
				Convert.ToDateTime(mvalue);
			}
			catch
			{
				return false;
			}
			return true;
		}
				
		
		/// <summary>
		/// fonction retournant True si la chaine = string est un réel
		/// </summary>
		public static bool isReel(string mvalue)
        {
			if(mvalue=="")
				return false;
			//conversion en CultEN
			mvalue=mvalue.Replace(',','.');
			// Commas become points first, so "1,5" and "1.5" both pass, while "1.2.3" splits into
			// three parts and fails.
			string[] valeurs=mvalue.Split('.');
			if(valeurs.Length>2)
				return false;
			for(int x=0;x<valeurs.Length;x++)
				if(isEntier(valeurs[x])==false)
					return false;
			return true;
		}

		/// <summary>
		/// fonction de conversion de chaine to double
		/// </summary>
		public static double stringtodouble(string mvalue)
		{
			// Invalid text becomes 0. The parts are parsed as plain digits, so "12,5" gives 12 +
			// 5/10^1 = 12.5 whatever the machine's separator.
			if(isReel(mvalue)==false)
				mvalue="0";
			//conversion en CultEN
			mvalue=mvalue.Replace(',','.');
			//découpage en 2 morceaux
			string[] valeurs=mvalue.Split('.');
			//partie entière et partie décimale
			if(valeurs.Length==2)
			{
				//decimal!=0
				if(valeurs[1].Length!=0 )
				{
					//partie entière non vide
					if(valeurs[0].Length!=0)
						return Convert.ToDouble(valeurs[0]) + Convert.ToDouble(valeurs[1])/Math.Pow(10,valeurs[1].Length);
					else
						return  Convert.ToDouble(valeurs[1])/Math.Pow(10,valeurs[1].Length);
				}
				// An empty decimal part, as in "5.", keeps only the whole part; a lone point gives 0.
				return valeurs[0]=="" ? 0 : Convert.ToDouble(valeurs[0]);
			}
			return Convert.ToDouble(mvalue);
        }
		
		/// <summary>
		/// fonction retournant True si la chaine = string est (un heure (true) ou non(false))
		/// </summary>
		public static bool isHeure(string mvalue)
		{
			string[] nbr=mvalue.Split(':');
			if(nbr.Length!=3)
				return false;
			for(int x=0;x<nbr.Length;x++)
			{
				// Empty parts fail and parts of one to three characters must be digits; ranges
				// such as minutes above 59 are left to Convert.ToDateTime in stringtotime.
				switch(nbr[x].Length)
				{
					case 0 : return false;//pas de minute,seconde ou heure
					case 1 :
					case 2 :
						if(isEntier(nbr[x])==false)
							return false;//pas positif
						break;
					case 3 :
						if(isEntier(nbr[x])==false)
							return false;
						break;
				}
			}
			return true;
		}

		/// <summary>
		/// remplace, suivant les paramètres de votre machine, la virgule des réel en point ou l'inverse
		/// </summary>
		public static string virgulepoint(string mvalue)
		{
			// Formatting 1.1 with the current culture shows its decimal separator; under a comma
			// culture "2.5" becomes "2,5".
			if((1.1).ToString().IndexOf(".")>-1)
                return mvalue.Replace(",",".");
			else
                return mvalue.Replace(".",",");
		}

		public static void Gaussien()
        {
	
        }
    }
}
