/*
 * Wraps XmlSerializer to write objects as XML text or files and read them back. The HTM variants
 * capture the serialized text through CH_StreamToString and strip the XML declaration and the
 * xsd/xsi namespace declarations, leaving a bare fragment. The XML variants keep the serializer's
 * output whole. Both Read methods attach the same handlers, which print unknown nodes and
 * attributes to the console.
 */
using System;
using System.Xml;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;



namespace Garterel
{
	/// <summary>
	/// Description résumée de CH_serialise.
	/// </summary>
	public class CH_serialise
	{
		public string Create_HTM_String(object objettype)
		{	
			// CH_StreamToString opens this file relative to the current directory, creating or
			// emptying it; the returned text is taken from the writer's xmldata.
			string filehtml="temp.xml";

			XmlSerializer serializer = new XmlSerializer(objettype.GetType());
			CH_StreamToString streamwt=new CH_StreamToString(filehtml);
			
			try{serializer.Serialize( streamwt,objettype );}
			finally{streamwt.Close();}
			
			string data=streamwt.get_xmldata();
			streamwt=null;
	
			// Each Replace removes only an exact match, so a declaration with another encoding or
			// different spacing stays in the result.
			data=data.Replace("<?xml version="+ '\"'+ "1.0" + '\"' +" encoding="+ '\"'+ "utf-8" + '\"'  +"?>","");
			data=data.Replace( "xmlns:xsd=" + '\"'+"http://www.w3.org/2001/XMLSchema" + '\"' +" xmlns:xsi=" + '\"'+ "http://www.w3.org/2001/XMLSchema-instance"+ '\"' ,"");

			return data;
		}

		public void Create_HTM_File(string filename,object objettype)
		{	
		
			XmlSerializer serializer = new XmlSerializer(objettype.GetType());
			// The capturing writer holds filename open until it is closed, and it is closed before
			// the StreamWriter below reopens the same file and overwrites it with the stripped
			// text.
			CH_StreamToString streamwt=new CH_StreamToString(filename);
			
			try{serializer.Serialize( streamwt,objettype );}
			finally{streamwt.Close();}
			
			string data=streamwt.get_xmldata();
			streamwt=null;
	
			data=data.Replace("<?xml version="+ '\"'+ "1.0" + '\"' +" encoding="+ '\"'+ "utf-8" + '\"'  +"?>","");
			data=data.Replace( "xmlns:xsd=" + '\"'+"http://www.w3.org/2001/XMLSchema" + '\"' +" xmlns:xsi=" + '\"'+ "http://www.w3.org/2001/XMLSchema-instance"+ '\"' ,"");
			
			
			StreamWriter filewt=new StreamWriter(filename);
			filewt.Write(data);
			filewt.Close();

		}
		
		public object Read_HTM_File(string filename,System.Type objettype)
		{	
			XmlSerializer serializer = new XmlSerializer(objettype);
			// The serializer skips unknown elements and attributes without failing; these handlers
			// only report them.
			serializer.UnknownNode+= new XmlNodeEventHandler(this.serializer_UnknownNode);
			serializer.UnknownAttribute+= new XmlAttributeEventHandler(this.serializer_UnknownAttribute);
			
			using (FileStream fs = new FileStream(filename,FileMode.Open,FileAccess.Read))
			{
				return serializer.Deserialize(fs);
			}
		}

		//*********************************************************************
		// XML
		//*********************************************************************
		public string Create_XML_String(string filename,object objettype)
		{	
			
			XmlSerializer serializer = new XmlSerializer(objettype.GetType());

			
			// Unlike Create_HTM_String, this keeps the declaration and namespace attributes in the
			// returned text.
			CH_StreamToString streamwt=new CH_StreamToString(filename);
			try{serializer.Serialize( streamwt,objettype );}
			finally{streamwt.Close();}
			

			
			return streamwt.get_xmldata();
		}
		
		public void Create_XML_File(string filename,object objettype)
		{	
			
			XmlSerializer serializer = new XmlSerializer(objettype.GetType());
			TextWriter writer = new System.IO.StreamWriter(filename);
			
			
			try{serializer.Serialize(writer,objettype);}
			
			finally{writer.Close();}
		}
		
		public object Read_XML_File(string filename,System.Type objettype)
		{	
			XmlSerializer serializer = new XmlSerializer(objettype);
			serializer.UnknownNode+= new XmlNodeEventHandler(this.serializer_UnknownNode);
			serializer.UnknownAttribute+= new XmlAttributeEventHandler(this.serializer_UnknownAttribute);
			
			using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
			{
				return serializer.Deserialize(fs);
			}
		}
		
		
		protected void serializer_UnknownNode(object sender, XmlNodeEventArgs e)
		{
			Console.WriteLine("Unknown Node:" +   e.Name + "\t" + e.Text);
		}
		
		protected void serializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
		{
			XmlAttribute attr = e.Attr;
			Console.WriteLine("Unknown attribute " +
				attr.Name + "='" + attr.Value + "'");
		}
	}
}
