/*
 * Holds Solar_Tank objects as a typed list with lookup by position or by case-insensitive name,
 * and totals two per-tank values for a month. B_Sum_fst has each tank compute its values before
 * reading its o_fst array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bibli;
using System.Collections;


namespace STS
{
    public class Solar_Tanks : CollectionBase    
    {

        public Solar_Tank this[int index]
        {
            get { return (Solar_Tank)List[index]; }

        }
        /// <summary>
        /// Returns null instead of throwing when no tank has the given name.
        /// </summary>
        public Solar_Tank this[string index]
        {
            get
            {
                int i = GetByName(index);
                if (i > -1) { return (Solar_Tank)List[i]; }
                else return null;
            }

        }

        public void Add(Solar_Tank tank)
        {
            List.Add(tank);
        }

        public void Remove(int index)
        {
            // Check to see if there is a tank at the supplied index.
            if (index < Count & index > -1)
            {
                List.RemoveAt(index);
            }
        }

        /// <summary>
        /// Returns the index of the first matching tank, or -1 when none matches or the list is
        /// empty.
        /// </summary>
        public int GetByName(string name)
        {
            int i = 0;
            int j = -1;
            if (List.Count > 0)
            {
                // The loop stops at the first match, so with duplicate names the lowest index
                // wins. A null name or tank Name throws.
                while (j == -1 & i < List.Count)
                {
                    if (((Solar_Tank)List[i]).Name.ToLower() == name.ToLower())
                    {
                        j = i;
                    }
                    i++;
                }
            }
            return j;

        }
        /// <summary>
        /// Each tank refills o_fst for this month and area before it is read; tanks with o_fst
        /// {1,2} and {3,4} give {4,6}, and an empty list gives {0,0}.
        /// </summary>
        public double[] B_Sum_fst(int month, double area)
        {
            double[] o_fsst=new double[2];

            for (int i = 0; i < List.Count; i++)
            {
                ((Solar_Tank)List[i]).B_perform_storage_tank_coeff(month, area);
                o_fsst[0] += ((Solar_Tank)List[i]).o_fst[0];
                o_fsst[1] += ((Solar_Tank)List[i]).o_fst[1];

            }
            
            return o_fsst;
        }
    }
}
