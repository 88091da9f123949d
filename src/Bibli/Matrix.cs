/*
 * Converts between arrays of doubles and one slash-separated text that always uses a dot as
 * decimal mark, so values read back the same in any culture. StringtoTDouble splits the text and
 * hands the parts to TstringtoTdouble.
 */
using System;

namespace Bibli
{
    //
    //Convert as String( Database) to double
    //
    public  class Matrix
    {
        //Converter un tableau de string en tableau double
        public static double[] TstringtoTdouble(string[] valeur)
        {
            double[] C = new double[valeur.Length];

            for (int i = 0; i < valeur.Length; i++)
            {
              C[i]=Convert.ToDouble(valeur[i],System.Globalization.CultureInfo.InvariantCulture);
            }
            return C;
        }

        //Converter un tableaudouble en string
        public static string TDoubletoString(double[] dvaleur)
        {
            string  chaine ="";

            for (int i = 0; i < dvaleur.Length; i++)
            {
                // The current-culture ToString may give a comma decimal, which is turned into a
                // dot; e.g. {1.5, 2} builds "1.5/2/", then the trailing slash is cut to give
                // "1.5/2".
                chaine += dvaleur[i].ToString().Replace(",",".")+"/";
            }
            if (chaine.Length > 0)
            {
                chaine = chaine.Substring(0, chaine.Length - 1);
            }
            return chaine;
        }

       //Converter une string en doubleString
        public static double[] StringtoTDouble(string valeur)
        {
            return TstringtoTdouble(valeur.Split('/'));
        }

    }
}
