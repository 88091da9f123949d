using System;
namespace Garterel
{
	/// <summary>
	/// Description résumée de C_SQL.
	/// </summary>
	public class C_SQL
	{
		//*****************
		// methode interne
		//*****************
		// TRI
		private static string sql_tri(string mchamps)
		{
			return " ORDER BY  ["+ (mchamps) + "] ";
		}

		/// <summary>
		/// The direction keyword is placed before the field, which is not the order Jet expects.
		/// </summary>
		private static string sql_tri(string mchamps, bool tri)
		{
			string requete="";
			if (tri)
			{
				requete= " ORDER BY ASC ["+ (mchamps) + "] ";
			}
			else
			{
				requete= " ORDER BY DESC ["+ (mchamps) + "] ";
			}
			return requete;
		}
		//--
		// protection des valeurs texte
		private static string sql_Texte(string mvaleur)
		{
			// Quotes are doubled so that text can sit between single quotes; null becomes an empty
			// string.
			if (mvaleur==null) return "";
			return mvaleur.Replace("'","''");
		}
		// protection des valeurs numeriques
		private static string sql_Nombre(string mvaleur)
		{
			double nombre;
			// Numbers are checked with the invariant culture, so 3.5 passes as is and 3,5 gets
			// quoted as text.
			if (double.TryParse(mvaleur,System.Globalization.NumberStyles.Float,System.Globalization.CultureInfo.InvariantCulture,out nombre))
				return mvaleur;
			return "'" + sql_Texte(mvaleur) + "'";
		}
		// Where simple
		private static string sql_Where( string mchamps,string mvaleur)
		{
			string requete="";
			requete+= " WHERE ";

			// Only a field named ID, in any case, is compared as a number; every other field is
			// compared as quoted text.
			if (mchamps.ToLower() != "id")
			{
				requete+= "["+ mchamps + "]='" + sql_Texte(mvaleur) + "' ";
			}
			else
			{
				requete+= "["+ mchamps + "]=" + sql_Nombre(mvaleur) + " ";
			}
			return requete;
		}
		// Where liste
		// remarque les deux listes doivent être de la même taille
		private static string sql_Where( string[] mchamps,string[] mvaleur, bool and/* and =true or =false*/)
		{
			string requete="";
			string tp="";
			if (and)
				{tp=" AND ";}
			else
				{tp=" OR ";}
			requete+= " WHERE ";
			for (int i=0;i< mchamps.Length ;i++)
			{
				if (mchamps[i].ToLower() != "id")
				{
					requete+= "["+ mchamps[i] + "]='" + sql_Texte(mvaleur[i]) + "' ";
					
				}
				else
				{
					requete+= "["+ mchamps[i] + "]=" + sql_Nombre(mvaleur[i]) + " ";
				}
				if (i<mchamps.Length-1)
				{
					requete+=tp;
				}
			}
			return requete;
		}
		//*****************
		//requete SQL
		//*****************
		//-------------
		// Effacement
		//-------------
		public static string makeSqldelete(string nomtable,string[] mchamps, string[] mvaleur)
		{
			string sql="DELETE FROM " ;
			sql= sql + "["+ nomtable + "] ";
			sql+= sql_Where( mchamps, mvaleur ,true/* and */);
			sql+=";";
			return sql;
		}
		public static string makeSqldelete(string nomtable,string mchamps, string mvaleur)
		{
			string sql="DELETE FROM " ;
			sql= sql +"["+ nomtable + "] ";
			sql+= sql_Where( mchamps, mvaleur );
			sql+=";";
			return sql;
		}
		//-------------
		// Ajout
		//-------------
		public static string makeSqlAdd(string nomtable, string[]mchamps ,string[] mvaleur)
		{
			// remplis une chaine avec une //requete dédiée à l'addition d'une ligne dans une table
			// remarque les deux listes mchamp et mvaleur doivent être de la même taille
			string sql="INSERT INTO ";
			sql= sql + "["+nomtable + "] ";
			sql+="(";
			for (int i=0;i< mchamps.Length ;i++)
			{
				sql= sql + "["+ mchamps[i] + "] ";
				if (i<mchamps.Length-1)
				{
					sql+=",";
				}
			}
			sql+=") VALUES (";
			for (int i=0;i< mvaleur.Length ;i++)
			{
				// Every value is inserted as quoted text, and Jet converts it to the column type.
				sql= sql + "'"+sql_Texte(mvaleur[i]) + "' ";
				if (i<mvaleur.Length-1)
				{
					sql+=",";
				}
			}
			sql+=");";
			return sql;
		}
		// --> retourne toute les valeur de la table
		public static string makeSqlSelect(string nomtable,string mchamps)
		{
			return "SELECT  ["+ mchamps +"] FROM ["+ nomtable + "] " + sql_tri(mchamps) + " ; "; 
		}
		// --> retourne les valeurs correspondant au champs et valeur
		public static string makeSqlWhere(string nomtable,string mchamps, string mvaleur)
		{
			string sql=" ";
			sql = "SELECT  ["+ mchamps + "] FROM [" + nomtable + "] ";
			sql+= sql_Where( mchamps, mvaleur );
			sql+=";";
			return sql;
		}
		//-----------
		// Requete simple
		//
		public static string makeSqlSelectLigne(string nomtable,string mchamps)
		{
			return "SELECT  * FROM ["+ nomtable + "] " + sql_tri(mchamps) + " ; "; 
		}
		public static string makeSqlWhereLigne(string nomtable,string mchamps, string mvaleur)
		{
			string sql=" ";
			sql = "SELECT  * FROM [" + nomtable + "] ";
			sql+= sql_Where( mchamps, mvaleur );
			sql+=";";
			return sql;
		}
            
	}
}
