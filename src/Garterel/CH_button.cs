/*
 * Builds an INPUT tag of type button as a string. Text from EVEN_SOURIS comes first, then the id,
 * value and name attributes, each written as ="..." plus a space and left out when its field
 * equals "". Example: id "b1", value "OK" and name "" give <INPUT id="b1" value="OK" type="button"
 * >.
 */
namespace Garterel
{
	/// <summary>
	/// Description résumée de CH_button.
	/// </summary>
	public class CH_button:CH_I_HTM
	{


		private string debut;
		private string fin;
		private string mstring="";

		public CH_I_HTM EVEN_SOURIS;
		public string id;
		public string name;
		public string mvalue;

		public string HTM_name
		{
			get
			{
				return (name=="")?("") : ("name" + debut + name + fin) ;
			}
		}

		public string HTM_id
		{
			get
			{
				return (id=="")?("") : ("id" + debut + id + fin) ;
			}
		}

		public string HTM_value
		{
			get
			{
				return (mvalue=="")?("") : ("value" + debut + mvalue + fin) ;
			}
		}

		public CH_button()
		{
		
		debut="="+'\"';
		fin='\"' + " ";
		}

		public string To_HTM()
		{		

			mstring="<INPUT " ;
			if (EVEN_SOURIS!=null)
			{
				mstring+=EVEN_SOURIS.To_HTM();
			}
			mstring+=HTM_id+HTM_value+HTM_name;
			mstring+="type" + debut + "button" +fin + ">" ;
			return mstring;
		}
	}
}
