/*
 * Tests the database layer. C_DataBase manages tables, fields, rows, values, relations and SQL
 * statements in a database file. ToolsWeb.Compteur records visits as rows. CX_Base stores CX_node
 * trees as tables, one row per node, and converts a base to a new model. Each test builds its own
 * database file in the temporary folder through Base or NodeBase. Most steps check the result of
 * the previous one by reading the data back.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using CX_XML;
using Space_DataBase;
using Xunit;

namespace Garterel.STS.Tests
{
    // Each test works on fresh database files in a temporary folder.
    public class DataBaseTests : TempFolder
    {
        /// <summary>
        /// path must end with a directory separator, because the database file name in nombase is
        /// joined to it as given.
        /// </summary>
        private C_DataBase Base(string nombase = "base.mdb")
        {
            C_DataBase db = new C_DataBase();
            db.path = folder + Path.DirectorySeparatorChar;
            db.nombase = nombase;
            return db;
        }

        private CX_Base NodeBase(string nombase)
        {
            CX_Base b = new CX_Base();
            b.path = folder + Path.DirectorySeparatorChar;
            b.nombase = nombase;
            return b;
        }

        /// <summary>
        /// Builds the model node used by CX_Base. Its leaf children become fields of a table named
        /// Chalet. surface and rooms get type attributes of 2 and 1, while name has no type.
        /// </summary>
        private static CX_node Chalet(string name, string surface)
        {
            CX_node node = new CX_node("Chalet");
            node.Add("name").Value = name;
            CX_node s = node.Add("surface");
            s.Value = surface;
            s.Attributs.Add(new CX_attribut("type", "2"));
            CX_node rooms = node.Add("rooms");
            rooms.Value = "3";
            rooms.Attributs.Add(new CX_attribut("type", "1"));
            return node;
        }

        // Job 20: tables, fields, rows, values and statements.
        [Fact]
        public void DataBase_works_with_tables_fields_rows_and_values()
        {
            C_DataBase db = Base();
            // The true argument makes the first field, code, the key. The second list gives each
            // field a default value, and empty strings make all three fields text.
            Assert.NotNull(db.Table_Add("person", true, new ArrayList { "code", "nom", "ville" }, new ArrayList { "", "", "" }));
            Assert.True(db.Ligne_Add("person", new[] { "code", "nom", "ville" }, new[] { "p1", "Zoe", "Lyon" }));
            Assert.True(db.Ligne_Add("person", new[] { "code", "nom", "ville" }, new[] { "p2", "Al", "Nice" }));
            // A row the table refuses, here a second key p1, is reported as not added.
            Assert.False(db.Ligne_Add("person", new[] { "code", "nom", "ville" }, new[] { "p1", "Bis", "Caen" }));
            Assert.True(db.ExecuteNonQuery(Garterel.C_SQL.makeSqlAdd("person", new[] { "code", "nom", "ville" }, new[] { "p3", "O'Hara", "Paris" })));

            Assert.Equal(new ArrayList { "person" }, db.Base_Lecture_Tables());
            Assert.Equal(new ArrayList { "code", "nom", "ville" }, db.Table_Read_Champs("person"));
            // The three rows are p1, p2 and the row inserted through SQL; the refused second p1 is
            // not among them.
            Assert.Equal(3, db.Table_Load("person").Tables["person"].Rows.Count);
            Assert.Equal("Nice", db.Valeur_Search("person", "code", "p2", "ville"));
            Assert.Equal("O'Hara", db.Ligne_Search("person", "ville", "Paris").Rows[0]["nom"]);

            // Ligne_Modify finds the row by the key field and value, then sets each listed field
            // to the matching value.
            Assert.True(db.Ligne_Modify("person", "code", "p1", new[] { "ville" }, new[] { "Brest" }));
            Assert.False(db.Valeur_Modify("person", "code", "p2", "nom", "Albert"));
            Assert.Equal("Brest", db.Valeur_Search("person", "code", "p1", "ville"));
            Assert.Equal("Albert", db.Valeur_Search("person", "code", "p2", "nom"));

            Assert.NotNull(db.Champs_Add("person", "pays", ""));
            // A new field holds nothing yet, and still takes a text.
            Assert.False(db.Valeur_Modify("person", "code", "p1", "pays", "Peru"));
            Assert.Equal("Peru", db.Valeur_Search("person", "code", "p1", "pays"));
            // Champs_Fill sets the field on every row and returns the reloaded table, so the third
            // row reads France too.
            Assert.Equal("France", db.Champs_Fill("person", "pays", "France").Tables["person"].Rows[2]["pays"]);
            db.Champs_Delete("person", "pays");
            // After pays is deleted and ville renamed to city, the field list keeps its original
            // order with the new name in place.
            db.Champs_Modify_Name("person", "ville", "city");
            Assert.Equal(new ArrayList { "code", "nom", "city" }, db.Table_Read_Champs("person"));

            // Deleting the row whose nom is Albert leaves two of the three rows.
            Assert.True(db.ExecuteNonQuery(Garterel.C_SQL.makeSqldelete("person", "nom", "Albert")));
            Assert.Equal(2, db.Table_Load("person").Tables["person"].Rows.Count);
            db.Table_Modify_Name("person", "gens");
            Assert.Equal(new ArrayList { "gens" }, db.Base_Lecture_Tables());
            Assert.Equal(2, db.Table_Load("gens").Tables["gens"].Rows.Count);
            db.Table_Delete("gens");
            Assert.Empty(db.Base_Lecture_Tables());
        }

        [Fact]
        public void DataBase_rules_relations_and_missing_rows()
        {
            C_DataBase db = Base();
            // Tables are created with plain SQL, including a foreign key with a cascading delete,
            // so Base_DetecteRelation has a relation to report.
            Assert.True(db.ExecuteNonQuery("CREATE TABLE [maison] ([id] INTEGER PRIMARY KEY, [nom] CHAR(50));"));
            Assert.True(db.ExecuteNonQuery("CREATE TABLE [piece] ([id] INTEGER PRIMARY KEY, [maison_id] INTEGER, [nom] CHAR(50), FOREIGN KEY ([maison_id]) REFERENCES [maison]([id]) ON DELETE CASCADE);"));
            // The relation table has one row per foreign key, with columns Parent, ChampsParent,
            // Enfant, ChampsEnfant and DeleteAction.
            DataTable relation = db.Base_DetecteRelation();
            Assert.Equal(1, relation.Rows.Count);
            Assert.Equal("maison", relation.Rows[0]["Parent"]);
            Assert.Equal("id", relation.Rows[0]["ChampsParent"]);
            Assert.Equal("piece", relation.Rows[0]["Enfant"]);
            Assert.Equal("maison_id", relation.Rows[0]["ChampsEnfant"]);
            Assert.Equal("CASCADE", relation.Rows[0]["DeleteAction"]);

            db.ExecuteNonQuery("INSERT INTO [maison] VALUES (1, 'M1');");
            db.ExecuteNonQuery("INSERT INTO [maison] VALUES (2, 'M2');");
            db.ExecuteNonQuery("INSERT INTO [piece] VALUES (1, 1, 'salon');");
            db.ExecuteNonQuery("INSERT INTO [piece] VALUES (2, 2, 'cave');");
            db.ExecuteNonQuery("INSERT INTO [piece] VALUES (3, 1, 'cuisine');");
            // Table_Relation returns the piece rows whose maison_id equals the given key, in
            // insertion order: for key 1, salon and cuisine but not cave.
            DataRow[] children = db.Table_Relation(db.Table_Load("maison"), "maison", "id", db.Table_Load("piece"), "piece", "maison_id", "1");
            Assert.Equal(new[] { "salon", "cuisine" }, Array.ConvertAll(children, r => (string)r["nom"]));
            // A key with no child rows gives null, not an empty array.
            Assert.Null(db.Table_Relation(db.Table_Load("maison"), "maison", "id", db.Table_Load("piece"), "piece", "maison_id", "9"));

            // An integer key numbers the rows by itself.
            db.Table_Add("compte", true, new ArrayList { "num", "nom", "solde" }, new ArrayList { 0, "", 0.0 });
            // Only nom and solde are given, and num is filled in as 1 and then 2.
            db.Ligne_Add("compte", new[] { "nom", "solde" }, new[] { "a", "1.5" });
            db.Ligne_Add("compte", new[] { "nom", "solde" }, new[] { "b", "2" });
            // Searching for "B" finds the row holding "b", so Ligne_Search ignores case. The key
            // comes back as a long, 2L.
            Assert.Equal(2L, db.Ligne_Search("compte", "nom", "B").Rows[0]["num"]);
            // A number is found as its text.
            Assert.Equal("2", db.Valeur_Search("compte", "nom", "b", "num"));

            // A key with no row is not modified, and an engine error is reported as false.
            Assert.False(db.Ligne_Modify("maison", "nom", "M9", new[] { "nom" }, new[] { "X" }));
            Assert.False(db.ExecuteNonQuery("DELETE FROM [absent];"));
        }

        // Job 21: each visit is a row of the counter table.
        [Fact]
        public void Compteur_counts_visits()
        {
            C_DataBase db = Base();
            // The counter table is made without a key, since the same page and address can appear
            // on many visits.
            db.Table_Add("compteur", false, new ArrayList { "nom", "ip", "date" }, new ArrayList { "", "", "" });
            // Compteur takes the full path of the database file and the table name, not the folder
            // and file name separately.
            ToolsWeb.Compteur compteur = new ToolsWeb.Compteur(Path.Combine(folder, "base.mdb"), "compteur");
            compteur.AddUser("index.htm", "127.0.0.1", "2026-12-14 10:00");
            compteur.AddUser("index.htm", "127.0.0.2", "2026-12-14 11:00");
            compteur.AddUser("news.htm", "127.0.0.1", "2026-12-14 12:00");
            DataTable visits = db.Ligne_Search("compteur", "nom", "index.htm");
            Assert.Equal(2, visits.Rows.Count);
            // Rows come back in the order the visits were added, so the second visit to index.htm
            // is the second row.
            Assert.Equal("127.0.0.2", visits.Rows[1]["ip"]);
        }

        // Job 14: tables made from a model tree, nodes added, listed, shown, modified and deleted by name.
        [Fact]
        public void CX_Base_keeps_nodes_in_a_database()
        {
            CX_Base b = NodeBase("nodes.mdb");
            // Cmd_Create_base makes the database and its table from a model tree whose values are
            // empty, and returns true on success.
            Assert.True(b.Cmd_Create_base(Chalet("", "")));
            ArrayList choix = new ArrayList();
            b.Cmd_Add_node_in_base(choix, Chalet("Chalet2", "80.5"));
            b.Cmd_Add_node_in_base(choix, Chalet("Chalet1", "120"));
            // Chalet1 comes first in choix even though Chalet2 was added first.
            Assert.Equal(new ArrayList { "Chalet1", "Chalet2" }, choix);

            // Cmd_Nodefrombase fills a fresh model tree with the row whose name matches. The
            // decimal text 80.5 comes back unchanged.
            CX_node shown = b.Cmd_Nodefrombase("Chalet2", Chalet("", ""));
            Assert.Equal("80.5", shown.Fieldnode("surface").Value);
            Assert.Equal("Chalet2", shown.Fieldnode("name").Value);

            b.Cmd_modify_node_in_base("Chalet1", choix, Chalet("Chalet1", "150"));
            Assert.Equal("150", b.Cmd_Nodefrombase("Chalet1", Chalet("", "")).Fieldnode("surface").Value);

            // Deleting a node by name removes its row and also takes the name out of choix.
            b.Cmd_Delete_node_in_base("Chalet2", choix, Chalet("", ""));
            Assert.Equal(new ArrayList { "Chalet1" }, choix);

            // Converting copies the old base and adds the tables of the new model.
            CX_node projet = new CX_node("Projet");
            projet.Nodes.Add(Chalet("", ""));
            CX_node garage = projet.Add("Garage");
            garage.Add("name");
            garage.Add("places").Attributs.Add(new CX_attribut("type", "1"));
            CX_Base converted = NodeBase("converted.mdb");
            // An empty conversion file name means tables keep their names. The new base gets the
            // rows of nodes.mdb plus an empty Garage table from the new model.
            converted.Convert_Base(Path.Combine(folder, "nodes.mdb"), projet, "");
            CX_node nomGarage = new CX_node("Garage");
            nomGarage.Add("name").Value = "G1";
            nomGarage.Add("places").Value = "2";
            converted.Cmd_Add_node_in_base(new ArrayList(), nomGarage);
            // Fill_List_choice lists the names stored in the table that matches the model's name.
            Assert.Equal(new[] { "Chalet1" }, converted.Fill_List_choice(Chalet("", "")));
            Assert.Equal(new[] { "G1" }, converted.Fill_List_choice(nomGarage));

            // A conversion file names the table Chalet Maison; the model's new leaf becomes a field.
            CX_node maison = Chalet("", "");
            maison.Name = "Maison";
            maison.Add("etage");
            CX_node modele = new CX_node("Projet");
            modele.Nodes.Add(maison);
            string conversion = Path.Combine(folder, "conversion.xml");
            // The conversion file maps each new table name to the old one: the element name is the
            // new name and its text is the old name.
            File.WriteAllText(conversion, "<conversion><Maison>Chalet</Maison></conversion>");
            CX_Base renamed = NodeBase("renamed.mdb");
            renamed.Convert_Base(Path.Combine(folder, "converted.mdb"), modele, conversion);
            Assert.Equal(new[] { "Chalet1" }, renamed.Fill_List_choice(maison));
            Assert.Contains("etage", Base("renamed.mdb").Table_Read_Champs("Maison").ToArray());

            // A base that cannot be made is reported.
            CX_Base absent = NodeBase("absent.mdb");
            // The folder in path does not exist, so the base cannot be created and the call
            // returns false.
            absent.path = Path.Combine(folder, "absent") + Path.DirectorySeparatorChar;
            Assert.False(absent.Cmd_Create_base(Chalet("", "")));
        }

        [Fact]
        public void CX_Base_rules_on_names()
        {
            CX_Base b = NodeBase("rules.mdb");
            // Table_Add makes the table from the model alone, without creating a new base first.
            Assert.True(b.Table_Add(Chalet("", "")));
            ArrayList choix = new ArrayList();
            b.Cmd_Add_node_in_base(choix, Chalet("Chalet1", "120"));
            // A name already in the list is refused, and a node with no name is not written.
            b.Cmd_Add_node_in_base(choix, Chalet("chalet1", "99"));
            b.Cmd_Add_node_in_base(choix, Chalet("", "10"));
            Assert.Equal(new[] { "Chalet1" }, b.Fill_List_choice(Chalet("", "")));
            Assert.Equal("120", b.Cmd_Nodefrombase("Chalet1", Chalet("", "")).Fieldnode("surface").Value);

            // A choice given in other letters is still found.
            b.Cmd_modify_node_in_base("CHALET1", choix, Chalet("Chalet1", "130"));
            Assert.Equal("130", b.Cmd_Nodefrombase("chalet1", Chalet("", "")).Fieldnode("surface").Value);
            // This overload looks the row up by table, field and value, and returns a node that
            // also holds the ID field. The first stored row gets ID 1.
            CX_node row = b.Cmd_Nodefrombase("Chalet", "name", "CHALET1");
            Assert.Equal("1", row.Fieldnode("ID").Value);
        }
    }
}
