/*
 * Renders an HTML TABLE as a string. The HTM_ properties turn each non-empty attribute field into
 * name="value" plus a space. To_HTM appends them in a fixed order, then the To_HTM text of every
 * entry in Ligne, then the closing tag. The constructor fills Ligne with Li rows built from Col
 * and sets spacing, padding, border and width.
 */
using System.Collections;

namespace Garterel
{
	/// <summary>
	/// Description résumée de CH_tableau.
	/// </summary>
	public class CH_tableau : CH_I_HTM
	{
		
	
		private string debut;
		private string fin;
		private char guillement;
		private string mstring="";			
		
		public string id="";
		public string cellSpacing="";
		public string width="";
		public string height="";
		public string border="";
		public string align="";
		public string bgcolor="";
		public string cellPadding="";
		public string csclass="";

		public string HTM_id
		{
			get
			{
				return (id=="")?("") : ("id" + debut + id + fin) ;
			}
		}
		
		public string HTM_cellSpacing
		{
			get
			{
				return (cellSpacing=="")?("") : ("cellSpacing" + debut + cellSpacing + fin) ;
			}
		}
		
		public string HTM_width
		{
			get
			{
				return (width=="")?("") : ("width" + debut + width + fin) ;
			}
		}
		
		public string HTM_height
		{
			get
			{
				return (height=="")?("") : ("height" + debut + height + fin) ;
			}
		}
		
		public string HTM_border
		{
			get
			{
				return (border=="")?("") : ("border" + debut + border + fin) ;
			}
		}
		public string HTM_align
		{
			get
			{
				return (align=="")?("") : ("align" + debut + align + fin) ;
			}
		}
		public string HTM_bgcolor
		{
			get
			{
				return (bgcolor=="")?("") : ("bgcolor" + debut + bgcolor + fin) ;
			}
		}
		public string HTM_cellPadding
		{
			get
			{
				return (cellPadding=="")?("") : ("cellPadding" + debut + cellPadding + fin) ;
			}
		}
		public string HTM_class
		{
			get
			{
				return (csclass=="")?("") : ("class" + debut + csclass + fin) ;
			}
		}
		

		/// <summary>
		/// Public and untyped: any entry added here must implement CH_I_HTM, or the cast in To_HTM
		/// throws InvalidCastException.
		/// </summary>
		public ArrayList Ligne=new ArrayList();

		/// <summary>
		/// Li of 0 or less adds no rows.
		/// </summary>
		public CH_tableau(int Li,int Col)
		{
			cellSpacing="1";
			width="300";
			border="1";
			cellPadding="1";
			guillement='\"';
			debut="="+guillement;
			fin=guillement + " ";


			for (int i=0;i<Li;i++)
			{
				Ligne.Add(new CH_ligne(Col));
			}
		}

		virtual public string To_HTM()
		{			
				
		// Attribute order here differs from field order. Example: new CH_tableau(0,0) gives <TABLE
		// cellSpacing="1" width="300" border="1" cellPadding="1" ></TABLE>.
		mstring="<TABLE ";
		mstring+=HTM_id ;
		mstring+=HTM_cellSpacing ;
		mstring+=HTM_width ;
		mstring+=HTM_height ;
		mstring+=HTM_align ;
		mstring+=HTM_bgcolor ;
		mstring+=HTM_border ;
		mstring+=HTM_cellPadding ;
		mstring+=HTM_class;
		mstring+=">";
			
		// on cree les lignes et les colonnes
		for (int i=0;i<Ligne.Count;i++)
			{
				mstring+=((CH_I_HTM)Ligne[i]).To_HTM();
			}
		mstring+="</TABLE>";
		return mstring;
		}
	}
}
