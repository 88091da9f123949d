/*
 * Computes monthly figures for a solar thermal system: storage tank losses, collector loop
 * coefficients, auxiliary electricity use, and backup and distribution quantities for a solar-only
 * or preheat system. Monthly arrays have 12 entries indexed 0 to 11, and two-zone arrays are
 * [2,12], with the zone first and the month second. Methods set Month on a shared Solar_Climat
 * instance before reading that month's climate values or calling Detect_Heat_Season, so the
 * instance is left on month 11 afterwards. Within each class, order matters: derived inputs such
 * as faux, Vsol, a1 and n0 must exist before the formulas that read them. Each class also writes
 * its inputs to CX_node trees and reads them back, with an A_ and a B_ variant.
 */
using System;
using Bibli;
using CX_XML;

namespace STS
{
    /// <summary>
    /// Keeps one tank's inputs and turns them into monthly heating and hot-water storage losses,
    /// their recoverable and non-recoverable split, the solar volume taken from the nominal volume,
    /// and per-zone volume coefficients.
    /// </summary>
    public class Solar_Tank
    {
        /// <summary>
        /// When true, the loss method keeps the _Ust value that was set or read from XML; when
        /// false, it replaces _Ust with a value derived from _Vsol.
        /// </summary>
        protected bool _Userdata_Ust;
        /// <summary>
        /// Monthly hot-water storage losses. AB_perform_Storage_tank_losses_monthly replaces this
        /// array with a new one, so a reference taken earlier through o_Qw_sol_st_ls_m does not see
        /// later results.
        /// </summary>
        protected double[] _Qw_sol_st_ls_m = new double[12];

        public double[] o_QH_sol_ls_nrbl_m
        {
            get { return _QH_sol_ls_nrbl_m; }
            set { _QH_sol_ls_nrbl_m = value; }
        }
        public double[] o_QH_sol_ls_rbl_m
        {
            get { return _QH_sol_ls_rbl_m; }
            set { _QH_sol_ls_rbl_m = value; }
        }

        public double[] o_Qh_sol_st_ls_m
        {
            get { return _Qh_sol_st_ls_m; }
            set { _Qh_sol_st_ls_m = value; }
        }
        public double[] o_Qw_sol_st_ls_m
        {
            get { return _Qw_sol_st_ls_m; }
            set { _Qw_sol_st_ls_m = value; }
        }

        /// <summary>
        /// Monthly heating storage losses; the loss method replaces this array the same way. The
        /// two arrays below receive the split made by
        /// AB_perform_Recoverable_part_of_solar_thermal_monthly.
        /// </summary>
        protected double[] _Qh_sol_st_ls_m = new double[12];
        protected double[] _QH_sol_ls_nrbl_m = new double[12];
        protected double[] _QH_sol_ls_rbl_m = new double[12];

        /// <summary>
        /// Two coefficients written by B_perform_storage_tank_coeff for a single month: index 0
        /// comes from the heating volume and index 1 from the hot-water volume.
        /// </summary>
        public double[] o_fst
        {
            get { return _fst; }
            set { _fst = value; }
        }

        public double O_Vsol
        {
            get { return _Vsol; }
            set { _Vsol = value; }
        }

        /// <summary>
        /// Solar part of the tank volume, set by B_perform_Vsol. It feeds the default _Ust and
        /// B_ratio_Volum, so it must be computed before either of them.
        /// </summary>
        protected double _Vsol;
        protected string _name;
        /// <summary>
        /// Compared against ModeSolar values to choose which of the heating and hot-water losses
        /// are computed.
        /// </summary>
        protected int _mode;
        /// <summary>
        /// Compared against Tank_position values to choose the ambient temperature for the losses
        /// and the recoverable share.
        /// </summary>
        protected int _position;
        /// <summary>
        /// Tank temperature used for heating-side losses. At the default of 20, a tank in heated
        /// space has no heating loss, because the difference 20 - 20 is zero.
        /// </summary>
        protected double _setpoint_h = 20;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool Userdata_Ust
        {
            get { return _Userdata_Ust; }
            set { _Userdata_Ust = value; }
        }

        /// <summary>
        /// Nominal tank volume.
        /// </summary>
        protected double _Vnom = 100;

        /// <summary>
        /// Backup volume. It is used only when Mode_faux is calculate, through faux = x-factor *
        /// Vbu / Vnom.
        /// </summary>
        protected double _Vbu;

        public double Vbu
        {
            get { return _Vbu; }
            set { _Vbu = value; }
        }

        /// <summary>
        /// Compared against Modefaux values in B_Perform_faux to decide how _faux is obtained.
        /// </summary>
        protected int _Mode_faux;

        public int Mode_faux
        {
            get { return _Mode_faux; }
            set { _Mode_faux = value; }
        }


        /// <summary>
        /// Compared against mode_x values by B_Perform_x to pick the factor used in the calculated
        /// faux.
        /// </summary>
        protected int _x;

        public int x
        {
            get { return _x; }
            set { _x = value; }
        }


        /// <summary>
        /// Fraction of Vnom removed from the solar volume in combined mode. B_Perform_faux leaves
        /// it untouched when Mode_faux is User, so the value from the setter or from B_FromXML
        /// survives.
        /// </summary>
        protected double _faux;

        public double faux
        {
            get { return _faux; }
            set { _faux = value; }
        }


        /// <summary>
        /// Per-month heating and hot-water volumes from B_ratio_Volum. A zero entry marks a side
        /// that does not apply and makes the coefficient for that side 0.
        /// </summary>
        protected double[] _Vsol_W = new double[12];
        protected double[] _Vsol_H = new double[12];

        /// <summary>
        /// Within this class, this flag is only stored and passed through B_ToXml and B_FromXML.
        /// </summary>
        protected bool _backup_heat_inside;
        protected double[] _fst = new double[2];
        public bool backup_heat_inside
        {
            get { return _backup_heat_inside; }
            set { _backup_heat_inside = value; }
        }

        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public int Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        public double Vnom
        {
            get { return _Vnom; }
            set { _Vnom = value; }
        }

        public double i_setpoint_h
        {
            get { return _setpoint_h; }
            set { _setpoint_h = value; }
        }

        /// <summary>
        /// Thermal losses of thermal storage tank, W/K.
        /// </summary>
        protected double _Ust;
        public double i_Ust
        {
            get { return this._Ust; }
            set { this._Ust = value; }
        }

        /// <summary>
        /// For each month, picks an ambient temperature from the position, then computes loss = Ust
        /// * (tank temperature - ambient) * (solar share / solar use) * clim.Tm / 1000. Heating
        /// uses _setpoint_h as the tank temperature and hot water uses 60. A mode that matches none
        /// of the three cases leaves both arrays all zero.
        /// </summary>
        public void AB_perform_Storage_tank_losses_monthly(double[] Qw_sol_m, double[] Qw_sol_us_m, double[] Qh_sol_m, double[] Qh_sol_us_m, Solar_Climat clim)
        {
            // Fresh zeroed arrays ensure that the side not handled by the current mode stays 0.
            // For example, Water mode leaves every heating loss at 0.
            _Qh_sol_st_ls_m = new double[12];
            _Qw_sol_st_ls_m = new double[12];

            if (!Userdata_Ust)
            {
                // Default loss coefficient 0.16 * sqrt(Vsol); for example, Vsol 100 gives 1.6. If
                // B_perform_Vsol has not run, Vsol is 0, so Ust becomes 0 and every loss is 0.
                _Ust = 0.16 * Math.Pow(_Vsol, 0.5);
            }

  
      
                for (int i = 0; i < 12; i++)
                {
                    // Selects the month on the shared climate object so that Te_avg_month and Tm
                    // refer to month i.
                    clim.Month = i;
                    double DHW_temp = 60;
                    double _Te = 20;
                    switch (this._position)
                    {
                        case (int)Tank_position.Heated_space: //innen im beheizten Raum
                            _Te = 20; break;
                        case (int)Tank_position.Outside: //im Aussenwand
                            // The midpoint between the monthly mean outdoor temperature and 20.
                            // For example, a mean of 0 gives 10, and a mean of -4 gives 8.
                            _Te = clim.Te_avg_month + (20 - clim.Te_avg_month) / 2; break;
                        case (int)Tank_position.un_heated_space: //im unbeheizten Raum
                            _Te = clim.Te_avg_month; break;
                        // Any position that matches no case is treated like heated space, with an
                        // ambient temperature of 20.
                        default:
                            _Te = 20;
                            break;
                    }

                    switch (this._mode)
                    {
                        case (int)ModeSolar.Heat: //solar Heizung
                            // A zero solar use gives a zero loss for the month, which also avoids
                            // dividing by zero in the ratio.
                            if (Qh_sol_us_m[i] == 0)
                            {
                                _Qh_sol_st_ls_m[i] = 0;

                            }
                            else
                            {
                              
                                    // Example in unheated space with a monthly mean of 5: Ust 1.6
                                    // and setpoint 20 give 1.6 * 15 = 24, and a ratio of 0.5 with
                                    // Tm 720 gives 24 * 0.5 * 720 / 1000 = 8.64.
                                    _Qh_sol_st_ls_m[i] = _Ust * (_setpoint_h - _Te) * (Qh_sol_m[i] / Qh_sol_us_m[i]) * clim.Tm / 1000;

                            }
                            break;
                        case (int)ModeSolar.Water: //Solar WW

                            if (Qw_sol_us_m[i] == 0)
                            {
                                _Qw_sol_st_ls_m[i] = 0;

                            }
                            else
                            {
                        
                                    // Example with the tank in heated space: Ust 1.6 * (60 - 20) =
                                    // 64, and a ratio of 0.5 with Tm 720 gives 64 * 0.5 * 720 /
                                    // 1000 = 23.04.
                                    _Qw_sol_st_ls_m[i] = _Ust * (DHW_temp - _Te) * (Qw_sol_m[i] / Qw_sol_us_m[i] * clim.Tm) / 1000;

                            }

                            break;
                        // The combined mode computes both sides independently, with the same
                        // formulas as the Heat and Water cases.
                        case (int)ModeSolar.heat_water:
                            if (Qh_sol_us_m[i] == 0)
                            {
                                _Qh_sol_st_ls_m[i] = 0;

                            }
                            else
                            {
                             
                                _Qh_sol_st_ls_m[i] = _Ust * (_setpoint_h - _Te) * (Qh_sol_m[i] / Qh_sol_us_m[i]) * clim.Tm / 1000;
      

                            }

                            if (Qw_sol_us_m[i] == 0)
                            {
                                _Qw_sol_st_ls_m[i] = 0;

                            }
                            else
                            {
                            
                                _Qw_sol_st_ls_m[i] = _Ust * (DHW_temp - _Te) * (Qw_sol_m[i] / Qw_sol_us_m[i] * clim.Tm) / 1000;

                            }

                            break;
                    }




                }
        




        }

        /// <summary>
        /// Splits the sum of the month's heating and hot-water storage losses into recoverable and
        /// non-recoverable parts. It must run after the loss method, because it reads both loss
        /// arrays. Both result arrays are zeroed first, so they stay all zero when Season_Optional
        /// is false.
        /// </summary>
        public void AB_perform_Recoverable_part_of_solar_thermal_monthly(Solar_Climat climat)
        {
            for (int i = 0; i < 12; i++)
            {
                _QH_sol_ls_rbl_m[i] = 0;
                _QH_sol_ls_nrbl_m[i] = 0;
            }

            if (climat.Season_Optional)
            {
                for (int i = 0; i < 12; i++)
                {
                    climat.Month = i;
                    // Inside the heating season the split follows the position. Outside the
                    // season, the whole loss is non-recoverable. A position with no case here
                    // leaves both values at zero for a heating-season month.
                    if (climat.Detect_Heat_Season())
                    {
                        switch (_position)
                        {
                            case (int)Tank_position.Heated_space:
                                _QH_sol_ls_nrbl_m[i] = 0;
                                _QH_sol_ls_rbl_m[i] = _Qh_sol_st_ls_m[i] + _Qw_sol_st_ls_m[i];
                                break;
                            case (int)Tank_position.un_heated_space:
                                // A tank in unheated space splits the loss evenly. For example,
                                // heating 10 plus water 20 gives 15 recoverable and 15
                                // non-recoverable.
                                _QH_sol_ls_nrbl_m[i] = 0.5 * (_Qh_sol_st_ls_m[i] + _Qw_sol_st_ls_m[i]);
                                _QH_sol_ls_rbl_m[i] = 0.5 * (_Qh_sol_st_ls_m[i] + _Qw_sol_st_ls_m[i]);
                                break;
                            case (int)Tank_position.Outside:
                                _QH_sol_ls_nrbl_m[i] = (_Qh_sol_st_ls_m[i] + _Qw_sol_st_ls_m[i]);
                                _QH_sol_ls_rbl_m[i] = 0;
                                break;
                        }
                    }
                    else
                    {
                        _QH_sol_ls_nrbl_m[i] = (_Qh_sol_st_ls_m[i] + _Qw_sol_st_ls_m[i]);
                        _QH_sol_ls_rbl_m[i] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Derives the solar volume from the nominal volume. Only the combined mode subtracts the
        /// backup fraction, so it depends on _faux having been set first.
        /// </summary>
        public void B_perform_Vsol()
        {
            switch (this._mode )
            {
                case (int)ModeSolar.heat_water: //Combined storage tank
                    // Example: Vnom 300 with faux 0.5 gives Vsol 150.
                    _Vsol = _Vnom * (1 - _faux);
                    break;
                case (int)ModeSolar.Heat:
                    _Vsol = _Vnom;
                    break;
                case (int)ModeSolar.Water:
                default:
                    _Vsol = _Vnom;
                    break;
            }
        }

        /// <summary>
        /// Copies _Vsol into the per-month heating and hot-water volumes, with the same value in
        /// every month. A mode with no case leaves the arrays as they were.
        /// </summary>
        public void B_ratio_Volum(double[] PH_monthly)
        {
            for (int i = 0; i < 12; i++)
            {
                switch (this._mode)  
                {
                    case (int)ModeSolar.Heat:
                        _Vsol_H[i] = _Vsol;
                        _Vsol_W[i] = 0;
                        break;
                    case (int)ModeSolar.Water:
                        _Vsol_H[i] = 0;
                        _Vsol_W[i] = _Vsol;
                        break;
                    case (int)ModeSolar.heat_water:
                        _Vsol_H[i] = _Vsol;
                        // The combined mode gives the full solar volume to both sides rather than
                        // dividing it between them.
                        _Vsol_W[i] = _Vsol;
                        break;

                }
            }
        }

        /// <summary>
        /// Computes (Area * 75 / V)^0.25 for month i on each side, giving 0 when that side's volume
        /// is 0 so no division takes place. For example, Area 4 with V 300 gives 1^0.25 = 1, and
        /// Area 8 with V 150 gives 4^0.25 ≈ 1.414.
        /// </summary>
        public void B_perform_storage_tank_coeff(int i, double Area)
        {
            if (_Vsol_H[i] == 0)
            {
                _fst[0] = 0;

            }
            else
            {
            _fst[0] = (Math.Pow(Area * 75 / _Vsol_H[i], 0.25));
            }

            if (_Vsol_W[i] == 0)
            {
                _fst[1] = 0;
            }
            else
            {
                _fst[1] = (Math.Pow(Area * 75 / _Vsol_W[i], 0.25));
            }
        }

        /// <summary>
        /// Maps _x to a factor of 1.0, 0.7 or 0.3. A value with no case returns 0, which makes the
        /// calculated faux 0.
        /// </summary>
        private double B_Perform_x()
        {
            double _xs = 0;
            switch (_x)
            {
                case (int)mode_x.backup_permanent_power_supply:
                    _xs = 1.0;
                    break;
                case (int)mode_x.night_backup:
                    _xs = 0.7;
                    break;
                case (int)mode_x.emergency_backup:
                    _xs = 0.3;
                    break;

            }

            return _xs;
        }

        /// <summary>
        /// Sets _faux according to Mode_faux. User keeps the current value, and the two default
        /// cases use fixed fractions.
        /// </summary>
        public void B_Perform_faux()
        {
            switch (_Mode_faux)
            {
                case (int)Modefaux.User:
                    break;
                case (int)Modefaux.calculate:
                    // Example: night_backup (0.7), Vbu 100 and Vnom 300 give 0.7 * 100 / 300 ≈
                    // 0.233.
                    _faux = B_Perform_x() * _Vbu / _Vnom;
                    break;
                case (int)Modefaux.vertical_default:
                    _faux = 0.50;
                    break;
                case (int)Modefaux.horizontal_default:
                    _faux = 0.66;
                    break;

            }
        }

        /// <summary>
        /// Runs B_Perform_faux before B_perform_Vsol, because the combined-mode volume reads _faux.
        /// </summary>
        public void B_Pre_calculate_X()
        {
            B_Perform_faux();
            B_perform_Vsol();
        }

        /************IO management*************/

        public CX_XML.CX_node A_ToXml()
        {
            // Writes the basic tank fields. The name element is always the literal "TANK" rather
            // than _name, so A_FromXML sets Name to "TANK". Decimal commas are replaced with dots
            // so the number text does not depend on a comma-decimal culture.
            CX_XML.CX_node node = new CX_XML.CX_node("TANK");
            node.Nodes.Add (new CX_XML.CX_node("name", "TANK"));
            node.Nodes.Add(new CX_XML.CX_node("Mode", this.Mode.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("Position", this.Position.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("Ust", this.i_Ust.ToString().Replace(",",".")));
            node.Nodes.Add(new CX_XML.CX_node("Userdata_Ust", this.Userdata_Ust.ToString()));
            return node;
        }
       
        /// <summary>
        /// Reads back exactly the five elements that A_ToXml writes. It does not recompute _Ust, so
        /// a stored user value holds only while Userdata_Ust stays true.
        /// </summary>
        public void A_FromXML(CX_XML.CX_node node)
        {
            this.Name = node.Fieldnode("name").Value;
            this.Mode = Convert.ToInt32(node.Fieldnode("Mode").Value);
            this.Position = Convert.ToInt32(node.Fieldnode("Position").Value);
            this.i_Ust = Bibli.CS_Convert.stringtodouble(node.Fieldnode("Ust").Value);
            this.Userdata_Ust =Convert.ToBoolean( node.Fieldnode("Userdata_Ust").Value);
        }

        /************IO management*************/

        public CX_XML.CX_node B_ToXml()
        {
            // Writes the tank inputs that the B_ methods need: volume, backup settings, faux
            // inputs and heating setpoint, along with the basic fields.
            CX_XML.CX_node node = new CX_XML.CX_node("TANK");
            node.Nodes.Add(new CX_XML.CX_node("name", "TANK"));
            node.Nodes.Add(new CX_XML.CX_node("Mode", this.Mode.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("Position", this.Position.ToString()));
       
            node.Nodes.Add(new CX_XML.CX_node("Ust", this.i_Ust.ToString().Replace(",", ".")));
            node.Nodes.Add(new CX_XML.CX_node("Vnom", this.Vnom.ToString().Replace(",", ".")));
            node.Nodes.Add(new CX_XML.CX_node("backup_heat_inside", this.backup_heat_inside.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("Mode_faux", this.Mode_faux.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("faux", this.faux.ToString().Replace(",", ".")));
            node.Nodes.Add(new CX_XML.CX_node("Vbu", this.Vbu.ToString().Replace(",", ".")));
            node.Nodes.Add(new CX_XML.CX_node("x", this.x.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("Userdata_Ust", this.Userdata_Ust.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("setpoint_h", this.i_setpoint_h.ToString().Replace(",", ".")));

            return node;
        }

        /// <summary>
        /// Reads back every element that B_ToXml writes. Each element name must match the one used
        /// there.
        /// </summary>
        public void B_FromXML(CX_XML.CX_node node)
        {
            this.Name = node.Fieldnode("name").Value;
            this.Mode = Convert.ToInt32(node.Fieldnode("Mode").Value);
            this.Position = Convert.ToInt32(node.Fieldnode("Position").Value);
         

            this.i_Ust = Bibli.CS_Convert.stringtodouble(node.Fieldnode("Ust").Value);
            this.Vnom = Bibli.CS_Convert.stringtodouble(node.Fieldnode("Vnom").Value);
            this.backup_heat_inside = Convert.ToBoolean(node.Fieldnode("backup_heat_inside").Value);
            this.Mode_faux= Convert.ToInt32(node.Fieldnode("Mode_faux").Value);
            this.faux = Bibli.CS_Convert.stringtodouble(node.Fieldnode("faux").Value);
            this.Vbu = Bibli.CS_Convert.stringtodouble(node.Fieldnode("Vbu").Value);
            this.x = Convert.ToInt32(node.Fieldnode("x").Value);
            this.Userdata_Ust = Convert.ToBoolean(node.Fieldnode("Userdata_Ust").Value);
            this.i_setpoint_h = Bibli.CS_Convert.stringtodouble(node.Fieldnode("setpoint_h").Value);
        }


    }

    /// <summary>
    /// Derives collector loop coefficients for two zones and twelve months from per-zone, per-month
    /// areas _A. Default a1, a2, n0 and pipe losses are chosen from the collector type and the
    /// penalty flag unless user data is flagged. These feed U_loop and N_loop.
    /// </summary>
    public class Solar_Collector_loop
    {
        protected bool _Userdata_n0;

        public bool Userdata_n0
        {
            get { return _Userdata_n0; }
            set { _Userdata_n0 = value; }
        }

        /// <summary>
        /// Overall loop coefficient per zone and month, [zone, month].
        /// </summary>
        protected double[,] _U_loop = new double[2,12];
        protected bool _Userdata_a1_a2;
        protected int _Type_a1_a2;

        protected double _a1;
        protected double _a2;


        protected bool _Userdata_loop_pipe;
        /// <summary>
        /// True by default, so pipe losses are derived from area unless a caller turns this off.
        /// </summary>
        protected bool _Calculate_u_loop_pipe = true;
        protected bool _Userdata_N_loop;
        protected bool _Calculate_N_loop;

        /// <summary>
        /// Divisor in the calculated N_loop formula.
        /// </summary>
        protected double _Ust_hx;

        protected double _n0;

        /// <summary>
        /// When true, picks the penalised defaults for a1, n0 and N_loop.
        /// </summary>
        protected bool _Penalty;

        protected double[,] _U_loop_pipe = new double[2, 12];
        protected double[,] _N_loop = new double[2, 12];

        public double[,] o_U_loop
        {
            get { return _U_loop; }
            set { _U_loop = value; }
        }
        public double[,] o_N_loop
        {
            get { return _N_loop; }
            set { _N_loop = value; }
        }

        public double o_n0
        {
            get { return _n0; }
            set { _n0 = value; }
        }

        public bool Userdata_a1_a2
        {
            get { return _Userdata_a1_a2; }
            set { _Userdata_a1_a2 = value; }
        }

        public int Type_a1_a2
        {
            get { return _Type_a1_a2; }
            set { _Type_a1_a2 = value; }
        }

        public double Ust_hx
        {
            get { return _Ust_hx; }
            set { _Ust_hx = value; }
        }

        public bool Penalty
        {
            get { return _Penalty; }
            set { _Penalty = value; }
        }

        public double a1
        {
            get { return _a1; }
            set { _a1 = value; }
        }

        public double a2
        {
            get { return _a2; }
            set { _a2 = value; }
        }

        public bool Userdata_N_loop
        {
            get { return _Userdata_N_loop; }
            set { _Userdata_N_loop = value; }
        }

        public bool Calculate_N_loop
        {
            get { return _Calculate_N_loop; }
            set { _Calculate_N_loop = value; }
        }

        /// <summary>
        /// The getter returns only zone 0, month 0. The setter writes the same value into all 24
        /// entries.
        /// </summary>
        public double N_loop
        {
            get { return _N_loop[0, 0]; }
            set {
               
                        for (int i = 0; i < 12; i++)
                        {
                            _N_loop[0, i] = value;
                            _N_loop[1, i] = value;
                        }
         
                }
        }

        public bool Userdata_loop_pipe
        {
            get { return _Userdata_loop_pipe; }
            set { _Userdata_loop_pipe = value; }
        }

        public bool Calculate_u_loop_pipe
        {
            get { return _Calculate_u_loop_pipe; }
            set { _Calculate_u_loop_pipe = value; }
        }

        /// <summary>
        /// The getter returns zone 0, month 0. The setter fills every zone and month with one pipe
        /// value.
        /// </summary>
        public double U_loop_pipe
        {
            get { return _U_loop_pipe[0, 0]; }
            set
            {

                for (int i = 0; i < 12; i++)
                {
                    _U_loop_pipe[0, i] = value;
                    _U_loop_pipe[1, i] = value;
                }

            }
        }



        /// <summary>
        /// Order matters: a1/a2 and n0 are needed by U_loop and N_loop, and the pipe values are
        /// needed by U_loop.
        /// </summary>
        public void B_Pre_Perform_X(double[,] _A)
        {
            B_Perform_a1_a2();
            B_Perform_n0();
            B_Perform__U_loop_pipe(_A);
            B_Perform_U_loop(_A);
            B_Perform_N_loop(_A);
        }

        public void B_Perform_U_loop(double[,] _A)
        {
           

                for (int i = 0; i < 12; i++)
                {
                    // U_loop = a1 + 40 * a2 + Upipe / (A0 + A1), where both zones divide by the
                    // combined area. Example: a1 3.5, a2 0, A0 3 and A1 1 give a pipe value of 7,
                    // so U = 3.5 + 7 / 4 = 5.25.
                    _U_loop[0, i] = _a1 + _a2 * 40 + _U_loop_pipe[0, i] / (_A[0, i] + _A[1, i]);
                    _U_loop[1, i] = _a1 + _a2 * 40 + _U_loop_pipe[1, i] / (_A[0, i] + _A[1, i]);
                }
            
        }

        public void B_Perform__U_loop_pipe(double[,] _A)
        {
            if (_Calculate_u_loop_pipe)
            {


                    for (int i = 0; i < 12; i++)
                    {
                        // Both zones get the same pipe value, 5 + 0.5 * total area; for example, a
                        // total area of 4 gives 7.
                        _U_loop_pipe[1, i] = 5 + 0.5 * (_A[0, i] + _A[1, i]);
                        _U_loop_pipe[0, i] = 5 + 0.5 * (_A[0, i] + _A[1, i]);
                    }
           

            }
        }

        /// <summary>
        /// Chooses N_loop in a fixed priority. User data keeps the current values; otherwise, if
        /// calculation is off, every entry is 0.90; otherwise a penalty gives 0.8; otherwise each
        /// entry is 1 - n0 * A * a1 / Ust_hx.
        /// </summary>
        public void B_Perform_N_loop(double[,] _A)
        {
            if (!_Userdata_N_loop)
            {
                //Berechnung des Pumpenbetriebswirkungsgrades (exlusive eines Treatment aux régime établi)
                if (!_Calculate_N_loop)
                {
                 
                        for (int i = 0; i < 12; i++) // Es wird angenommen, dass es doch einen Pumpenbetriebswirkungsgrad existiert
                        {
                            _N_loop[0, i] = 0.90;
                            _N_loop[1, i] = 0.90;
                        }

                    return;
                }

          

                if (_Penalty)
                {
                  

                        for (int i = 0; i < 12; i++)
                        {
                            _N_loop[0, i] = 0.8;
                            _N_loop[1, i] = 0.8;
                        }
                    return;
                }
                //Berechnung des Pumpenbetriebswirkungsgrades (inclusive eines Treatment aux régime établi)
                //Zone 1<=> ON Tank
                //Zone 2 <=> ON CL

                
                        for (int i = 0; i < 12; i++)
                        {
                            // Example: n0 0.8, A0 3, a1 3.5 and Ust_hx 20 give 1 - 0.8 * 3 * 3.5 /
                            // 20 = 0.58.
                            _N_loop[0, i] =
                                1 - _n0 * _A[0, i] * _a1 / _Ust_hx;
                            _N_loop[1, i] =
                                1 - _n0 * _A[1, i] * _a1 / _Ust_hx;
                        }
                }
            
        }


        /// <summary>
        /// Performs the optical efficiency n0.
        /// </summary>
        public void B_Perform_n0()
        {
            // The penalty default is 0.6 and the normal default is 0.8. Without user data, any
            // earlier value is overwritten.
            if (!_Userdata_n0)
            {
                if (_Penalty)
                {
                    _n0 = 0.6;
                }
                else
                {
                    _n0 = 0.8;
                }
            }
        }

        /// <summary>
        /// Without user data, a2 is forced to 0 and a1 is taken from the collector type, with
        /// higher values under the penalty. A type with no case leaves a1 unchanged.
        /// </summary>
        public void B_Perform_a1_a2()
        {
            if (!_Userdata_a1_a2)
            {
                _a2 = 0;
                if (_Penalty)
                {
                    switch (_Type_a1_a2)
                    {
                        case (int)Mode_a1.evacuated_tubular_collectors:
                            _a1 = 3.0;
                            break;
                        case (int)Mode_a1.glazed_collector:
                            _a1 = 6.0;
                            break;
                        case (int)Mode_a1.unglazed_collector:
                            _a1 = 20.0;
                            break;
                    }
                }
                else
                {
                    switch (_Type_a1_a2)
                    {
                        case (int)Mode_a1.evacuated_tubular_collectors:
                            _a1 = 1.8;
                            break;
                        case (int)Mode_a1.glazed_collector:
                            _a1 = 3.5;
                            break;
                        case (int)Mode_a1.unglazed_collector:
                            _a1 = 15.0;
                            break;
                    }
                }
            }
        }


    }

    /// <summary>
    /// Computes the monthly auxiliary electricity of the solar system and the part of it
    /// recoverable in the heating season. A_Consumption interpolates an annual value from two
    /// reference points; B_Consumption derives one from a nominal power. Both distribute the annual
    /// value over the months using the collector's monthly shares.
    /// </summary>
    public class Solar_auxiliary
    {

        protected string _name;


        protected int _system_aux; // 0: None

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int System_aux
        {
            get { return _system_aux; }
            set { _system_aux = value; }
        }



        protected double _Wsol_aux_an;

        protected double[] _Wsol_aux_m = new double[12];

        public double o_Wsol_aux_an
        {
            get { return _Wsol_aux_an; }
            set { _Wsol_aux_an = value; }
        }

        public double[] o_Wsol_aux_m
        {
            get { return _Wsol_aux_m; }
            set { _Wsol_aux_m = value; }
        }

        /// <summary>
        /// Two reference consumption values, matched to the reference demands passed to
        /// A_Consumption as Qdn.
        /// </summary>
        protected double[] _Qpar = new double[2];

        public double[] i_Qpar
        {
            get { return _Qpar; }
            set { _Qpar = value; }
        }

        protected bool _userdata_Paux;

        public bool userdata_Paux
        {
            get { return _userdata_Paux; }
            set { _userdata_Paux = value; }
        }

        protected double _Paux_nom;

        protected double[] _QH_sol_ls_rbl_m = new double[12];
        protected bool _penaltys;
        protected double _QHW_sol_rvd;
        protected double _QH_sol_ls_nrbl;
        protected double _QH_sol_ls_rbl;

        public double[] o_QH_sol_ls_rbl_m
        {
            get { return _QH_sol_ls_rbl_m; }
        }

        public double o_QH_sol_ls_rbl
        {
            get { return _QH_sol_ls_rbl; }
        }
        public double o_QH_sol_ls_nrbl
        {
            get { return _QH_sol_ls_nrbl; }
        }
        public double o_QHW_sol_rvd
        {
            get { return _QHW_sol_rvd; }
        }
        public void A_Consumption(Solar_Collector collector, double[] Qdn, double Qd)
        {
            // Linear interpolation with Qpar[0] at Qdn[0] and Qpar[1] at Qdn[1]; values outside
            // that range are extrapolated. Example: Qpar 100 and 200, Qdn 1000 and 3000, and Qd
            // 2000 give 150.
            _Wsol_aux_an = _Qpar[0] + (_Qpar[1] - _Qpar[0]) / (Qdn[1] - Qdn[0]) * (Qd - Qdn[0]);


            for (int i = 0; i < 12; i++)
            {
                // Spreads the annual value by the collector's monthly share and clamps negative
                // months to 0. The annual total is not adjusted for the clamping.
                _Wsol_aux_m[i] = _Wsol_aux_an * collector.A_Get_Distribution_Im(i);
                if (_Wsol_aux_m[i] < 0)
                {
                    _Wsol_aux_m[i] = 0;
                }
            }
        }

        /// <summary>
        /// For Method_A, sums half of each heating-season month's consumption. For any other
        /// method, it returns the stored total unchanged.
        /// </summary>
        public double A_Recoverable_Losses(int _method, Solar_Climat _climat)
        {
            if (_method == (int)Method_choose.Method_A)
            {
                _QH_sol_ls_rbl = 0;
                for (int month = 0; month < 12; month++)
                {
                    _climat.Month = month;
                    if (_climat.Detect_Heat_Season())
                        _QH_sol_ls_rbl += 0.5 * _Wsol_aux_m[month];
                }
            }

            return _QH_sol_ls_rbl;
        }

       
        /// <summary>
        /// A system value of 0 zeroes all consumption. Otherwise, it settles Paux_nom, computes
        /// each month as Paux_nom * 2000 * share / 1000, and accumulates the annual total from
        /// those months.
        /// </summary>
        public void B_Consumption(Solar_Collector collector)
        {
            if (_system_aux == 0)
            {
                _Wsol_aux_an = 0;
                for (int i = 0; i < 12; i++)
                {
                    _Wsol_aux_m[i] = 0;
                }
               
            }
            else
            {

                B_Determination_Paux(collector.A);
                _Wsol_aux_an = 0;
                for (int i = 0; i < 12; i++)
                {
                    // Example: Paux_nom 33 with a share of 0.1 gives 33 * 2000 * 0.1 / 1000 = 6.6.
                    _Wsol_aux_m[i] = _Paux_nom * 2000 * collector.A_Get_Distribution_Im(i) / 1000;
                    _Wsol_aux_an += _Wsol_aux_m[i];
                }
            }
        }

      

        /// <summary>
        /// Without user data, sets the nominal power from area A: 25 + 2A normally, or 50 + 5A
        /// under the penalty. For example, A = 4 gives 33 or 70.
        /// </summary>
        public void B_Determination_Paux(double A)
        {
            if (!_userdata_Paux)
            {
                if (_penaltys)
                {
                    _Paux_nom = 50 + 5 * A;
                }
                else
                {
                    _Paux_nom = 25 + 2 * A;
                }
            }
        }

        public bool Penaltys
        {
            get { return _penaltys; }
            set { _penaltys = value; }
        }

        public double Paux_nom
        {
            get { return _Paux_nom; }
            set { _Paux_nom = value; }
        }


        /// <summary>
        /// Heating-season months get half of that month's consumption and other months get 0. The
        /// internal array itself is returned, so later calls change what the caller holds.
        /// </summary>
        public double[] B_Recoverable_Losses(int _method, Solar_Climat _climat)
        {
            for (int month = 0; month < 12; month++)
            {
                _climat.Month = month;
                if (_climat.Detect_Heat_Season())
                    //Solar losses recoverable
                    _QH_sol_ls_rbl_m[month] = 0.5 * _Wsol_aux_m[month];
                else
                    _QH_sol_ls_rbl_m[month] = 0;
            }
            return _QH_sol_ls_rbl_m;
        }
        
        


        /************IO management*************/

        public CX_XML.CX_node A_ToXml()
        {
            // The name element is always the literal "Auxiliary". The two reference values are
            // written with dot decimals.
            CX_XML.CX_node node = new CX_XML.CX_node("AUXILIARY");
            node.Nodes.Add(new CX_XML.CX_node("name", "Auxiliary"));
            node.Nodes.Add(new CX_XML.CX_node("System", this.System_aux.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("Qpar1", this.i_Qpar[0].ToString().Replace(",",".")));
            node.Nodes.Add(new CX_XML.CX_node("Qpar2", this.i_Qpar[1].ToString().Replace(",", ".")));
         
            return node;
        }

        public void A_FromXML(CX_XML.CX_node node)
        {
            this.Name = node.Fieldnode("name").Value;
            this.System_aux = Convert.ToInt32(node.Fieldnode("System").Value);
            // Writes into the existing _Qpar array in place instead of replacing it.
            this.i_Qpar[0] = Bibli.CS_Convert.stringtodouble(node.Fieldnode("Qpar1").Value);
            this.i_Qpar[1] = Bibli.CS_Convert.stringtodouble(node.Fieldnode("Qpar2").Value);
        }

        /************IO management*************/

        public CX_XML.CX_node B_ToXml()
        {
            // Writes the fields B_Consumption depends on: system type, penalty flag, nominal power
            // and user-data flag.
            CX_XML.CX_node node = new CX_XML.CX_node("AUXILIARY");
            node.Nodes.Add(new CX_XML.CX_node("name", "Auxiliary"));
            node.Nodes.Add(new CX_XML.CX_node("System", this.System_aux.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("Penaltys", this.Penaltys.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("Paux_nom", this.Paux_nom.ToString().Replace(",", ".")));
            node.Nodes.Add(new CX_XML.CX_node("userdata_Paux", this.userdata_Paux.ToString()));
            return node;
        }

        public void B_FromXML(CX_XML.CX_node node)
        {
            this.Name = node.Fieldnode("name").Value;
            this.System_aux = Convert.ToInt32(node.Fieldnode("System").Value);
            this.Penaltys = Convert.ToBoolean(node.Fieldnode("Penaltys").Value);
            this.Paux_nom = Bibli.CS_Convert.stringtodouble(node.Fieldnode("Paux_nom").Value);

            this.userdata_Paux = Convert.ToBoolean(node.Fieldnode("userdata_Paux").Value);

        }

    }

    /// <summary>
    /// Extends Solar_Base with solar fraction, backup heater consumption and losses, and pipe
    /// distribution losses. Each override calls into the base and then adds its own monthly
    /// figures.
    /// </summary>
    public class Solar_pre_only : Solar_Base
    {
        protected int _Pipe;
        protected double[] _Qbu_dis_ls_m = new double[12];
        protected double[] _Qbu_dis_ls_rbl_m = new double[12];
        protected double[] _Qbu_dis_ls_nrbl_m = new double[12];
        /// <summary>
        /// Solar fraction
        /// </summary>
        protected double[] _fsol_n = new double[2];
        /// <summary>
        /// Monthly solar fraction from B_perform_fsol. Both backup calculations read it, so it must
        /// be filled before them.
        /// </summary>
        protected double[] _fsol_m = new double[12];
        protected double _fsol;


        /// <summary>
        /// Monthly backup heater output
        /// </summary>
        protected double[] _Wbu_nom_m = new double[12];
        protected double[] _Wbu_aux_m = new double[12];



        /// <summary>
        /// Nominal losses of the backup heater
        /// </summary>
        protected double[] _Qbu_ls_nom = new double[12];

        public double[] o_Qbu_ls_nom
        {
            get { return _Qbu_ls_nom; }
            set { _Qbu_ls_nom = value; }
        }

        public double[] i_Wbu_nom_m
        {
            get { return _Wbu_nom_m; }
            set { _Wbu_nom_m = value; }
        }

        private double[] i_Qbu_ls_nom
        {
            get { return _Qbu_ls_nom; }
            set { _Qbu_ls_nom = value; }
        }

        public double[] o_Wbu_aux_m
        {
            get { return _Wbu_aux_m; }
            set { _Wbu_aux_m = value; }
        }

        public double[] o_Qbu_dis_ls_nrbl_m
        {
            get { return _Qbu_dis_ls_nrbl_m; }
            set { _Qbu_dis_ls_nrbl_m = value; }
        }


        public double[] o_Qbu_dis_ls_rbl_m
        {
            get { return _Qbu_dis_ls_rbl_m; }
            set { _Qbu_dis_ls_rbl_m = value; }
        }


        public double[] o_Qbu_dis_ls_m
        {
            get { return _Qbu_dis_ls_m; }
            set { _Qbu_dis_ls_m = value; }
        }

        public int Pipe
        {
            get { return _Pipe; }
            set { _Pipe = value; }
        }

        public double[] fsol_n
        {
            get { return _fsol_n; }
            set { _fsol_n = value; }
        }

        /// <summary>
        /// The annual solar contribution is the annual use multiplied by the interpolated fraction.
        /// </summary>
        public override void A_perform_Qsol_an()
        {
            A_perform_fsol();
            o_QW_sol_an = i_QW_sol_use_an * _fsol;

        }

        public void A_perform_fsol()
        {
            double Qww_d = i_QW_sol_use_an;

            // Interpolates between _fsol_n[0] at Qd_n[0] and _fsol_n[1] at Qd_n[1]. Example:
            // fractions 0.6 and 0.4, Qd_n 2000 and 4000, and use 3000 give 0.5.
            _fsol = _fsol_n[0] + (_fsol_n[1] - _fsol_n[0]) / (Qd_n[1] - Qd_n[0]) * (Qww_d - Qd_n[0]);
      

        }

        public override void AB_perform_Total_losses()
        {
            base.AB_perform_Total_losses();

            // Distribution losses are added only when the runtime type is Solar_Preheat.
            if (this is Solar_Preheat)
            {
                AB_perform_distribution_losses();
            }
        }

        /// <summary>
        /// Monthly distribution loss is 0.02 (well insulated) or 0.05 (medium) times use times
        /// o_QW_sol_m / use, which is that factor times o_QW_sol_m whenever use is non-zero. For
        /// example, 0.02 * 500 = 10. Other Pipe values leave the array as it was. Negative results
        /// are clamped to 0 before being passed to AB_perform_Total_losses_monthly.
        /// </summary>
        public void AB_perform_distribution_losses()
        {

            
                for (int k = 0; k < 12; k++)
                {
                    // Each array index is taken from Solar_Climat.Month, read back after being set
                    // to k.
                    this.Solar_Climat.Month = k;
                    switch (this._Pipe)
                    {
                        case 0: // Well insulated pipe networks 
                            _Qbu_dis_ls_m[this.Solar_Climat.Month] = 0.02*i_Qw_sol_use_m[this.Solar_Climat.Month]*(o_QW_sol_m[this.Solar_Climat.Month] / i_Qw_sol_use_m[this.Solar_Climat.Month]);

                            break;
                        case 1: //Medium insulated pipe networks
                            _Qbu_dis_ls_m[this.Solar_Climat.Month] = 0.05 * i_Qw_sol_use_m[this.Solar_Climat.Month] * (o_QW_sol_m[this.Solar_Climat.Month] / i_Qw_sol_use_m[this.Solar_Climat.Month]);

                            break;

                    }
                }
            for (int k = 0; k < 12; k++)
            {
                if (_Qbu_dis_ls_m[k] < 0)
                {
                    _Qbu_dis_ls_m[k] = 0;
                }
            }
            AB_perform_Total_losses_monthly(_Qbu_dis_ls_m);
        }

        public override void AB_perform_Total_Recoverable_losses()
        {
            base.AB_perform_Total_Recoverable_losses();
            AB_perform_Recoverable_distribution_losses();
        }

        /// <summary>
        /// Classifies the pipe placement from all tanks; a tank outside takes priority over one in
        /// unheated space. In the heating season, the loss is all non-recoverable for an outside
        /// tank, split in half for unheated space, and all recoverable otherwise. Outside the
        /// season, both parts are 0. Only the recoverable array is passed on.
        /// </summary>
        public void AB_perform_Recoverable_distribution_losses()
        {

           

                //Check where the tanks are placed
                bool _pipe_ON_tank = false;
                bool _pipe_ON_buildings = false;
                for (int i = 0; i < this.Solar_Tanks.Count; i++)
                {
                    switch (this.Solar_Tanks[i].Position)
                    {
                        case (int)Tank_position.un_heated_space: //Tank in unheated space
                            _pipe_ON_buildings = true;
                            break;
                        case (int)Tank_position.Outside: //Tank in external wall
                            _pipe_ON_tank = true;
                            break;

                    }
                }
                for (int k = 0; k < 12; k++)
                {
                    this.Solar_Climat.Month = k;
                    if (this.Solar_Climat.Detect_Heat_Season())
                    {
                        if (_pipe_ON_tank)
                        {
                            _Qbu_dis_ls_rbl_m[this.Solar_Climat.Month] = 0;
                            _Qbu_dis_ls_nrbl_m[this.Solar_Climat.Month] = _Qbu_dis_ls_m[this.Solar_Climat.Month];
                        }
                        else if (_pipe_ON_buildings)
                        {
                            _Qbu_dis_ls_rbl_m[this.Solar_Climat.Month] = 0.5 * _Qbu_dis_ls_m[this.Solar_Climat.Month];
                            _Qbu_dis_ls_nrbl_m[this.Solar_Climat.Month] = 0.5 * _Qbu_dis_ls_m[this.Solar_Climat.Month];


                        }
                        else
                        {
                            _Qbu_dis_ls_rbl_m[this.Solar_Climat.Month] = _Qbu_dis_ls_m[this.Solar_Climat.Month];
                            _Qbu_dis_ls_nrbl_m[this.Solar_Climat.Month] = 0;
                        }

                    }
                    else
                    {
                        _Qbu_dis_ls_rbl_m[this.Solar_Climat.Month] = 0;
                        _Qbu_dis_ls_nrbl_m[this.Solar_Climat.Month] = 0;
                    }
                }

            AB_perform_Total_Recoverable_losses_monthly(_Qbu_dis_ls_rbl_m);
        }

        /// <summary>
        /// The base runs first because B_perform_fsol reads base outputs. The backup consumption
        /// and losses that follow read _fsol_m.
        /// </summary>
        public override void Method_B()
        {
            base.Method_B();
            B_perform_fsol();
            B_Perform_Wbu_aux_m();
            B_Perform_heat_losses_bu();  
            
        }

        public void B_perform_fsol()
        {
            for (int i = 0; i < 12; i++)
            {
                // Monthly fraction = solar / use; for example, 300 / 400 = 0.75.
                _fsol_m[i] = o_QHW_sol_m[i] / i_QHW_sol_use_m[i];
            }

        }

        public void B_Perform_Wbu_aux_m()
        {
            for (int i = 0; i < 12; i++)
            {
                // Backup consumption falls with the solar fraction; for example, 100 * (1 - 0.75)
                // = 25.
                _Wbu_aux_m[i] = _Wbu_nom_m[i] * (1 - _fsol_m[i]);
            }
        }

       
        /// <summary>
        /// Below a fraction of 0.8 the nominal loss is kept. At 0.8 or above it is scaled by (1 -
        /// fraction) in place, so each further call scales it again. For example, 10 with 0.9
        /// becomes 1, then 0.1.
        /// </summary>
        public void B_Perform_heat_losses_bu()
        {

            for (int i = 0; i < 12; i++)
            {
                if (_fsol_m[i] < 0.8)
                {
                    _Qbu_ls_nom[i] = _Qbu_ls_nom[i];
                }
                else if (_fsol_m[i] >= 0.8)
                {
                    _Qbu_ls_nom[i] = _Qbu_ls_nom[i] * (1 - _fsol_m[i]);
                }
            }
        }

      #region Input/Output

        public override CX_XML.CX_node A_ToXml()
        {
          	// Adds this class's fields to the inherited Node before returning the base result. The
          	// element names must match those read by A_FromXML.
          	Node.Nodes.Add(new CX_XML.CX_node("Pipe", this._Pipe.ToString()));
			Node.Nodes.Add(new CX_XML.CX_node("Fsol[i-1]", this._fsol_n[0].ToString().Replace(",", ".")));
			Node.Nodes.Add(new CX_XML.CX_node("Fsol[i+1]", this._fsol_n[1].ToString().Replace(",", ".")));
          return base.A_ToXml();
        }

        public override void A_FromXML(CX_XML.CX_node node)
        {
            // Reads this class's fields first and then lets the base read the rest of the same
            // node.
            this._Pipe = Convert.ToInt32(node.Fieldnode("Pipe").Value);
            this._fsol_n[0] = Bibli.CS_Convert.stringtodouble(node.Fieldnode("Fsol[i-1]").Value);
            this._fsol_n[1] = Bibli.CS_Convert.stringtodouble(node.Fieldnode("Fsol[i+1]").Value);
            base.A_FromXML(node);
        
        }

        public override CX_XML.CX_node B_ToXml()
        {
            // Only Pipe is added on the B_ side; _fsol_n is not written here.
            Node.Nodes.Add(new CX_XML.CX_node("Pipe", this._Pipe.ToString()));
            return base.B_ToXml();
        }

        public override void B_FromXML(CX_XML.CX_node node)
        {
            // Restores Pipe and hands the node to the base reader.
            this._Pipe = Convert.ToInt32(node.Fieldnode("Pipe").Value);
            base.B_FromXML(node);

        }

        #endregion
    }
}
