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
			// The filexml argument is not used; the project file is always mprojet.xml under
			// pathserver.
			nd.Load(pathserver + "/mprojet.xml");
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
			CX_node nodeseul=new CX_node();
			for (int i=0;i < name_el.Count;i++)
			{
				// The name is used as an XPath relative to the document, so only top-level
				// elements match and any other name returns null.
				XmlNode adr=nd.SelectSingleNode(name_el[i]+"[1]");
				int j=0;
				// This inner loop advances the same index i as the outer loop.
				for (;i < adr.ChildNodes.Count;i++)
				{
					// Each pass reopens the same file named after the element, so only the last
					// pass's content remains.
					StreamWriter s=new StreamWriter(pathserver+"/"+adr.LocalName+".htm");
					//<HTML>
					s.WriteLine("<HTML>");
					s.WriteLine("<HEAD>");
					s.WriteLine("</HEAD>");
					s.WriteLine("<BODY>");
					s.WriteLine("<TABLE>");
					if (!adr.ChildNodes[i].HasChildNodes)
					{
						// j stays 0, so the first child is always passed as the model node.
						gc.ReadNode(adr.ChildNodes[i],adr.ChildNodes[j]);
						s.WriteLine(gc.codehtm);
					}
					s.WriteLine("</TABLE>");
					s.WriteLine("</BODY>");
					s.WriteLine("</HTML>");
					s.Flush();
					s.Close();
					s=null;
				}
			}
		}

	}
}
