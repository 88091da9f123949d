/*
 * Declares the option enums for the solar thermal calculation (method, climate city, tank
 * position, pipe insulation, solar mode and others) and the system classes built on Solar_pre_only
 * and Solar_Base. Solar_only and Solar_Preheat change only the XML node name they write and make
 * new tanks water-mode tanks. Solar_plus stores a pipe setting in a "Pipe" child node and
 * interpolates its method A backup share. It also computes the backup heater's monthly
 * distribution losses and splits them into recoverable and non-recoverable parts, using tank
 * position and heating season. Solar_Thermal_System holds a single Solar_Base.
 */
using System.Xml.Serialization;
using System;

namespace STS
{
	public enum Collector_orienation
	{
		direct = 0,
		indirect = 1,
		no_account = 2
	}

	/// <summary>
	/// Méthode de calcul des systèmes solaires
	/// </summary>
	public enum Method_choose
	{
		///<summary>
		/// Méthode de calcul simplifiée
		/// </summary>
		Method_A = 0,

		///<summary>
		/// Méthode de calcul détaillée
		/// </summary>
		Method_B = 1
	}

	public enum city_weather
	{
		De_Bilt = 0, Athens = 1, Birmingham = 2, Carpentras = 3, Davos = 4, Stockholm = 5, Wurzburg = 6,
		Zurich = 7, Bordeaux = 8, Nice = 9, Strasbourg  = 10
	}

	public enum Tank_position
	{
		Heated_space = 0,
		un_heated_space = 1,
		Outside = 2
	}

	public enum month_Length{
		/// <summary>
		/// Each value is the month's length in hours: 28 days gives 672, 30 gives 720 and 31 gives
		/// 744.
		/// </summary>
		_28j = 24*28, _30j = 24 * 30 , _31j = 24 * 31 
	}

    public enum Mode_a1{
        unglazed_collector = 3 , glazed_collector =2 , evacuated_tubular_collectors =1 
    }

	public enum Collector_Incidence {
        flat_plate_gazed = 0 , unglazed = 1 ,evacuated_tubular_with_flat_absorber = 2,
        evacuated_tubular_with_circular_absorber = 3
    }

    public enum Pipe_type{
        insulated = 0 , not_insulated = 1 
     }

	public enum ModeSolar{
		Heat = 0 , Water = 1, heat_water =2
	}
	
	///<summary>
	/// Mode circulation
	/// </summary>
	public enum Auxiliairy_type
	{
		Thermosyphon = 0,
		Forced_circulation = 1
	}

	public enum mode_x
	{
		backup_permanent_power_supply = 0,
		night_backup = 1,
		emergency_backup = 2
	}

	public enum Modefaux{
		///<summary>
		/// Utilisateur
		/// </summary>
		User = 0,

		///<summary>
		/// En fonction du climat
		/// </summary>
		calculate = 1,
		vertical_default = 2,
		horizontal_default = 3
	}

	public class Solar_only : Solar_pre_only
	{
		public Solar_only () : base(){}
		/// <summary>
		/// A tank is added only when method is Method_A or Method_B; for any other method value the
		/// call does nothing.
		/// </summary>
		public override void Add_tank(string aname)
		{
			if(method == (int)Method_choose.Method_A) {Solar_Tank n = new Solar_Tank(); n.Mode = (int)ModeSolar.Water; n.Name = aname; this.Solar_Tanks.Add(n);}
			else if(method == (int)Method_choose.Method_B) {Solar_Tank n = new Solar_Tank(); n.Mode = (int)ModeSolar.Water; n.Name = aname; this.Solar_Tanks.Add(n);}
		}
		/// <summary>
		/// Node is replaced by a fresh node named SOLAR_ONLY on every call, and the base method's
		/// return value is passed back unchanged.
		/// </summary>
		public override  CX_XML.CX_node A_ToXml()
		{
			Node = new CX_XML.CX_node();
            Node.Name = "SOLAR_ONLY";
			return base.A_ToXml();
		}

		public override void A_FromXML(CX_XML.CX_node node)
		{
			base.A_FromXML (node);
		}	

		public override  CX_XML.CX_node B_ToXml()
		{

			Node = new CX_XML.CX_node();
            Node.Name = "SOLAR_ONLY";
			return base.B_ToXml();
		}

		public override void B_FromXML(CX_XML.CX_node node)
		{
			base.B_FromXML (node);
		}	
	}

	public class Solar_Preheat : Solar_pre_only
	{
		public Solar_Preheat () : base(){}

		public override void Add_tank(string aname)
		{
			if(method == (int)Method_choose.Method_A){Solar_Tank n = new Solar_Tank();n.Mode = (int)ModeSolar.Water; n.Name = aname; this.Solar_Tanks.Add(n);}
			else if(method == (int)Method_choose.Method_B){Solar_Tank n = new Solar_Tank(); n.Mode = (int)ModeSolar.Water;n.Name = aname; this.Solar_Tanks.Add(n);}
		}
		
		/// <summary>
		/// Same pattern as Solar_only, but the node is named SOLAR_PREHEAT so the two system kinds
		/// can be told apart in the XML.
		/// </summary>
		public override  CX_XML.CX_node B_ToXml()
		{
			Node = new CX_XML.CX_node();
            Node.Name = "SOLAR_PREHEAT";
			return base.B_ToXml();
		}

		public override void B_FromXML(CX_XML.CX_node node)
		{
			base.B_FromXML (node);
		}	

		public override  CX_XML.CX_node A_ToXml()
		{
			Node = new CX_XML.CX_node();
            Node.Name = "SOLAR_PREHEAT";
			return base.A_ToXml();
		}

		public override void A_FromXML(CX_XML.CX_node node)
		{
			base.A_FromXML (node);
		}	
	}

	///<summary>
	/// Solar plus
	/// </summary>
	public class Solar_plus : Solar_Base
	{
		/// <summary>
		/// Annual ideal solar contribution; A_perform_Qsol_an subtracts the interpolated backup
		/// share from it.
		/// </summary>
		private double _Qsol_id_an;
		private double _Qbu_sol_int;
		private int _Pipe;
		/// <summary>
		/// Two backup values that pair with the two points in Qd_n for the linear interpolation in
		/// A_perform_Qbu_sol_int.
		/// </summary>
		private double[] _Qbu_sol_int_n = new double[2];

		private double[] _Qw_bu_dis_ls_m = new double[12]; //Pertes de distribution ECS chauf.appoint
		private double[] _Qh_bu_dis_ls_m = new double[12]; //Pertes de distribution Chauffage chauf. appoint
		private double[] _Qw_bu_dis_ls_rbl_m = new double[12]; //Pertes de distribution récupérables ECS chauf.appoint
		private double[] _Qh_bu_dis_ls_rbl_m = new double[12]; //Pertes de distribution récupérables Chauffage chauf. appoint
		private double[] _Qw_bu_dis_ls_nrbl_m = new double[12]; //Pertes de distribution non récupérables ECS chauf.appoint
		private double[] _Qh_bu_dis_ls_nrbl_m = new double[12]; //Pertes de distribution non récupérables Chauffage chauf. appoint

		public Solar_plus() : base(){}

		public double Qsol_id_an
		{
			get {return _Qsol_id_an;}
			set {_Qsol_id_an = value;}
		}

		public double[] Qbu_sol_int_n
		{
			get{return _Qbu_sol_int_n;}
			set{_Qbu_sol_int_n = value;}
		}

		public double[] Ph
		{
			get{return _PH;}
			set{_PH = value;}
		}

		public double[] Pw
		{
			get{return _PW;}
			set{_PW = value;}
		}

		public int Pipe
		{
			get {return _Pipe;}
			set {_Pipe = value;}
		}

		public double[] o_Qw_bu_dis_ls_m
		{
			get{return _Qw_bu_dis_ls_m;}
			set{_Qw_bu_dis_ls_m = value;}
		}

		public double[] o_Qh_bu_dis_ls_m
		{
			get{return _Qh_bu_dis_ls_m;}
			set{_Qh_bu_dis_ls_m = value;}
		}

		public double[] o_Qw_bu_dis_ls_rbl_m
		{
			get{return _Qw_bu_dis_ls_rbl_m;}
			set{_Qw_bu_dis_ls_rbl_m = value;}
		}

		public double[] o_Qh_bu_dis_ls_rbl_m
		{
			get{return _Qh_bu_dis_ls_rbl_m;}
			set{_Qh_bu_dis_ls_rbl_m = value;}
		}

		/// <summary>
		/// The interpolation must run first because it sets _Qbu_sol_int. For example, Qsol_id_an
		/// 1200 and an interpolated 188 give o_QW_sol_an = 1012.
		/// </summary>
		public override void A_perform_Qsol_an()
		{
			this.A_perform_Qbu_sol_int();
			this.o_QW_sol_an = _Qsol_id_an - _Qbu_sol_int;
		}

		public void A_perform_Qbu_sol_int()
		{
            double u = this.i_QW_sol_use_an*3.6;
			// Straight line through (Qd_n[0], _Qbu_sol_int_n[0]) and (Qd_n[1], _Qbu_sol_int_n[1]),
			// evaluated at u. Example: Qd_n {1000, 2000}, _Qbu_sol_int_n {100, 300}, annual use
			// 400 gives u = 1440 and 100 + 0.2 × 440 = 188. Qd_n[0] and Qd_n[1] must differ.
			_Qbu_sol_int = _Qbu_sol_int_n[0]+((_Qbu_sol_int_n[1]-_Qbu_sol_int_n[0])/(Qd_n[1]-Qd_n[0]))*(u-Qd_n[0]);
		}

		public override void A_init()
		{
			base.A_init ();
		}

		public override  CX_XML.CX_node A_ToXml()
		{
			Node = new CX_XML.CX_node();
            Node.Name = "SOLAR_PLUS";
			// The Pipe child is added before the base call, so it sits ahead of whatever the base
			// writes.
			Node.Nodes.Add(new CX_XML.CX_node("Pipe",  _Pipe.ToString ()));
			return base.A_ToXml();
		}

		public override void A_FromXML(CX_XML.CX_node node)
		{
			// Pipe is read back as an integer; a Value that isn't integer text makes
			// Convert.ToInt32 throw before the base fields are read.
			this._Pipe =  Convert.ToInt32(node.Fieldnode("Pipe").Value) ;
			base.A_FromXML (node);
		}
		
		public override  CX_XML.CX_node B_ToXml()
		{

			Node = new CX_XML.CX_node();
            Node.Name = "SOLAR_PLUS";
			Node.Nodes.Add(new CX_XML.CX_node("Pipe", _Pipe.ToString())); 
			return base.B_ToXml();
		}

		public override void B_FromXML(CX_XML.CX_node node)
		{
			this._Pipe = Convert.ToInt32(node.Fieldnode("Pipe").Value);
			base.B_FromXML (node);
		}

		public override void B_init()
		{
			base.B_init ();
		}

		public override void Add_tank(string aname)
		{
			Solar_Tank n = new Solar_Tank();
			// For method A the tank is always given mode 1. For other methods it takes this
			// system's Mode. Either way, the backup heater is set to inside, and aname is the
			// tank's Name.
			n.Name = aname;
			if(method == (int)Method_choose.Method_A){n.Mode = (int)ModeSolar.Water;n.backup_heat_inside  = true; this.Solar_Tanks.Add(n);}
			else {n.backup_heat_inside = true; n.Mode = this.Mode; this.Solar_Tanks.Add(n);}
			
		}
		///<summary>
		/// Calcul des pertes solaires mensuelles
		/// </summary>
		public override void AB_perform_Total_losses()
		{
			base.AB_perform_Total_losses();
			// Distribution losses are computed only when the first tank has its backup heater
			// outside the tank, so Solar_Tanks must hold at least one tank.
			if(!this.Solar_Tanks[0].backup_heat_inside)this.AB_perform_distribution_losses();
		}

		///<summary>
		/// Calcul des pertes mensuelles dues à la distribution hors chauf. appoint
		/// </summary>
		public void AB_perform_distribution_losses()
		{
			for(int i=0; i<12; i++)
			{
				this.Solar_Climat.Month = i;
				// 0 (insulated) and 1 (not insulated) match Pipe_type; any other value leaves the
				// month's loss arrays as they were.
				switch (_Pipe)
				{
					case 0: //Tuyauteries avec isolation
						// Use times (solar output / use) reduces to the solar output, so the loss
						// is 2% of it. Example: use 500 and output 300 give 6. With uninsulated
						// pipes the factor is 5%, giving 15. A month with zero use gets zero loss.
						if(i_Qw_sol_use_m[this.Solar_Climat.Month]>0)
							_Qw_bu_dis_ls_m[this.Solar_Climat.Month] = 0.02*i_Qw_sol_use_m[this.Solar_Climat.Month]*((o_QW_sol_m[this.Solar_Climat.Month]/i_Qw_sol_use_m[this.Solar_Climat.Month]));
						else
							_Qw_bu_dis_ls_m[this.Solar_Climat.Month] = 0.00;
						if(i_QH_sol_use_m[this.Solar_Climat.Month]>0)
							_Qh_bu_dis_ls_m[this.Solar_Climat.Month] = 0.02*i_QH_sol_use_m[this.Solar_Climat.Month]*((o_QH_sol_m[this.Solar_Climat.Month]/i_QH_sol_use_m[this.Solar_Climat.Month]));
						else
							_Qh_bu_dis_ls_m[this.Solar_Climat.Month] = 0.00;
						break;
					case 1: // Tuyauteries sans isolation
						if(i_Qw_sol_use_m[this.Solar_Climat.Month]>0)
							_Qw_bu_dis_ls_m[this.Solar_Climat.Month] = 0.05*i_Qw_sol_use_m[this.Solar_Climat.Month]*((o_QW_sol_m[this.Solar_Climat.Month]/i_Qw_sol_use_m[this.Solar_Climat.Month]));
						else
							_Qw_bu_dis_ls_m[this.Solar_Climat.Month] = 0.00;
						if(i_QH_sol_use_m[this.Solar_Climat.Month]>0)
							_Qh_bu_dis_ls_m[this.Solar_Climat.Month] = 0.05*i_QH_sol_use_m[this.Solar_Climat.Month]*((o_QH_sol_m[this.Solar_Climat.Month]/i_QH_sol_use_m[this.Solar_Climat.Month]));
						else
							_Qh_bu_dis_ls_m[this.Solar_Climat.Month] = 0.00;
						break;
				}
		}
				// Negative hot-water losses are clamped to zero after all twelve months are done.
				for(int i=0; i<12; i++)
			{
				if(_Qw_bu_dis_ls_m[i]<0)
					_Qw_bu_dis_ls_m[i] = 0.00;

		}
		}
        
		///<summary>
		/// Calcul des pertes récuperables ramenées au chauffage
		/// </summary>
		public override void AB_perform_Total_Recoverable_losses()
		{
			base.AB_perform_Total_Recoverable_losses();
			AB_perform_Recoverable_distribution_losses();
		}

		///<summary>
		/// Calcul des pertes de distribution ramenée au chauffage
		/// </summary>
		public void AB_perform_Recoverable_distribution_losses()
		{
			bool outside = false;
			bool un_hs = false;
			// A scan of every tank's position: one tank outside or in unheated space is enough to
			// set that flag for the whole system.
			for(int i = 0 ;i < this.Solar_Tanks.Count ; i++)
			{
				switch (this.Solar_Tanks[i].Position)
				{
					case (int)Tank_position.un_heated_space:{un_hs = true ;break;}
					case (int)Tank_position.Outside:{outside = true;break;}
				}
		}
			for(int j=0;j<12;j++)
			{
				this.Solar_Climat.Month = j;
				// Outside the heating season both parts are zero for both uses, so none of that
				// month's loss is counted.
				if(this.Solar_Climat.Detect_Heat_Season())
				{
					// Outside takes priority over unheated space. Outside, the whole loss is
					// non-recoverable. In unheated space it is split half and half, so a loss of
					// 10 gives 5 and 5. Otherwise the whole loss is recoverable.
					if(outside)
					{
						_Qw_bu_dis_ls_rbl_m[j] = 0.00;
						_Qw_bu_dis_ls_nrbl_m[j] = _Qw_bu_dis_ls_m[j];
						_Qh_bu_dis_ls_rbl_m[j] = 0.00;
						_Qh_bu_dis_ls_nrbl_m[j] =_Qh_bu_dis_ls_m[j];
					}
					else
					{
						if(un_hs)
						{
							_Qw_bu_dis_ls_rbl_m[j] = 0.50*_Qw_bu_dis_ls_m[j];
							_Qw_bu_dis_ls_nrbl_m[j] = 0.50*_Qw_bu_dis_ls_m[j];
							_Qh_bu_dis_ls_rbl_m[j] = 0.50*_Qh_bu_dis_ls_m[j];
							_Qh_bu_dis_ls_nrbl_m[j] = 0.50*_Qh_bu_dis_ls_m[j];
						}
						else
						{
							_Qw_bu_dis_ls_rbl_m[j] = _Qw_bu_dis_ls_m[j];
							_Qw_bu_dis_ls_nrbl_m[j] = 0.00;
							_Qh_bu_dis_ls_rbl_m[j] = _Qh_bu_dis_ls_m[j];
							_Qh_bu_dis_ls_nrbl_m[j] = 0.00;
						}
					}
			}
				else
				{
					_Qw_bu_dis_ls_rbl_m[j] = 0.00;
					_Qw_bu_dis_ls_nrbl_m[j] = 0.00;
					_Qh_bu_dis_ls_rbl_m[j] = 0.00;
					_Qh_bu_dis_ls_nrbl_m[j] = 0.00;
				}
		}
			// Only the recoverable arrays, for hot water and then for heating, are passed on to
			// the monthly total.
			AB_perform_Total_Recoverable_losses_monthly(_Qw_bu_dis_ls_rbl_m);
			AB_perform_Total_Recoverable_losses_monthly(_Qh_bu_dis_ls_rbl_m);
	}
		}

	///<summary>
	/// Installation solaire
	/// </summary>
	public class Solar_Thermal_System
	{	///<summary>
		/// System solaire
		/// </summary>
		Solar_Base _base;
		/// <summary>
		/// Holds whichever solar system variant is assigned; it stays null until set.
		/// </summary>
		public Solar_Base Solar {get{return _base;} set{_base = value;}}
	}
}
