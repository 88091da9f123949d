/*
 * Stores CX_node objects in a CollectionBase list and reads them back by position or by
 * case-insensitive name. The name indexer asks GetByName for a position, and Remove ignores
 * out-of-range positions.
 */
using System;
using System.Collections;

namespace CX_XML
{
    /// <summary>
    ///  Circus XML - This class is used to help navigate node collection, it is a collection of CX_node class
    /// </summary>
    public class CX_nodes : CollectionBase
    {
        #region Class fields
        public CX_node this[int index]
        {
            get
            {
                return (CX_node)List[index];
            }
        }
        public CX_node this[string index]
        {
            get
            {
                // A result of -1 means no match, and the indexer then returns null, so callers
                // must check the result.
                int t = GetByName(index);
                if (t > -1)
                {
                    return (CX_node)List[t];
                }
                return null;
            }
        }
        #endregion

        #region Class methods

        public void Add(CX_node mnode)
        {
            List.Add(mnode);
        }

        public void Remove(int index)
        {
            // An index outside 0 to Count-1 is ignored instead of raising an exception.
            if (index < Count && index > -1)
            {
                List.RemoveAt(index);
            }
        }

        public int GetByName(string name)
        {
            int t = 0;
            int r = -1;
            if (List.Count > 0)
            {
                // The loop stops at the first match, so when names are duplicated the lowest index
                // wins.
                while (r == -1 && t < List.Count)
                {
                    // Both sides are lowercased, so "Item" matches "ITEM".
                    if (((CX_node)List[t]).Name.ToLower() == name.ToLower())
                    {
                        r = t;
                    }
                    t++;
                }
            }
            return r;
        }
        #endregion

        ~CX_nodes()
        {
        }
    }
}
