/*
 * Main reads the single argument into a CX_doc and passes its node to B_FromXML. The arrays
 * o_QW_sol_m and o_QH_sol_m are read only after Method_B has run, twelve values each, into a table
 * whose To_HTM text is written to standard output.
 */
using System;
using CX_XML;
using Garterel;
using STS;

namespace SolarExample
{
    // Loads a solar system saved in B form, runs method B and prints its monthly
    // contributions as an HTML table.
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly one argument is required: any other count prints the usage line and exits
            // with code 1, while a completed run returns 0.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: SolarExample.exe <system saved in B form>.xml");
                return 1;
            }
            CX_doc doc = new CX_doc();
            doc.ReadXml(args[0]);
            Solar_only system = new Solar_only();
            system.B_FromXML(doc.node);
            system.Method_B();

            string[] months = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
            // Row 0 holds the titles and rows 1 to 12 hold the months, so row i reads month index
            // i - 1; for example, row 1 shows Jan from element 0.
            CH_tableau table = new CH_tableau(13, 3);
            string[] titles = { "Month", "Hot water (kWh)", "Heating (kWh)" };
            for (int i = 0; i < 13; i++)
            {
                CH_ligne row = (CH_ligne)table.Ligne[i];
                string[] cells = i == 0 ? titles : new[] { months[i - 1], system.o_QW_sol_m[i - 1].ToString("0.0"), system.o_QH_sol_m[i - 1].ToString("0.0") };
                for (int j = 0; j < 3; j++)
                {
                    CH_colonne cell = (CH_colonne)row.Colonne[j];
                    cell.Titre = i == 0;
                    cell.objetHTM.Add(new CH_label(cells[j]));
                }
            }
            Console.WriteLine(table.To_HTM());
            return 0;
        }
    }
}
