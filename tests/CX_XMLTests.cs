/*
 * Tests the CX_XML node tree. They cover reading XML into CX_node trees, finding and editing
 * nodes, and writing a tree back as XML, as an HTML page, as an XSL form or into a TreeView. They
 * also cover generating HTML form pages from a project file. Each test writes its input under
 * folder, inherited from TempFolder, and then checks the files or strings the code produced.
 * Maison builds the sample tree most tests share, and AssertSameTree compares two trees
 * recursively. Generated HTML is checked by counting tags with Count and by looking for exact
 * fragments, not by parsing it.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using CX_XML;
using Xunit;

namespace Garterel.STS.Tests
{
    public class CX_XMLTests : TempFolder
    {
        /// <summary>
        /// Writes text under the test folder and returns the full path, so a test can hand a real
        /// file to code that only reads from disk.
        /// </summary>
        private string Write(string name, string text)
        {
            string file = Path.Combine(folder, name);
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// Counts the non-overlapping matches of a regular expression, so patterns with special
        /// characters need escaping; for example Count("&lt;tr&gt;&lt;tr&gt;", "&lt;tr&gt;") gives
        /// 2.
        /// </summary>
        private static int Count(string text, string pattern)
        {
            return Regex.Matches(text, pattern).Count;
        }

        // maison(id) > nom, surface(unit), pieces > piece, piece
        private static CX_node Maison()
        {
            // Name and value are set in different ways: nom through the two-argument constructor,
            // surface and pieces through Add and then Value. pieces gets an empty value even
            // though it has children.
            CX_node maison = new CX_node("maison");
            maison.Attributs.Add(new CX_attribut("id", "m1"));
            maison.Nodes.Add(new CX_node("nom", "Zoe"));
            CX_node surface = maison.Add("surface");
            surface.Value = "120";
            surface.Attributs.Add(new CX_attribut("unit", "m2"));
            CX_node pieces = maison.Add("pieces");
            pieces.Value = "";
            pieces.Nodes.Add(new CX_node("piece", "salon"));
            pieces.Nodes.Add(new CX_node("piece", "cave"));
            return maison;
        }

        /// <summary>
        /// Compares name, value, attributes and children in the same order in both trees, so a
        /// read-back that reorders children or attributes fails even if nothing is lost.
        /// </summary>
        private static void AssertSameTree(CX_node expected, CX_node actual)
        {
            Assert.Equal(expected.Name, actual.Name);
            Assert.Equal(expected.Value, actual.Value);
            Assert.Equal(expected.Attributs.Count, actual.Attributs.Count);
            for (int i = 0; i < expected.Attributs.Count; i++)
            {
                Assert.Equal(expected.Attributs[i].Name, actual.Attributs[i].Name);
                Assert.Equal(expected.Attributs[i].Value, actual.Attributs[i].Value);
            }
            Assert.Equal(expected.Nodes.Count, actual.Nodes.Count);
            for (int i = 0; i < expected.Nodes.Count; i++)
                AssertSameTree(expected.Nodes[i], actual.Nodes[i]);
        }

        // Job 7: an XML file read into a node tree.
        [Fact]
        public void ReadXml_reads_attributes_self_closing_elements_and_compact_values()
        {
            CX_doc doc = new CX_doc();
            // The input mixes element kinds on purpose: a value with spaces (c), self-closing
            // elements with and without attributes (d, e), an element with an attribute and a
            // value (f), and a nested branch (g) after a newline and a tab.
            doc.ReadXml(Write("in.xml", "<?xml version=\"1.0\"?>\n<r kind=\"test\"><a>12</a><b>5</b><c> 7 </c><d x=\"1\" y=\"two\"/><e/><f u=\"kg\">3</f>\n\t<g><h>9</h></g></r>"));
            CX_node r = doc.node;
            Assert.Equal("r", r.Name);
            Assert.Equal("test", r.FieldAttribut("kind"));
            // ToString_Value lists only the direct children that have no children of their own. g
            // is missing because it holds h, the value " 7 " comes back trimmed to "7", and the
            // self-closing d and e give empty strings.
            Assert.Equal(new[] { "12", "5", "7", "", "", "3" }, CX_Tools.ToString_Value(r));
            Assert.Equal("two", r.Fieldnode("d").FieldAttribut("y"));
            Assert.Equal("kg", r.Fieldnode("f").FieldAttribut("u"));
            // The path begins with the root's own name, so "r/g/h" walks from r through g to h.
            Assert.Equal("9", r.XPath("r/g/h")[0].Value);

            // Comments are left out; an attribute keeps its slashes, may be single-quoted or
            // spaced around '='; an unclosed "<?" ends the text.
            doc.ReadXml(Write("other.xml", "<r><!-- <x>no</x> --><a href=\"/doc/a.htm\" t = 'b c'/><b>1</b></r>"));
            Assert.Equal(new[] { "a", "b" }, CX_Tools.ToString_Name(doc.node));
            Assert.Equal("/doc/a.htm", doc.node.Fieldnode("a").FieldAttribut("href"));
            Assert.Equal("b c", doc.node.Fieldnode("a").FieldAttribut("t"));
            // The call runs on another task with a five-second wait, so a reader that never
            // returns on the unclosed "<?" fails the assertion instead of blocking the test run.
            Assert.True(System.Threading.Tasks.Task.Run(() => doc.ReadXml(Write("open.xml", "x<?<r><a>1</a></r>"))).Wait(5000));
        }

        // Job 8: nodes and attributes found, read and edited; trees copied; leaves listed.
        [Fact]
        public void Node_tree_is_found_edited_and_copied()
        {
            CX_node maison = Maison();
            // XPath returns every node that matches the last step, here both piece children of
            // pieces, in document order.
            CX_nodes pieces = maison.XPath("maison/pieces/piece");
            Assert.Equal(2, pieces.Count);
            Assert.Equal("cave", pieces[1].Value);
            Assert.Equal("Zoe", maison.Fieldnode("NOM").Value);
            Assert.Equal(2, maison.Fieldnode("pieces").Fieldsnodes("piece").Count);
            Assert.Equal("m2", maison.Fieldnode("surface").FieldAttribut("Unit"));
            maison.Fieldnode("surface").SetFieldAttribut("unit", "ft2");
            Assert.Equal("ft2", maison.Fieldnode("surface").Attributs["unit"].Value);
            // SetValues renames the node and replaces its value in one call. The check on the next
            // line looks it up under its new name in upper case, so the Nodes indexer also ignores
            // case.
            maison.Fieldnode("nom").SetValues("name", "Al");
            Assert.Equal("Al", maison.Nodes["NAME"].Value);

            // CopyChild copies the whole subtree: changing a piece in the copy leaves the
            // original's salon untouched.
            CX_node copy = CX_Tools.CopyChild(maison);
            copy.Fieldnode("pieces").Nodes[0].Value = "garage";
            Assert.Equal("salon", maison.Fieldnode("pieces").Nodes[0].Value);
            // Copy keeps the node's own name, value and attributes but no children. Its attributes
            // are separate objects, since changing id on the copy leaves the original at m1.
            CX_node flat = CX_Tools.Copy(maison);
            Assert.Equal(0, flat.Nodes.Count);
            flat.SetFieldAttribut("id", "m2");
            Assert.Equal("m1", maison.FieldAttribut("id"));
            // NodesWithParentOnly keeps only the children that have children of their own. Of nom
            // (now name), surface and pieces, only pieces qualifies, which gives one branch.
            CX_node branches = CX_Tools.NodesWithParentOnly(maison);
            Assert.Equal("pieces", branches.Nodes[0].Name);
            Assert.Equal(1, branches.Nodes.Count);
            Assert.Equal(new[] { "name", "surface" }, CX_Tools.ToString_Name(maison));
            Assert.Equal(new[] { "Al", "120" }, CX_Tools.ToString_Value(maison));

            // Remove matches the name without regard to case and reports whether anything was
            // removed. A second call for the same name finds nothing and returns false, leaving
            // name and pieces, which is 2 nodes.
            Assert.True(maison.Remove("SURFACE"));
            Assert.False(maison.Remove("surface"));
            Assert.Equal(2, maison.Nodes.Count);
        }

        [Fact]
        public void Node_lookups_that_miss()
        {
            CX_node maison = Maison();
            // A path that fails at any step, in the middle or at the end, gives an empty list
            // rather than null.
            Assert.Equal(0, maison.XPath("maison/absent/piece").Count);
            Assert.Equal(0, maison.XPath("maison/pieces/absent").Count);
            // A path with a single step returns the node itself, whatever name the step holds.
            Assert.Same(maison, maison.XPath("anything")[0]);
            // A missed Fieldnode returns a node object whose Name is null, not null itself, so the
            // result can be used without a null check but must not be taken as found.
            Assert.Null(maison.Fieldnode("absent").Name);
            Assert.Equal("", maison.FieldAttribut("absent"));
            Assert.Null(maison.Nodes["absent"]);
            Assert.Null(maison.Attributs["absent"]);
            // Setting an attribute that does not exist leaves the count at Maison's single id
            // attribute, so SetFieldAttribut does not add new attributes.
            maison.SetFieldAttribut("absent", "1");
            Assert.Equal(1, maison.Attributs.Count);
            // Removing by an index outside the list, above or below, is ignored without an
            // exception, and the three children stay.
            maison.Nodes.Remove(7);
            maison.Attributs.Remove(-1);
            Assert.Equal(3, maison.Nodes.Count);
            Assert.Empty(CX_Tools.ToString_Name(maison.Fieldnode("surface")));
        }

        // Job 9: a tree written as XML and read back the same.
        [Fact]
        public void Save_then_ReadXml_gives_the_same_tree()
        {
            CX_doc doc = new CX_doc();
            doc.node = Maison();
            // The root gets an empty value and an empty child is added, so the round trip also
            // covers elements with nothing inside.
            doc.node.Value = "";
            doc.node.Add("vide").Value = "";
            // Quotes, '&' and '<' in values are written escaped and read back as they were.
            doc.node.Add("note").Value = "R&D <1>";
            doc.node.Fieldnode("note").Attributs.Add(new CX_attribut("titre", "\"Le\" & <Co>"));
            string file = Path.Combine(folder, "maison.xml");
            doc.save(file);
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>", File.ReadAllText(file));
            // XmlDocument.Load throws on text that is not well-formed XML, so this line checks
            // that the escaping of the note value and its titre attribute gives valid XML.
            new XmlDocument().Load(file);

            CX_doc read = new CX_doc();
            read.ReadXml(file);
            AssertSameTree(doc.node, read.node);
            // Comparing ToXml of both trees catches differences AssertSameTree would not, such as
            // how values and attributes are written out.
            Assert.Equal(doc.node.ToXml(), read.node.ToXml());
        }

        // Job 10: a tree written as an HTML page.
        [Fact]
        public void Save_Html_writes_a_table_for_each_branch()
        {
            CX_doc doc = new CX_doc();
            doc.node = Maison();
            // sansvaleur is added without ever being given a value.
            doc.node.Add("sansvaleur");
            string file = Path.Combine(folder, "maison.htm");
            doc.Save_Html(file);
            string html = File.ReadAllText(file);
            // One table is written for each node that has children: maison and pieces give two.
            Assert.Equal(2, Count(html, "<Table border=1>"));
            Assert.Contains("<li>maison", html);
            // Each table is headed by the path from the root to its branch, here /maison/pieces.
            Assert.Contains(" <br>/maison/pieces<br>", html);
            Assert.Contains("<td> surface </td> <td> 120    </td>", html);
            Assert.Contains("<td> piece </td> <td> cave    </td>", html);
            // A child with no value has no row: header, nom, surface and pieces, then header and two pieces.
            Assert.Equal(7, Count(html, "<tr>"));
            Assert.DoesNotContain("sansvaleur", html);
        }

        // Job 11: an XSL form stylesheet and the XML file that uses it.
        [Fact]
        public void Save_Xsl_transforms_what_SaveforXsl_wrote_into_a_form()
        {
            CX_doc doc = new CX_doc();
            doc.node = Maison();
            string xsl = Path.Combine(folder, "maison.xsl");
            string xml = Path.Combine(folder, "maison.xml");
            // The stylesheet is written first, then the XML file that names it by the relative
            // name maison.xsl. Both files sit in the same folder, so the name resolves next to the
            // XML.
            doc.Save_Xsl(xsl);
            doc.SaveforXsl(xml, "maison.xsl");
            Assert.StartsWith("<?xml version=", File.ReadAllText(xml));

            XslCompiledTransform transform = new XslCompiledTransform();
            transform.Load(xsl);
            StringWriter output = new StringWriter();
            // XslCompiledTransform applies the stylesheet to the XML file, so the test checks the
            // form a browser would build from the pair of files.
            transform.Transform(XmlReader.Create(xml), null, output);
            string form = output.ToString();
            // One text input for each leaf: nom and surface, then piece for the two pieces.
            Assert.Equal(4, Count(form, "TYPE=\"TEXT\""));
            Assert.Equal(4, Count(form, "TYPE=\"CHECKBOX\""));
            // The inputs are numbered X0, X1 and so on in document order, so X0 carries nom's
            // value and X1 carries surface's value. The pattern allows other characters around
            // each value.
            Assert.Matches("name=\"X0\" value=\"[^\"]*Zoe[^\"]*\"", form);
            Assert.Matches("name=\"X1\" value=\"[^\"]*120[^\"]*\"", form);
            Assert.Contains("<form name=\"form\" method=\"POST\">", form);
        }

        // Job 12: a tree shown in a TreeView, and its nodes deleted, pasted and renamed.
        [Fact]
        public void Tree_shows_deletes_pastes_and_renames_nodes()
        {
            CX_node maison = Maison();
            TreeView view = new TreeView();
            CX_Tree.init_trreview(view);
            // GetTreeview turns the node tree into one TreeNode; the root's three children mirror
            // nom, surface and pieces.
            view.Nodes.Add(CX_Tree.GetTreeview(maison));
            TreeNode root = view.Nodes[0];
            Assert.Equal(3, root.Nodes.Count);
            // GetTreeviewParent keeps only the branches, so of maison's three children only pieces
            // remains.
            Assert.Equal(1, CX_Tree.GetTreeviewParent(maison).Nodes.Count);

            TreeNode pieces = root.Nodes[2];
            view.SelectedNode = pieces.Nodes[0];
            Assert.Equal("salon", CX_Tree.GetNodeFromTreeNodeSelected(view).Value);
            // The parent returned is the very CX_node instance in the model tree, not a copy,
            // which is what lets the later edits reach maison.
            Assert.Same(maison.Fieldnode("pieces"), CX_Tree.GetNodeParentFromTreeNodeSelected(view));
            Assert.Same(pieces.Nodes[0], CX_Tree.GetTreeNodeSelected(view));

            // Changing only the label does nothing to the model; Rename_Node_TreeNode then copies
            // the label into the node's name.
            view.SelectedNode.Text = "sejour";
            Assert.True(CX_Tree.Rename_Node_TreeNode(view));
            Assert.Equal("sejour", maison.Fieldnode("pieces").Nodes[0].Name);

            view.SelectedNode = root;
            // Pasting surface onto the selected root appends a copy as the fourth child, labelled
            // with the prefix copy_. Its Tag holds a CX_node carrying the value 120.
            Assert.True(CX_Tree.Paste_Node_TreeNode(view, root.Nodes[1]));
            Assert.Equal("copy_surface", root.Nodes[3].Text);
            Assert.Equal("120", ((CX_node)root.Nodes[3].Tag).Value);

            view.SelectedNode = root.Nodes[0];
            // Deleting the selected nom removes it from both the TreeView and the model, so
            // surface becomes maison's first child and the root is back to 3 children.
            Assert.True(CX_Tree.Delete_Node_TreeNode(view));
            Assert.Equal(3, root.Nodes.Count);
            Assert.Equal("surface", maison.Nodes[0].Name);
        }

        [Fact]
        public void Paste_All_copies_the_children_and_keeps_the_selection()
        {
            CX_node maison = Maison();
            TreeView view = new TreeView();
            view.Nodes.Add(CX_Tree.GetTreeview(maison));
            TreeNode root = view.Nodes[0];
            view.SelectedNode = root.Nodes[1];
            // Paste_All places the copy of pieces under the selected surface node, not next to it,
            // and returns true.
            Assert.True(CX_Tree.Paste_All_Node_TreeNode(view, root.Nodes[2]));
            Assert.Same(root.Nodes[1], view.SelectedNode);
            TreeNode pasted = root.Nodes[1].Nodes[0];
            Assert.Equal("copy_pieces", pasted.Text);
            // Each copied child is relabelled with the same copy_ prefix as the copied branch.
            Assert.Equal(new[] { "copy_piece", "copy_piece" }, new[] { pasted.Nodes[0].Text, pasted.Nodes[1].Text });
            Assert.Equal("cave", ((CX_node)pasted.Tag).Nodes[1].Value);
            // The source branch keeps its two pieces, so the paste copies rather than moves.
            Assert.Equal(2, maison.Fieldnode("pieces").Nodes.Count);

            // A pasted child renamed or deleted changes the pasted copy.
            view.SelectedNode = pasted.Nodes[0];
            view.SelectedNode.Text = "chambre";
            Assert.True(CX_Tree.Rename_Node_TreeNode(view));
            Assert.Equal("chambre", ((CX_node)pasted.Tag).Nodes[0].Name);
            view.SelectedNode = pasted.Nodes[1];
            Assert.True(CX_Tree.Delete_Node_TreeNode(view));
            Assert.Equal(1, ((CX_node)pasted.Tag).Nodes.Count);

            // Nothing selected: the commands report failure.
            TreeView empty = new TreeView();
            // On an empty TreeView nothing is selected, so paste and rename return false and the
            // parent lookup returns null.
            Assert.False(CX_Tree.Paste_Node_TreeNode(empty, root));
            Assert.False(CX_Tree.Rename_Node_TreeNode(empty));
            Assert.Null(CX_Tree.GetNodeParentFromTreeNodeSelected(empty));
        }

        /// <summary>
        /// Each field carries type, visible and title, and some also carry lb, lh and unit. name
        /// has none of these, and cache has visible set to 0.
        /// </summary>
        private const string Projet = @"<projet>
  <maison>
    <name>M1</name>
    <surface type=""1"" visible=""1"" title=""Surface"" lb=""0"" lh=""500"" unit=""m2"">120</surface>
    <volume type=""2"" visible=""1"" title=""Volume"" lb=""0"" lh=""900"" unit=""l"">300</volume>
    <cache type=""1"" visible=""0"" title=""Cache"">1</cache>
  </maison>
  <jardin>
    <aire type=""2"" visible=""1"" title=""Aire"" lb=""0"" lh=""50"" unit=""m2"">20</aire>
  </jardin>
</projet>";

        // Job 13: HTML form pages from a project file.
        [Fact]
        public void Generes_writes_a_page_for_each_element_with_its_visible_fields()
        {
            Write("maison_projet.xml", Projet);
            // The constructor writes the pages itself: one .htm file for the root and one for each
            // of its children, named after the element.
            new CX_Generes(folder, "maison_projet.xml");
            string maison = File.ReadAllText(Path.Combine(folder, "maison.htm"));
            string jardin = File.ReadAllText(Path.Combine(folder, "jardin.htm"));
            string projet = File.ReadAllText(Path.Combine(folder, "projet.htm"));
            // maison gets two rows, surface and volume. name has no type or visible attributes,
            // and cache is not visible, so neither gets a row.
            Assert.Equal(2, Count(maison, "<tr>"));
            Assert.Contains("<td>Surface </td>", maison);
            Assert.Contains("name=\"surface\"", maison);
            Assert.Contains("name=\"volume\"", maison);
            Assert.Contains("900", maison);
            Assert.DoesNotContain("Cache", maison);
            Assert.Equal(1, Count(jardin, "<tr>"));
            Assert.Contains("name=\"aire\"", jardin);
            // The root page has a table but no field rows, since projet's children are elements
            // with children, not fields.
            Assert.Equal(0, Count(projet, "<tr>"));
            Assert.Contains("<TABLE>", projet);
        }

        // The HTML that GenereControle writes for each field of a form element.
        private string ReadFields(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            GenereControle gc = new GenereControle(folder);
            // Each child of the document element is passed as both arguments of ReadNode, and
            // codehtm collects the HTML for all of them in turn.
            foreach (XmlNode field in doc.DocumentElement.ChildNodes)
                gc.ReadNode(field, field);
            return gc.codehtm;
        }

        [Fact]
        public void GenereControle_writes_text_boxes_only_for_visible_text_fields()
        {
            // Only d gets a row. a has type 1 with list set to 1, b has type 3, and c is not
            // visible, so none of them is written.
            string codehtm = ReadFields("<f><a type=\"1\" list=\"1\" visible=\"1\">x</a><b type=\"3\" visible=\"1\">y</b><c type=\"2\" visible=\"0\">z</c><d type=\"2\" visible=\"1\" title=\"D\" unit=\"kg\">4</d></f>");
            Assert.Equal(1, Count(codehtm, "<tr>"));
            Assert.Contains("name=\"d\"", codehtm);
            Assert.Contains("kg", codehtm);
        }

        [Fact]
        public void GenereControle_gives_each_field_its_own_attributes_in_five_cells()
        {
            string codehtm = ReadFields("<ferme><nom type=\"2\" visible=\"1\" title=\"Nom\" lb=\"a\" lh=\"z\">Clos</nom><hectares type=\"1\" list=\"0\" visible=\"1\" title=\"Surface\" unit=\"ha\" lb=\"0\" lh=\"500\">42</hectares><race type=\"2\" visible=\"1\" title=\"Race\">Salers</race><prix type=\"2\">9</prix></ferme>");
            // Splitting on the closing tag gives one piece per row, in field order: nom, hectares,
            // race.
            string[] rows = codehtm.Split(new[] { "</tr>" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(3, Count(codehtm, "<tr>"));
            string race = rows[2];
            Assert.Contains("name=\"race\" onchange=", race);
            Assert.Equal(5, Count(race, "<td>"));
            Assert.Equal(5, Count(race, "</td>"));
            // race has no lb, lh or unit, and the check that it shows neither 500 nor ha shows
            // that a field never inherits these values from the field written before it.
            Assert.DoesNotContain("500", race);
            Assert.DoesNotContain("ha</td>", race);
            Assert.Equal(5, Count(rows[1], "<td>"));
            Assert.Contains("500", rows[1]);
            // prix has type 2 but no visible attribute, so it gets no row.
            Assert.DoesNotContain("prix", codehtm);
        }
    }
}
