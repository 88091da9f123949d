/*
 * Reads a text file as XML without a parser library. Comments, processing instructions and tabs
 * are first stripped from the whole text. Tags are then consumed left to right, and a
 * slash-separated path of open element names decides where each new CX_node goes. The tree
 * replaces node only when parsing finishes. The save methods write node out as XML, as XML linked
 * to an XSL file, as an HTML page or as an XSL stylesheet, each wrapping what the tree renders in
 * fixed header and footer lines.
 */
using System;
using System.IO;
using System.Text;

namespace CX_XML
{
	public class CX_doc
	{
		/// <summary>
		/// Marker meaning "no root element yet": TraiteBuffer starts its path with it and compares
		/// against it to know when the first tag becomes the root.
		/// </summary>
		private string Version;
		public CX_node node;
		private string buffer;
		public CX_doc()
		{
			
			this.node=new CX_node();
			Version="? version = "+'"'+"1.0"+'"'+" ?";
		
		}
		#region Lecture
		/// <summary>
		/// Any failure, from opening the file to parsing, is written to the console and swallowed,
		/// and node then keeps the tree it had before.
		/// </summary>
		public void ReadXml(string file)
		{
			try
			{
				buffer="";
				StreamReader d=new StreamReader(file,Encoding.Default);
				this.buffer=d.ReadToEnd();d.Close();
				this.RemoveComment();
				this.RemoveTabul();
                this.TraiteBuffer();
			}
			catch(Exception e) 
			{
				Console.WriteLine("The process failed: {0}", e.ToString());
			}
		}
      private void RemoveComment()
      {
          int g=0; int d=0;
		// Removes every "<!--" ... "-->" comment, then every "<?" ... "?>" span, which also drops
		// the XML declaration. An unclosed one runs to the end of the text.
		while ((g=this.buffer.IndexOf("<!--"))>-1)
			{
			d=this.buffer.IndexOf("-->",g);
			this.buffer = this.buffer.Substring(0,g)+ (d>-1 ? this.buffer.Substring(d+3) : "");
			}
		while (this.Balise_ouverture_Instruction(ref buffer)>-1)
			{
			g=this.Balise_ouverture_Instruction(ref buffer);
			d=this.Balise_fermeture_Instruction(ref buffer);
			this.buffer = this.buffer.Substring(0,g)+ (d>-1 ? this.buffer.Substring(d+2) : "");
            
               }

      }
      private void RemoveTabul()
      {
          while (this.buffer.IndexOf('\t')>-1)
			{
			this.buffer = this.buffer.Replace("\t"," ").Trim();
			}
      }
       /// <summary>
       /// Each pass, NoeudNom consumes one tag and reports its kind in DebFin: 1 for an opening
       /// tag, 2 for a closing tag, 3 for an opening tag with a '/' inside an attribute, and 4 for
       /// a self-closing tag. chemin holds the open elements, e.g. "root/list/item"; opening tags
       /// append a name, and closing or self-closing tags remove the last one.
       /// </summary>
       private void TraiteBuffer()
       {int DebFin=0;
        string chemin="" ;
       CX_node noeudTmp=new CX_node();
       CX_node n=null;string Nom;
       CX_attributs attr;
       noeudTmp.Name=Version;chemin=Version;
       while (this.Balise_ouverture(ref buffer)!=-1)
			{ attr=new CX_attributs();
       
            Nom = this.NoeudNom(ref buffer,ref DebFin,ref attr);
            switch(DebFin)
            {case 2:
                chemin=this.RetireNom(chemin,Nom);
                break;
            case 3:case 4:
                // While chemin is still the marker, the first tag becomes the root itself rather
                // than a child; in this branch its text is not read.
                if (chemin==Version)
                    { n = noeudTmp;
                      n.Name = Nom;
                      chemin = Nom;
                     
                    }
                else
                    {
                     // Siblings with the same name make the path match several nodes; the last
                     // match is taken as the parent of the new element.
                     n = noeudTmp.XPath(chemin)[noeudTmp.XPath(chemin).Count-1];
					 n = n.Add(Nom);
					 n.Value=this.RechercheValeur(ref buffer);
					 chemin=chemin+"/"+Nom;
                    
                     }
                 n.Attributs=attr;break;
            case 1:
                if (chemin==Version)
                   {n = noeudTmp;
                    n.Name = Nom;
                    chemin = Nom;
                   }
                else
                   { n = noeudTmp.XPath(chemin)[noeudTmp.XPath(chemin).Count - 1];
                     n = n.Add(Nom);
                     chemin = chemin + "/" + Nom;
                   }
                    n.Value = this.RechercheValeur(ref buffer);
                    n.Attributs = attr;
                break;
            }
            // A self-closing tag has no closing tag to pop it, so its name leaves the path at
            // once.
            if (DebFin==4){chemin=RetireNom(chemin,Nom);}
            


        
       }
       // The finished tree is published only here, and the buffer is emptied.
       n=null;attr=null;node=noeudTmp;noeudTmp=null;this.buffer="";
       }
      #endregion
      #region Utilitaire	
		/// <summary>
		/// The text stays in Ligne, and the next NoeudNom call skips it when it cuts past the
		/// following '&gt;'. Only text before the next tag is kept, with entities such as &amp;amp;
		/// decoded.
		/// </summary>
		private string RechercheValeur(ref string Ligne)
		{int fin=0;
		string s="";
			fin=Balise_ouverture(ref Ligne);
			// Keeps the text up to the next '<', when there is any before it.
			if (fin>0)
				{
			  
				s=Ligne.Substring(0,fin);
				}
			return System.Net.WebUtility.HtmlDecode(s.Trim());
		}
		private int Balise_ouverture_Instruction(ref string Ligne)
		{return Ligne.IndexOf("<?");}
        // The first "?>" after the first "<?".
        private int Balise_fermeture_Instruction(ref string Ligne)
		{return Ligne.IndexOf("?>",Balise_ouverture_Instruction(ref Ligne));}
		private int Balise_ouverture(ref string Ligne)
		{return Ligne.IndexOf("<");}
		private int Balise_fermeture(ref string Ligne)
		{return Ligne.IndexOf(">");}
		/// <summary>
		/// Returns 0 when the tag text has no '/', 1 when it starts with one (a closing tag), and 2
		/// when one appears later, as in &lt;br/&gt; or an attribute value.
		/// </summary>
		private int Balise_slash(string Ligne)
			{
			 if (Ligne.IndexOf("/")>-1)
				{if(Ligne.IndexOf("/")==0)
					{return 1;}
				else
					{return 2;}
				}
			 else
				{return 0;}
		}
		
		/// <summary>
		/// Drops the last segment and its '/' by length only, assuming Nom is that segment: "a/b/c"
		/// with "c" gives "a/b", and a path as long as Nom gives "".
		/// </summary>
		private string RetireNom(string chemin,string Nom)
            {
                if (chemin.Length==Nom.Length)
                    { return "";}
                else
                    {return chemin.Substring(0,chemin.Length-Nom.Length-1);}
           }
            
		/// <summary>
		/// Reads the first tag in Ligne, returns its name, sets DebFin and Attr, and cuts Ligne
		/// just past the tag's '&gt;'; temp is the text between '&lt;' and '&gt;'.
		/// </summary>
		private string NoeudNom(ref string Ligne,ref int DebFin,ref CX_attributs Attr)
		{int debut=0;
        int fin=0;
		Attr=new CX_attributs();
          int b=0;
		string temp;
		string NomOuval="";
		int deb=0;
		debut = this.Balise_ouverture(ref Ligne);
		fin   = this.Balise_fermeture(ref Ligne);
		temp  = Ligne.Substring(debut+1,(fin-debut)-1);
		
		deb = this.Balise_slash(Ligne.Substring(debut+1,(fin-debut)));
	
		
	   DebFin=0;
		if (debut> -1)
		 {switch(deb)
				{
			    case 0://<Nom>
					{
                    DebFin=1;
                    // With an '=', the name ends at the first space and the rest is parsed as
                    // attributes; without one, the whole trimmed text is the name.
                    if (temp.IndexOf("=")>-1)
                    {b=temp.IndexOf(" ");
                      NomOuval=temp.Substring(0,b);

					  Attr=this.Attribut(temp.Substring(b));
                   }
                    else{NomOuval=temp.Trim();}
			    	break;}
				case 1://</Nom>
					{
				       temp=temp.Replace("/"," ");
				       NomOuval=temp.Trim();
				       DebFin=2;
				       break;
				       }
				case 2://<Nom />
                    {
                    if (temp.IndexOf("=")>-1)
                        {b=temp.IndexOf(" ");
                         NomOuval=temp.Substring(0,b);
                         // A trailing '/' marks <a x="1"/> as self-closing (4); otherwise the '/'
                         // lies inside an attribute value and the tag stays open (3).
                         if ((temp.Substring(temp.Length-1)=="/"))
                            {DebFin=4;}
                        else
                            {DebFin=3;}
                         temp=temp.Substring(b);
                         temp=temp.TrimEnd('/');
                         Attr=this.Attribut(temp);
                        }
                    else
                        { DebFin=4;
                           temp=temp.Replace("/"," ");
                            NomOuval=temp.Trim();
                        }
                    break;
                    }
				 
                
				}
			       Ligne = Ligne.Substring(fin+1);
		      }
		 return NomOuval;
		}
		
		private CX_attributs Attribut (string noeud)
            {CX_attributs attrConteneur=new CX_attributs();
            
            CX_attribut attrNoeud;
            // Each =" becomes '§', so a="1" b="2" splits on quotes into a§1 and b§2, and each
            // piece is split on '§' into name and value. A value containing '§' or a quote would
            // throw the split off. Spaces around '=' and single quotes are read as in a="1".
            noeud=System.Text.RegularExpressions.Regex.Replace(noeud,"\\s*=\\s*'([^']*)'","=\"$1\"");
            noeud=System.Text.RegularExpressions.Regex.Replace(noeud,"\\s*=\\s*\"","=\"");
            noeud=noeud.Replace("="+'"', "§");
          // The piece after the last quote holds no attribute, so the loop stops one short of the
          // split count.
          for(int t1=0;t1<(noeud.Split('"').Length-1);t1++)
               {
               attrNoeud = new CX_attribut();
               attrNoeud.Name = noeud.Split('"')[t1].Trim().Split('§')[0];
               attrNoeud.Value = System.Net.WebUtility.HtmlDecode(noeud.Split('"')[t1].Trim().Split('§')[1]);
               attrConteneur.Add(attrNoeud);
           }    
            return attrConteneur ;
         }
		 
		public void save(string file) 
		{StreamWriter E=new StreamWriter(file,false,Encoding.UTF8);
		 E.WriteLine("<?xml version="+'"'+"1.0"+'"'+" encoding="+'"'+"UTF-8"+'"'+" ?>");
		 E.Write(this.node.ToXml());
		 E.Flush();E.Close();
		}
		/// <summary>
		/// Adds a processing instruction that names FileXslnoPath, as given, as the text/xsl
		/// stylesheet.
		/// </summary>
		public void SaveforXsl(string file,string FileXslnoPath) 
        {StreamWriter E=new StreamWriter(file);
         E.WriteLine("<?xml version="+'"'+"1.0"+'"'+" encoding="+'"'+"UTF-8"+'"'+" ?>");
         E.WriteLine("<?xml-stylesheet type="+'"'+"text/xsl"+'"'+" href="+'"'+FileXslnoPath+'"'+"?>");
         E.Write(this.node.ToXml());
         E.Flush();E.Close();
        }

        #endregion
        #region Ecriture
       
		public void Save_Html(string file)
		{StreamWriter E=new StreamWriter(file,false,Encoding.UTF8);
		 E.WriteLine("<HTML>");
		 E.WriteLine("<HEAD>");
		 E.WriteLine("<link rel="+'"'+"stylesheet"+'"'+" href="+'"'+"dddStyle.css"+'"'+" type="+'"'+"Text/css"+'"'+">");
		 E.WriteLine("</HEAD>") ;
		 E.WriteLine("<BODY>") ;
		E.WriteLine(this.node.ToHTM(""));
		 E.WriteLine("</BODY>") ;
		 E.WriteLine("</HTML>") ;
		 E.Flush();E.Close();
		}
		/// <summary>
		/// The root template builds an HTML page with a POST form and applies templates to the root
		/// element by its name; the templates from ToXsl follow it inside the same stylesheet.
		/// </summary>
		public void Save_Xsl(string file)
		{StreamWriter E=new StreamWriter(file,false,Encoding.UTF8);
		 E.WriteLine("<xsl:stylesheet version="+'"'+"1.0"+'"'+" xmlns:xsl="+'"'+"http://www.w3.org/1999/XSL/Transform"+'"'+">");
		 E.WriteLine("<xsl:template match="+'"'+"/"+'"'+"> ");
		 E.WriteLine("<HTML>");
		 E.WriteLine("<HEAD>");
		 E.WriteLine("<link rel="+'"'+"stylesheet"+'"'+" href="+'"'+"dddStyle.css"+'"'+" type="+'"'+"Text/css"+'"'+"/>");
		 E.WriteLine("<script language="+'"'+"javascript"+'"'+" src="+'"'+"ctr.js"+'"'+"> ");
		 E.WriteLine("</script>") ;
		 E.WriteLine("</HEAD>") ;
		 E.WriteLine("<BODY>") ;
		 E.WriteLine("<form name="+'"'+"form"+'"'+" method="+'"'+"POST"+'"'+">");
		 E.WriteLine("<xsl:apply-templates select="+'"'+this.node.Name+'"'+"/>");//on appel tout
		 E.WriteLine("</form>") ;
		 E.WriteLine("</BODY>") ;
		 E.WriteLine("</HTML>") ;		
		 E.WriteLine("</xsl:template>");
		 E.WriteLine(this.node.ToXsl("",0));
		 E.WriteLine("</xsl:stylesheet>");E.Flush();E.Close();
  }
	#endregion
	}
}
