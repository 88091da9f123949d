using System;
using System.Data.OleDb;

namespace ToolsWeb
{
  //----------------------------------------------------------------------
  // Object Gere des compteurs de visite.
  // utilise une table compteur, qui sauvegarde l'IP et la DATE
  // ainsi que le nom de la ressource visité
  // plusieurs compteurs peuvent être gérés dans une même table.
  // car on peut distinguer les ressources.
  //----------------------------------------------------------------------
  public class Compteur

  {
    private OleDbConnection maconn;

    public string fichier;
    public string nomtable;
    public int id ;
    public string nom;
    public string ip;
    public string date;

    //--------------------------------------------
    public Compteur(string mfichier,string mnomtable)
    {
      fichier=mfichier;
      nomtable=mnomtable;
      
    }

    //--------------------------------------------
    public void Close()
    {
      maconn.Close();
    }
    //--------------------------------------------
    public void Open()
    {

      string mconnexion;
      mconnexion=
        "Provider=Microsoft.Jet.OLEDB.4.0; Data Source="+fichier;

      try
      {
        maconn=
          new OleDbConnection(
          mconnexion);
        maconn.Open();
      }
      catch (Exception ex)
      {
        Console.WriteLine("erreur {0}",ex);
      }
    }

    //--------------------------------------------
    public void AddUser(string user ,string ip , string datetime)
    {

      // 2e methode de base de données
      
      Open();

      string sql="INSERT INTO   ["+nomtable+"]  ";
      sql+=" ([nom],[ip],[date]) VALUES ";    
      sql+= "(? , ";
      sql+= "  ? , ";
      sql+= "  ?) ;";

      OleDbCommand  monactioninsert=new OleDbCommand(sql,maconn);
      monactioninsert.Parameters.AddWithValue("@nom",user ?? "");
      monactioninsert.Parameters.AddWithValue("@ip",ip ?? "");
      monactioninsert.Parameters.AddWithValue("@date",datetime ?? "");
      
      try
      {
        monactioninsert.ExecuteNonQuery(); 
      }
      finally
      {
        maconn.Close();
      }
    }


  }
}
