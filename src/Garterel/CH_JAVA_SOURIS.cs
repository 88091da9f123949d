/*
 * Builds the mouse-event attribute text of an HTML tag: To_HTM joins onmouseover, onmouseout and
 * onclick, each written as name="script" plus a trailing space, and leaves out any event whose
 * script is empty.
 */
namespace Garterel
{
	public class CH_JAVA_SOURIS:CH_I_HTM
	{
		
		private string debut;
		private string fin;
		private char guillement;
		public string HTM_onmouseover
		{
			get
			{
				if (this.onmouseover=="")
				{
					return "";
				}
				return "onmouseover"+debut+this.onmouseover+fin;
			}
		}
		public string HTM_onmouseout
		{
			get
			{
				if (this.onmouseout=="")
				{
					return "";
				}
				return "onmouseout"+debut+this.onmouseout+fin;
			}
		}
		public string HTM_onclick
		{
			get
			{
				if (this.onclick=="")
				{
					return "";
				}
				return "onclick"+debut+this.onclick+fin;
			}
		}

		/// <summary>
		/// Holds the text built by the last To_HTM call.
		/// </summary>
		public string mstring="";
		

		public string onmouseover="";
		public string onmouseout="";
		public string onclick="";

		public CH_JAVA_SOURIS()
		{
			this.guillement='"';
			debut="="+ this.guillement;
			fin=this.guillement+" ";

		}
		public string To_HTM()
		{
			mstring=this.HTM_onmouseover;
			mstring+=this.HTM_onmouseout;
			mstring+=this.HTM_onclick;
			return mstring;
		}
	}
}
