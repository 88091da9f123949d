namespace CX_XML
{
	/// <summary>
	/// Description résumée de CX_XML.
	/// </summary>
	public class CX_Tools
	{
		/// <summary>
		/// ne copie que le node ( sans les enfants)
		/// </summary>
		/// <param name="Tocopy"></param>
		/// <returns></returns>
		public static CX_node Copy(CX_node Tocopy)
		{
			// Copies name, value and attributes only; the result has no children even when the
			// source has some.
			CX_node nd=new CX_node();
			nd.Name=Tocopy.Name;
			nd.Value=Tocopy.Value;
			for (int i=0;i<Tocopy.Attributs.Count;i++)
			{
				// Each attribute is rebuilt as a new CX_attribut, so later edits to the copy's
				// attributes leave the source's untouched.
				nd.Attributs.Add(new CX_attribut(Tocopy.Attributs[i].Name,Tocopy.Attributs[i].Value));
			}
			return nd;
		}
		
		/// <summary>
		/// copie recursivement les enfants
		/// </summary>
		/// <param name="Tocopy"></param>
		/// <returns></returns>
		public static CX_node CopyChild(CX_node Tocopy)
		{
			CX_node nd=new CX_node();
			nd.Name=Tocopy.Name;
			nd.Value=Tocopy.Value;
			for (int i=0;i<Tocopy.Attributs.Count;i++)
			{
				nd.Attributs.Add(new CX_attribut(Tocopy.Attributs[i].Name,Tocopy.Attributs[i].Value));
			}
			// Recursion depth equals the tree depth of the source node.
			for (int i=0;i<Tocopy.Nodes.Count;i++)
				nd.Nodes.Add(CopyChild(Tocopy.Nodes[i]));
			return nd;
		}

		/// <summary>
		/// Keeps only the branch nodes: a child is copied only if it has children itself, so leaves
		/// vanish at every level while the top node is always kept.
		/// </summary>
		public static CX_node NodesWithParentOnly(CX_node Node)
		{
			CX_node nd=Copy(Node);
			for (int i=0;i<Node.Nodes.Count;i++)
			{
				if (Node.Nodes[i].Nodes.Count>0)
					nd.Nodes.Add(NodesWithParentOnly(Node.Nodes[i]));
			}
			return nd;
		}

		/// <summary>
		/// renvoie un tableau contenant le nom des nodes enfant
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public static string[] ToString_Name(CX_node node)
		{
			int nbr=0;
			// First pass only counts leaf children so the array can be sized exactly; a node with
			// no leaf children gives an empty array, not null.
			for (int i=0;i<node.Nodes.Count;i++)
			{
				if (node.Nodes[i].Nodes.Count==0)
					nbr=nbr+1;
			}
			string [] liste=new string[nbr];
			nbr=0;
			for (int i=0;i<node.Nodes.Count;i++)
			{
				if (node.Nodes[i].Nodes.Count==0)
				{
					liste[nbr]=node.Nodes[i].Name;
					nbr=nbr+1;
				}
			}

			return liste;
		}


		/// <summary>
		/// Same as ToString_Name but collects values; both arrays list the leaf children in the
		/// same order, so index i matches in each.
		/// </summary>
		public static string [] ToString_Value(CX_node node)
		{
			int nbr=0;
			for (int i=0;i<node.Nodes.Count;i++)
			{
				if (node.Nodes[i].Nodes.Count==0)
					nbr=nbr+1;
			}
			string [] liste=new string[nbr];
			nbr=0;
			for (int i=0;i<node.Nodes.Count;i++)
			{
				if (node.Nodes[i].Nodes.Count==0)
				{
					liste[nbr]=node.Nodes[i].Value;
					nbr=nbr+1;
				}
			}

			return liste;
		}



	}

}
