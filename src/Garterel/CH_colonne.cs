/*
 * Renders one HTML table cell. To_HTM opens TH when Titre is set and TD otherwise, then appends
 * each non-empty attribute followed by the EVEN_SOURIS output inside the opening tag. The output
 * of the objetHTM entries, in order, goes between the tags.
 */
using System.Collections;
 

namespace Garterel 
{
	public class CH_colonne:CH_I_HTM
	{
       public string id="",width="",height="",align="",bgcolor="",valign="",csclass="";
	   public bool Titre;
  
      /// <summary>
      /// Every entry must implement CH_I_HTM, because To_HTM casts each one and would throw on any
      /// other type.
      /// </summary>
      public  ArrayList objetHTM=new ArrayList();
	   public CH_I_HTM EVEN_SOURIS;
       private string mstring="";
       private string debut,fin;
       private char guillement;

	 public CH_colonne()
		{
		guillement='"';
		debut="="+guillement;
		fin=guillement+" ";
		}
  public CH_colonne(CH_I_HTM Objet):this()
		{
		objetHTM.Add(Objet);
		}

		/// <summary>
		/// debut and fin wrap each value, so id "c1" renders as id="c1" followed by a space, while
		/// an empty property renders nothing.
		/// </summary>
		public string HTM_id
		{get{if(this.id==""){return "";}else
				{return "id"+debut+this.id+fin;}}}
		public string HTM_width
		{get{if(this.width==""){return "";}else
				{return "width"+debut+this.width+fin;}}}
		public string HTM_height
		{get{if(this.height==""){return "";}else
				{return "height"+debut+this.height+fin;}}}
		public string HTM_align
		{get{if(this.align==""){return "";}else
				{return "align"+debut+this.align+fin;}}}
		public string HTM_valign
		{get{if(this.valign==""){return "";}else
				{return "valign"+debut+this.valign+fin;}}}

		public string HTM_bgcolor
		{get{if(this.bgcolor==""){return "";}else
				 {return "bgcolor"+debut+this.bgcolor+fin;}}}
		public string HTM_class
		{get{if(this.csclass==""){return "";}else{return "class"+debut+this.csclass+fin;}}}
		public virtual string To_HTM()
		{if(this.Titre){mstring="<TH ";}else{mstring="<TD ";}
		mstring+=this.HTM_id;mstring+=this.HTM_width;mstring+=this.HTM_height;
        mstring+=this.HTM_bgcolor;
        mstring+=this.HTM_align;mstring+=this.HTM_valign;mstring+=this.HTM_class;
		if(this.EVEN_SOURIS!=null)
			{mstring+= this.EVEN_SOURIS.To_HTM();}
		mstring+=">";
			for(int t=0;t<this.objetHTM.Count;t++)
		 	 {mstring+=((CH_I_HTM)this.objetHTM[t]).To_HTM();}
		if(this.Titre){mstring+="</TH>";}else{mstring+="</TD>";}
        return mstring;
		}
		
	
	}
}
