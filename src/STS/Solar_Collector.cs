/*
 * Turns the monthly irradiation of a Solar_Climat into corrected monthly values, and splits the
 * collector area month by month. AB_init keeps a reference to the climate's irradiation array. Im
 * and A_Get_Distribution_Im compute the corrected array on first use through AB_Perform_Im_corr,
 * which sets the incidence angle modifier first and then scales each month by an orientation
 * factor and that modifier. B_ratio_A fills A_PHW from a monthly fraction. Two XML pairs save and
 * restore settings: the A pair holds only orientation, incidence and user fields, and the B pair
 * adds area and loop parameters.
 */
using System;
using Bibli;

namespace STS
{
    /// <summary>
    /// Solar_Collector is a class for storing and calculating solar collector system data for Solar Thermal Systems.
    /// </summary>
    public class Solar_Collector
    {
        #region private attribute

        //local variable
        bool _User_obstacle;
        string _name;
        /// <summary>
        /// Points at the climate's own array after AB_init, not a copy, so it must be set before
        /// AB_Perform_Im_corr runs, or indexing it throws.
        /// </summary>
        double[] _Im;
        int _orientation;
        int _incidence;

        /// <summary>
        /// Defaults stay until a setter or an XML load changes them; AB_Perform_Im_corr is driven
        /// by _orientation and _incidence, not by these user fields.
        /// </summary>
        int _User_orientation = 3;
        int _User_tilt = 45;
        double[] _Im_corr = new double[12];
        /// <summary>
        /// Stays false until the first Im or A_Get_Distribution_Im call. After that the cached
        /// _Im_corr is returned as is, even if _orientation, _incidence or the climate data change.
        /// Calling AB_Perform_Im_corr directly refreshes the values but does not touch this flag.
        /// </summary>
        bool _init;
        /// <summary>
        /// Written only by AB_Perform_IAM, which AB_Perform_Im_corr calls before using it.
        /// </summary>
        double _IAM;
        /// <summary>
        /// Collector area; it scales both rows of _A_PHW when B_ratio_A runs.
        /// </summary>
        double _A = 2.0;
        /// <summary>
        /// Row 0 and row 1 share the area for each of 12 months; their sum is always _A for that
        /// month.
        /// </summary>
        double[,] _A_PHW = new double[2,12];
        /// <summary>
        /// Created with the collector. B_ToXml and B_FromXML read and write its fields through the
        /// Solar_Collector_loop property, so a replaced loop object is the one serialized.
        /// </summary>
        Solar_Collector_loop _Solar_Collector_loop=new Solar_Collector_loop();
        
        #endregion

        #region constructeur
        /// <summary>
        /// Solar_Collector initialise an Instance of the Solar_Collector Class, and create one solar loop accociated with this.
        /// </summary>
        public Solar_Collector()
        {
        
        }
    
        #endregion

        #region accesseurs
        /// <summary>
        /// accessor for o_Imcorr
        /// </summary>
        public double[] o_Im_corr
        {
            // AB_Perform_Im_corr writes into this array element by element, so an array set here
            // is overwritten on the next computation. It needs at least 12 entries.
            set{_Im_corr=value;}
            get{return _Im_corr;}
        }
        /// <summary>
        /// accessor for A_PHW
        /// </summary>
        public double[,] A_PHW
        {
            set{_A_PHW=value;}
            get{return _A_PHW;}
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
        /// accessor for User_orientation
        /// </summary>
        public int User_orientation
        {
            set{_User_orientation=value;}
            get{return _User_orientation;}
        }
        /// <summary>
        /// accessor for _User_obstacle
        /// </summary>
        public bool User_obstacle
        {
            set{_User_obstacle=value;}
            get{return _User_obstacle;}
        }
        /// <summary>
        /// accessor for User_tilt
        /// </summary>
        public int User_tilt
        {
            set{_User_tilt=value;}
            get{return _User_tilt;}
        }

        /// <summary>
        /// accessor for A
        /// </summary>
        public double A
        {
            set{_A=value;}
            get{return _A;}
        }
        /// <summary>
        /// accessor for incidence
        /// </summary>
        public int incidence
        {
            set{_incidence=value;}
            get{return _incidence;}
        }
        /// <summary>
        /// accessor for orientation
        /// </summary>
        public int Orientation
        {
            set{_orientation=value;}
            get{return _orientation;}
        }

        /// <summary>
        /// accessor for Solar_Collector_loop
        /// </summary>
        public Solar_Collector_loop Solar_Collector_loop
        {
            set{_Solar_Collector_loop=value;}
            get{return _Solar_Collector_loop;}
        }
    
        #endregion

        #region methode
        /// <summary>
        /// AB_init
        /// </summary>
        public void  AB_init(Solar_Climat clim)
        {
            _Im=clim.U_Im;
        }
        /// <summary>
        /// annual average of the corrected monthly irradiation
        /// </summary>
        public double Ian
        {
            // Reads _Im_corr as it stands, without the lazy computation, so it returns 0 until Im,
            // A_Get_Distribution_Im or AB_Perform_Im_corr has filled the array. Twelve months of
            // 100 give 100.
            get
            {
                double a =0;
                for (int i=0;i<12;i++)
                    a+=_Im_corr[i];
                a/=12.0;
                return a;
            }
        }
        /// <summary>
        /// get monthly irradiation 
        /// </summary>
        public double Im(int IdMonth)
        {
            // Lazy first computation; IdMonth indexes 0 to 11 directly.
            if (!_init)
            {
                AB_Perform_Im_corr();
                _init=true;
            }
            return _Im_corr[IdMonth];
        }
        /// <summary>
        /// ratio for monthly irradiation  
        /// </summary>
        public double A_Get_Distribution_Im(int month)
        {
            if (!_init)
            {
                AB_Perform_Im_corr();
                _init=true;
            }
            // im refers to the cached array itself. The per-month share comes from whatever
            // Statistique.m_Pondere returns for it.
            double[] im=_Im_corr;
            im=Statistique.m_Pondere(im);
            return im[month];
        }
    
        /// <summary>
        /// AB_Perform_IAM : This method performs the calculation of the Incidence Angle Modifier to apply 
        /// to the incident irradiation before collector conversion.
        /// </summary>
        public void AB_Perform_IAM()
        {
            // Reset first so that an unknown incidence code leaves 0, which zeroes every corrected
            // month downstream.
            _IAM=0;
            switch (_incidence)
            {
                case (int)Collector_Incidence.evacuated_tubular_with_circular_absorber:
                    _IAM=1;
                    return;
                case (int)Collector_Incidence.evacuated_tubular_with_flat_absorber:
                    _IAM=0.97;
                    return;
                case (int)Collector_Incidence.flat_plate_gazed:
                    _IAM=0.94;
                    return;
                case (int)Collector_Incidence.unglazed:
                    _IAM =1;
                    return;
                default:
                    _IAM=0;
                    return;
            }


        }
        /// <summary>
        /// AB_Perform_Im_corr : Performs the corrected monthly irradiation from the orientation and the IAM.
        /// </summary>
        public void AB_Perform_Im_corr()
        {
            AB_Perform_IAM();
            // Stays 0 for any code other than 0, 1 or 2, just as for code 2, so all months become
            // 0.
            double orientation=0;
            switch (_orientation)//0=optimale, 1=est/ouest, 2=nord
            {
                case 0:
                    orientation =1;
                break;
                case 1:
                    orientation =0.80;
                break;
                case 2:
                    orientation =0;
                break;
            
            }
            // For example, a glazed flat plate (0.94) at code 0 turns 120 into 120 × 1 × 0.94 =
            // 112.8, and at code 1 into 120 × 0.8 × 0.94 = 90.24.
            for (int i=0;i<12;i++)
                _Im_corr[i]=_Im[i]*orientation*_IAM;
        }
        /// <summary>
        /// B_ratio_A init A_PHW 
        /// </summary>
        public void  B_ratio_A(double[] PH)
        {
            // PH needs 12 monthly fractions. With A = 2 and PH[i] = 0.3, row 0 gets 0.6 and row 1
            // gets 1.4. A fraction outside 0 to 1 makes one row negative.
            for (int i=0;i<12;i++)
            {
                _A_PHW[0,i]=_A*PH[i];
                _A_PHW[1,i]=_A*(1.0-PH[i]) ;
            }
        }


        #endregion

        #region Xml
        /// <summary>
        /// A_ToXml
        /// </summary>
        public CX_XML.CX_node A_ToXml()
        {
            // Writes the fixed text "COLLECTOR" as name, not _name, so A_FromXML sets Name to that
            // text.
            CX_XML.CX_node node = new CX_XML.CX_node("COLLECTOR");
            node.Nodes.Add(new CX_XML.CX_node("name", "COLLECTOR"));

            // No area or loop data is written, so the A pair round-trips only these five settings.
            node.Nodes.Add(new CX_XML.CX_node("Orientation",Orientation.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("Incidence",incidence.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("User_tilt",_User_tilt.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("User_orientation",User_orientation.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("User_obstacle",User_obstacle.ToString()));

            return node;
  
        }

        /// <summary>
        /// A_FromXML
        /// </summary>
        /// <param name="node"></param>
        public void A_FromXML(CX_XML.CX_node node)
        {
            // Reads back just the fields A_ToXml writes; A, the loop and the irradiation caches
            // keep their current values.
            Name=node.Fieldnode("name").Value;
            this.Orientation=Convert.ToInt32(node.Fieldnode("Orientation").Value);
            this.incidence=Convert.ToInt32(node.Fieldnode("Incidence").Value);
            this._User_tilt=Convert.ToInt32(node.Fieldnode("User_tilt").Value);
            this.User_orientation=Convert.ToInt32(node.Fieldnode("User_orientation").Value);
            this.User_obstacle=Convert.ToBoolean(node.Fieldnode("User_obstacle").Value);
        }
        /// <summary>
        /// B_ToXml
        /// </summary>
        /// <returns></returns>
        public CX_XML.CX_node B_ToXml()
        {
            CX_XML.CX_node node = new CX_XML.CX_node("COLLECTOR");
            // Unlike A_ToXml, the stored name is the collector's own _name.
            node.Nodes.Add(new CX_XML.CX_node("name", _name));

            node.Nodes.Add(new CX_XML.CX_node("Orientation",Orientation.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("Incidence",incidence.ToString()));
            // Commas become points so the number is written with a point decimal whatever the
            // current culture; the reader parses it with CS_Convert.stringtodouble.
            node.Nodes.Add(new CX_XML.CX_node("A",A.ToString().Replace(",",".")));
           
   
            // Loop parameters are stored flat under the collector node rather than in a child node
            // of their own.
            node.Nodes.Add(new CX_XML.CX_node("Userdata_a1_a2",Solar_Collector_loop.Userdata_a1_a2.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("a1",Solar_Collector_loop.a1.ToString().Replace(",",".")));
            node.Nodes.Add(new CX_XML.CX_node("a2",Solar_Collector_loop.a2.ToString().Replace(",",".")));
         
            node.Nodes.Add(new CX_XML.CX_node("Type_a1_a2",Solar_Collector_loop.Type_a1_a2.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("Calculate_u_loop_pipe",Solar_Collector_loop.Calculate_u_loop_pipe.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("Calculate_N_loop",Solar_Collector_loop.Calculate_N_loop.ToString()));

            node.Nodes.Add(new CX_XML.CX_node("N_loop",Solar_Collector_loop.N_loop.ToString().Replace(",",".")));
            node.Nodes.Add(new CX_XML.CX_node("Ust_hx",Solar_Collector_loop.Ust_hx.ToString().Replace(",",".")));
            node.Nodes.Add(new CX_XML.CX_node("Userdata_n0",Solar_Collector_loop.Userdata_n0.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("o_n0",Solar_Collector_loop.o_n0.ToString().Replace(",",".")));
            node.Nodes.Add(new CX_XML.CX_node("User_tilt",_User_tilt.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("User_orientation",User_orientation.ToString()));
            node.Nodes.Add(new CX_XML.CX_node("User_obstacle",User_obstacle.ToString()));

            return node;
  
        }
        /// <summary>
        /// B_FromXML
        /// </summary>
        /// <param name="node"></param>
        public void B_FromXML(CX_XML.CX_node node)
        {
            // Mirrors B_ToXml field for field; each value goes through the public setters or
            // straight to _User_tilt.
            Name=node.Fieldnode("name").Value;

          
            this.Orientation=Convert.ToInt32(node.Fieldnode("Orientation").Value);
            this.incidence=Convert.ToInt32(node.Fieldnode("Incidence").Value);   
            // Setting A does not refresh _A_PHW; B_ratio_A has to run again for the new area to
            // show there.
            this.A=CS_Convert.stringtodouble(node.Fieldnode("A").Value);
         
   
            this.Solar_Collector_loop.Userdata_a1_a2=Convert.ToBoolean(node.Fieldnode("Userdata_a1_a2").Value);
            this.Solar_Collector_loop.a1=CS_Convert.stringtodouble(node.Fieldnode("a1").Value);
            this.Solar_Collector_loop.a2=CS_Convert.stringtodouble(node.Fieldnode("a2").Value);
           
            this.Solar_Collector_loop.Type_a1_a2=Convert.ToInt32(node.Fieldnode("Type_a1_a2").Value);
            this.Solar_Collector_loop.Calculate_u_loop_pipe=Convert.ToBoolean(node.Fieldnode("Calculate_u_loop_pipe").Value);
            this.Solar_Collector_loop.Calculate_N_loop=Convert.ToBoolean(node.Fieldnode("Calculate_N_loop").Value);

     
            // The loop fields are filled one at a time after the collector fields, on the existing
            // loop object rather than a new one.
            this.Solar_Collector_loop.N_loop=CS_Convert.stringtodouble(node.Fieldnode("N_loop").Value);
            this.Solar_Collector_loop.Ust_hx=CS_Convert.stringtodouble(node.Fieldnode("Ust_hx").Value);
            this.Solar_Collector_loop.Userdata_n0=Convert.ToBoolean(node.Fieldnode("Userdata_n0").Value);
            this.Solar_Collector_loop.o_n0=CS_Convert.stringtodouble(node.Fieldnode("o_n0").Value);
            this._User_tilt=Convert.ToInt32(node.Fieldnode("User_tilt").Value);
            this.User_orientation=Convert.ToInt32(node.Fieldnode("User_orientation").Value);
            this.User_obstacle=Convert.ToBoolean(node.Fieldnode("User_obstacle").Value);
        }

        #endregion

    }
}
