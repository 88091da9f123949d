/*
 * Models one element of an XML-like tree: a name, an optional text value, a list of attributes and
 * an ordered list of child nodes. Children and attributes are found by name with case and
 * surrounding spaces ignored, either one at a time, all at once, or by walking a slash-separated
 * path through XPath. The same tree can be written out three ways, each by recursion over the
 * children: as XML text, as nested HTML lists with value tables, or as XSL templates that render
 * editable forms.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CX_XML
{
    public class CX_node
    {
        public CX_node()
        { }
        public CX_node(string nom)
        {
            Name = nom;
        }
        public CX_node(string nom, string valeur)
        {
            Value = valeur;
            Name = nom;
        }
        /// <summary>
        /// Removes only the first child whose trimmed name matches Nom regardless of case and
        /// reports whether one was found; later duplicates stay.
        /// </summary>
        public bool Remove(string Nom)
        {
            int cpt;
            for (cpt = 0; cpt < Nodes.Count; cpt++)
            {
                if (Nodes[cpt].Name.Trim().ToUpper() == Nom.Trim().ToUpper())
                {
                    Nodes.Remove(cpt);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Appends a new child that has only a name and returns it so the caller can fill in its
        /// value, attributes or children.
        /// </summary>
        public CX_node Add(string Nom)
        {
            CX_node nd = new CX_node
            {
                Name = Nom
            };
            Nodes.Add(nd);
            return nd;
        }
        /// <summary>
        /// Starts the walk at segment index 1, since the first segment stands for this node and is
        /// never compared with its name.
        /// </summary>
        public CX_nodes XPath(string chemin)
        {
            return XPath(chemin, 1);
        }
        /// <summary>
        /// mi is the index of the path segment to match among this node's children. Before the last
        /// segment, each child named ch[mi] is searched recursively for the next segment; at the
        /// last segment the matching children themselves are returned. For "root/a/b", the call
        /// with mi 1 finds the children named a and calls each with mi 2, which returns their
        /// children named b.
        /// </summary>
        public CX_nodes XPath(string chemin, int mi)
        {
            int cpt = 0;
            int cpt1 = 0;

            string[] ch;

            CX_nodes nnode = new CX_nodes();
            CX_nodes onode = new CX_nodes();
            // Position collects the indexes of matching children followed by one trailing 0
            // placeholder, so only its first Count - 1 entries are real matches: matches at 1 and
            // 3 give [1, 3, 0].
            ArrayList Position = new ArrayList();
            Position.Add(0);
            ch = chemin.Split('/');

            // A path without a slash resolves to this node alone.
            if (ch.Length == 1)
            {
                nnode.Add(this);
                return nnode;
            }

            if (mi < ch.Length - 1)
            {
                mi++;

                cpt1 = 0;
                while (cpt1 < Nodes.Count)
                {
                    if (Nodes[cpt1].Name.ToUpper().Trim() == ch[mi - 1].ToUpper().Trim())
                    {
                        Position[Position.Count - 1] = cpt1;
                        Position.Add(0);
                    }
                    cpt1 = cpt1 + 1;
                }
                cpt1 = 0;
                while (cpt1 < Position.Count - 1)
                {
                    onode = Nodes[(int)Position[cpt1]].XPath(chemin, mi);
                    cpt = 0;
                    while (cpt < onode.Count)
                    {
                        nnode.Add(onode[cpt]);
                        cpt++;
                    }
                    cpt1 = cpt1 + 1;
                }
                return nnode;
            }
            
                // Last segment reached: collect every direct child with that name.
                cpt1 = 0;
                while (cpt1 < Nodes.Count)
                {
                    if (Nodes[cpt1].Name.ToUpper().Trim() == ch[mi].ToUpper().Trim())
                    {
                        nnode.Add(Nodes[cpt1]);
                    }
                    cpt1 = cpt1 + 1;
                }
                return nnode;
        }

        /// <summary>
        /// Returns the value of the first attribute matching by trimmed, case-insensitive name, or
        /// an empty string when there is none.
        /// </summary>
        public string FieldAttribut(string nomAttrib)
        {
            int cpt1;
            cpt1 = 0;
            while (cpt1 < Attributs.Count)
            {
                if (Attributs[cpt1].Name.ToUpper().Trim() == nomAttrib.ToUpper().Trim())
                {
                    return Attributs[cpt1].Value;
                }
                cpt1 = cpt1 + 1;
            }
            return "";
        }
        public CX_node Fieldnode(string Nomnode)
        {
            for (int cpt1 = 0; cpt1 < Nodes.Count; cpt1++)
            {
                if (Nodes[cpt1].Name.ToUpper().Trim() == Nomnode.ToUpper().Trim())
                {
                    return Nodes[cpt1];
                }
            }
            // When no child matches, a new empty node is returned that is not attached to this
            // tree, so changes made to it are not kept here.
            return new CX_node();

        }
        /// <summary>
        /// Collects every matching direct child in child order; the result is empty, not null, when
        /// none match.
        /// </summary>
        public CX_nodes Fieldsnodes(string Nomnode)
        {
            CX_nodes Returnnodes = new CX_nodes();
            for (int cpt1 = 0; cpt1 < Nodes.Count; cpt1++)
            {
                if (Nodes[cpt1].Name.ToUpper().Trim() == Nomnode.ToUpper().Trim())
                {
                    Returnnodes.Add(Nodes[cpt1]);
                }
            }
            return Returnnodes;

        }
        public void SetValues(string Nomnode, string valeurnode)
        {
            Name = Nomnode;
            Value = valeurnode;
        }
        /// <summary>
        /// Updates every attribute whose name matches, not just the first; when none matches
        /// nothing is added.
        /// </summary>
        public void SetFieldAttribut(string nomAttrib, string Value)
        {
            int cpt1;
            cpt1 = 0;
            while (cpt1 < Attributs.Count)
            {
                if (Attributs[cpt1].Name.ToUpper().Trim() == nomAttrib.ToUpper().Trim())
                {
                    Attributs[cpt1].Value = Value;
                }
                cpt1 = cpt1 + 1;
            }
        }
        /// <summary>
        /// Writes the start tag with its attributes, then either closes it at once or adds the
        /// escaped value and each child's XML before the end tag. A name containing "?" is closed
        /// with " ?&gt;" and gets no end tag. Indentation is fixed rather than growing with depth.
        /// </summary>
        public string ToXml()
        {

            string cs = "<" + Name;
            int cpt;
            for (cpt = 0; cpt < Attributs.Count; cpt++)
            {
                cs += Attributs[cpt].ToXml();
            }
            // Only a node whose value is an empty string and that has no children is self-closing.
            if (Value == "" && Nodes.Count == 0)
            {
                cs = cs + (Name.IndexOf("?") > -1 ? " ?>" : "/>") + '\r' + '\n';
            }
            else
            {
                if (Name.IndexOf("?") > -1)
                {
                    cs = cs + " ?>" + '\r' + '\n';
                }
                else
                {
                    cs = cs + ">" + '\r' + '\n';
                }
                if (Value != "")
                {
                    cs = cs + '\t' + '\t' + System.Security.SecurityElement.Escape(Value) + '\r' + '\n';
                }
                for (cpt = 0; cpt < Nodes.Count; cpt++)
                {
                    // Children that have children of their own get one tab, leaf children two.
                    if (Nodes[cpt].Nodes.Count > 0)
                    {
                        cs = cs + '\t' + Nodes[cpt].ToXml();
                    }
                    else
                    {
                        cs = cs + '\t' + '\t' + Nodes[cpt].ToXml();
                    }
                }
                if (Name.IndexOf('?') == -1)
                {
                    cs = cs + '\t' + '\t' + "</" + Name + ">" + '\r' + '\n';
                }
            }
            return cs;
        }

        /// <summary>
        /// Only a node with children produces output of its own: a list item showing its path
        /// chemin/Name and a table of its children's names and values. The recursion below then
        /// visits every child, wrapping those that have children in a ul element; leaves return an
        /// empty string.
        /// </summary>
        public string ToHTM(string chemin)
        {

            string R = "";

            if (Nodes.Count > 0)
            {

                R += "<br>";
                R = R + "<li>" + Name + '\r' + '\n';
                R = R + " <br>" + chemin + "/" + Name + "<br>" + '\r' + '\n';
                R = R + "<Table border=1>" + '\r' + '\n';
                R = R + "<tr>  <td>  </td> <td> <b> Variable </B>     </td> <td> <b>  Valeur </b> </td>  </tr>" + '\r' + '\n';
                for (int cpt1 = 0; cpt1 < Nodes.Count; cpt1++)
                {
                    // Children whose Value is null are left out of the table.
                    if (Nodes[cpt1].Value != null)
                    {
                        R = R + "<tr>  <td>            </td> <td> " + Nodes[cpt1].Name + " </td> <td> " + Nodes[cpt1].Value + "    </td> </tr>" + '\r' + '\n';

                    }
                }
                R = R + "</Table>" + '\r' + '\n';
            }

            for (int cpt = 0; cpt < Nodes.Count; cpt++)
            {
                if (Nodes[cpt].Nodes.Count > 0) R = R + "<ul>" + '\r' + '\n';
                R += Nodes[cpt].ToHTM(chemin + "/" + Name);
                if (Nodes[cpt].Nodes.Count > 0) R = R + "</ul>" + '\r' + '\n';

            }
            return R;
        }   

        public string ToXsl(string chemin)
        {
            return ToXsl(chemin, 1);

        }

        /// <summary>
        /// Emits one xsl:template per node that has children, matching on its name, with one row
        /// per leaf child: its name, its value, a text input named X plus the counter and a
        /// checkbox whose value is the counter, then a submit button. cpt is passed by value, so
        /// each child call starts from the count reached after this node's leaves: a node whose two
        /// leaves take 1 and 2 passes 3 to each child.
        /// </summary>
        public string ToXsl(string chemin, long cpt)
        {

            string R = "";

            if (Nodes.Count > 0)
            {


                R = R + "<xsl:template match=" + '"' + Name + '"' + "> " + '\r' + '\n';
                R = R + "<br/>" + '\r' + '\n';

                // The li opened here when there are at least two children is closed by the
                // matching test after the child templates.
                if (Nodes.Count > 1)
                    R = R + "<li>" + '\r' + '\n';
                R = R + " <br/>" + chemin + "/" + Name + "<br/>" + '\r' + '\n';
                R = R + "<table border=" + '"' + "1" + '"' + ">" + '\r' + '\n';
                R = R + "<tr>  <td>  </td> <td> <b> Variable </b>     </td> <td> <b>  Valeur </b> </td> <td align=" + '"' + "center" + '"' + " > <b>  Modification </b> </td>  </tr>" + '\r' + '\n';
                for (int cpt1 = 0; cpt1 < Nodes.Count; cpt1++)
                {
                    if (Nodes[cpt1].Nodes.Count == 0)
                    {
                        R = R + "<tr>  <td>            </td> <td>" + Nodes[cpt1].Name + "</td><td>  <xsl:value-of select=" + '"' + Nodes[cpt1].Name + '"' + "/> </td> ";
                        R = R + "<td>        <xsl:element name=" + '"' + "input" + '"' + "> " + '\r' + '\n';
                        R = R + "<xsl:attribute name=" + '"' + "TYPE" + '"' + " >TEXT</xsl:attribute>" + '\r' + '\n';
                        R = R + "<xsl:attribute name=" + '"' + "name" + '"' + ">X" + cpt + "</xsl:attribute>" + '\r' + '\n';
                        R = R + "<xsl:attribute name=" + '"' + "value" + '"' + "> <xsl:value-of select=" + '"' + Nodes[cpt1].Name + '"' + "/> </xsl:attribute> " + '\r' + '\n';
                        R = R + "<xsl:attribute name=" + '"' + "onchange" + '"' + ">Text1_onclick(" + cpt + ",this.uniqueID ,this.uniqueNumber,this.sourceIndex )</xsl:attribute> " + '\r' + '\n';
                        R = R + "</xsl:element> </td>";


                        R = R + "<td>        <xsl:element name=" + '"' + "input" + '"' + "> " + '\r' + '\n';
                        R = R + "<xsl:attribute name=" + '"' + "TYPE" + '"' + " >CHECKBOX</xsl:attribute>" + '\r' + '\n';
                        R = R + "<xsl:attribute name=" + '"' + "name" + '"' + ">C</xsl:attribute> " + '\r' + '\n';
                        R = R + "<xsl:attribute name=" + '"' + "value" + '"' + ">" + cpt + "</xsl:attribute> " + '\r' + '\n';
                        R = R + "<xsl:attribute name=" + '"' + "title" + '"' + ">" + Nodes[cpt1].Name + "</xsl:attribute> " + '\r' + '\n';
                        R = R + "</xsl:element> </td>";
                        R = R + "</tr> " + '\r' + '\n';
                        cpt++;
                    }
                }
                R = R + "</table>" + '\r' + '\n';
                R = R + "<br/>" + '\r' + '\n';
                R = R + "<table border=" + '"' + "0" + '"' + ">" + '\r' + '\n'; ;
                R = R + "<tr> <td width=" + '"' + "70%" + '"' + "></td><td>";

                R = R + "  <xsl:element name=" + '"' + "input" + '"' + "> " + '\r' + '\n';
                R = R + "<xsl:attribute name=" + '"' + "TYPE" + '"' + " >SUBMIT</xsl:attribute>" + '\r' + '\n';
                R = R + "<xsl:attribute name=" + '"' + "value" + '"' + ">Modifier</xsl:attribute> " + '\r' + '\n';
                R = R + "<xsl:attribute name=" + '"' + "onclick" + '"' + ">return Button1_onclick()</xsl:attribute> " + '\r' + '\n';
                R = R + "</xsl:element> ";

                R = R + "</td></tr> " + '\r' + '\n';
                R = R + "</table>" + '\r' + '\n';
            }

            for (int cpt1 = 0; cpt1 < Nodes.Count; cpt1++)
            {
                // Only children with children of their own get an apply-templates; a child named
                // like the sibling just before it is skipped, as the select on that name already
                // covers it.
                if (Nodes[cpt1].Nodes.Count > 0)
                {
                    if (cpt1 == 0)
                    {
                        R = R + "<xsl:apply-templates select=" + '"' + Nodes[cpt1].Name + '"' + "/>" + '\r' + '\n';

                    }
                    else
                        if (cpt1 > 0 && Nodes[cpt1 - 1].Name != Nodes[cpt1].Name)
                        {
                            R = R + "<ul>" + '\r' + '\n';
                            R = R + "<xsl:apply-templates select=" + '"' + Nodes[cpt1].Name + '"' + "/>" + '\r' + '\n';
                            R = R + "</ul>" + '\r' + '\n';

                        }
                }
            }
            if (Nodes.Count > 1)
                R = R + "</li>" + '\r' + '\n';
            // Only a node with children opened a template above.
            if (Nodes.Count > 0)
                R = R + "</xsl:template>" + '\r' + '\n';

            // Generates the children's templates the same way, again skipping a child named like
            // its previous sibling, so adjacent same-named siblings yield a single template built
            // from the first of them.
            for (int cpt1 = 0; cpt1 < Nodes.Count; cpt1++)
            {
                if (cpt1 == 0)
                {
                    R += Nodes[cpt1].ToXsl(chemin + "/" + Name, cpt);

                }
                else
                    if (cpt1 > 0 && Nodes[cpt1 - 1].Name != Nodes[cpt1].Name)
                    {
                        R += Nodes[cpt1].ToXsl(chemin + "/" + Name, cpt);
                    }
            }
            return R;
        }

        ~CX_node()
        {
            Nodes = null;
            Attributs = null;
        }

        /// <summary>
        /// Both lists are created with each node, so a new node starts with empty attribute and
        /// child lists rather than null ones.
        /// </summary>
        public CX_attributs Attributs = new CX_attributs();
        public CX_nodes Nodes = new CX_nodes();

        public string Name;
        public string Ligne;
        public string Value;

    }



}
