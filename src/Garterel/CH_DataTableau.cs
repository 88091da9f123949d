/*
 * Builds an HTML table from the first DataTable of a DataSet. CreateTable first sorts the table's
 * default view and drops columns marked -1 in DataCol, then sizes the table (one title row plus
 * one row per data row), fills the title row with column names, and fills each data cell with a
 * control chosen by that column's kind. Head supplies the CSS classes that the rows and mouse
 * handlers refer to. To_HTM renders the built table, so it needs CreateTable to have run first.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Garterel
{
  public class CH_DataTableau : CH_I_HTM
    {  
        //Tableau
        public  int[] DataCol;
        public CH_tableau tabe;
       /// <summary>
       /// Index, in the original column order, of the column sorted ascending; the sort is set
       /// before any column is dropped.
       /// </summary>
       public  int idSort;
        private DataSet mds;
        private DataView dv;
       
         
        //taille du tableau
       public CH_DataTableau(DataSet ds)
        {
           mds=ds;
           

        }

        private void tableau_dimension()
        {
            // One row for the titles, then one for each data row.
            tabe = new CH_tableau(mds.Tables[0].Rows.Count + 1, mds.Tables[0].Columns.Count);
            tabe.csclass = "'Table'";
            tabe.border = "0";
            
        }

        public enum Typecol
        {
            texte,image,lien,checkbox,mail,bouton
        }
      //configuration titre
        private void tableau_titre()
        {

            CH_ligne lt = (CH_ligne)tabe.Ligne[0];
            lt.csclass = "'tabtitre'";

            for (int C = 0; C < lt.Colonne.Count; C++)
            {
                CH_colonne ct = (CH_colonne)lt.Colonne[C];

                // Title cell C takes the name of table column C, so cell positions map one-to-one
                // to the remaining columns.
                ct.objetHTM.Add(new CH_label(mds.Tables[0].Columns[C].ColumnName));
                
         }
        
        }

         private void tableau_sort(int id)
        {
            // DefaultView belongs to the caller's table, so the sort and the column removal below
            // change that DataSet itself.
            dv = mds.Tables[0].DefaultView;

            dv.Sort = mds.Tables[0].Columns[id].ColumnName + " ASC";

            // k is the position in the shrinking column list: removing a column shifts the next
            // one into slot k, so k only advances on kept columns. E.g. DataCol {0,-1,2} removes
            // column 1 and leaves DataCol {0,2}.
            for (int j = 0, k = 0; DataCol != null && j < DataCol.Length; j++)
            {
                if (DataCol[j] == -1)
                {
                    dv.Table.Columns.Remove(dv.Table.Columns[k]);
                }
                else k++;
            }
            // The remaining columns keep their kinds, in their order.
            if (DataCol != null) DataCol = Array.FindAll(DataCol, kind => kind != -1);
              
        }

        //creation du tableau

        public void CreateTable()
        {
            
            //Event Souris
            CH_JAVA_SOURIS eventsouris = new CH_JAVA_SOURIS();
            // One handler set is shared by every data row; the click class lasts only until the
            // pointer leaves, when onmouseout restores tabnormal.
            eventsouris.onmouseout = "this.className='tabnormal'";
            eventsouris.onmouseover = "this.className='tabover'";
            eventsouris.onclick = "this.className='tabselect'";

            //Tableau titre
            tableau_sort(idSort);
            // Sizing must follow the removal in tableau_sort, or dropped columns would still get
            // cells.
            tableau_dimension();
            tableau_titre();


            //configuration
            for (int i = 1; i < tabe.Ligne.Count; i++)
            {
                // Row i shows view row i - 1 because row 0 holds the titles; the view is in sorted
                // order.
                CH_ligne l = (CH_ligne)tabe.Ligne[i];

                l.csclass = "tabnormal";
                l.EVEN_SOURIS = eventsouris;

                for (int j = 0; j < l.Colonne.Count; j++)
                {
                    CH_colonne c = (CH_colonne)l.Colonne[j];
                    if (DataCol != null)
                    {
                        // DataCol needs at least as many entries as remaining columns; a value
                        // outside 0 to 5 leaves the cell empty.
                        switch (DataCol[j])
                        {
                            case 0:
                                c.objetHTM.Add(new CH_label(dv[i - 1][j].ToString()));
                                break;
                            case 1:
                                CH_IMG img = new CH_IMG();
                                // The cell text becomes a file name under /images with .jpg added;
                                // the id depends only on the column, so every image in one column
                                // shares it.
                                img.src = "/images/" + dv[i - 1][j].ToString() + ".jpg";
                                img.id = "img" + j.ToString();
                                c.objetHTM.Add(img);
                                break;
                            case 2:
                                CH_link ltab = new CH_link(new CH_label(dv[i - 1][j].ToString()));
                                ltab.href = dv[i - 1][j].ToString();
                                c.objetHTM.Add(ltab);
                                break;
                            case 3:
                                CH_checkbox ck = new CH_checkbox();
                                // All checkboxes share the name "cases" and carry their cell text
                                // as value, so they are told apart by value.
                                ck.name = "cases";
                                ck.mvalue = dv[i - 1][j].ToString();
                                c.objetHTM.Add(ck);
                                break;
                            case 4:
                                CH_link mailto = new CH_link();
                                // The link target gets the mailto: scheme while the label shows
                                // the bare address.
                                mailto.href = "mailto:" + dv[i - 1][j].ToString();
                                mailto.objetHTM = new CH_label(dv[i - 1][j].ToString());
                                c.objetHTM.Add(mailto);
                                break;
                            case 5:
                                CH_button btn = new CH_button();
                                btn.mvalue = dv[i - 1][j].ToString();
                                c.objetHTM.Add(btn);
                                break;
                        }
                    }
                    else
                    {
                        c.objetHTM.Add(new CH_label(dv[i - 1][j].ToString()));
                    }

                }
            }

        }

         public string  Head()
        {
            // Returns CSS rules for the classes the table assigns: tabnormal, tabover and
            // tabselect by the mouse handlers, tabtitre on the title row; the names here must
            // match those strings.
            string csText = "";
            csText+=(" <STYLE>");

                  csText+=(".tabnormal");
                  csText+=("{");
                   csText+=("font-family: verdana;");
                   csText+=("font-size:12px;");
                   csText+=("font-weight:normal;");
                   csText+=("color: navy;");
                   csText+=("background-color: white;");
                   csText+=("text-align: left;");
                    csText+=("font-weight: bold;");
                  csText+=("}");


                   csText+=(".tabover");
                    csText+=("{");
                   csText+=("font-weight: bold;");
                        csText+=("background-color: #ffffcc;");
                    csText+=("}");


                    csText+=(".tabovercol");
                    csText+=("{");
                          csText+=("background-color:Navy ; color:white; font-weight:bold"); 
                    csText+=("}");


            csText+=(".tabtitre");
                        csText+=("{");
                        csText+=("font-weight: bold;");
                        csText+=("font-size: 12px;");
                        csText+=("color: black;");
                        csText+=("font-style: normal;");
                      csText+=("font-family: verdana;");
                      csText+=("background-color: aliceblue;");
                     csText+=("text-align: left;");

                    csText+=("}");

                    csText+=(".tabselect");
                    csText+=("{");
                    csText+=("font-weight: bold;");
                    csText+=("background-color: paleturquoise;");
                    csText+=("} ");

            csText+=(" </STYLE>");
            return csText;
        }

        public string To_HTM()
        {
            // tabe is only set by CreateTable, so this must be called after it.
            return tabe.To_HTM();
        }
         
    }
}
