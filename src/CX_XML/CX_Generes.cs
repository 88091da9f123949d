using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Xml.Xsl;

namespace CX_XML
{
	/// <summary>
	/// Description résumée de CX_Generes.
	/// </summary>
	public class CX_Generes
	{
		
		public string pathserver;
		private XmlDocument ndmodele;
		private XmlDocument nd;
		private ArrayList name_el;

		
		/// <summary>
		/// constructeur 
		/// </summary>
		public CX_Generes(string mpathserver,string filexml)
		{
			pathserver=mpathserver;
			nd =new XmlDocument();
			// filexml is taken under pathserver, unless it is a full path.
			nd.Load(Path.Combine(pathserver, filexml));
			name_el=new ArrayList();
			// Pages are generated right away, so building the object writes files to disk.
			Generes_page_htm();		}

		public void NodeElement(XmlNode node1)
		{
			// Collects element names with no attributes, except NAME and ID in any case; a name
			// found twice is added twice.
			if( node1.NodeType == XmlNodeType.Element && node1.Attributes.Count == 0 && node1.Name.ToUpper()!= "NAME" &  node1.Name.ToUpper()!= "ID" ) 
			{
				name_el.Add(node1.Name);	
			}

			// on recupere les enfants du noeud node1
			for (Int32 i = 0; i < node1.ChildNodes.Count; i++)
			{
				XmlNode node2 = node1.ChildNodes[i];
			
				// un noeud peut avoir plusieurs fils c'est pourquoi on fait un appel recursif tant que ce noeud possede des fils
				if (node2.HasChildNodes)
				{
					NodeElement(node2);
				}
				
			}
		}

		public void Generes_page_htm()
		{
			name_el.Clear();
			GenereControle gc=new GenereControle(pathserver);
			NodeElement(nd);
			for (int i=0;i < name_el.Count;i++)
			{
				// The first element of that name, wherever it stands in the document.
				XmlNode adr=nd.SelectSingleNode("//"+name_el[i]+"[1]");
				StreamWriter s=new StreamWriter(pathserver+"/"+adr.LocalName+".htm");
				//<HTML>
				s.WriteLine("<HTML>");
				s.WriteLine("<HEAD>");
				s.WriteLine("</HEAD>");
				s.WriteLine("<BODY>");
				s.WriteLine("<TABLE>");
				gc.codehtm="";
				for (int j=0;j < adr.ChildNodes.Count;j++)
				{
					// A field holds only its value as text.
					if (adr.ChildNodes[j].FirstChild is XmlText)
					{
						gc.ReadNode(adr.ChildNodes[j],adr.ChildNodes[j]);
					}
				}
				s.WriteLine(gc.codehtm);
				s.WriteLine("</TABLE>");
				s.WriteLine("</BODY>");
				s.WriteLine("</HTML>");
				s.Flush();
				s.Close();
			}
		}

	}
}
