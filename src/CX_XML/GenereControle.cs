/*
 * Builds HTML table rows for XML field elements one at a time. ReadNode loads a field's attributes
 * into the n_ fields, and when VISIBLE is 1, Remplissage picks the markup by TYPE and appends it
 * to the public codehtm string. codehtm keeps growing across ReadNode calls, so a caller clears it
 * before a batch and reads it afterwards, while the per-field n_ values are overwritten on each
 * call.
 */
using System;
using System.Xml;
using System.Collections;
using System.Xml.Xsl;
using System.Text;

namespace CX_XML
{
	/// <summary>
	/// Description résumée de GenereControle.
	/// </summary>
	public class GenereControle
	{
		private XmlNode node;
		private XmlNode nodemodele;
		
		public string pathserver;
		public string codehtm;

		private int n_type=0;
		private string n_lh;
		private string n_lb;
		private string n_unit;
		private string n_comment;
		private string n_name;
		private string n_t;
		private string n_link;
		private string n_chemin;
		private int n_id;
		private bool n_cache=false;
		private int n_idfils;
		private string n_value;
		private int n_list = 0;
		private string n_OldValue;
		private string n_info;
		private bool n_sousnoeud=false;
		private int n_visible;
		/// <summary>
		/// Double quote placed around HTML attribute values in textbox.
		/// </summary>
		private char gui='\"';

		
		
		public GenereControle(string mpathserver)
		{
			n_type=0;
			codehtm="";
			pathserver=mpathserver;
		}

		/// <summary>
		/// The tag name comes from mnodemodele, while text and attributes come from mnode.
		/// Attribute names are matched after ToUpper, so lb and LB count as the same. A node
		/// without children skips the attribute loop and leaves VISIBLE at 0, so it adds nothing to
		/// codehtm.
		/// </summary>
		public void ReadNode(XmlNode mnode,XmlNode mnodemodele)
		{
			node=mnode;
			nodemodele=mnodemodele;
			// Each field takes its own attributes only: an absent text is empty, an absent number 0.
			n_info=n_comment=n_lb=n_lh=n_unit=n_link="";
			n_type=n_list=n_visible=0;
			if (node.HasChildNodes)	
			{	
				n_t=node.InnerText;				
				n_OldValue=n_t;
				n_name=nodemodele.Name;
				XmlAttributeCollection AC=node.Attributes;
				IEnumerator enumac=AC.GetEnumerator();
				while(enumac.MoveNext())	
				{
					XmlAttribute att=(XmlAttribute)enumac.Current;
					switch (att.Name.ToUpper())
					{
						case "LB":
							n_lb=att.Value;
							break;
						case "LH":
							n_lh=att.Value;
							break;
						case "UNIT":
							n_unit=att.Value;
							break;
						case "TITLE":
							n_comment=att.Value;
							break;
						case "LIST":
							// An empty or blank value keeps 0, while any other non-numeric value
							// makes Convert.ToInt32 throw a FormatException.
							if (att.Value.Trim()!="")
								n_list=Convert.ToInt32(att.Value);
							break;
						case "TYPE":
							if (att.Value.Trim()!="")
								n_type=Convert.ToInt32(att.Value);
							break;
						case "LINK":
							n_link=	att.Value;
							break;
						case "INFO":
							n_info=	att.Value;
							break;
						case "VISIBLE":
							if (att.Value.Trim()!="")
								n_visible=Convert.ToInt32(att.Value);
							break;
					}
				}	
			}
			else
				n_sousnoeud=true;
			// Only VISIBLE="1" produces HTML; the result is appended to codehtm, which
			// Generes_page_htm clears for each page.
			if (n_visible==1)
				Remplissage();
		}

		private void RemplissageXSL()
		{
			XslTransform xslt=new XslTransform();
			switch (n_type)	
			{
				case 1:
					xslt.Load(pathserver + "/type1.xslt",null);				
					break;		
				case 2:
					xslt.Load(pathserver + "/type1.xslt",null);
					break;
				case 3:
					xslt.Load(pathserver + "/type3.xslt",null);				
					break;		
			}
			
			
			XmlTextWriter writer = new XmlTextWriter(pathserver + "/test.htm",System.Text.Encoding.UTF8);
			writer.Formatting=Formatting.Indented;
			xslt.Transform(node.CreateNavigator(),null,writer,null);			
			writer.Close();

		}

		private void Remplissage()
		{			
			// Example: TYPE=1 with LIST absent gives n_list 0 and a text box, TYPE=2 always gives
			// a text box, and TYPE=3 or any other number appends nothing.
			switch (n_type)	
			{
				case 1:
					if (n_list==0)	
					{
						textbox();					
					}
					else
					{
						listbox();						
					}
					break;		
				case 2:
					textbox();
					break;
				case 3:
					break;		
			}			
		}
		
		
		/// <summary>
		/// Appends one row of five cells: the TITLE text, a text input named after the node, then
		/// the LB, LH and UNIT values written as they are.
		/// </summary>
		public void textbox()
		{
			codehtm+="<tr>" + '\r' + '\n';
			codehtm+="<td>"  + n_comment  + " </td>" + '\r' + '\n';
			codehtm+="<td><input type=text name=" + gui  + n_name + gui ;
			codehtm+=" onchange="+gui +"Text1_onclick()"+gui + ">"+ '\r' + '\n';
			codehtm+="</td>";
			codehtm+="<td>" + '\r' + '\n';
			codehtm+=n_lb ;
			codehtm+="</td>" + '\r' + '\n';
			codehtm+="<td>" + '\r' + '\n';
			codehtm+=n_lh ;
			codehtm+="</td>" + '\r' + '\n';

			codehtm+="<td>"+ '\r' + '\n';
			codehtm+=n_unit ;
			codehtm+="</td>"+ '\r' + '\n';
			
			codehtm+="</tr>";
			codehtm+= "\r\n";

		}

		public void listbox()		
		{
	
		}
		
		/// <summary>
		/// destructeur
		/// </summary>
		~GenereControle()
		{
			n_type=0;
		}
	}
}
