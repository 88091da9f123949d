using System;
using Bibli;

namespace STS
{
	/// <summary>
	/// Solar_Climat is a class for storing and calculating climate data for Solar Thermal Systems.
	/// </summary>
	public class Solar_Climat
	{
		#region Private attribute
		/// <summary>
		/// Latitude of the Site. Used to determine if the site is in the SH (decl<0) or in the NH (decl>0)
		/// </summary>
		double _latitude;
		/// <summary>
		/// Cold Water Temperature in °C
		/// </summary>
		double _Tcw;
		/// <summary>
		/// Incident Solar Radiation on an inclinded surface at optimal orientation.
		/// </summary>
		double[] _Im;

		//local variables

		/// <summary>
		/// Name of the Data Climat File
		/// </summary>
		string _name;

		/// <summary>
		///  Outdoor Dry Bulb Temp in °C
		/// </summary>
		double[] _Te_avg;
		/// <summary>
		///  Current month the model is running
		/// </summary>
		int _Month;

		/// <summary>
		/// Bool to check to see if Heating Season is a factor in Climate File
		/// </summary>
		bool _season_optional;
		/// <summary>
		/// Station Set of the Data Climat File
		/// </summary>
		int _Country;
		#endregion

		#region constructeur
		/// <summary>
		/// AB_init
		/// </summary>
		
		public void AB_init()
		{
		}

		#endregion

		#region Accesseurs

		/// <summary>
		/// accessor for Country
		/// </summary>
		public int Country
		{
			set{_Country=value;}
			get{return _Country;}
		}
		/// <summary>
		/// accessor for _name
		/// </summary>
		public string Name
		{
			set{_name=value;}
			get{return _name;}
		}
		/// <summary>
		/// accessor for _season_optional
		/// </summary>
		public bool Season_Optional
		{
			set{_season_optional=value;}
			get{return _season_optional;}
		}

		/// <summary>
		/// index of the Heating_season 
		/// </summary>
		public int[] i_Heating_season
		{
			set{_Heating_season=value;}
			get{return _Heating_season;}
		}
		/// <summary>
		/// month average of the outdoor Temp
		/// </summary>
		public double Te_avg_month
		{
			// Indexed by Month, so Month must stay within 0..11; reading this after ChangeMonth
			// has moved past December throws IndexOutOfRangeException.
			get{return _Te_avg[Month];}
		}

		/// <summary>
		/// accessor for _Te_avg
		/// </summary>
		public double[] Te_avg
		{
			set{_Te_avg=value;}
			get{return _Te_avg;}
		}
		/// <summary>
		/// get or set Cold Water Temp
		/// </summary>
		public double Tcw
		{
			set{_Tcw=value;}
			get{return _Tcw;}
		}
		/// <summary>
		/// accessor for Tw
		/// </summary>
		public double Tw
		{
			set{_Tw=value;}
			get{return _Tw;}
		}
		/// <summary>
		/// month length
		/// </summary>
		public int Tm
		{
			// Month length is in hours (744 = 31 x 24, 672 = 28 x 24), so February never gets a
			// leap-year day.
			get{return _length_month[_Month];}
		}


		/// <summary>
		/// accessor for _Im
		/// </summary>
		public double[] U_Im
		{
			set{_Im=value;}
			get{return _Im;}
		}
		/// <summary>
		/// total length year
		/// </summary>
		public int Tan
		{
			get
			{
				// Sum of the twelve month lengths in hours: 8760 for this table.
				int a=0;
				for (int i=0;i<12;i++)
                    a+=_length_month[i];
				return a;
			}
		}
		/// <summary>
		/// Month of Actual month
		/// </summary>
		public int Month
		{
			get{return _Month;}
			set{_Month=value;}
		}
		/// <summary>
		/// accessor for _latitude
		/// </summary>
		public double latitude
		{
			set{_latitude=value;}
			get{return _latitude;}
		}
		#endregion

		#region Methode
		/// <summary>
		/// perform ChangeMonth
		/// </summary>
		public void ChangeMonth()
		{
			// No wrap-around after December: a caller must reset Month to 0 before starting a new
			// year, or Tm and Te_avg_month throw.
			_Month++;
		}

		/// <summary>
		/// perform if month is in heating season
		/// </summary>
		public bool Detect_Heat_Season()
		{
			if (!Season_Optional)
				return false;
			// Heating_season[0] is the start month and [1] the end month. The season wraps the
			// year end when start is greater than end: with start 9 and end 4, months 5..8 are out
			// of season and every other month is in it. Otherwise it runs from start to end.
			if (_Heating_season[0]<=_Heating_season[1])
				return _Heating_season[0]<=_Month && _Month<=_Heating_season[1];
			if (_Heating_season[1]<_Month && _Month<_Heating_season[0])
				return false;
			return true;
		}

		#endregion

		//variables locales
		double _Tw=40;
		int[]  _length_month = new int[]{(int)month_Length._31j,(int)month_Length._28j,(int)month_Length._31j,(int)month_Length._30j,(int)month_Length._31j,(int)month_Length._30j,(int)month_Length._31j,(int)month_Length._31j,(int)month_Length._30j,(int)month_Length._31j,(int)month_Length._30j,(int)month_Length._31j};

		/// <summary>
		/// Both bounds default to 0 until loaded from XML or set through i_Heating_season.
		/// </summary>
		int[] _Heating_season=new int[2];
		#region Xml
		/// <summary>
		/// AB_ToXml
		/// </summary>
		public CX_XML.CX_node AB_ToXml()
		{
            CX_XML.CX_node node = new CX_XML.CX_node("CLIMAT");
            // The name element is always written as the literal "CLIMAT", not _name, so the loaded
            // Name is "CLIMAT" after a round trip.
            node.Nodes.Add(new CX_XML.CX_node("name", "CLIMAT"));

            node.Nodes.Add(new CX_XML.CX_node("season_optional", _season_optional.ToString()));
			node.Nodes.Add(new CX_XML.CX_node("Heating_season_start",i_Heating_season[0].ToString()));
			node.Nodes.Add(new CX_XML.CX_node("Heating_season_end",i_Heating_season[1].ToString()));
			node.Nodes.Add(new CX_XML.CX_node("Country",Country.ToString()));
			// Decimal commas are turned into points so that files written under a comma-decimal
			// culture read back the same way; CS_Convert.stringtodouble reads them on load.
			node.Nodes.Add(new CX_XML.CX_node("Tw",_Tw.ToString().Replace(",",".")));
			node.Nodes.Add(new CX_XML.CX_node("Latitude",this._latitude.ToString().Replace(",",".")));

			node.Nodes.Add(new CX_XML.CX_node("Tcw",_Tcw.ToString().Replace(",",".")));
			node.Nodes.Add(new CX_XML.CX_node("Te_avg",Matrix.TDoubletoString(_Te_avg)));
			node.Nodes.Add(new CX_XML.CX_node("Im",Matrix.TDoubletoString(_Im)));

			return node;
  
		}
        /// <summary>
        /// AB_FromXML
        /// </summary>
        /// <param name="node"></param>
		public void AB_FromXML(CX_XML.CX_node node)
		{
			// Every element written by AB_ToXml must be present; Fieldnode is dereferenced
			// directly for each one.
			Name=node.Fieldnode("name").Value;
			this._season_optional=Convert.ToBoolean(node.Fieldnode("season_optional").Value);
			// Writes into the existing array through the accessor, so a caller holding the old
			// array reference sees the new bounds.
			i_Heating_season[0]=Convert.ToInt32(node.Fieldnode("Heating_season_start").Value);
			i_Heating_season[1]=Convert.ToInt32(node.Fieldnode("Heating_season_end").Value);
			Country=Convert.ToInt32(node.Fieldnode("Country").Value);
			this._Tw=CS_Convert.stringtodouble(node.Fieldnode("Tw").Value);
			this._latitude=CS_Convert.stringtodouble(node.Fieldnode("Latitude").Value);
			this._Tcw=CS_Convert.stringtodouble(node.Fieldnode("Tcw").Value);
			this._Te_avg=Matrix.StringtoTDouble(node.Fieldnode("Te_avg").Value);
			this._Im=Matrix.StringtoTDouble(node.Fieldnode("Im").Value);
		}
		#endregion
	}
}
