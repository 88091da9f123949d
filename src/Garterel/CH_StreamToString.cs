/*
 * A StreamWriter on a file whose string and char Write overloads and string WriteLine append to
 * xmldata instead of writing, so serialized output can be read back as a string.
 */
using System;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Garterel
{
	/// <summary>
	/// Description résumée de CH_StreamToString.
	/// </summary>
	public class CH_StreamToString : StreamWriter
	{
		public String xmldata;


		public CH_StreamToString (string Path) : base (Path)
		{
			xmldata="";
		}

		public override void WriteLine(string value)
		{
			xmldata+="\r\n" + value;
		}
		public override void Write(string value)
		{
			xmldata+= value;
		}
		public override void Write(char value)
		{
			xmldata+= value;
		}
		public string get_xmldata()
		{
			this.Close();
			return xmldata;
		}

	}
}
