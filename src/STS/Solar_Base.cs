/*
 * Computes the monthly and annual solar share of hot-water and space-heating needs by two methods,
 * and stores the inputs and results for a subclass to extend. Method A takes an annual solar
 * figure from the subclass and spreads it over the months in proportion to irradiation times month
 * length. Method B works month by month: it splits collector area and tank volume by the heating
 * share, builds two dimensionless ratios X and Y for each use, and turns them into solar output
 * with a cubic correlation. Both methods share the climate, collector, tank and auxiliary objects,
 * and loops move the single Solar_Climat.Month cursor before reading monthly climate values.
 * A_ToXml/A_FromXML and B_ToXml/B_FromXML save and load the inputs as CX_node trees.
 */
using System;
using Bibli;
using CX_XML;

namespace STS
{
    public abstract class Solar_Base
    {
        /// <summary>
        /// These defaults hold until a setter changes them. B_FromXML overwrites one only when its
        /// stored text is non-empty, while A_FromXML always overwrites them.
        /// </summary>
        private double _cep_gaz = 1;
        private double _cep_elec = 2.58;
        private double _CO2_gaz = 0.205;
        private double _CO2_elec = 0.04;

        private double _water_start = 10;
        /// <summary>
        /// The two entries are saved under the tags "Qd_n[i-1]" and "Qd_n[i+1]" in the A format and
        /// are passed as a pair to Solar_auxiliary.A_Consumption.
        /// </summary>
        private double[] _Qd_n = new double[2];
        /// <summary>
        /// When true, m_AB_Init rebuilds the monthly hot-water need from water_day_use and
        /// overwrites any loaded or assigned values; when false, those monthly values are kept as
        /// given.
        /// </summary>
        public bool Wcalculated = true;

        /// <summary>
        /// The "use" arrays hold the monthly needs and the "sol" arrays hold the solar output.
        /// Index 0 to 11 is the month.
        /// </summary>
        private double[] _QW_sol_use_m = new double[12];
        private double[] _QH_sol_use_m = new double[12];

        private double[] _QW_sol_m = new double[12];
        private double[] _QH_sol_m = new double[12];

        /// <summary>
        /// Recoverable losses per month; m_AB_Init replaces it with a fresh zeroed array before
        /// each run.
        /// </summary>
        private double[] _Qsol_ls_rbl_m = new double[12];

        /// <summary>
        /// Heating and hot-water fractions of each month's total need, filled by B_Perform_PH_PW.
        /// The pair sums to 1, or both are 0 when the month has no need.
        /// </summary>
        protected double[] _PH = new double[12];
        protected double[] _PW = new double[12];

        /// <summary>
        /// Row 0 is space heating and row 1 is hot water; the column is the month.
        /// </summary>
        private double[,] _X = new double[2, 12];
        private double[,] _Y = new double[2, 12];
        private double[,] _Tdelta = new double[2, 12];
        public double cep_gaz
        {
            get { return _cep_gaz; }
            set { _cep_gaz = value; }
        }

        public double cep_elec
        {
            get { return _cep_elec; }
            set { _cep_elec = value; }
        }
        public double CO2_gaz
        {
            get { return _CO2_gaz; }
            set { _CO2_gaz = value; }
        }

        public double CO2_elec
        {
            get { return _CO2_elec; }
            set { _CO2_elec = value; }
        }
        private string _System_Name;
        public string System_Name
        {
            get { return _System_Name; }
            set { _System_Name = value; }
        }

        private CX_node _node;
        public CX_node Node
        {
            get { return _node; }
            set { _node = value; }
        }

        private bool _Solar_floor;
        public bool Solar_floor
        {
            get { return _Solar_floor; }
            set { _Solar_floor = value; }
        }

        public double[] Qd_n
        {
            get { return _Qd_n; }
            set { _Qd_n = value; }
        }

        private double _water_day_use;
        public double water_day_use
        {
            get { return _water_day_use; }
            set { _water_day_use = value; }
        }

        private int _mode;
        public int Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        private bool _add_10_distribution_losses;
        public bool add_10_distribution_losses
        {
            get { return _add_10_distribution_losses; }
            set { _add_10_distribution_losses = value; }
        }
        private int _method;
        public int method
        {
            get { return _method; }
            set { _method = value; }
        }
        private Solar_Climat _Climat = new Solar_Climat();
        
        private Solar_auxiliary _System_auxiliary = new Solar_auxiliary();
        
        private Solar_Tanks _Tanks = new Solar_Tanks();
        private Solar_Collector _collector = new Solar_Collector();
        
        public Solar_Tanks Solar_Tanks
        {
            get { return _Tanks; }
            set { _Tanks = value; }
        }
        public Solar_Climat Solar_Climat
        {
            get { return _Climat; }
            set { _Climat = value; }
        }

        public Solar_auxiliary Solar_auxiliary
        {
            get { return _System_auxiliary; }
        }
        public Solar_Collector Solar_Collector
        {
            get { return _collector; }
        }
        /// <summary>
        /// m_AB_Init resets this to the sum of the twelve monthly hot-water needs, so a value set
        /// beforehand does not survive a run.
        /// </summary>
        public double i_QW_sol_use_an
        {
            get { return _QW_sol_use_an; }
            set { _QW_sol_use_an = value; }
        }
        public double[] i_QH_sol_use_m
        {
            get { return _QH_sol_use_m; }
            set { _QH_sol_use_m = value; }
        }
        public double[] i_Qw_sol_use_m
        {
            get { return _QW_sol_use_m; }
            set { _QW_sol_use_m = value; }
        }
        /// <summary>
        /// Builds a new array on each call, so changing the returned array does not change the
        /// stored needs.
        /// </summary>
        public double[] i_QHW_sol_use_m
        {
            get
            {
                double[] a = new double[12];
                for (int i = 0; i < 12; i++)
                {
                    a[i] = _QW_sol_use_m[i] + _QH_sol_use_m[i];
                }
                return a;
            }
        }

        private double _QW_sol_use_an;
        private double _QW_sol_an;
        private double _Qsol_ls;
        public double o_Qsol_ls
        {
            get { return _Qsol_ls; }
            set { _Qsol_ls = value; }
        }

        private double _Qsol_ls_rbl;
        public double[] o_Qsol_ls_rbl_m
        {
            get { return _Qsol_ls_rbl_m; }
            set { _Qsol_ls_rbl_m = value; }
        }
        public double o_Qsol_ls_rbl
        {
            get { return _Qsol_ls_rbl; }
            set { _Qsol_ls_rbl = value; }
        }
        /// <summary>
        /// Under Method_B the getter sums the twelve monthly values and stores the sum in the field
        /// on every read. Under any other method it returns whatever A_perform_Qsol_an or the
        /// setter stored.
        /// </summary>
        public double o_QW_sol_an
        {
            get
            {
                if (method == (int)Method_choose.Method_B)
                {
                    _QW_sol_an = 0;
                    for (int i = 0; i < 12; i++)
                    {
                        _QW_sol_an += o_QW_sol_m[i];
                    }
                }
                return _QW_sol_an;
            }
            set { _QW_sol_an = value; }
        }
        public double[] o_QW_sol_m
        {
            get { return _QW_sol_m; }
            set { _QW_sol_m = value; }
        }
        public double[] o_QH_sol_m
        {
            get { return _QH_sol_m; }
            set { _QH_sol_m = value; }
        }
        /// <summary>
        /// In Water mode only the hot-water output is copied, so any heating output is left out of
        /// the total. Any other mode adds both, and the result is always a new array.
        /// </summary>
        public double[] o_QHW_sol_m
        {
            get
            {
                double[] a = new double[12];
                if (Mode == (int)ModeSolar.Water)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        a[i] = _QW_sol_m[i];
                    }
                }
                else
                {
                    for (int i = 0; i < 12; i++)
                    {
                        a[i] = _QW_sol_m[i] + _QH_sol_m[i];
                    }
                }
                return a;
            }
        }

        public double[,] Tdelta
        {
            get { return _Tdelta; }
            set { _Tdelta = value; }
        }

        public abstract void A_perform_Qsol_an();

        virtual public void A_init()
        {
            m_AB_Init();
        }

        virtual public void Method_A()
        {
            // A_perform_Qsol_an must set o_QW_sol_an, the solar share of i_QW_sol_use_an, before
            // the monthly split.
            // The monthly values must exist before losses are summed.
            A_init();
            A_perform_Qsol_an();
            A_perform_Qsol_m();
            // The auxiliary consumption gets the annual hot-water need, which m_AB_Init recomputed
            // during A_init.
            Solar_auxiliary.A_Consumption(Solar_Collector, Qd_n, i_QW_sol_use_an);
            AB_perform_Total_losses();
            AB_perform_Total_Recoverable_losses();
        }

        public void A_perform_Qsol_m()
        {
            // Calcul des valeurs mensuelles
            for (int i = 0; i < 12; i++)
            {
                _Climat.Month = i;
                // Each month gets the share Im·Tm/(Ian·Tan) of the annual solar value. If a
                // month's Im·Tm is 10% of Ian·Tan and _QW_sol_an is 1200, the month gets 120. The
                // result is then held between 0 and the annual need i_QW_sol_use_an.
                _QW_sol_m[i] = _collector.Im(_Climat.Month) * _Climat.Tm / (_collector.Ian * _Climat.Tan) * _QW_sol_an;
                if (_QW_sol_m[i] < 0)
                {
                    _QW_sol_m[i] = 0;
                }
                if (_QW_sol_m[i] > i_QW_sol_use_an)
                {
                    _QW_sol_m[i] = i_QW_sol_use_an;
                }
            }
        }

        virtual public void B_init()
        {
            m_AB_Init();
        }

        /// <summary>
        /// The order matters. Tanks pre-compute first, then the heating shares split collector area
        /// and tank volume, and Tdelta and the loop pre-calculation must exist before X is built. X
        /// and Y feed the monthly output, and auxiliary consumption and losses follow. Loss totals
        /// accumulate, so they rely on B_init having reset them.
        /// </summary>
        virtual  public void Method_B()
        {
            B_init();
            for (int i = 0; i < _Tanks.Count; i++)
            {
                _Tanks[i].B_Pre_calculate_X();
            }
            B_Perform_PH_PW();
            Solar_Collector.B_ratio_A(_PH);
            B_delta_temperature();
            Solar_Collector.Solar_Collector_loop.B_Pre_Perform_X(Solar_Collector.A_PHW);
            B_determination_X();
            B_determination_Y();
            B_perform_Qsol_m();
            Solar_auxiliary.B_Consumption(Solar_Collector);
            AB_perform_Total_losses();
            AB_perform_Total_Recoverable_losses();
          // This cap runs after the loss methods, so the tank losses were computed from the
          // uncapped monthly output. Only the upper bound is applied here; B_perform_Qsol_m
          // already raised negatives to 0.
          for (int i = 0; i < 12; i++)
        {
            if (_QH_sol_m[i] > _QH_sol_use_m[i])
            {
                _QH_sol_m[i] = _QH_sol_use_m[i];
            }
            if (_QW_sol_m[i] > _QW_sol_use_m[i])
            {
                _QW_sol_m[i] = _QW_sol_use_m[i];
            }
        }


        }


        /// <summary>
        /// Each month's output is f·need, with f = X1·Y + Y1·X + X2·Y² + Y2·X² + X3·Y³ + Y3·X³. X1
        /// to Y3 are fixed coefficients, and Solar_floor picks which set is used. Row 0 of _X/_Y
        /// gives heating and row 1 gives hot water. Example without a solar floor: Y=1 and X=0 give
        /// 1.029 − 0.245 + 0.0215 = 0.8055, and a need of 500 yields 402.75.
        /// </summary>
        public void B_perform_Qsol_m()
        {
            double X1, X2, Y1, Y2;

            if (Solar_floor)
            {
                X1 = 0.863;
                Y1 = -0.147;
                X2 = -0.263;
                Y2 = 0.008;
                double X3, Y3;
                X3 = 0.029;
                Y3 = 0.025;
                double Y;
                double X;
                for (int i = 0; i < 12; i++)
                {
                    Y = _Y[0, i];
                    X = _X[0, i];
                    _QH_sol_m[i] = (X1 * Y + Y1 * X + X2 * Math.Pow(Y, 2) + Y2 * Math.Pow(X, 2) + X3 * Math.Pow(Y, 3) + Y3 * Math.Pow(X, 3)) * _QH_sol_use_m[i];
                }
                for (int i = 0; i < 12; i++)
                {
                    Y = _Y[1, i];
                    X = _X[1, i];
                    _QW_sol_m[i] = (X1 * Y + Y1 * X + X2 * Math.Pow(Y, 2) + Y2 * Math.Pow(X, 2) + X3 * Math.Pow(Y, 3) + Y3 * Math.Pow(X, 3)) * _QW_sol_use_m[i];
                }
            }
            else
            {
                X1 = 1.029;
                Y1 = -0.065;
                X2 = -0.245;
                Y2 = 0.0018;
                double X3, Y3;
                X3 = 0.0215;
                Y3 = 0;
                double Y;
                double X;
                for (int i = 0; i < 12; i++)
                {
                    Y = _Y[0, i];
                    X = _X[0, i];
                    _QH_sol_m[i] = (X1 * Y + Y1 * X + X2 * Math.Pow(Y, 2) + Y2 * Math.Pow(X, 2) + X3 * Math.Pow(Y, 3) + Y3 * Math.Pow(X, 3)) * _QH_sol_use_m[i];
                }
                for (int i = 0; i < 12; i++)
                {
                    Y = _Y[1, i];
                    X = _X[1, i];
                    _QW_sol_m[i] = (X1 * Y + Y1 * X + X2 * Math.Pow(Y, 2) + Y2 * Math.Pow(X, 2) + X3 * Math.Pow(Y, 3) + Y3 * Math.Pow(X, 3)) * _QW_sol_use_m[i];
                }
            }
            // Negative results are raised to 0; the upper cap against the monthly need happens
            // later in Method_B.
            for (int i = 0; i < 12; i++)
            {
                if (_QH_sol_m[i] < 0)
                {
                    _QH_sol_m[i] = 0;
                }
                if (_QW_sol_m[i] < 0)
                {
                    _QW_sol_m[i] = 0;
                }
            }
        }


        /// <summary>
        /// X = A_PHW·U_loop·N_loop·Tdelta·Sum_fst·Tm / (need·1000), computed per use row. Sum_fst
        /// comes from the tanks, with index 0 for heating and 1 for water. This needs Tdelta from
        /// B_delta_temperature and the loop values from B_Pre_Perform_X to be computed first.
        /// </summary>
        public void B_determination_X()
        {
            {
                
                double[] Sum_fst;
                for (int i = 0; i < 12; i++)
                {
                    Solar_Climat.Month = i;
                    Sum_fst=Solar_Tanks.B_Sum_fst(Solar_Climat.Month, _collector.A);
                    // A month with zero need gets X = 0 instead of dividing by zero; a zero X
                    // feeds the correlation without adding anything.
                    if (i_QH_sol_use_m[i] != 0)
                    {
                        _X[0, i] = Solar_Collector.A_PHW[0, i] * Solar_Collector.Solar_Collector_loop.o_U_loop[0, i] * Solar_Collector.Solar_Collector_loop.o_N_loop[0, i] * Tdelta[0, i] * Sum_fst[0] * Solar_Climat.Tm / (i_QH_sol_use_m[i] * 1000);
                    }
                    else
                    {
                        _X[0, i] = 0;
                    }
                    if (i_Qw_sol_use_m[i] != 0)
                    {
                        _X[1, i] = Solar_Collector.A_PHW[1, i] * Solar_Collector.Solar_Collector_loop.o_U_loop[1, i] * Solar_Collector.Solar_Collector_loop.o_N_loop[1, i] * Tdelta[1, i] * Sum_fst[1] * Solar_Climat.Tm / (i_Qw_sol_use_m[i] * 1000);
                    }
                    else
                    {
                        _X[1, i] = 0;
                    }
                  
                }
            }
        }

        public void B_determination_Y()
        {
            // Fills o_Im_corr, which is read by month index in the loop below, so it must run
            // first.
            Solar_Collector.AB_Perform_Im_corr();
            for (int i = 0; i < 12; i++)
            {
                Solar_Climat.Month=i;
                if (i_QH_sol_use_m[i] != 0)
                {
                    // Y = A_PHW·N_loop·Im_corr·n0·Tm / (need·1000). A zero need again gives 0, and
                    // then B_perform_Qsol_m returns 0 for that month unless X is non-zero.
                    _Y[0, i] = Solar_Collector.A_PHW[0, i] * Solar_Collector.Solar_Collector_loop.o_N_loop[0, i] * Solar_Collector.o_Im_corr[i] * Solar_Collector.Solar_Collector_loop.o_n0 * Solar_Climat.Tm / (i_QH_sol_use_m[i] * 1000);
                }
                else
                {
                    _Y[0, i] = 0;
                }
                if (i_Qw_sol_use_m[i] != 0)
                {
                    _Y[1, i] = Solar_Collector.A_PHW[1, i] * Solar_Collector.Solar_Collector_loop.o_N_loop[1, i] * Solar_Collector.o_Im_corr[i] * Solar_Collector.Solar_Collector_loop.o_n0 * Solar_Climat.Tm / (i_Qw_sol_use_m[i] * 1000);
                }
                else
                {
                    _Y[1, i] = 0;
                }
            }
        }



        /// <summary>
        /// Row 0 is 100 minus the month's average outdoor temperature. Row 1 first forms 58.8 +
        /// 3.86·Tcw − 1.32·Te and then subtracts Te. For example, Tcw = 10 and Te = 5 give 90.8 − 5
        /// = 85.8 for row 1 and 95 for row 0.
        /// </summary>
        public void B_delta_temperature()
        {
            double t_delta_cha = 0;
            for (int i = 0; i < 12; i++)
            {
                Solar_Climat.Month = i;
                _Tdelta[0, i] = 100 - Solar_Climat.Te_avg_month;
            }
            for (int i = 0; i < 12; i++)
            {
                Solar_Climat.Month = i;
                t_delta_cha = 58.8 + 3.86 * Solar_Climat.Tcw - 1.32 * Solar_Climat.Te_avg_month;
                _Tdelta[1, i] = t_delta_cha - Solar_Climat.Te_avg_month;
            }
        }


        public void B_Perform_PH_PW()
        {
            
            for (int i = 0; i < 12; i++)
            {
                // A month with neither heating nor hot water need gives both shares 0.
                double need = _QH_sol_use_m[i] + _QW_sol_use_m[i];
                // For example, a heating need of 300 and a water need of 100 give PH = 0.75 and PW
                // = 0.25.
                _PH[i] = need == 0 ? 0 : _QH_sol_use_m[i] / need;
                _PW[i] = need == 0 ? 0 : _QW_sol_use_m[i] / need;
            }

            // The collector area and every tank volume are split using the heating fractions,
            // which must already be filled for all twelve months.
            Solar_Collector.B_ratio_A(_PH);
            for (int i = 0; i < _Tanks.Count; i++)
            {
                _Tanks[i].B_ratio_Volum(_PH);
            }
        }
    
        /// <summary>
        /// Orientation starts at 1 and is set to 0 only when the user orientation is 2, 3 or 4, the
        /// tilt lies between latitude − 20 and latitude + 5 inclusive, and there is no obstacle. At
        /// latitude 45, any tilt from 25 to 50 qualifies.
        /// </summary>
        private void m_AB_orientation_tilt()
        {
            Solar_Collector.Orientation = 1;
            if (Solar_Collector.User_orientation == 2 || Solar_Collector.User_orientation == 3 || Solar_Collector.User_orientation == 4)  //SSO SO OSO
            {
                if ((Solar_Climat.latitude - 20) <= Solar_Collector.User_tilt && Solar_Collector.User_tilt <= (Solar_Climat.latitude + 5) && Solar_Collector.User_obstacle == false)
                {
                    Solar_Collector.Orientation = 0;
                }
            }
        }
    
        /// <summary>
        /// Resets the loss totals, then initialises the climate and then the collector from that
        /// climate. Orientation is set after Solar_Collector.AB_init, so the computed value is the
        /// one in force afterwards. Both Method A and Method B start here.
        /// </summary>
        public void m_AB_Init()
        {
            _Qsol_ls = 0;
            _Qsol_ls_rbl = 0;
            _Qsol_ls_rbl_m = new double[12];
            _Climat.AB_init();
            Solar_Collector.AB_init(_Climat);
            m_AB_orientation_tilt();
            if (Wcalculated)
            {
                _water_start = _Climat.Tcw;
                // The temperature rise is computed once from Tw − Tcw, so the months differ only
                // through Tm.
                double t_elevation = _Climat.Tw - _water_start;
                for (int i = 0; i < 12; i++)
                {
                    _Climat.Month = i;
                    // Uses 4180 J/(kg·K) for water and 3.6·10⁶ J per kWh. For example,
                    // water_day_use = 100 with a rise of 45 gives 5.225. With Tm = 744 the month
                    // gets 5.225·744/24 = 161.975, which rounds to 162, or about 178 with the
                    // extra 10%.
                    i_Qw_sol_use_m[i] = _water_day_use * 4180 * t_elevation / (3.6 * Math.Pow(10, 6));
                    if (_add_10_distribution_losses == true)
                        i_Qw_sol_use_m[i] = 1.1 * i_Qw_sol_use_m[i] * _Climat.Tm / 24;
                    else
                        i_Qw_sol_use_m[i] = 1.0 * i_Qw_sol_use_m[i] * _Climat.Tm / 24;
                    // Math.Round with no mode rounds halves to the even neighbour. The values are
                    // written into the array held by i_Qw_sol_use_m, so anyone who passed in that
                    // array sees them change.
                    i_Qw_sol_use_m[i] = Math.Round(i_Qw_sol_use_m[i], 0);
                }
            }
            // The annual total is rebuilt from the monthly values whether they were just computed
            // or loaded.
            i_QW_sol_use_an = 0;
            for (int i = 0; i < 12; i++)
            {
                i_QW_sol_use_an = i_QW_sol_use_an + i_Qw_sol_use_m[i];
            }
        }

        /// <summary>
        /// Adds to the running total and never clears it, so a second call without m_AB_Init counts
        /// the same losses twice.
        /// </summary>
        public void AB_perform_Total_losses_monthly(double[] Qwh_ls_m)
        {
            for (int i = 0; i < 12; i++)
            {
                _Qsol_ls += Qwh_ls_m[i];
            }
        }

        public virtual void AB_perform_Total_losses()
        {
            for (int i = 0; i < _Tanks.Count; i++)
            {
                // Each tank works out its own storage losses from the current monthly output and
                // need arrays. Its water and heating losses are then both added to _Qsol_ls.
                _Tanks[i].AB_perform_Storage_tank_losses_monthly(_QW_sol_m, _QW_sol_use_m, _QH_sol_m, _QH_sol_use_m, _Climat);
                AB_perform_Total_losses_monthly(_Tanks[i].o_Qw_sol_st_ls_m);
                AB_perform_Total_losses_monthly(_Tanks[i].o_Qh_sol_st_ls_m);
            }
        }

        /// <summary>
        /// Each value is added to the annual total and to the matching month, so the two stay
        /// consistent for input that comes through here.
        /// </summary>
        public void AB_perform_Total_Recoverable_losses_monthly(double[] Q_ls_rbl_m)
        {
            for (int i = 0; i < 12; i++)
            {
                _Qsol_ls_rbl +=Q_ls_rbl_m[i];
                _Qsol_ls_rbl_m[i] += Q_ls_rbl_m[i];
            }
        }

        public virtual void AB_perform_Total_Recoverable_losses()
        {
            for (int i = 0; i < _Tanks.Count; i++)
            {
                _Tanks[i].AB_perform_Recoverable_part_of_solar_thermal_monthly(_Climat);
                AB_perform_Total_Recoverable_losses_monthly(_Tanks[i].o_QH_sol_ls_rbl_m);
            }
            // Under Method A the auxiliary returns a single number that goes only into the annual
            // total, so the monthly array keeps just the tank parts. Other methods add twelve
            // monthly values to both.
            if (method == (int)Method_choose.Method_A)
            {
                _Qsol_ls_rbl += _System_auxiliary.A_Recoverable_Losses(_method, _Climat);
            }
            else
            {
                AB_perform_Total_Recoverable_losses_monthly(_System_auxiliary.B_Recoverable_Losses(_method, _Climat));
            }
        }

        /// <summary>
        /// Appends a default tank, and every per-tank loop in this class will then include it.
        /// </summary>
        public virtual void Add_tank(string aname)
        {
            _Tanks.Add(new Solar_Tank());
        }

        #region XMLfichier

        /// <summary>
        /// Appends children to the existing _node, so Node must be set by its setter or by a
        /// FromXML call beforehand. The B layout also stores the heating needs and Solar_floor.
        /// </summary>
        virtual public CX_node B_ToXml()
        {
            _node.Nodes.Add(new CX_node("Method", method.ToString()));
            _node.Nodes.Add(new CX_node("Qw_sol_use_m", Matrix.TDoubletoString(i_Qw_sol_use_m)));
            _node.Nodes.Add(new CX_node("QH_sol_use_m", Matrix.TDoubletoString(i_QH_sol_use_m)));
            _node.Nodes.Add(new CX_node("Solar_floor", Solar_floor.ToString()));
            // The comma is replaced so the decimal separator is written as a point whatever the
            // current culture.
            _node.Nodes.Add(new CX_node("water_day_use", _water_day_use.ToString().Replace(",", ".")));
            _node.Nodes.Add(new CX_node("System_Name", _System_Name));
            _node.Nodes.Add(new CX_node("mode", _mode.ToString()));
            _node.Nodes.Add(new CX_node("add_10_distribution_losses", _add_10_distribution_losses.ToString()));
            _node.Nodes.Add(new CX_node("Calculated_use",Wcalculated.ToString()));

            _node.Nodes.Add(new CX_node("cep_gaz", _cep_gaz.ToString()));
            _node.Nodes.Add(new CX_node("cep_elec", _cep_elec.ToString()));
            _node.Nodes.Add(new CX_node("CO2_gaz", _CO2_gaz.ToString()));
            _node.Nodes.Add(new CX_node("CO2_elec", _CO2_elec.ToString()));            
            _node.Nodes.Add(_Climat.AB_ToXml());
            _node.Nodes.Add(_collector.B_ToXml());
            for (int i = 0; i < _Tanks.Count; i++)
            {
                _node.Nodes.Add(_Tanks[i].B_ToXml());
            }
            _node.Nodes.Add(_System_auxiliary.B_ToXml());
            return _node;

        }

        /// <summary>
        /// Reads the fields by fixed tag name. Any missing tag makes Fieldnode's result govern what
        /// happens. Energy and CO2 factors keep their current values when the stored text is empty.
        /// </summary>
        virtual public void B_FromXML(CX_node node)
        {
            _node = node;
            method = Convert.ToInt32(_node.Fieldnode("Method").Value);
            i_Qw_sol_use_m = Matrix.StringtoTDouble(_node.Fieldnode("Qw_sol_use_m").Value);
            i_QH_sol_use_m = Matrix.StringtoTDouble(_node.Fieldnode("QH_sol_use_m").Value);
            Solar_floor = Convert.ToBoolean(_node.Fieldnode("Solar_floor").Value);
            water_day_use = CS_Convert.stringtodouble(_node.Fieldnode("water_day_use").Value);
            _System_Name = _node.Fieldnode("System_Name").Value;
            _mode = Convert.ToInt32(_node.Fieldnode("mode").Value);
            _add_10_distribution_losses = Convert.ToBoolean(_node.Fieldnode("add_10_distribution_losses").Value);
          
            Wcalculated = Convert.ToBoolean(_node.Fieldnode("Calculated_use").Value);
            if (_node.Fieldnode("cep_gaz").Value != "")
            {
                _cep_gaz = CS_Convert.stringtodouble(_node.Fieldnode("cep_gaz").Value);
            }
            if(_node.Fieldnode("cep_elec").Value !="")
            {
                _cep_elec = CS_Convert.stringtodouble(_node.Fieldnode("cep_elec").Value);
            }
            if (_node.Fieldnode("CO2_gaz").Value != "")
            {
                _CO2_gaz = CS_Convert.stringtodouble(_node.Fieldnode("CO2_gaz").Value);
            }
            if (_node.Fieldnode("CO2_elec").Value != "")
            {
                _CO2_elec = CS_Convert.stringtodouble(_node.Fieldnode("CO2_elec").Value);
            }
            _collector.B_FromXML(_node.Fieldnode("COLLECTOR"));
            _Climat.AB_FromXML(_node.Fieldnode("CLIMAT"));
            _System_auxiliary.B_FromXML(_node.Fieldnode("AUXILIARY"));
            // Each TANK child becomes a new tank appended to _Tanks. The list is not cleared here,
            // so loading into an object that already has tanks adds to them.
            CX_nodes n = _node.Fieldsnodes("TANK");
            for (int i = 0; i < n.Count; i++)
            {
                _Tanks.Add(new Solar_Tank());
                _Tanks[_Tanks.Count - 1].B_FromXML(n[i]);
            }
        }

        /// <summary>
        /// The A layout stores Qd_n under two tags instead of the heating needs and Solar_floor,
        /// and it asks each part for its A form.
        /// </summary>
        virtual public CX_node A_ToXml()
        {
            _node.Nodes.Add(new CX_node("Method", method.ToString()));
            _node.Nodes.Add(new CX_node("Qw_sol_use_m", Matrix.TDoubletoString(i_Qw_sol_use_m)));
            _node.Nodes.Add(new CX_node("Qd_n[i-1]", Qd_n[0].ToString().Replace(",", ".")));
            _node.Nodes.Add(new CX_node("Qd_n[i+1]", Qd_n[1].ToString().Replace(",", ".")));
            _node.Nodes.Add(new CX_node("water_day_use", water_day_use.ToString().Replace(",", ".")));
            _node.Nodes.Add(new CX_node("System_Name", _System_Name));
            _node.Nodes.Add(new CX_node("mode", _mode.ToString()));
            _node.Nodes.Add(new CX_node("add_10_distribution_losses", _add_10_distribution_losses.ToString()));
            _node.Nodes.Add(new CX_node("Calculated_use",Wcalculated.ToString()));
            _node.Nodes.Add(new CX_node("cep_gaz", _cep_gaz.ToString()));
            _node.Nodes.Add(new CX_node("cep_elec", _cep_elec.ToString()));
            _node.Nodes.Add(new CX_node("CO2_gaz", _CO2_gaz.ToString()));
            _node.Nodes.Add(new CX_node("CO2_elec", _CO2_elec.ToString()));
            _node.Nodes.Add(_Climat.AB_ToXml());
            _node.Nodes.Add(_collector.A_ToXml());
            for (int i = 0; i < _Tanks.Count; i++)
            {
                _node.Nodes.Add(_Tanks[i].A_ToXml());
            }
            _node.Nodes.Add(_System_auxiliary.A_ToXml());
            return _node;
        }

        /// <summary>
        /// Unlike B_FromXML, this always converts the four factors, so the stored text must hold a
        /// number. Qd_n is filled in place in the array it currently refers to.
        /// </summary>
        virtual public void A_FromXML(CX_node node)
        {
            _node = node;
            method = Convert.ToInt32(_node.Fieldnode("Method").Value);
            i_Qw_sol_use_m = Matrix.StringtoTDouble(_node.Fieldnode("Qw_sol_use_m").Value);
            Qd_n[0] = CS_Convert.stringtodouble(_node.Fieldnode("Qd_n[i-1]").Value);
            Qd_n[1] = CS_Convert.stringtodouble(_node.Fieldnode("Qd_n[i+1]").Value);
            water_day_use = CS_Convert.stringtodouble(_node.Fieldnode("water_day_use").Value);
            _System_Name = _node.Fieldnode("System_Name").Value;
            _mode = Convert.ToInt32(_node.Fieldnode("mode").Value);
            _add_10_distribution_losses = Convert.ToBoolean(_node.Fieldnode("add_10_distribution_losses").Value);
            Wcalculated = Convert.ToBoolean(_node.Fieldnode("Calculated_use").Value);
            _cep_gaz = CS_Convert.stringtodouble(_node.Fieldnode("cep_gaz").Value);
            _cep_elec = CS_Convert.stringtodouble(_node.Fieldnode("cep_elec").Value);
            _CO2_gaz = CS_Convert.stringtodouble(_node.Fieldnode("CO2_gaz").Value);
            _CO2_elec = CS_Convert.stringtodouble(_node.Fieldnode("CO2_elec").Value);
            _Climat.AB_FromXML(_node.Fieldnode("CLIMAT"));
            _collector.A_FromXML(_node.Fieldnode("COLLECTOR"));
            _System_auxiliary.A_FromXML(_node.Fieldnode("AUXILIARY"));
            CX_nodes n = _node.Fieldsnodes("TANK");
            for (int i = 0; i < n.Count; i++)
            {
                _Tanks.Add(new Solar_Tank());
                _Tanks[_Tanks.Count - 1].A_FromXML(n[i]);
            }
        }
        #endregion

    }
}
