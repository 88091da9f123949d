/*
 * Keeps a Jet database file in step with a tree of CX_node objects: a node with children stands
 * for a table, and its childless children stand for that table's fields and values. The record
 * commands find a row by its NAME field, check names against a list the caller holds, and reload
 * that list after an add or delete. Cmd_Create_base and Convert_Base back up the file, then walk
 * the model tree to create, rename or extend each table, taking renames from an optional XML
 * conversion file. Each step builds its own connection from path and nombase, so both must be set
 * before any call. Most failures are written to the console and turned into false, null or an
 * unchanged node rather than thrown.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
namespace CX_XML
{
	/// <summary>
	/// Description résumée de CX_Base.
	/// </summary>
	public class CX_Base
	{
		string mpath;
		string mnombase;
		/// <summary>
		/// Only Table_Add uses this connection, through base_open and base_close; every other
		/// operation builds its own Space_DataBase.C_DataBase from path and nombase.
		/// </summary>
		System.Data.OleDb.OleDbConnection maconn;
		System.Data.OleDb.OleDbDataAdapter macommande;
		System.Data.OleDb.OleDbCommandBuilder sqlbuilder;
		CX_doc conversion; // fichier de conversion pour mettre a jour le base
		ArrayList m_list_old_champs; // Sauvegarde des noms d'anciens champs pour les conversions de données
		bool flag_base; // signal d'erreur lors de la conversion
		public string nombase
		{
			get{ return mnombase; }
			set{mnombase=value;}
		}
		public string path
		{
			get{ return mpath; }
			set{mpath=value;}
		}
		public CX_Base()
		{
			mpath="";
			mnombase="";
		}
		public void base_open()
		{
			// A failed open is only written to the console and not rethrown, so the caller goes on
			// with the connection as it stands.
			try
			{
				// path and nombase are joined with nothing in between, so path must end with its
				// own separator.
				string connectionstr="Provider=Microsoft.Jet.OLEDB.4.0; Data Source="+ mpath+mnombase;
				maconn=new System.Data.OleDb.OleDbConnection(connectionstr);
				maconn.Open();
			}
			catch(Exception e)
			{
				Console.WriteLine("erreur {0}",e);
			}

		}
		public void base_close()
		{
			maconn.Close();
		}
		/// <summary>
		/// Writes one row built from the leaf names and values of node; returns false when the row
		/// is not written, and the helper connection is closed in every case.
		/// </summary>
		public bool NodetoBase(string TableNode,CX_node node)
		{
			Space_DataBase.C_DataBase mbase=new Space_DataBase.C_DataBase();
			mbase.nombase=this.nombase;
			mbase.path=this.path;
			try
			{
				string[] nom=CX_Tools.ToString_Name(node);
				string[] valeur=CX_Tools.ToString_Value(node);
				return mbase.Ligne_Add(TableNode,nom,valeur);
			}
			catch(Exception e)
			{
				Console.WriteLine("Creation table impossible-> {0}",e);
				return false;
			}
			finally{mbase.closeconn();}
		}
		public CX_node Cmd_Nodefrombase(string TableNode,string Node_Champs, string Node_name)
		{
			// Table, field and value are all trimmed and upper-cased before the WHERE query is
			// built, and the returned node is named with the upper-cased table name.
			string requete=Garterel.C_SQL.makeSqlWhereLigne(TableNode.ToUpper().Trim(),Node_Champs.ToUpper().Trim(),(Node_name.ToUpper().Trim()));
			CX_node node=new CX_node(TableNode.ToUpper().Trim());			
			Space_DataBase.C_DataBase mbase=new Space_DataBase.C_DataBase();
			mbase.nombase=this.nombase;
			mbase.path=this.path;
			try
			{
				DataSet dt=mbase.Table_Search(TableNode,requete);
				// With one row or more, each column becomes a child holding the first row's text,
				// and more than one row also writes a warning; no row, or any exception, returns
				// the node with no children.
				if (dt.Tables[0].Rows.Count==1)
				{
					for(int j=0;j<dt.Tables[0].Columns.Count;j++)
					{
						CX_node SubNode=new CX_node(dt.Tables[0].Columns[j].ColumnName);
						SubNode.Value=dt.Tables[0].Rows[0][j].ToString();
						node.Nodes.Add(SubNode);
					}
				}
				else if (dt.Tables[0].Rows.Count>1)
				{
					Console.WriteLine("Attention nom commun sur plusieurs enregistrement");
					for(int j=0;j<dt.Tables[0].Columns.Count;j++)
					{
						CX_node SubNode=new CX_node(dt.Tables[0].Columns[j].ColumnName);
						SubNode.Value=dt.Tables[0].Rows[0][j].ToString();
						node.Nodes.Add(SubNode);
					}
				}
			}
			catch{}
            return node;
		}
		public CX_node BasetoNode(string TableNode,string Node_Champs, string Node_name,CX_node mnode)
		{
			string requete=Garterel.C_SQL.makeSqlWhereLigne(TableNode.ToUpper(),Node_Champs.ToUpper().Trim(),(Node_name.ToUpper().Trim()));
			Space_DataBase.C_DataBase mbase=new Space_DataBase.C_DataBase();
			mbase.nombase=this.nombase;
			mbase.path=this.path;
			try
			{
				DataSet dt=mbase.Table_Search(TableNode,requete);
				if (dt.Tables[0].Rows.Count==1)
				{
					// Only childless children get values, each read from the column named by its
					// upper-cased name; children that have children of their own are left
					// unchanged.
					for(int j=0;j<mnode.Nodes.Count;j++)
					{
						if (mnode.Nodes[j].Nodes.Count==0)
						{
							// A leaf with no matching column makes the DataRow indexer throw, and
							// the empty catch swallows it, so the leaves after it keep their old
							// values and the partly filled node is still returned.
							mnode.Nodes[j].Value=dt.Tables[0].Rows[0][mnode.Nodes[j].Name.ToUpper()].ToString();
						}
					}
				}
				else if (dt.Tables[0].Rows.Count>1)
				{
					Console.WriteLine("Attention nom commun sur plusieurs enregistrement");
					for(int j=0;j<mnode.Nodes.Count;j++)
					{
						if (mnode.Nodes[j].Nodes.Count==0)
						{
							mnode.Nodes[j].Value=dt.Tables[0].Rows[0][mnode.Nodes[j].Name.ToUpper()].ToString();
						}
					}
				}
			}
			catch{}
			return mnode;
		}
		
		private bool Delete_node_base(string TableNode,string Node_Champs, string Node_name)
		{
			
			// The value is upper-cased and, unless the field is ID, quoted as text, so the DELETE
			// removes every row whose field equals it, not just one.
			string requete=Garterel.C_SQL.makeSqldelete(TableNode.ToUpper(),Node_Champs.ToUpper().Trim(),(Node_name.ToUpper().Trim()));
			Space_DataBase.C_DataBase mbase=new Space_DataBase.C_DataBase();
			mbase.nombase=this.nombase;
			mbase.path=this.path;
			try
			{
				mbase.opencon();
				if (mbase.ExecuteNonQuery(requete))
				{
					mbase.closeconn();
					return true;
				}
				mbase.closeconn();
				return false;
			}
			catch
			{
				mbase.closeconn();
				return false;
			}

		}
		private bool Modify_node_base(string TableNode,string Node_Champs, string Node_name,CX_node mnode)
		{
			
			Space_DataBase.C_DataBase mbase=new Space_DataBase.C_DataBase();
			mbase.nombase=this.nombase;
			mbase.path=this.path;
			try
			{
				string[] nom=CX_Tools.ToString_Name(mnode);
				string[] valeur=CX_Tools.ToString_Value(mnode);
				// The row where Node_Champs equals Node_name is rewritten with the node's names
				// and values; any exception gives false.
				if (mbase.Ligne_Modify(TableNode,Node_Champs,Node_name,nom,valeur))
				{
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}

		}
		public string[] Fill_List_choice(CX_node mnode)
		{
			// The node's name is the table, and its NAME field supplies the list of choices.
			return Fillchoice(mnode.Name,"NAME");
		}
		private string[] Fillchoice(string TableNode,string Node_Champs)
		{
			
			string[] retour=null;
			// The single-field SELECT is ordered by that same field, so the choices come back
			// sorted.
			string requete=Garterel.C_SQL.makeSqlSelect(TableNode.ToUpper(),Node_Champs.ToUpper());			
			Space_DataBase.C_DataBase mbase=new Space_DataBase.C_DataBase();
			mbase.nombase=this.nombase;
			mbase.path=this.path;
			try
			{
				mbase.opencon();
				DataSet dt=mbase.Table_Search(TableNode,requete);
				// One entry per row, taken from the only selected column; a failure before this
				// line leaves retour null, which Cmd_Liste_maj treats as a failed read.
				retour=new string[dt.Tables[0].Rows.Count];
				for(int i=0;i<dt.Tables[0].Rows.Count;i++)
				{
					retour[i]=dt.Tables[0].Rows[i][0].ToString();
				}
				mbase.closeconn();
			}
			catch
			{
				mbase.closeconn();
			}
			return retour;
		}
		
		/// Fonction création base de données
		// permet de créer la base de données a partir d'un structure XML

		//**** Création base par connection OLEDBconnection ****
		public bool Table_Add(CX_node node)
		{			
			string requete_sql="";
			string requete="";
			try
			{
				base_open();
				requete_sql="";
				requete="";
				// Every table starts with an autonumber ID key, so a leaf named ID in any case is
				// skipped below instead of being declared twice.
				requete=" ( [ID] COUNTER   PRIMARY KEY";
				for(int i=0;i<node.Nodes.Count;i++)
				{
					if (node.Nodes[i].Nodes.Count==0)
					{
						if (node.Nodes[i].Name.ToUpper()!="ID")
						{
							// The type attribute picks the column: 1 gives INTEGER, 2 DOUBLE and 3
							// CHAR(255); any other number adds no column, a non-numeric value
							// throws so the whole call returns false, and an empty attribute gives
							// CHAR(50).
							string type=node.Nodes[i].FieldAttribut("type");
							if(type!="")
							{
								switch(Convert.ToInt32(type))
								{
									case 1:  // int
										requete+=",["+node.Nodes[i].Name+"]  INTEGER";
										break;
									case 2:  // decimal
										requete+=",["+node.Nodes[i].Name+"]  DOUBLE";
										break;
									case 3:  // string
										requete+=",["+node.Nodes[i].Name+"]  CHAR(255)";
										break;
								}				
							}
							else
							{
								requete+=",["+node.Nodes[i].Name+"]  CHAR(50)";
							}
						}
					}

				}
				requete+=");";
				// For example, a node PIECE with leaves NAME (no type) and POIDS (type 2) gives
				// CREATE TABLE  [PIECE]  ( [ID] COUNTER   PRIMARY KEY,[NAME]  CHAR(50),[POIDS]
				// DOUBLE); children that have children are not columns here.
				requete_sql="CREATE TABLE  ["+node.Name+"] "+requete;
				macommande=new System.Data.OleDb.OleDbDataAdapter(requete_sql,maconn);
				// Fill is used only to run the CREATE TABLE statement, and the empty DataSet is
				// thrown away.
				macommande.Fill(new DataSet(),node.Name);
				base_close();
				return true;
			}
			catch(Exception e)
			{
				Console.WriteLine("Creation table impossible-> {0}",e);
				base_close();
				return false;
			}
		}
		private bool RenameTable(string oldTable,string newTable)
		{
			Space_DataBase.C_DataBase mbase=new Space_DataBase.C_DataBase();
			mbase.nombase=this.nombase;
			mbase.path=this.path;
			try
			{
				mbase.opencon();
				mbase.Table_Modify_Name(oldTable,newTable);
				mbase.closeconn();
				return true;
			}
			catch
			{
				mbase.closeconn();
				return false;
			}
		}
		private bool Delete_Table(string mtable)
		{
			Space_DataBase.C_DataBase mbase=new Space_DataBase.C_DataBase();
			mbase.nombase=this.nombase;
			mbase.path=this.path;
			try
			{
				mbase.opencon();
				mbase.Table_Delete(mtable);
				mbase.closeconn();
				return true;
			}
			catch
			{
				mbase.closeconn();
				return false;
			}
		}
		private string[] Fill_List_tables()
		{	
			Space_DataBase.C_DataBase mbase=new Space_DataBase.C_DataBase();
			mbase.nombase=this.nombase;
			mbase.path=this.path;
			try
			{
				mbase.opencon();
				ArrayList maliste=mbase.Base_Lecture_Tables();
				string[] table=new string[maliste.Count];
				maliste.CopyTo(table);
				mbase.closeconn();
				return table;
			}
			catch
			{
				mbase.closeconn();
				return null;
			}
			
		}
		private string[] Fill_List_champs(string Nomtable)
		{	
			Space_DataBase.C_DataBase mbase=new Space_DataBase.C_DataBase();
			mbase.nombase=this.nombase;
			mbase.path=this.path;
			try
			{
				mbase.opencon();
				ArrayList maliste=mbase.Table_Read_Champs(Nomtable);
				string[] table=new string[maliste.Count];
				maliste.CopyTo(table);
				mbase.closeconn();
				return table;
			}
			catch
			{
				mbase.closeconn();
				return null;
			}
			
		}
		private bool Add_champs(string mtable,string mchamps)
		{			
			Space_DataBase.C_DataBase mbase=new Space_DataBase.C_DataBase();
			mbase.nombase=this.nombase;
			mbase.path=this.path;
			try
			{
				mbase.opencon();
				mbase.Champs_Add(mtable,mchamps,mchamps);
				mbase.closeconn();
				return true;
			}
			catch
			{
				mbase.closeconn();
				return false;
			}
		}
		private bool Rename_champs(string old_champs,string new_champs, CX_node mnode)
		{			
			Space_DataBase.C_DataBase mbase=new Space_DataBase.C_DataBase();
			mbase.nombase=this.nombase;
			mbase.path=this.path;
			try
			{
				mbase.opencon();
				// The table is the model node's name, because DATABASE_UPDATE_TABLE renames the
				// table before it reconciles the fields.
				mbase.Champs_Modify_Name(mnode.Name,old_champs,new_champs);
				mbase.closeconn();
				return true;
			}
			catch
			{
				mbase.closeconn();
				return false;
			}
		}
		/// <summary>
		/// old_new_champs has the form old field/new field/old value/new value, and both values are
		/// turned into numbers before the update.
		/// </summary>
		private bool modifie_valeur_champs(string[] old_new_champs, CX_node mnode)
		{	
			// Index 1 is the new field name, which exists by now because DATABASE_UPDATE_CHAMPS
			// renames the field before calling this.
			old_new_champs[2]=Bibli.CS_Convert.stringtodouble(old_new_champs[2]).ToString();
			old_new_champs[3]=Bibli.CS_Convert.stringtodouble(old_new_champs[3]).ToString();
			Space_DataBase.C_DataBase mbase=new Space_DataBase.C_DataBase();
			mbase.nombase=this.nombase;
			mbase.path=this.path;
			try
			{
				mbase.opencon();
				// old_new_champs[1] is passed both as the field to set and as the field to match, so
				// only rows holding the old value get the new one.
				mbase.Valeur_Modify(mnode.Name,old_new_champs[1],old_new_champs[2],old_new_champs[1],old_new_champs[3]);
				mbase.closeconn();
				return true;
			}
			catch
			{
				mbase.closeconn();
				return false;
			}
		}
		private bool DATABASE_UPDATE_CHAMPS(ArrayList old_list_champs, ArrayList List_champs, CX_node mnode)
		{
			string[] tbl_champs;
			string[] tbl_old_new_champs;
			bool flag=true;
			// Field names are read fresh from the table, which by this point already carries the
			// model node's name.
			tbl_champs=Fill_List_champs(mnode.Name);
			if(old_list_champs!=null)
			{
				for(int i=0;i<old_list_champs.Count;i++) //old_list_champs est sous la forme ancien nom/deuxième nom
				{
					tbl_old_new_champs=(old_list_champs[i].ToString()).Split('/');
					// The rename list is shared by every table of the model, so an entry applies
					// to any table that holds its old field, and an entry whose old field is
					// absent is skipped.
					if(search_collection(tbl_champs, tbl_old_new_champs[0]))
					{
						if(Rename_champs(tbl_old_new_champs[0], tbl_old_new_champs[1],mnode)==false)
							flag=false;
						if(tbl_old_new_champs.Length>2 && modifie_valeur_champs(tbl_old_new_champs, mnode)==false)
							flag=false;
						// The list is reread after a rename so the add loop below sees the new
						// name and does not add the field a second time.
						tbl_champs=Fill_List_champs(mnode.Name);
					}
					// pas d'else car si ont fait un update sur le meme document les champs non concern observe seront quand meme synchronise
				}
			}
			// A leaf of the model that the table lacks becomes a new field.
			for(int i=0;i<List_champs.Count;i++)
				if(search_collection(tbl_champs, List_champs[i].ToString())==false && Add_champs(mnode.Name, List_champs[i].ToString())==false)
					flag=false;
			return flag;
		}
		//*** CALL LES METHODES PC ACCESS
		//***
		// Fonction qui sert de point d'entrée à l'application Update
		public bool DATABASE_UPDATE_TABLE(CX_node mnode, string old_name_node, ArrayList old_list_champs)
		{
			bool mvalide=false;
			string[] tbl_tables;
			ArrayList list_champs=new ArrayList();
			// Remplis liste champs pour comparer avec la base
			for(int i=0;i<mnode.Nodes.Count;i++)
			{
				// Only childless children are fields; children with children of their own become
				// separate tables in RecurseConvertir_base.
				if (mnode.Nodes[i].Nodes.Count==0)
					list_champs.Add(mnode.Nodes[i].Name);
			}
			// detect s'il faut créer une nouvelle table
			tbl_tables=Fill_List_tables();
			// Fill_List_tables returns null when it fails: the table is not updated.
			if(tbl_tables==null)
				return false;
			if(tbl_tables.Length>0)
			{
				// When neither the new nor the old name exists, a new table is created with all
				// its fields at once, so the field pass is skipped.
				if(search_collection(tbl_tables,mnode.Name)==false && search_collection(tbl_tables,old_name_node)==false)
				{
					mvalide=Table_Add(mnode);
					if(mvalide==false)
						Console.WriteLine("Impossible de creer la table : "+mnode.Name);
				}
				else
				{
					// The old name wins when present, even if a table with the new name also
					// exists; otherwise the table already bears the new name.
					if(search_collection(tbl_tables,old_name_node)==true)
					{
						mvalide=RenameTable(old_name_node, mnode.Name);
						if(mvalide==false)
							Console.WriteLine("Impossible de renommer la table : "+old_name_node +" par "+mnode.Name);
						tbl_tables=Fill_List_tables();
					}
					else
						mvalide=true;
					// Fields are reconciled only once the table stands under its new name.
					if(mvalide==true)
						mvalide=DATABASE_UPDATE_CHAMPS(old_list_champs, list_champs,mnode);
				}
			}
			else
			{
				// A file with no tables at all gets the table created directly.
				mvalide=Table_Add(mnode);
			}
			return mvalide;
		}
		private bool search_collection(string[] liste, string msearch)
		{
			bool res=false;
			// The match is exact apart from case, with no trimming, and the loop stops at the
			// first hit.
			for(int i=0;i<liste.Length && res==false;i++)
			{
				if (liste[i].ToUpper()==msearch.ToUpper()) res=true;
			}
			return res;
		}
		private bool Liste_ctrl(string mname,ArrayList liste_choix)
		{
			bool mvalide=false;
			for (int i=0;i<liste_choix.Count;i++)
			{
				// Both sides are trimmed and upper-cased, so " piece" matches "PIECE"; every entry
				// is scanned even after a match.
				if (((string)liste_choix[i]).ToUpper().Trim()==mname.ToUpper().Trim())
				{
					mvalide=true;
				}
			}
			return mvalide;
		}
		public void Cmd_Liste_maj(ArrayList liste_choix, CX_node mnode)
		{
			try
			{
				string[] liste=Fill_List_choice(mnode);
				// A failed read leaves the list as it was.
				if (liste==null)
					return;
				liste_choix.Clear();
				for (int i=0;i<liste.Length;i++)
				{
					liste_choix.Add(liste[i]);
				}
			}
			catch
			{}
		}
		public bool Cmd_Create_base(CX_node node)
        {
			try
			{
				// The file is converted onto itself with no conversion file, so nothing is copied
				// over it and only the model is applied; flag_base carries the result out.
				Convert_Base(this.path+this.nombase,node,"");
				return flag_base;
			}
			catch
			{
				return false;
			}
        }
		public ArrayList Cmd_Add_node_in_base(ArrayList liste_choix, CX_node mnode)
		{
			// The name is checked against the caller's list, not the table, so the check is only
			// as current as the last Cmd_Liste_maj.
			if (Liste_ctrl(mnode.Fieldnode("name").Value,liste_choix)==false)
			{
				if (mnode.Fieldnode("name").Value!="")
				{
					if (!NodetoBase(mnode.Name,mnode))
					{
						Console.WriteLine("une erreur est survenue lors de l'ajout du noeud");
					}
					else
					{
						// The list is reloaded from the table only after a successful insert.
						Cmd_Liste_maj(liste_choix,mnode);
					}
				}
				else
				{
					Console.WriteLine("Vous n'avez pas donné de nom à l'objet");
				}
			}
			else
			{
				Console.WriteLine ("Le nom de l'objet est déjà utilisé dans la base de données pour le remplacer cliquer sur modifier sinon choisir un autre nom ");
			}
			return liste_choix;
		}
		public void Cmd_modify_node_in_base(string choice,ArrayList liste_choix,CX_node mnode)
		{
			// An empty choice falls back to the node's own NAME leaf, so the record is looked up
			// under the name the node carries.
			if (choice=="")
				choice = mnode.Fieldnode("name").Value;
			if (Liste_ctrl(choice,liste_choix))
			{
				// Table and key are trimmed and upper-cased, and the row whose NAME equals choice
				// receives the node's names and values.
				if (!Modify_node_base(mnode.Name.Trim().ToUpper(),"NAME",choice.Trim().ToUpper(),mnode))
				{
					Console.WriteLine("une erreur est survenue lors de la modification du noeud");
					return ;
				}
			}
			else
			{
				Console.WriteLine ("Pour pouvoir modifier un objet de la base vous devez au préalable l'affichier ou si voute ");
			}
		}
		public void Cmd_Delete_node_in_base(string choice,ArrayList liste_choix,CX_node node)
		{
			// A choice not in the list does nothing and writes no message.
			if (Liste_ctrl(choice,liste_choix))
			{
				if (!Delete_node_base(node.Name,"NAME",choice))
				{
					Console.WriteLine("une erreur est survenue lors de la suppression de l'enregistrement");
					return ;
				}
				Cmd_Liste_maj(liste_choix,node);
			}
		}
		public CX_node Cmd_Nodefrombase(string choice, CX_node node)
		{
			
			if (choice!="")
			{
				// BasetoNode fills the given node in place and returns that same node.
				node=BasetoNode(node.Name,"NAME",choice,node);
				if (node==null)
				{
					Console.WriteLine("Un problème est survenu lors de l'affichage de l'objet");
				}
			}
			else
			{
				Console.WriteLine("Aucun element selectionné à afficher");
			}
			return node;
		}

		private bool save_base(string path_base, string path_save_base)
        {
			try
			{
				// A missing source still counts as success with nothing copied; an existing backup
				// is deleted first because File.Copy without overwrite throws when the target
				// exists.
				if (System.IO.File.Exists(path_base))
				{
					if (System.IO.File.Exists(path_save_base))
					{
						System.IO.File.Delete(path_save_base);
					}
					System.IO.File.Copy(path_base,path_save_base);
				}
				return true;
			}
			catch
			{
				return false;
			}

        }
		//========================================
		// méthode de conversion base vers base
		//========================================
		// entrée d'un noeud pour pouvoir créer les tables au format de ce noeud
		// path_old_base chemin de la base source
		public void Convert_Base(string path_old_base, CX_node ndModele, string PathConversion_xml)
		{
			try
			{
				// The current file is backed up under the name tmp_ plus its own name, in the same
				// folder, before anything else happens.
				save_base(this.path+this.nombase, this.path+"tmp_"+this.nombase);
				if(path_old_base!=(this.path+this.nombase))
					System.IO.File.Copy(path_old_base,this.path+this.nombase,true);
				Convertir_base(ndModele, PathConversion_xml);
			}
			catch
			{
				flag_base=false;
				Console.WriteLine("une erreur est survenue lors de la conversion de la base");
			}
		}
		// méthode appelée quand la conversion s'exécute
		private void Convertir_base(CX_node ndModele,string PathConversion_xml)
		{
			// The rename list and flag_base are reset on each run, so entries and errors from one
			// conversion do not carry into the next.
			m_list_old_champs=new ArrayList();
			flag_base=true; // pour avertir des erreurs de conversion
			conversion=new CX_doc();
			// Without a conversion file, the root only receives a name and no file is read.
			if(PathConversion_xml=="")
				conversion.node.Name="Rien";
			else
				conversion.ReadXml(PathConversion_xml);
			// Lecture du fichier XML pour prélever les correspondances d'ancien nom et nouveau nom des champs
			for(int i=0;i<conversion.node.Nodes.Count;i++)
			{
				// Each child becomes value/name, with the old field name from its text and the new
				// one from its element name; for example, element POIDS with text MASSE gives
				// MASSE/POIDS, and a non-empty new attribute appends the old and new values as two
				// more parts.
				if(conversion.node.Nodes[i].FieldAttribut("new")!="")
				{
					m_list_old_champs.Add(conversion.node.Nodes[i].Value+"/"+conversion.node.Nodes[i].Name+"/"+Bibli.CS_Convert.virgulepoint(conversion.node.Nodes[i].FieldAttribut("old"))+"/"+Bibli.CS_Convert.virgulepoint(conversion.node.Nodes[i].FieldAttribut("new")));
				}
				else
					m_list_old_champs.Add(conversion.node.Nodes[i].Value+"/"+conversion.node.Nodes[i].Name);
			}
			RecurseConvertir_base(ndModele);
			if(flag_base==true)
				Console.WriteLine("Conversion de la base réussie");
			else
				Console.WriteLine("une erreur est survenue lors de la conversion de la base");
		}
		// méthode de descente récursive dans le document source pour mettre a jour la base de données correspondante
		private void RecurseConvertir_base(CX_node ndModele)
		{
			string current_table="";
			// Every entry is checked and the last match wins; with no match, current_table stays
			// empty and only the node's own name is looked up.
			for(int i=0;i<conversion.node.Nodes.Count;i++)
			{
				// An entry named after the node, without regard to case, gives the table's old
				// name as its value.
				if(ndModele.Name.Trim().ToUpper()==conversion.node.Nodes[i].Name.Trim().ToUpper())
				{
					current_table=conversion.node.Nodes[i].Value;
				}
			}
			// A failing table clears flag_base, but the walk still goes on to the remaining
			// tables.
			if(DATABASE_UPDATE_TABLE(ndModele, current_table, m_list_old_champs)==false)
				flag_base=false;
			// A parent table is updated before its children, and only children that have children
			// of their own are treated as tables.
			for (int i=0;i<ndModele.Nodes.Count;i++)
			{
				if (ndModele.Nodes[i].Nodes.Count>0)
					RecurseConvertir_base(ndModele.Nodes[i]);
			}
		}
	}
}
