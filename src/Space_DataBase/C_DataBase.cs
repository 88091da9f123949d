/*
 * Gives table, row, cell and column operations on a Jet database file through OLE DB. Every public
 * operation opens a new connection with opencon, built from the path and nombase properties, so
 * those must be set first. It then runs one adapter or command and closes the connection again.
 * The connection, adapter and command builder are fields that each call overwrites. Failures are
 * printed to the console rather than thrown, and are reported through null, false or true returns
 * whose meaning differs from method to method.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;

namespace Space_DataBase
{
  /// <summary>
  /// One instance stands for one database file, and every operation reuses the same connection and
  /// adapter fields, so calls on one instance must not overlap.
  /// </summary>
  public class C_DataBase
  {
    /// <summary>
    /// This is the folder part of the data source. opencon appends nombase to it with no separator,
    /// so it must be empty or end with one.
    /// </summary>
    private string mpath;
    private string mnombase;

    // Déclaration de la base
    private OleDbConnection maconn;
    /// <summary>
    /// Each operation replaces the adapter and builder. The builder derives the INSERT, UPDATE and
    /// DELETE commands that the adapter's Update calls need from the adapter's SELECT text.
    /// </summary>
    private OleDbDataAdapter macommande;
    private OleDbCommandBuilder sqlbuilder;

    public C_DataBase()
    {
      mpath   = "";
      mnombase="";
    }
    ~C_DataBase()
    {
      System.GC.Collect();
    }

    public string nombase
    {
      set { mnombase=value;}
      get { return mnombase;}
    }
    public string path
    {
      set { mpath=value;}
      get { return mpath;}
    }

    /// <summary>
    /// Builds the Jet connection string from path followed by nombase and opens it into maconn. An
    /// open failure is printed, not thrown, so the caller carries on and its next adapter or
    /// command call fails inside its own try block.
    /// </summary>
    public void opencon()
    {
      string mconnexion;
      mconnexion=
      "Provider=Microsoft.Jet.OLEDB.4.0; Data Source="+mpath+mnombase;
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

    /// <summary>
    /// Closes whatever opencon left in maconn. Before any opencon call maconn is null, so opencon
    /// must have run at least once.
    /// </summary>
    public void closeconn()
    {
      maconn.Close();
    }

//====================================================================
//                        Base
//====================================================================
    // ouvre la base , ne fait rien si elle existe.
    // agit comme si elle en créé une nouvelle.
   public void Base_Create()
    {
      // Opening and at once closing the file only shows that it can be reached; any failure, such
      // as a missing file, is only printed.
      try 
      { 
        string mconnexion="Provider=Microsoft.Jet.OLEDB.4.0;Initial Catalog=mnombase; "+
                          "Data Source="+mpath+mnombase;
        maconn=new OleDbConnection(mconnexion); 
        maconn.Open(); 
        maconn.Close(); 
      }
      catch (Exception ex) 
      { 
         Console.WriteLine("erreur {0}",ex); 
      }
    }

    //---------------------------------------------------------------
    // Liste des Tables
    //---------------------------------------------------------------
    public ArrayList Base_Lecture_Tables()
    {
         ArrayList mresul = new ArrayList();
         DataSet DS1 = new DataSet();
        //Exclude system tables
         opencon();
         try 
         { 
            // The four restriction values match TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME and
            // TABLE_TYPE. Only the last is set, to TABLE, so names come back in the provider's
            // order.
            DataTable Tables = 
              maconn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, 
              new object[] {null, null, null, "TABLE"}); 
              for (int i=0;i<Tables.Rows.Count;i++)
              {
                mresul.Add(Tables.Rows[i]["TABLE_NAME"]);
              }
              closeconn();
              return mresul;
         } 
         catch (OleDbException ex) 
         { 
            // On a schema failure the connection is closed and null is returned instead of an
            // empty list, so callers must test for null.
            Console.WriteLine("Description {0}",ex); 
            closeconn();
            return null;
         } 
    }

    //---------------------------------------------------------------
    // Detecte les relations
    //---------------------------------------------------------------

      public DataTable Base_DetecteRelation()
      {
        opencon();
        try 
        {

          // Six null restrictions ask for every foreign key in the file. Each schema row describes
          // one column pair, so a relation over two columns gives two rows with the same FK_NAME.
          DataTable FK_Rela = 
            maconn.GetOleDbSchemaTable(OleDbSchemaGuid.Foreign_Keys, 
            new object[] {null, null, null, null, null,null}); 

          // Parent and Enfant are the primary-key and foreign-key tables and ChampsParent and
          // ChampsEnfant their columns. The update and delete rules keep the provider's rule text,
          // such as CASCADE.
          DataTable Relation= new DataTable("relation");

          // Define the DataTable columns.

          Relation.Columns.Add("Parent", Type.GetType("System.String"));
          Relation.Columns.Add("ChampsParent", Type.GetType("System.String"));
          Relation.Columns.Add("Enfant", Type.GetType("System.String"));
          Relation.Columns.Add("ChampsEnfant", Type.GetType("System.String"));
          Relation.Columns.Add("NameRelation", Type.GetType("System.String"));
          Relation.Columns.Add("UpdateAction", Type.GetType("System.String"));
          Relation.Columns.Add("DeleteAction", Type.GetType("System.String"));

          DataRow rela;
          for (int i=0;i<FK_Rela.Rows.Count;i++)
          {
            rela=Relation.NewRow();
            rela["Parent"]=FK_Rela.Rows[i]["PK_TABLE_NAME"];
            rela["ChampsParent"]=FK_Rela.Rows[i]["PK_COLUMN_NAME"];
            rela["Enfant"]=FK_Rela.Rows[i]["FK_TABLE_NAME"];
            rela["ChampsEnfant"]=FK_Rela.Rows[i]["FK_COLUMN_NAME"];
            rela["NameRelation"]=FK_Rela.Rows[i]["FK_NAME"];
            rela["UpdateAction"]=FK_Rela.Rows[i]["UPDATE_RULE"];
            rela["DeleteAction"]=FK_Rela.Rows[i]["DELETE_RULE"];
            Relation.Rows.Add(rela);
          }
          closeconn();
          return Relation;
        } 
        catch (OleDbException ex) 
        { 
            Console.WriteLine("Description {0}",ex); 
            closeconn();
            return null;
        }

        //---------------------------------------------------------------
        // retourne une VALEUR d'une CASE
        //---------------------------------------------------------------        
      }
      /// <summary>
      /// Returns, as text, column mchamps of the first row whose key column mchampscle equals mcle.
      /// Several matches print their count and still return the first row's value. With no match,
      /// Rows[0] throws and the catch returns null.
      /// </summary>
      public string Valeur_Search(string mtable,string mchampscle,string mcle,string mchamps)
      {
        string mresult;
        System.Data.DataSet DS1=new DataSet();
        try
        { 
          opencon();
          string mrequeteString="SELECT * FROM ["+mtable+"] WHERE  ["+
             mchampscle+"]=? ";
          macommande=new OleDbDataAdapter(mrequeteString,maconn);
          // OLE DB binds ? placeholders by position, so the parameter name is not matched against
          // the query text. A null key is searched as an empty string.
          macommande.SelectCommand.Parameters.AddWithValue("@cle",mcle ?? "");
          macommande.Fill(DS1,mtable);

          if (DS1.Tables[mtable].Rows.Count==1)
          {
            mresult=DS1.Tables[mtable].Rows[0][mchamps].ToString();
          }
          else
          {
            mresult=DS1.Tables[mtable].Rows[0][mchamps].ToString();
            Console.WriteLine("Plus d'une réponse {0}",DS1.Tables[mtable].Rows.Count);
          }
          DS1=null;
          closeconn();
          return mresult;
        }
        catch(Exception ex)
        { 
          Console.WriteLine("Mauvaises données",ex);
          closeconn();
          return null;
        }         
      }
 //---------------------------------------------------------------
 // MODIFIE une valeur d'une CASE
 //---------------------------------------------------------------       
    public bool Valeur_Modify(string mtable,string mchampscle,string mcle,string mchamps,Object  mvaleur)
    {
      // Writes mvaleur into column mchamps of the first row matching the key. The result reads the
      // other way from a success flag: false means written, true means refused or failed.
      opencon();
      string mrequeteString = "SELECT * FROM ["+mtable+"] WHERE ["+mchampscle+"]=? ";
      DataSet  ds1=new DataSet();
      macommande=new OleDbDataAdapter(mrequeteString,maconn);
      macommande.SelectCommand.Parameters.AddWithValue("@cle",mcle ?? "");
      sqlbuilder=new OleDbCommandBuilder(macommande);
      // peple le dataset
      macommande.Fill(ds1,mtable);
      try
      {
        // The value's runtime type must equal the column's DataType exactly. An int into an Int32
        // column passes, but an int into a Double column prints Mauvais Format and returns true.
        if (mvaleur.GetType()!=ds1.Tables[mtable].Columns[mchamps].DataType)
        {
          Console.WriteLine("Mauvais Format");
          return true;
        }
        else
        {
          ds1.Tables[mtable].Rows[0][mchamps]=mvaleur;
          // Update sends the changed row through the UPDATE that sqlbuilder derives from the keyed
          // SELECT, which needs the table to have a primary key. The finally block closes the
          // connection on every path out of the try.
          macommande.Update(ds1,mtable);
          ds1=null;
          sqlbuilder=null;
          return false;
        }
      }
      catch(Exception ex)

      {   
        Console.WriteLine("Mauvaises données en écriture-> {0}",ex);

        ds1=null;
        sqlbuilder=null;
        return true;
      }
        finally
      {
        closeconn();
      }
    }
//---------------------------------------------------------------
// AJOUTE une valeur dans une table
//---------------------------------------------------------------         
    public bool Ligne_Add(string mtable,string[]  mchamps,string[]  Valeurs )
    {
      // Adds one row from parallel arrays: column names in mchamps and values in Valeurs at the
      // same index. Names match case-insensitively, unmatched table columns keep their defaults
      // and unknown names are ignored. If a name appears twice, the later value wins. Returns true
      // when Table_Update hands back a data set.
      DataSet  ds1=new DataSet();
      try
      {
        opencon();
        string  mrequeteString="SELECT * FROM ["+mtable+"] ";

        macommande=new OleDbDataAdapter(mrequeteString,maconn);
        macommande.Fill(ds1);

        DataRow mligne=ds1.Tables[0].NewRow();
        for (int i=0;i<ds1.Tables[0].Columns.Count;i++)
        {
          for (int j=0;j<mchamps.Length;j++)
          {
            if (ds1.Tables[0].Columns[i].ColumnName.ToUpper()==mchamps[j].ToUpper())
            {
              mligne[i]=Valeurs[j];
            }
          }
        }
        // The connection is closed before Table_Update, which opens its own connection to save the
        // new row.
        closeconn();
        ds1.Tables[0].Rows.Add(mligne);
        return this.Table_Update(ds1,mtable)!=null;
      }
      catch(Exception ex)
      {
        Console.WriteLine("Lecture ligne ->{0}",ex);
        ds1=null;
        return false;
      }
    }
//---------------------------------------------------------------
// recherche une ligne dans une table
//---------------------------------------------------------------        
    public DataTable Ligne_Search(string mtable,string mchampscle,string mcle)
    {
      // Returns a copy of every row whose key column equals mcle, an empty table when none match,
      // or null after any failure. A null key is searched as an empty string.
      DataTable  dt=new DataTable();
      DataSet  ds1=new DataSet();
      try
      { 
        opencon();
        string mrequeteString="SELECT * FROM ["+mtable+"] WHERE ["+
          mchampscle+"]=? ";
        macommande=new OleDbDataAdapter(mrequeteString,maconn);
        macommande.SelectCommand.Parameters.AddWithValue("@cle",mcle ?? "");
        macommande.Fill(ds1,mtable);
        dt=ds1.Tables[mtable];
        closeconn();
        return dt.Copy();
      }
      catch(Exception ex)
      {
        Console.WriteLine("Lecture ligne ->{0}",ex);
        dt=null;
        ds1=null;
        return null;
      }
    }
//--------------------------------------------------------------------
// MODIFIE une ligne dans une table a partir d'un tableau
//--------------------------------------------------------------------
    public bool Ligne_Modify(string mtable,string mchampscle,string mcle,string[] champs,string[] valeurs)
    {
      // Updates the first row matching the key with text values for the named columns, matched
      // case-insensitively. If no row matches, Rows[0] throws and the method returns false after
      // closing the connection.
      DataSet  ds1=new DataSet();
      
      try
      {
        opencon();
        string  mrequeteString="SELECT * FROM ["+mtable+"] WHERE (["+mchampscle+"]=?) ";
        
        macommande=new OleDbDataAdapter(mrequeteString,maconn);
        macommande.SelectCommand.Parameters.AddWithValue("@cle",mcle ?? "");
        sqlbuilder=new OleDbCommandBuilder(macommande);

        macommande.Fill(ds1,mtable);
        
        for (int i=0;i<ds1.Tables[mtable].Columns.Count;i++)
        {
          for (int j=0;j<champs.Length;j++)
          {
            if (ds1.Tables[mtable].Columns[i].ColumnName.ToUpper()==champs[j].ToUpper())
            {
              ds1.Tables[mtable].Rows[0][i]=valeurs[j];
            }
          }
        }

        // Only rows in the Modified state are copied into ds2 and sent through the builder's
        // UPDATE; ds1 keeps every row.
        DataSet  ds2=ds1.GetChanges(DataRowState.Modified);
        if (ds2.HasErrors)
        {
          closeconn();
          return false;
        }
        macommande.Update(ds2,mtable);
        closeconn();
        return true;
      }
    
      catch(Exception ex)
      {
        Console.WriteLine("Ecriture ligne ->{0}",ex);
        closeconn();
        return false;
      }
     
    }

//--------------------------------------------------------------------
// MODIFIE une ligne dans une table a partir d'un Datatable
//--------------------------------------------------------------------    
    
    public DataTable Ligne_Modify(string mtable,string mchampscle,string mcle,DataTable mdt)
    {
      // Copies row 0 of mdt into the first matching row by column position, not by name. mdt must
      // therefore list the table's columns in the same order and have no more of them. Returns a
      // copy of the saved modified rows, or null on row errors or any exception.
      DataSet  ds1=new DataSet();
      
      try
      {
        opencon();
        string  mrequeteString="SELECT * FROM ["+mtable+"] WHERE (["+
          mchampscle+"]=?) ";
        
        macommande=new OleDbDataAdapter(mrequeteString,maconn);
        macommande.SelectCommand.Parameters.AddWithValue("@cle",mcle ?? "");
        sqlbuilder=new OleDbCommandBuilder(macommande);

        macommande.Fill(ds1,mtable);
        
        for (int j=0;j<mdt.Columns.Count;j++)
        {
            ds1.Tables[mtable].Rows[0][j]=mdt.Rows[0][j];
        }

        DataSet  ds2=ds1.GetChanges(DataRowState.Modified);

        if (ds2.HasErrors)
        {
          closeconn();
          return null;
        }
        macommande.Update(ds2,mtable);
        closeconn();
        mdt=ds2.Tables[mtable];
        return mdt.Copy();
      }
    
      catch(Exception ex)
      {
        Console.WriteLine("Ecriture ligne ->{0}",ex);
        closeconn();
        return null;
      }
     
    }    
//---------------------------------------------------------------
// Retourner la totalitée de la TABLE
//---------------------------------------------------------------    
    public object Table_Load( string mtable,DataSet Ds1)
    {
      // Both Table_Load overloads read the whole table. This one fills the caller's DataSet and
      // returns it as an object; the other returns a new copy.
      return Table_Search(mtable,"SELECT * FROM ["+mtable+"];",Ds1);
    }

    public DataSet  Table_Load( string mtable)
    {
      return Table_Search(mtable,"SELECT * FROM ["+mtable+"];");
    }
    //---------------------------------------------------------------
    // Rechercher dans la TABLE
    //---------------------------------------------------------------    
    public DataSet Table_Search(string mtable,string mrequetestring)
    {
      // Nouveau dataset
      System.Data.DataSet DS1=new DataSet();
      // Runs the SELECT text given by the caller and returns a copy of the filled DataSet. A
      // failing query is only printed, so the caller gets an empty or partly filled copy it cannot
      // tell from an empty result.
      opencon() ;
      // Création du dataadapter
      macommande=new OleDbDataAdapter(mrequetestring,maconn);
      try 
      {
        macommande.Fill(DS1,mtable);
      } 
      catch (Exception ex) 
      { 
        Console.WriteLine("erreur {0}",ex); 
      }
      closeconn();
      return DS1.Copy() ;
    }
    //---------------------------------------------------------------
    // Rechercher dans un DataSet à charger
    //---------------------------------------------------------------    
    public object Table_Search(string mtable,string mrequetestring,DataSet Ds1)
    {
      // Fills the caller's DataSet under the name mtable and returns that same instance, not a
      // copy, so the caller's set is changed in place.
      opencon() ;
      // Création du dataadapter
      macommande=new OleDbDataAdapter(mrequetestring,maconn);
      try 
      {
        macommande.Fill(Ds1,mtable);
      } 
      catch (Exception ex) 
      { 
        Console.WriteLine("erreur {0}",ex); 
      }
      closeconn();
      return Ds1 ;
    }

    //---------------------------------------------------------------
    // Mettre à jour la TABLE
    //---------------------------------------------------------------    
    public DataSet Table_Update(DataSet mdataset,string mtable)
    {
      // Saves every pending insert, update and delete of the first table in mdataset through
      // commands the builder derives from SELECT * on mtable, then fills mdataset again and
      // returns a copy. Row errors and exceptions both return null, and the finally block closes
      // the connection on every path.
      opencon();
      string mrequeteString="SELECT * FROM ["+mtable+"]";
      macommande=new OleDbDataAdapter(mrequeteString,maconn);
      sqlbuilder=new OleDbCommandBuilder(macommande);
      
      try 
      {
        if( ! mdataset.HasErrors)
        {
          macommande.Update(mdataset.Tables[0]);
          // rejouer le dataset pour avoir les IDENTITY
          macommande.Fill(mdataset,mtable);
          return mdataset.Copy();
        }
        else
        {
         Console.WriteLine("Erreur dans la Table pour la mise à jour") ;
         return null;
        }

      }

      catch(Exception ex)
      {
        Console.WriteLine("Mauvaises données en écriture-> {0}",ex);
        return null;
      }
 
      finally
      {
        closeconn();
      }
    }

//--------------------------------------------------------------------------
// Création d'une table avec les ARRAYLIST du nom des champs et des  types
//--------------------------------------------------------------------------

    public DataSet  Table_Add(string mtable , bool mcle,ArrayList mchamps, ArrayList mtype)
    {
      // Creates a table from parallel lists of field names and sample values whose runtime types
      // pick the SQL types through recherchetype, which rewrites the mtype list in place. When
      // mcle is true, the first field becomes the primary key PKeyMyId and, if it maps to INTEGER,
      // an IDENTITY(1,1) counter.
      DataSet Ds1=new DataSet();
      // pas de table sans champs
      if (mchamps.Count<3) { return null;}  

      try
      {
        opencon();
        ArrayList m_typesql=recherchetype(mtype);
        string mChampsString="";
        string strCreation="";
        
         if (mcle)
        {
          if (m_typesql[0].ToString()=="INTEGER")
          {
            m_typesql[0]=m_typesql[0]+" IDENTITY(1,1) ";  
          }
        

          // Example: fields Id, Nom, Age with values 0, "VAR", 0 and mcle true give, spacing
          // aside, CREATE TABLE [T] ([Id] INTEGER IDENTITY(1,1) CONSTRAINT PKeyMyId PRIMARY
          // KEY,[Nom] VARCHAR,[Age] INTEGER);
          mChampsString="(["+mchamps[0]+"] "+m_typesql[0]+"  CONSTRAINT PKeyMyId PRIMARY KEY";
          for (int i=1;i<=mchamps.Count-1;i++)
          {     
            mChampsString=mChampsString+",["+mchamps[i]+"] "+m_typesql[i];
          }
          mChampsString=mChampsString+");";
          strCreation="CREATE TABLE  ["+mtable+"] "+mChampsString;
        }
        else
        {
          mChampsString="(["+mchamps[0]+"] "+m_typesql[0];
          for (int i=1;i<=mchamps.Count-1;i++)
          {
            mChampsString=mChampsString+",["+mchamps[i]+"] "+m_typesql[i];
          }
          mChampsString=mChampsString+");";
          strCreation="CREATE TABLE  ["+mtable+"] "+mChampsString;
        }
        
        
        


        // Fill executes the DDL text and adds no rows. The SELECT after it loads the new, empty
        // table's columns into Ds1 so the returned copy shows the structure.
        macommande=new OleDbDataAdapter(strCreation,maconn);
        macommande.Fill(Ds1,mtable);
        // pour récupérer le fantastique ID
        macommande=new OleDbDataAdapter("SELECT * FROM "+mtable,maconn);
        macommande.Fill(Ds1,mtable);
        closeconn();
        return Ds1.Copy();
      }
            catch(Exception ex)
      {

        Console.WriteLine("Creation table impossible-> {0}",ex);
        return null;
      }
 
      finally
      {
        closeconn();
      }
   }


    /// <summary>
    /// Drops the named table; a failure such as an unknown name is only printed.
    /// </summary>
    public void Table_Delete(string mtable)
    {
      DataSet Ds1=new DataSet();
      try
      {
        opencon();
        string strCreation="DROP TABLE ["+mtable+"];";
        macommande=new OleDbDataAdapter(strCreation,maconn);
        macommande.Fill(Ds1,mtable);
        Ds1=null;
        closeconn() ;
      }
      catch(Exception ex)
      {
        Console.WriteLine("Effacer table impossible-> {0}",ex);
        Ds1=null;
        return ;
      }
    }
    //--------------------------------------
    // Recherche les nom des champs
    // dans une la TABLE demandée 
    // et les mets dans un tableau
    //--------------------------------------
    public ArrayList Table_Read_Champs(string mtable)
    {
      // Fills the whole table and takes each column's Caption, which equals its name since none is
      // set here. A null result means the read failed.
      DataSet Ds1=new DataSet();
      try
      {
        opencon();
        string strCreation="SELECT * FROM ["+mtable+"];";
        macommande=new OleDbDataAdapter(strCreation,maconn);
        macommande.Fill(Ds1,mtable);

        ArrayList mchamps=new ArrayList(); 

        for (int i=0;i<(Ds1.Tables[mtable].Columns.Count);i++)
        {
          mchamps.Add(Ds1.Tables[mtable].Columns[i].Caption);
        }
        closeconn();
        return mchamps;
      }
      catch(Exception ex)
      {
        Console.WriteLine("Erreur lecture champs : {0}",ex);
        return null;
      }
    } 
 //--------------------------------------
 // Change le nom d'une table
 //--------------------------------------  
    public  void Table_Modify_Name(string mtable,string mnewname)
    {
      DataSet Ds1=new DataSet();
      
      try
      {
        opencon();
        // Any error, including syntax the provider rejects, is printed, and the connection is
        // closed on both paths.
        string strCreation="ALTER TABLE ["+mtable+"] RENAME TO ["+mnewname+"];";
        macommande= new OleDbDataAdapter(strCreation,maconn);
        macommande.Fill(Ds1,mtable);
        closeconn();
        return ;
      }
      catch(Exception ex)
      {
        Console.WriteLine("Modife nom table :{0}",ex);
        closeconn();
        return ;
      }
    } 

    //---------------------------------------------------------------
    // Relations entres les TABLE
    //---------------------------------------------------------------     
    public DataRow[]  Table_Relation(DataSet mDataSet1,string mTable1,string Table1_ChampsParent,       
	  DataSet mDataSet2,string mTable2,string  Table2_Champs_Enfant, string mValeurParent)
    {
      // Returns the child rows in mTable2 of the mTable1 row whose parent field, as text, equals
      // mValeurParent. Both sets are copied first, so the callers' data are untouched. mTable2 is
      // merged into the first copy, and a relation named OUI links the two columns. When several
      // parent rows match, the loop keeps the last one. No match returns null, and any failure,
      // such as a missing table or a child value with no parent, is printed and returns null.
      try
      {
          // ces lignes copie les structures des deux tables
          DataSet DS1=mDataSet1.Copy();
          DataSet DS2=mDataSet2.Copy();
 
          // fusion de la structure de ds2 avec ds1
          // la premiere table ne sera pas changée,
          // attention , si un record du même nom existe il ne sera pas ajouté
          DS1.Merge(DS2.Tables[mTable2]);
         
            DataColumn parentColumn = DS1.Tables[mTable1].Columns[Table1_ChampsParent];
            DataColumn childColumn = DS1.Tables[mTable2].Columns[Table2_Champs_Enfant];
         
            DS1.Relations.Add("OUI", parentColumn, childColumn);
      
            int Indexcourantparent=-1;
            for (int i=0;i<DS1.Tables[mTable1].Rows.Count;i++)
            {
                if (DS1.Tables[mTable1].Rows[i][Table1_ChampsParent].ToString()==mValeurParent)
                {
                    Indexcourantparent=i;
                }
            }
            if (Indexcourantparent==-1) { return null;}
            // enfants
            DataRow[] ChildRows = DS1.Tables[mTable1].Rows[Indexcourantparent].GetChildRows("OUI");
            
            DS1=null;
            DS2=null;

            return ChildRows ;

        }
        catch(Exception ex)
        {
            Console.WriteLine("Realation {0}",ex);            
            return null;
        }
    }
    //---------------------------------------------------------------
    // Ajout d'un champs dans un TABLE
    //--------------------------------------------------------------- 
    public DataSet Champs_Add(string mtable,string mchamps,object mtype)
    {
      // Adds one column whose SQL type comes from the runtime type of mtype; for example, a
      // DateTime gives DATETIME and the string "MEMO" gives TEXT. The table is then re-read so the
      // returned copy shows the new column. An unknown type makes recherchetype return null, the
      // indexing below throws, and the catch returns null.
      DataSet DS1=new DataSet();

      try
      {
        opencon();
        ArrayList m_typesql=new ArrayList(); 
        m_typesql.Add(mtype);
        m_typesql=recherchetype(m_typesql);
        string mtypesql=(string)m_typesql[0];

        string strCreation="ALTER TABLE ["+mtable+"] ADD ["+mchamps+"] "+mtypesql+";";
        macommande=new OleDbDataAdapter(strCreation,maconn);
        macommande.Fill(DS1,mtable);
        strCreation="SELECT * FROM ["+mtable+"];";
        macommande=new OleDbDataAdapter(strCreation,maconn);
        macommande.Fill(DS1,mtable);
        closeconn();
        return DS1.Copy();
      }
      catch(Exception ex)
      {

        Console.WriteLine("Ajout du champs impossible-> {0}",ex);
        return null;
      }


    }
    //---------------------------------------------------------------
    // Supprimer un champs d'un table
    //---------------------------------------------------------------     
    public void Champs_Delete(string mtable,string mchamps)
    {
      // Drops the column; failures are only printed.
      DataSet DS1=new DataSet();

      try
      {
        opencon();
        string strCreation;
        strCreation="ALTER TABLE ["+mtable+"] DROP ["+mchamps+"] ;";

        macommande=new OleDbDataAdapter(strCreation,maconn);
        macommande.Fill(DS1,mtable);

        closeconn();
        DS1=null;
      }
      catch(Exception ex)
      {

        Console.WriteLine("Suppression du champs impossible-> {0}",ex);
        DS1=null;
      }


    }
    //---------------------------------------------------------------
    // Remplit le même valeur dans tous les champs d'un table
    //--------------------------------------------------------------- 
    public DataSet Champs_Fill(string mtable,string mchamps, string mvaleur)
    {
      // Sets column mchamps to mvaleur in every row with one parameterised UPDATE run through the
      // adapter's Fill, then re-reads the table and returns a copy. A null value is written as an
      // empty string.
      DataSet DS1=new DataSet();
      try
      {
        opencon();
        string strCreation="UPDATE ["+mtable+"] SET ["+mchamps+"] = ?";         
        macommande=new OleDbDataAdapter(strCreation,maconn);
        macommande.SelectCommand.Parameters.AddWithValue("@valeur",mvaleur ?? "");
        macommande.Fill(DS1,mtable);
        strCreation="SELECT * FROM ["+mtable+"];";
        macommande=new OleDbDataAdapter(strCreation,maconn);
        macommande.Fill(DS1,mtable);
        closeconn();
        return DS1.Copy();
      }
      catch(Exception ex)
      {
        Console.WriteLine("Suppression du champs impossible-> {0}",ex);
        return null;
      }
    }
    //------------------------------------
    // Change le Nom d'un champs
    //------------------------------------   
    public  void Champs_Modify_Name(string mtable,string mchamps,string mnewname)
    {
      DataSet Ds1=new DataSet();
      
      try
      {
        opencon();
        // Errors are only printed, and the connection is closed on both paths.
        string strCreation="ALTER TABLE ["+mtable+"] RENAME COLUMN ["+mchamps+"] TO ["+mnewname+"];";
        macommande= new OleDbDataAdapter(strCreation,maconn);
        macommande.Fill(Ds1,mtable);
        Ds1=null;
        closeconn();        
      }
      catch(Exception ex)
      {
        Console.WriteLine("Modife nom champs :{0}",ex);
        closeconn();
        Ds1=null;
      }  
    } 
    /// <summary>
    /// Runs a complete statement on its own connection. Any exception is swallowed and shows only
    /// as false, with no message printed.
    /// </summary>
    public bool ExecuteNonQuery(string sql)
    {
      // this applies Sql Insert,Update or Delete statement
      // arguments are ready built Sql statements
      try
      {
        opencon();
        OleDbCommand cmd=new OleDbCommand(sql,maconn);
        cmd.ExecuteNonQuery();
        closeconn();
       return true;
      }
      catch
      {
        closeconn();
       return false;
      }
   }


    //------------------------------------------------------------------------
    // Transforme les types .NET en types SQL
    //------------------------------------------------------------------------   
    private ArrayList recherchetype(ArrayList mtype)
    {
      // Replaces each sample value in the list with an SQL type name chosen from its runtime type
      // and returns the same list. DateTime gives DATETIME, Decimal and Double give DOUBLE, Int16
      // to Int64 give INTEGER, and Boolean gives LOGICAL NOT NULL. An unknown type prints a
      // message and returns null, leaving the entries already converted changed.
      for (int i=0;i<mtype.Count;i++)
      {
        string mchaine="";
        System.Type letype=mtype[i].GetType();

        switch (letype.ToString())
        {
          case "System.DateTime":
                mchaine="DATETIME";
                break;
          case "System.Decimal" :
          case "System.Double" : 
                mchaine="DOUBLE";
                break;
          case "System.String" :
                // A string sample is read as a keyword: "VAR" gives VARCHAR, "MEMO" gives TEXT and
                // any other text gives CHAR(50).
                mchaine=mtype[i].ToString()=="VAR" ? "VARCHAR" : mtype[i].ToString()=="MEMO" ? "TEXT" : "CHAR(50)";
                break;
          // A char sample becomes the size, so '8' gives CHAR(8).
          case "System.Char" :
            if (mtype[i].ToString()!="")  
            { 
              if (mtype[i].ToString()=="VAR")
              {                mchaine="VARCHAR";                            }
              else
              {

              if (mtype[i].ToString()=="MEMO")
              {
                 mchaine="TEXT";
              }
              else
              {      
                mchaine="CHAR("+ mtype[i]+")";
              }
              }
            }
                else
                {
                mchaine="CHAR(50)";                
                }
                break;
          case "System.Int16":
          case "System.Int32":
          case "System.Int64":        
                mchaine="INTEGER";
                break;
          case "System.Boolean":
                mchaine="LOGICAL NOT NULL";
                break;
          default:
                Console.WriteLine ("pas de type");
                return null;
          }
          mtype[i]=mchaine;
        
      }
      return mtype;
    }

    //---------------------------------------------------------------
    // Parcourt un DataTable colonne par colonne
    //---------------------------------------------------------------
    public void DebugDataTable(DataTable mt)
    {
      // Reads every value column by column, all rows of column 0 first, into a local list.
      ArrayList al=new ArrayList();        
      for (int i=0;i<mt.Columns.Count;i++)
      { 
        for (int j=0;j<mt.Rows.Count;j++)
        {        
          al.Add (mt.Rows[j][i]);
        }
      }
    }
  }
}
