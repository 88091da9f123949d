using System;

namespace Bibli
{
	public class Statistique
	{

		public double Moyenne;
		public double Ecart_Type;
		public int nb;
		public double valeur_max;
		public double valeur_min;
		public double valeur_Somme;

		/// <summary>
		/// An empty array gives NaN for the mean, and a single value gives a deviation of 0 divided
		/// by 0, which is NaN; max and min then return 0.
		/// </summary>
		public Statistique(double[] _nb)
		{
			nb=_nb.Length;
			Moyenne=m_Moyenne(_nb);
			Ecart_Type=m_Ecart_type(_nb);
			valeur_max=m_Max(_nb);
			valeur_min=m_Min(_nb);
			valeur_Somme=m_Somme(_nb);
		}
		public double m_Loi_Normale(double X)
		{
			return Statistique.m_Loi_Normale(X,Moyenne,Ecart_Type,nb);
		}
		/// <summary>
		/// Returns expected counts for buckets starting at 0, Intervalle, 2*Intervalle and so on up
		/// to 99, using the average density at i and i+1 times the width; for example Intervalle=10
		/// gives 10 buckets and Intervalle=7 gives 15.
		/// </summary>
		public double[] m_Resultat(int Intervalle)
		{
			// Intervalle must be positive, and zero throws here; there is one slot for each start
			// the loop reaches below 100.
			int NbResultat=(99/Intervalle+1);
			double[] retour=new double[NbResultat];
			int j=0;
			for(int i=0;i<=99;i=i+Intervalle)
			{
				retour[j]=System.Math.Round((this.m_Loi_Normale(i)+this.m_Loi_Normale(i+1))*Intervalle/2,1);
				j++;
			}
			return retour;
		}
		//---------------------------------------
		//  Probabilité
		//---------------------------------------
		//  1% des données inférieures à P1
		//  2.5% des données inférieures à P2,5
		//  5% des données inférieures à P5
		//  10% des données inférieures à P10
		//  20% des données inférieures à P20
		//  25% des données inférieures à P25
		//  99% des données inférieures à P99
		//  97.5% des données inférieures à P97,5
		//  95% des données inférieures à P95
		//  80% des données inférieures à P80
		//  75%  des données inférieures à P75

		public double P1
		{get{return this.Moyenne-2.33*this.Ecart_Type;}}
		public double P2_5
		{get{return this.Moyenne-1.96*this.Ecart_Type;}}
		public double P5
		{get{return this.Moyenne-1.65*this.Ecart_Type;}}
		public double P10
		{get{return this.Moyenne-1.28*this.Ecart_Type;}}
		public double P20
		{get{return this.Moyenne-0.84*this.Ecart_Type;}}
		public double P25
		{get{return this.Moyenne-0.67*this.Ecart_Type;}}
		public double P99
		{get{return this.Moyenne+2.33*this.Ecart_Type;}}
		public double P97_5
		{get{return this.Moyenne+1.96*this.Ecart_Type;}}
		public double P95
		{get{return this.Moyenne+1.65*this.Ecart_Type;}}
		public double P80
		{get{return this.Moyenne+0.84*this.Ecart_Type;}}
		public double P75
		{get{return this.Moyenne+0.67*this.Ecart_Type;}}
		public static double m_Somme(double [] _nb)
		{
			double retour=0;
			for (int i=0;i<_nb.Length;i++)
			{
				retour=retour+_nb[i];
			}
			return retour;
		}

		public static double m_Moyenne(double [] nb)
		{
			double retour=0;
			for (int i=0;i<nb.Length;i++)
			{
				retour=retour+nb[i];
			}
			return retour/nb.Length;
		}
		public static double[] m_Pondere(double[] _nb)
		{
			double _somme=Bibli.Statistique.m_Somme(_nb);
			try
			{
				for (int i=0;i<_nb.Length;i++)
				{
					// Dividing doubles by a zero sum gives Infinity or NaN rather than throwing,
					// so the catch does not fire for that case; the input array is changed in
					// place.
					_nb[i]=_nb[i]/_somme;
				}
				return _nb;
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// The normal density scaled by the sample count, so it gives the expected number of values
		/// per unit near X.
		/// </summary>
		public static double m_Loi_Normale(double X, double _moyenne, double _Ecart_type, double _nb_echantillon)
		{
			return _nb_echantillon/(System.Math.Sqrt(2*System.Math.PI)*_Ecart_type)*System.Math.Exp(-System.Math.Pow(X-_moyenne,2)/(2*_Ecart_type*_Ecart_type));
		}
		public static double m_Ecart_type(double[] nb)
		{
			double _Moyenne=m_Moyenne(nb);
			double retour=0;
			for (int i=0;i<nb.Length;i++)
			{
				retour=retour+System.Math.Pow(nb[i]-_Moyenne,2);
			}
			// Sample deviation with n-1 in the denominator; for example {2,4} gives
			// sqrt(2/1)=1.414.
			return System.Math.Sqrt(retour/(nb.Length-1));
		}
		public static double m_Max(double[] _nb)
		{
			double retour=0;
			if (_nb.Length>0)
			{
				retour=_nb[0];
				for (int i=0;i<_nb.Length;i++)
				{
					if (_nb[i]>retour)
					{
						retour=_nb[i];
					}
				}
			}
			return retour;
		}
		public static double m_Min(double[] _nb)
		{
			double retour=0;
			if (_nb.Length>0)
			{
				retour=_nb[0];
				for (int i=0;i<_nb.Length;i++)
				{
					if (_nb[i]<retour)
					{
						retour=_nb[i];
					}
				}
			}
			return retour;
		}
		/// <summary>
		/// Returns the index of the first value below valeur, or Length when there is none, so it
		/// assumes values sorted in descending order.
		/// </summary>
		public static int m_Nearest_value(double[] valeurs, double valeur)
		{
			for (int i=0;i<valeurs.Length;i++)
			{
				if (valeurs[i]<valeur)
					return i;
			}
			return valeurs.Length;
		}
	}
}
