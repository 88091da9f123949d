/*
 * Tests the Garterel HTML, JavaScript, SQL and serialisation helpers. CH_ classes build HTML
 * elements that To_HTM renders with a fixed attribute order. CH_DataTableau turns a DataSet into a
 * sorted table whose columns are shown by kind. C_JAVA writes script fragments and C_SQL writes
 * SQL statements. CH_serialise and CH_StreamToString turn objects and text into XML and HTML
 * strings and files. Most tests compare the exact output string, so a change of spacing or
 * attribute order makes them fail.
 */
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Garterel;
using Xunit;

namespace Garterel.STS.Tests
{
    /// <summary>
    /// Serialisation sample: a text, a decimal number and an integer array. The fields are public
    /// so that the serialiser can write and read them back.
    /// </summary>
    public class Piece
    {
        public string Nom;
        public double Surface;
        public int[] Portes;
    }

    public class GarterelTests : TempFolder
    {
        /// <summary>
        /// Only onclick and onmouseover are set. The outputs show onmouseover written first,
        /// whatever the order of assignment.
        /// </summary>
        private static CH_JAVA_SOURIS Souris()
        {
            CH_JAVA_SOURIS souris = new CH_JAVA_SOURIS();
            souris.onclick = "go()";
            souris.onmouseover = "over()";
            return souris;
        }

        // Job 15: HTML elements in a table.
        [Fact]
        public void Table_holds_rows_cells_and_each_element_kind()
        {
            // The constructor takes rows then columns: two rows of three empty cells. Unset
            // attributes take the defaults seen in the output: cellSpacing 1, width 300, border 1
            // and cellPadding 1.
            CH_tableau table = new CH_tableau(2, 3);
            table.id = "t1";
            table.height = "200";
            table.align = "center";
            table.bgcolor = "white";
            table.csclass = "grille";
            CH_ligne ligne = (CH_ligne)table.Ligne[0];
            ligne.id = "l1";
            ligne.EVEN_SOURIS = Souris();
            CH_colonne a = (CH_colonne)ligne.Colonne[0];
            a.width = "40";
            a.height = "20";
            a.csclass = "cell";
            a.objetHTM.Add(new CH_label("Nom"));
            CH_IMG img = new CH_IMG();
            img.src = "a.jpg";
            img.alt = "photo";
            // The image text is written between the opening and closing IMG tags.
            img.text = "A";
            a.objetHTM.Add(img);
            CH_checkbox box = new CH_checkbox();
            box.name = "cases";
            box.mvalue = "3";
            ((CH_colonne)ligne.Colonne[1]).objetHTM.Add(box);
            CH_button bouton = new CH_button();
            bouton.id = "b1";
            bouton.name = "ok";
            bouton.mvalue = "OK";
            CH_link lien = new CH_link(new CH_label("suite"));
            lien.href = "suite.htm";
            lien.target = "_top";
            CH_colonne c = (CH_colonne)ligne.Colonne[2];
            // Titre makes the cell render as TH instead of TD.
            c.Titre = true;
            c.objetHTM.Add(bouton);
            c.objetHTM.Add(lien);

            // The untouched second row still renders three empty cells. The link text is written
            // with a leading space, and image and link tags are followed by a space.
            Assert.Equal("<TABLE id=\"t1\" cellSpacing=\"1\" width=\"300\" height=\"200\" align=\"center\" bgcolor=\"white\" border=\"1\" cellPadding=\"1\" class=\"grille\" >"
                + "<TR id=\"l1\" onmouseover=\"over()\" onclick=\"go()\" >"
                + "<TD width=\"40\" height=\"20\" class=\"cell\" >Nom<IMG alt=\"photo\" src=\"a.jpg\" >A</IMG> </TD>"
                + "<TD ><INPUT value=\"3\" name=\"cases\" type=\"checkbox\" ></TD>"
                + "<TH ><INPUT id=\"b1\" value=\"OK\" name=\"ok\" type=\"button\" ><a href=\"suite.htm\" target=\"_top\" > suite</a> </TH>"
                + "</TR><TR ><TD ></TD><TD ></TD><TD ></TD></TR></TABLE>", table.To_HTM());

            CH_form form = new CH_form();
            form.name = "f1";
            form.method = "POST";
            form.onsubmit = new C_JAVA("return check()");
            Assert.Equal("<form name=\"f1\" method=\"POST\" onsubmit=\"return check()\" >", form.To_HTM());
        }

        [Fact]
        public void Empty_attributes_are_left_out_and_mouse_events_stay_inside_the_tag()
        {
            // Attributes left empty are not written, so a bare form leaves only the tag name and a
            // space before the closing bracket.
            Assert.Equal("<form >", new CH_form().To_HTM());
            Assert.Equal("<TD ></TD>", new CH_colonne().To_HTM());
            // With no events set, CH_JAVA_SOURIS writes an empty string, so it adds nothing to the
            // tag that contains it.
            Assert.Equal("", new CH_JAVA_SOURIS().To_HTM());
            CH_colonne cell = new CH_colonne(new CH_label("x"));
            cell.EVEN_SOURIS = Souris();
            Assert.Equal("<TD onmouseover=\"over()\" onclick=\"go()\" >x</TD>", cell.To_HTM());
            CH_checkbox box = new CH_checkbox();
            box.EVEN_SOURIS = Souris();
            Assert.Equal("<INPUT onmouseover=\"over()\" onclick=\"go()\" type=\"checkbox\" >", box.To_HTM());
            CH_IMG img = new CH_IMG();
            img.EVEN_SOURIS = Souris();
            Assert.Equal("<IMG onmouseover=\"over()\" onclick=\"go()\" ></IMG> ", img.To_HTM());
            CH_button bouton = new CH_button();
            bouton.EVEN_SOURIS = Souris();
            // id, value and name set to empty strings are left out, like attributes never set.
            bouton.id = bouton.mvalue = bouton.name = "";
            Assert.Equal("<INPUT onmouseover=\"over()\" onclick=\"go()\" type=\"button\" >", bouton.To_HTM());
        }

        private static DataSet Personnes()
        {
            // Every column is text, so the sort on code compares strings. Rows are added out of
            // order so that the sort is visible.
            DataTable t = new DataTable("personne");
            foreach (string col in new[] { "nom", "photo", "site", "code", "mail", "action" })
                t.Columns.Add(col, typeof(string));
            t.Rows.Add("zoe", "z", "z.htm", "3", "zoe@ici", "Voir z");
            t.Rows.Add("al", "a", "a.htm", "1", "al@ici", "Voir a");
            t.Rows.Add("bob", "b", "b.htm", "2", "bob@ici", "Voir b");
            DataSet ds = new DataSet();
            ds.Tables.Add(t);
            return ds;
        }

        // Job 16: a DataSet as a styled, sorted HTML table with typed columns.
        [Fact]
        public void DataTableau_shows_every_row_sorted_with_typed_columns()
        {
            CH_DataTableau tableau = new CH_DataTableau(Personnes());
            // One kind per column, by position. Going by the expected output: 0 gives a label, 1
            // an image under /images/ with .jpg added, 2 a link, 3 a checkbox named cases, 4 a
            // mailto link, and 5 a button.
            tableau.DataCol = new[] { 0, 1, 2, 3, 4, 5 };
            // idSort picks the column the rows are sorted on, here code.
            tableau.idSort = 3;
            tableau.CreateTable();
            string html = tableau.To_HTM();
            Assert.StartsWith("<TABLE cellSpacing=\"1\" width=\"300\" border=\"0\" cellPadding=\"1\" class=\"'Table'\" ><TR class=\"'tabtitre'\" ><TD >nom</TD><TD >photo</TD>", html);
            // Four rows: the title row and one per data row. Only the three data rows get the
            // onmouseout handler.
            Assert.Equal(4, Regex.Matches(html, "<TR ").Count);
            Assert.Equal(3, Regex.Matches(html, "onmouseout=\"this.className='tabnormal'\"").Count);
            // Sorted on code: al (1), bob (2), zoe (3).
            Assert.True(html.IndexOf(">al<") < html.IndexOf(">bob<") && html.IndexOf(">bob<") < html.IndexOf(">zoe<"));
            Assert.Contains("<IMG id=\"img1\" src=\"/images/a.jpg\" ></IMG> ", html);
            Assert.Contains("<a href=\"a.htm\" target=\"\" > a.htm</a> ", html);
            Assert.Contains("<INPUT value=\"1\" name=\"cases\" type=\"checkbox\" >", html);
            Assert.Contains("<a href=\"mailto:al@ici\" target=\"\" > al@ici</a> ", html);
            Assert.Contains("<INPUT id=\"\" value=\"Voir a\" name=\"\" type=\"button\" >", html);
        }

        [Fact]
        public void DataTableau_leaves_out_a_column_of_kind_minus_one()
        {
            DataTable t = new DataTable("contact");
            foreach (string col in new[] { "nom", "code", "mail" })
                t.Columns.Add(col, typeof(string));
            t.Rows.Add("Petit", "x1", "p@a.fr");
            t.Rows.Add("Durand", "x2", "d@a.fr");
            DataSet ds = new DataSet();
            ds.Tables.Add(t);
            CH_DataTableau tableau = new CH_DataTableau(ds);
            // DataCol holds one kind per column. The kind -1 drops code from both the title row
            // and the data rows, and kind 4 makes mail a mailto link.
            tableau.DataCol = new[] { 0, -1, 4 };
            tableau.idSort = 0;
            tableau.CreateTable();
            string html = tableau.To_HTM();
            Assert.Contains("<TR class=\"'tabtitre'\" ><TD >nom</TD><TD >mail</TD></TR>", html);
            Assert.DoesNotContain("x1", html);
            // idSort 0 sorts on nom, so Durand comes before Petit.
            Assert.True(html.IndexOf(">Durand<") < html.IndexOf(">Petit<"));
            Assert.Contains("<TD >Durand</TD><TD ><a href=\"mailto:d@a.fr\" target=\"\" > d@a.fr</a> </TD>", html);
            Assert.Contains("<a href=\"mailto:p@a.fr\" target=\"\" > p@a.fr</a> ", html);
        }

        [Fact]
        public void DataTableau_without_DataCol_writes_labels_and_Head_defines_the_classes()
        {
            CH_DataTableau tableau = new CH_DataTableau(Personnes());
            // Without DataCol, every column is written as a plain label.
            tableau.idSort = 0;
            tableau.CreateTable();
            string html = tableau.To_HTM();
            Assert.Contains("<TD >al</TD><TD >a</TD><TD >a.htm</TD><TD >1</TD>", html);
            Assert.True(html.IndexOf(">al<") < html.IndexOf(">bob<") && html.IndexOf(">bob<") < html.IndexOf(">zoe<"));
            // Head returns the STYLE block that defines the row classes used by the table, such as
            // tabnormal and tabtitre.
            string head = tableau.Head();
            foreach (string css in new[] { ".tabnormal{", ".tabover{", ".tabovercol{", ".tabtitre{", ".tabselect{" })
                Assert.Contains(css, head);
            Assert.StartsWith(" <STYLE>", head);
        }

        // Job 17: JavaScript builders.
        [Fact]
        public void Java_writes_redirection_checkbox_collection_and_menus()
        {
            Assert.Equal("<script langage=javascript>parent.frames['haut'].location='a.htm'</script>", C_JAVA.RedirectionFrame("haut", "a.htm"));
            string send = C_JAVA.RecupereListeCheckboxcoche("f1", "cases", "liste.aspx");
            Assert.Contains("var choix =document.f1.cases; ", send);
            Assert.Contains("document.location='liste.aspx?' +mstring;", send);
            Assert.EndsWith("}</script>", send);
            string head = C_JAVA.Menu_vertical_head("plus.gif", "moins.gif");
            Assert.Contains("strTemp += '<IMG SRC=\"plus.gif\" Height=\"12\">';", head);
            Assert.Contains("imgIcon.src = \"moins.gif\" ;", head);
            // Each title is paired with a kind and a link, position by position. 1 adds a parent,
            // 2 a child and 3 a sub-parent, while 9 writes nothing, so Vide is missing from the
            // menu.
            string menu = C_JAVA.Menu_vertical("M", new[] { "Accueil", "News", "Archives", "Vide" }, new[] { 1, 2, 3, 9 }, new[] { "", "news.htm", "", "x.htm" });
            Assert.Equal("<script langage=javascript> var menu = new DynamicMenu(\"M\");menu.addParent(\"Accueil\",\"\");menu.addChild(\"News\",\"news.htm\");menu.addSousParent(\"Archives\",\"\");</script>", menu);
            Assert.Contains("Files.htm", C_JAVA.Menu_vertical_prive());
            Assert.Contains("File.aspx", C_JAVA.Menu_vertical());
            Assert.Equal("x", new C_JAVA("x").To_HTM());
        }

        // Job 18: SQL statements.
        [Fact]
        public void Sql_builds_select_where_add_and_delete()
        {
            // The select is ordered on the same field it reads.
            Assert.Equal("SELECT  [nom] FROM [personne]  ORDER BY  [nom]  ; ", C_SQL.makeSqlSelect("personne", "nom"));
            Assert.Equal("SELECT  * FROM [personne]  ORDER BY  [nom]  ; ", C_SQL.makeSqlSelectLigne("personne", "nom"));
            Assert.Equal("SELECT  [nom] FROM [personne]  WHERE [nom]='Zoe' ;", C_SQL.makeSqlWhere("personne", "nom", "Zoe"));
            // makeSqlWhereLigne writes the number 3 without quotes, while makeSqlWhere in the next
            // test quotes 12.
            Assert.Equal("SELECT  * FROM [personne]  WHERE [ID]=3 ;", C_SQL.makeSqlWhereLigne("personne", "ID", "3"));
            Assert.Equal("INSERT INTO [personne] ([nom] ,[ville] ) VALUES ('Zoe' ,'Lyon' );", C_SQL.makeSqlAdd("personne", new[] { "nom", "ville" }, new[] { "Zoe", "Lyon" }));
            Assert.Equal("DELETE FROM [personne]  WHERE [nom]='Zoe' ;", C_SQL.makeSqldelete("personne", "nom", "Zoe"));
            // Each field is paired with the value at the same position, and the conditions are
            // joined with AND. The number 4 is left unquoted.
            Assert.Equal("DELETE FROM [personne]  WHERE [nom]='Zoe'  AND [id]=4 ;", C_SQL.makeSqldelete("personne", new[] { "nom", "id" }, new[] { "Zoe", "4" }));
        }

        [Fact]
        public void Sql_quotes_text_and_checks_numbers()
        {
            // A single quote in a value is doubled, and a null value becomes an empty quoted text.
            Assert.Equal("INSERT INTO [p] ([nom] ,[note] ) VALUES ('O''Hara' ,'' );", C_SQL.makeSqlAdd("p", new[] { "nom", "note" }, new[] { "O'Hara", null }));
            // makeSqldelete leaves only plain numbers bare. 3,5 and 1 OR 1=1 are quoted and
            // compared as whole texts, while 2.5 is written as a number.
            Assert.Equal("DELETE FROM [p]  WHERE [Id]='3,5' ;", C_SQL.makeSqldelete("p", "Id", "3,5"));
            Assert.Equal("DELETE FROM [p]  WHERE [id]='1 OR 1=1' ;", C_SQL.makeSqldelete("p", "id", "1 OR 1=1"));
            Assert.Equal("DELETE FROM [p]  WHERE [id]=2.5 ;", C_SQL.makeSqldelete("p", "id", "2.5"));
            Assert.Equal("SELECT  [v] FROM [p]  WHERE [v]='12' ;", C_SQL.makeSqlWhere("p", "v", "12"));
        }

        // Job 19: objects serialised as XML or HTML text and files, and read back.
        [Fact]
        public void Serialise_writes_objects_and_reads_them_back()
        {
            Piece salon = new Piece { Nom = "salon", Surface = 22.5, Portes = new[] { 1, 2 } };
            CH_serialise serialise = new CH_serialise();
            string xmlFile = Path.Combine(folder, "salon.xml");
            serialise.Create_XML_File(xmlFile, salon);
            // Read_XML_File needs the type to build, and returns an object that must be cast back.
            Piece read = (Piece)serialise.Read_XML_File(xmlFile, typeof(Piece));
            Assert.Equal("salon", read.Nom);
            Assert.Equal(22.5, read.Surface);
            Assert.Equal(new[] { 1, 2 }, read.Portes);

            // Create_XML_String takes a file name as well as the object, and returns text that
            // starts with the utf-8 XML declaration.
            string text = serialise.Create_XML_String(Path.Combine(folder, "s.xml"), salon);
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", text);
            Assert.Contains("<Nom>salon</Nom>", text);

            string htmFile = Path.Combine(folder, "salon.htm");
            serialise.Create_HTM_File(htmFile, salon);
            string htm = File.ReadAllText(htmFile);
            // The HTM form drops the XML declaration and namespace attributes, yet Read_HTM_File
            // still reads it back into a Piece.
            Assert.DoesNotContain("<?xml", htm);
            Assert.DoesNotContain("xmlns", htm);
            Assert.Equal(22.5, ((Piece)serialise.Read_HTM_File(htmFile, typeof(Piece))).Surface);
            string chaine = serialise.Create_HTM_String(salon);
            // temp.xml is deleted from the working directory, outside the temporary folder.
            File.Delete("temp.xml");
            // The string form is the same text as the file written by Create_HTM_File.
            Assert.Equal(htm, chaine);
        }

        [Fact]
        public void Serialise_skips_unknown_nodes_and_StreamToString_keeps_the_text()
        {
            string file = Path.Combine(folder, "autre.xml");
            // The file holds an attribute and an element that Piece does not have, with the known
            // Nom after the unknown Toit.
            File.WriteAllText(file, "<Piece couleur=\"bleu\"><Toit>tuile</Toit><Nom>cave</Nom></Piece>");
            Piece read = (Piece)new CH_serialise().Read_XML_File(file, typeof(Piece));
            Assert.Equal("cave", read.Nom);
            // Reading skips the unknown parts, and Portes, absent from the file, stays null.
            Assert.Null(read.Portes);

            CH_StreamToString stream = new CH_StreamToString(Path.Combine(folder, "flux.txt"));
            stream.Write("a");
            stream.Write('b');
            stream.WriteLine("c");
            // Write appends with no separator, while WriteLine puts the line break before its
            // text, giving ab, a line break, then c.
            Assert.Equal("ab\r\nc", stream.get_xmldata());
        }
    }
}
