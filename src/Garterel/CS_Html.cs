//=====================================

// Garterel , C#, C sharp, Html  

//=====================================
using System.Collections;

namespace Garterel
{
  /// <summary>
  /// Every element renders itself to a markup string through this one method, so containers such as
  /// CH_ligne can render children and nested event objects without knowing their concrete types.
  /// </summary>
  public interface CH_I_HTM
  {
    string To_HTM();
  }
  public class CH_form : CH_I_HTM
  {
    private string debut;
    private string fin;

    /// <summary>
    /// HTM_onsubmit places the nested element's full markup between the quotes as the onsubmit
    /// value; when onsubmit is null the attribute is left out entirely.
    /// </summary>
    public string  target="";public string  HTM_onsubmit
  { get { if (onsubmit==null) {return "";};
    return "onsubmit"+debut+onsubmit.To_HTM()+fin;}}
    /// <summary>
    /// Each HTM_ property returns an empty string when its field is empty; otherwise it returns the
    /// name, then =", the value, then " and a space. For example, target "main" gives target="main"
    /// with a trailing space, so attributes chain without separators.
    /// </summary>
    public string  HTM_target
    { get {if (target=="") {return "";};return  "target"+debut+target+fin;}}
    public string  HTM_runat
    { get {if (runat=="") {return "";};return  "runat"+debut+runat+fin;}}
    public string  HTM_name
    { get {if (name=="") {return "";};return  "name"+debut+name+fin;}}
    public string  HTM_method
    { get {if (method=="") {return "";};return  "method"+debut+method+fin;}}

    public string runat="";    			  
    public string name="";
    public string method="";
    public CH_I_HTM onsubmit=null;
    public string  mstring="";
    public CH_form()
    {
      // debut and fin hold the pieces around each attribute value: debut is =" and fin is a
      // closing quote plus a space.
      debut="="+'"';
      fin=""+'"'+" ";
    }
 
    /// <summary>
    /// mstring is reset on every call, so repeated calls do not pile up output. Attributes come out
    /// in a fixed order: name, runat, target, method, onsubmit. With every field empty the result
    /// is &lt;form &gt; and only the opening tag is produced.
    /// </summary>
    public string To_HTM()
    {    
      mstring="<form ";

      mstring +=HTM_name;      
      mstring +=HTM_runat;
      mstring +=HTM_target;
      mstring +=HTM_method;
      mstring +=HTM_onsubmit;
      mstring +=">";
      return mstring;    
    }  
  }

  public class CH_ligne : CH_I_HTM
	{
    public string  HTM_id
    { get {if (id=="") {return "";};return  "id"+debut+id+fin;}}
    public string  HTM_bgcolor
    { get {if (bgcolor=="") {return "";};return  "bgcolor"+debut+bgcolor+fin;}}
    public string  HTM_bordercolor
    { get {if (bordercolor=="") {return"";};return  "bordercolor"+debut+bordercolor+fin;}}
    public string  HTM_Class
    { get {if (csclass=="") {return "";};return "class"+debut+csclass+fin;}}

    private string  mstring="";
    public string id="";
    public string  csclass="";
    public string  bordercolor="";
    public string  bgcolor="";      
    /// <summary>
    /// Optional element whose markup is copied as-is into the opening tag after the other
    /// attributes; null skips it.
    /// </summary>
    public CH_I_HTM EVEN_SOURIS;
    private string debut;
    private string fin;
    private char guillement;

    /// <summary>
    /// Entries are cast to CH_I_HTM when rendering, so adding anything else makes To_HTM throw
    /// InvalidCastException.
    /// </summary>
    public ArrayList Colonne = new ArrayList();    
    
     
    public CH_ligne()  
    {
      guillement='"';
      debut="="+'"';
      fin=""+'"'+" ";
    }
    /// <summary>
    /// Adds nbCol new CH_colonne entries after the base constructor has set the quoting pieces;
    /// zero or a negative count leaves Colonne empty.
    /// </summary>
    public CH_ligne(int nbCol) : this()
    {
      for (int i=0;i<nbCol;i++)
      {
        Colonne.Add(new CH_colonne());
      }
    }
    /// <summary>
    /// Virtual so derived rows can replace the rendering. Cells are rendered in list order between
    /// the opening &lt;TR ...&gt; and &lt;/TR&gt;.
    /// </summary>
    public virtual string To_HTM()
    {    
      mstring="<TR ";

      mstring+=HTM_id;
      mstring+=HTM_Class;
      mstring+=HTM_bordercolor;
      mstring+=HTM_bgcolor;
      if (EVEN_SOURIS!=null)
      {
        mstring+=EVEN_SOURIS.To_HTM();
      }      
      mstring+=">";

      for(int i=0;i<Colonne.Count;i++)
      {
        mstring+=((CH_I_HTM)(Colonne[i])).To_HTM();
      }
      mstring+="</TR>";
      return mstring;    
	  }            
	}  
  public class CH_label : CH_I_HTM
	{
    private string mstring="";
    public string text="";

    public CH_label(string value)
    {
      text=value;
    }

    /// <summary>
    /// Returns text exactly as stored, so any markup it holds goes into the output unchanged.
    /// </summary>
    public virtual string To_HTM()
    {      
      mstring=text;
      return mstring;
    }
	}   
  public class CH_IMG : CH_I_HTM
	{
    //<IMG ID="NX" ALIGN="CENTER" 
    // WIDTH=100 height=100 border=0 ALT="dawdwa" SRC="js.gif">TEXT PMO</IMG>    
    private string mstring="";
    public string id="";
    public string align="";
    public string width="";
    public string height="";
    public string border="";
    public string alt="";
    public string src="";      

    public string text="";

    public string  HTM_id
    { get {if (id=="") {return "";};return  "id"+debut+id+fin;}}
    public string  HTM_align
    { get {if (align=="") {return "";};return  "align"+debut+align+fin;}}
    public string  HTM_width
    { get {if (width=="") {return "";};return  "width"+debut+width+fin;}}
    public string  HTM_height
    { get {if (height=="") {return "";};return  "height"+debut+height+fin;}}
    public string  HTM_border
    { get {if (border=="") {return "";};return  "border"+debut+border+fin;}}
    public string  HTM_alt
    { get {if (alt=="") {return "";};return  "alt"+debut+alt+fin;}}
    public string  HTM_src
    { get {if (src=="") {return "";};return  "src"+debut+src+fin;}}

    public CH_I_HTM EVEN_SOURIS;
    private string debut;
    private string fin;
    private char guillement;
    
    public CH_IMG()
    {
      guillement='"';
      debut="="+'"';
      fin=""+'"'+" ";
    }
    /// <summary>
    /// Attribute order is id, align, width, border, height, alt, src, then the event markup. For
    /// example, with only src "a.gif" set the result is &lt;IMG src="a.gif" &gt;&lt;/IMG&gt; with a
    /// trailing space.
    /// </summary>
    public string To_HTM()
    {     
        //<IMG ID="NX" ALIGN="CENTER" 
        // WIDTH=100 height=100 border=0 ALT="dawdwa" SRC="js.gif">TEXT PMO</IMG>                        
      mstring="<IMG ";
      mstring+=HTM_id;
      mstring+=HTM_align;
      mstring+=HTM_width;
      mstring+=HTM_border;
      mstring+=HTM_height;
      mstring+=HTM_alt;
      mstring+=HTM_src;      
      
      if (EVEN_SOURIS!=null)
      {
        mstring+=EVEN_SOURIS.To_HTM();
      }      
      mstring+=">";      
      
      mstring+=text;
      
      mstring +="</IMG> ";    

      return mstring;    

    }            
	} 

  public class CH_checkbox : CH_I_HTM
	{       
    /// <summary>
    /// Its contents become the value attribute; an empty string omits that attribute.
    /// </summary>
    public string mvalue="";
    public string name="";
    
    public string  HTM_value
    { get {if (mvalue=="") {return "";};return "value"+debut+mvalue+fin;}}
    public string  HTM_name
    { get {if (name=="") {return "";};return "name"+debut+name+fin;}}

    private string  mstring="";
    private string debut;
    private string fin;
    public CH_I_HTM EVEN_SOURIS;
    private char guillement;
    
    public CH_checkbox()
    {
      guillement='"';
      debut="="+'"';
      fin=""+'"'+" ";
    }
    /// <summary>
    /// Unlike the other elements, this one puts the event markup before the attributes, and the
    /// type is always checkbox. For example, name "c" gives &lt;INPUT name="c" type="checkbox"
    /// &gt;.
    /// </summary>
    public string To_HTM()
    {     
      mstring="<INPUT ";
      
      if (EVEN_SOURIS!=null)
      {
        mstring+=EVEN_SOURIS.To_HTM();
      }      
      mstring+=HTM_value;
      mstring+=HTM_name;
      mstring+="type"+debut+"checkbox"+fin;
      
      mstring+=">";      
      
      return mstring;    
    }            
	}   
}
