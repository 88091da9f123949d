namespace CX_XML
{
	using System;
	using System.Collections;
	/// <summary>
	/// Cette classe hérite de la structure et des fonctions de classe CollectionBase
	/// </summary>
	public class CX_attributs: CollectionBase
	{	
		/// <summary>
		/// Constructeur de la classe
		/// </summary>
		public CX_attributs()
		{
		}

		/// <summary>
		/// Destructeur de la classe
		/// </summary>
		~CX_attributs()
		{
		}

		/// <summary>
		/// Retourne un attribut suivant son index
		/// </summary>
		public CX_attribut this[int index]
        {
			get{return (CX_attribut)List[index];}
		}

		/// <summary>
		/// Retourne un Attribut suivant son nom
		/// </summary>
		public CX_attribut this[string index]
        {
			get{	int i=GetByName(index);
					// An unknown name yields null rather than an exception.
					if(i>-1)
						return (CX_attribut)List[i];
					else	
						return null;}
		}

		/// <summary>
		/// Ajoute un attribut
		/// </summary>
		public void Add(CX_attribut mattribut)
		{
			List.Add(mattribut);
		}

		/// <summary>
		/// Supprime un attribut
		/// </summary>
		public void Remove(int index)
		{
			// An index outside 0..Count-1 is ignored without error.
			if(index < Count && index>-1)
				List.RemoveAt(index);
		}

		/// <summary>
		/// Retourne l'index de l'attribut portant le nom passé en paramètre
		/// </summary>
		public int GetByName(string nom)
		{
			// dr stays -1 when nothing matches, and callers read -1 as not found.
			int i=0,dr=-1;
			if(List.Count>0)
				while(dr==-1 && i<List.Count)
				{
					// Names match without regard to case and the first match wins; every stored
					// attribute needs a non-null Name.
					if( ((CX_attribut)List[i]).Name.ToLower()==nom.ToLower())
						dr=i;
					i++;
				}
			return dr;
		}
	}

	/// <summary>
	/// Cette classe représente un attribut comme défini dans les normes XML
	/// il est caractérisé par un nom et une valeur
	/// </summary>
	public class CX_attribut
    {
		#region Déclarations variables
		/// <summary>
		/// Nom de l'attribut
		/// </summary>
		public string Name=null;
		/// <summary>
		/// Valeur de l'attribut
		/// </summary>
		public string Value=null;
		#endregion
		#region Fonctions de la classe
		/// <summary>
		/// Constructeur de la classe
		/// </summary>
		public CX_attribut()
		{
		}

		/// <summary>
		/// Constructeur de la classe
		/// </summary>
		public CX_attribut(string nom)
		{
			this.Name=nom;
		}

		/// <summary>
		/// Constructeur de la classe
		/// </summary>
		public CX_attribut(string Attrnom,string AttrValue)
		{
			this.Name=  Attrnom;
			this.Value= AttrValue;
		}

		/// <summary>
		/// Destructeur de la classe
		/// </summary>
		~CX_attribut()
		{
		}

		/// <summary>
		/// Retourne la définition Xml de l'attribut
		/// </summary>
		/// <returns></returns>
		public string ToXml()
        {
			// For Name "id" and Value "3" this gives ` id="3"`, with a leading space so it can
			// follow an element name directly; quotes, '&', '<' and '>' in the value are escaped.
			return " " + this.Name + "=" + '"' + System.Security.SecurityElement.Escape(this.Value) +'"'; 
		}
		#endregion
	}
}
