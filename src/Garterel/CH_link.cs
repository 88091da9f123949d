namespace Garterel
{
	public class CH_link:CH_I_HTM
	{
		
		private string debut;
		private string fin;
		private char guillement;
		/// <summary>
		/// Each attribute is emitted as name="value" with a trailing space, and is left out
		/// entirely when its value is empty.
		/// </summary>
		public string HTM_href
		{
			get
			{
				if (this.href=="")
				{
					return "";
				}
				return "href"+debut+this.href+fin;
			}
		}
		public string HTM_target
		{
			get
			{
				if (this.target=="")
				{
					return "";
				}
				return "target"+debut+this.target+fin;
			}
		}
	
		public CH_I_HTM objetHTM;

		public string href;
		public string target;

		public CH_link()
		{
			this.guillement='"';
			debut="="+ this.guillement;
			fin=this.guillement+" ";

		}
		public CH_link(CH_I_HTM mobjetHTM):this()
		{
			this.objetHTM=mobjetHTM;
		}

		private string mstring="";
		/// <summary>
		/// Builds the anchor with its attributes and the optional nested element in between; a null
		/// href or target is written with an empty value.
		/// </summary>
		public string To_HTM()
		{
			mstring="<a ";
			mstring+=this.HTM_href;
			mstring+=this.HTM_target;
			mstring+="> ";
			if(objetHTM!=null)
			{
				mstring+=objetHTM.To_HTM();
			}
			mstring+="</a> ";
			return mstring;
		}
	}
}
