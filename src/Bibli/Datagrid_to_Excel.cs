using System;
using System.Windows.Forms;
namespace Bibli
  {
  public class Datagrid_to_Excel
  {
    public Datagrid_to_Excel()
    {
    }

   /// <summary>
   /// Builds tab-separated text, one header line then one line per grid row, each field followed by
   /// a tab, so every line ends with a trailing tab before the newline.
   /// </summary>
   public static string DataGridToXLS(DataGridView dgView)
   {
     string rtn = string.Empty;

     foreach (DataGridViewColumn column in dgView.Columns)
     {
       // add the header text as coloumn  
       rtn += column.HeaderText.Trim() + '\t';
     }

     rtn += '\n';

     //add rows  
     foreach (DataGridViewRow dataRow in dgView.Rows)
     {
       foreach (DataGridViewColumn column in dgView.Columns)
       {
         //add the cell value as rows  
         rtn += Convert.ToString(dataRow.Cells[column.Name].Value).Trim() + '\t';
       }
       rtn += '\n';
     }
     return rtn;
   }
  }
}
