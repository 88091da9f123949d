using System.Windows.Forms;

namespace CX_XML
{

        public class CX_Tree
        {
            public CX_Tree()
            { }

            /// <summary>
            /// retourne le noeud selectionner dans le treeview
            /// </summary>
            /// <param name="T">Treeview</param>
            /// <returns>CX_node</returns>
            public static CX_node GetNodeFromTreeNodeSelected(object T)
            {
                TreeView Ttv = (TreeView)T;
                return (CX_node)Ttv.SelectedNode.Tag;
            }

            
            /// <summary>
            /// definit le separateur de chemin du treeview
            /// </summary>
            /// <param name="tt"> TreeView </param>
            public static void init_trreview( TreeView tt) 
            {
                // Must match the "/" separator used by CX_node path lookup and the chemin strings.
                tt.PathSeparator = "/";
              }
            /// <summary>
            /// retourne le Treeview correspendant au CX_NODE
            /// </summary>
            /// <param name="Node">CX_NODE</param>
            /// <returns>treenode</returns>
            public static TreeNode GetTreeview(CX_node Node)
            {
                // Each tree node's Tag holds the CX_node it shows; the other methods here cast Tag
                // back and rely on this.
                TreeNode tn = new TreeNode(Node.Name);
                tn.Tag = Node;
                for (int cpt = 0; cpt < Node.Nodes.Count; cpt++)
                {
                    tn.Nodes.Add(GetTreeview(Node.Nodes[cpt]));
                }
                return tn;
            }

            /// <summary>
            /// retourne les noeuds parents  du CX_NODE
            /// </summary>
            /// <param name="Node">CX_NODE</param>
            /// <returns>treenode</returns>
            public static TreeNode GetTreeviewParent(CX_node Node)
            {
                TreeNode tn = new TreeNode(Node.Name);
                tn.Tag = Node;
                for (int cpt = 0; cpt < Node.Nodes.Count; cpt++)
                {
                    // Only nodes with children are shown, so leaves do not appear in this tree.
                    if (Node.Nodes[cpt].Nodes.Count > 0)
                    {
                        tn.Nodes.Add(GetTreeviewParent(Node.Nodes[cpt]));
                    }
                }
                return tn;
            }

            /// <summary>
            /// retourne le noeud node parent du treenode selectionné
            /// </summary>
            /// <param name="T"> TReeview </param>
            /// <returns> CX_NODE</returns>
            public static CX_node GetNodeParentFromTreeNodeSelected(object T)
            {
                TreeView Ttv = (TreeView)T;
                try
                {
                    // A selected node with children counts as its own parent; a leaf returns its
                    // tree parent. Any failure, such as nothing selected or a root leaf, returns
                    // null.
                    if (((CX_node)Ttv.SelectedNode.Tag).Nodes.Count > 0)
                        return (CX_node)Ttv.SelectedNode.Tag;
                    return (CX_node)Ttv.SelectedNode.Parent.Tag;
                }
                catch
                {
                    return null;
                }

            }

            /// <summary>
            /// supprime le node selectionné
            /// </summary>
            /// <param name="T">tReelview</param>
            /// <returns>bool</returns>
            public static bool Delete_Node_TreeNode(object T)
            {

                try
                {
                    TreeNode  TreeN = ((TreeView)T).SelectedNode;
                    if (TreeN.Parent != null)
                    {
                        ((CX_node)TreeN.Tag).Name = "_DELETE_";
                        CX_node node = (CX_node)TreeN.Parent.Tag;
                        node.Remove("_DELETE_");
                        TreeN.Remove();
                        return true;
                    }
                    // The root has no parent to remove it from: nothing is deleted.
                    return false;
                }
            catch
                {
                    return false;
                }

            }

            /// <summary>
            /// coller le node selectionné dans le treenode selectionné
            /// </summary>
            /// <param name="T">tReeview</param>
            /// <param name="tnode">treenode</param>
            /// <returns>bool</returns>
            public static bool Paste_Node_TreeNode(object T, TreeNode tnode)
            {
                try
                {
                    // The copy is added only to the tree view; the target's CX_node children are
                    // not changed here.
                    TreeNode TreeN = ((TreeView)T).SelectedNode.Nodes.Add("copy_" + tnode.Text);
                    TreeN.ImageIndex = tnode.ImageIndex;
                    TreeN.Tag = CX_Tools.Copy((CX_node)tnode.Tag);
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// coller le node selectionné avec le contenu des enfants dans le treeview
            /// </summary>
            /// <param name="T">tReeview</param>
            /// <param name="tnode">treenode</param>
            /// <returns>bool</returns>
            public static bool Paste_All_Node_TreeNode(object T, TreeNode tnode)
            {
                try
                {
                    int cpt;
                    TreeNode TreeN1 = ((TreeView)T).SelectedNode;
                    TreeNode TreeN = ((TreeView)T).SelectedNode.Nodes.Add("copy_" + tnode.Text);
                    TreeN.ImageIndex = tnode.ImageIndex;
                    // Copies the node, then pastes each child recursively under the new tree node,
                    // whose copy then holds the pasted child's own node. The selection is moved
                    // temporarily for each recursive call and restored afterwards.
                    CX_node N = CX_Tools.Copy((CX_node)tnode.Tag);
                    TreeN.Tag = N;
                    for (cpt = 0; cpt < tnode.Nodes.Count; cpt++)
                    {
                        ((TreeView)T).SelectedNode = TreeN;
                        CX_Tree.Paste_All_Node_TreeNode(T, tnode.Nodes[cpt]);
                        N.Nodes.Add((CX_node)TreeN.Nodes[cpt].Tag);
                    }
                    ((TreeView)T).SelectedNode = TreeN1;
                    return true;


                }
                catch
                {
                    return false;
                }
            }
            /// <summary>
            /// renommer le node selectionné
            /// </summary>
            /// <param name="T">tReeview</param>
            /// <returns>bool</returns>
            public static bool Rename_Node_TreeNode(object T)
            {
                try
                {
                    ((CX_node)((TreeView)T).SelectedNode.Tag).Name = ((TreeView)T).SelectedNode.Text;
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// retourne null en cas d'erreur
            /// </summary>
            /// <param name="sender">TReeview</param>
            /// <returns>TReeNode</returns>
            public static TreeNode GetTreeNodeSelected(object sender)
            {
                try
                {
                    TreeView Treev = (TreeView)sender;
                    return Treev.SelectedNode;
                }
                catch (System.Exception)
                {
                    return null;
                }
            }

        }
            }
