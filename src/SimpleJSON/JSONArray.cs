/*
 * Holds an ordered list of child nodes behind the JSONNode interface: integer indexes read and
 * write positions, while string keys are ignored and every keyed write appends. Reads outside the
 * list return a JSONLazyCreator tied to this array instead of throwing. The list can be written as
 * compact text, as indented text, or as a tagged binary record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace SimpleJSON
{
    public class JSONArray : JSONNode, System.Collections.IEnumerable
    {
        private List<JSONNode> m_List = new List<JSONNode>();

        public JSONArray()
        {
        }

        /// <summary>
        /// An out-of-range write appends instead of storing at that index: with two items, setting
        /// [5] puts the value at position 2.
        /// </summary>
        public override JSONNode this[int aIndex]    { 
            get { 
                if (aIndex < 0 || aIndex >= m_List.Count) {
                    return new JSONLazyCreator(this);
                }
                return m_List[aIndex]; 
            } 
            set { 
                if (aIndex < 0 || aIndex >= m_List.Count) {
                    m_List.Add(value);
                } else {
                    m_List[aIndex] = value; 
                }
            } 
        }

        /// <summary>
        /// The key is ignored: a read returns a new JSONLazyCreator and a write appends.
        /// </summary>
        public override JSONNode this[string aKey] { 
            get { return new JSONLazyCreator(this); } 
            set { m_List.Add(value); } 
        }

        public override int Count
        {
            get { return m_List.Count; }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            m_List.Add(aItem);
        }

        public override JSONNode Remove(int aIndex) 
        {
            if (aIndex < 0 || aIndex >= m_List.Count)
                return null;
            JSONNode tmp = m_List[aIndex];
            m_List.RemoveAt(aIndex);
            return tmp;
        }
        /// <summary>
        /// Returns aNode whether or not it was in the list.
        /// </summary>
        public override JSONNode Remove(JSONNode aNode) 
        {
            m_List.Remove(aNode);
            return aNode;
        }

        public override IEnumerable<JSONNode> Childs { 
            get {
                foreach(JSONNode N in m_List) {
                    yield return N;
                }
            } 
        }

        public System.Collections.IEnumerator GetEnumerator() { 
            foreach(JSONNode N in m_List) {
                yield return N;
            }
        }
        public override string ToString()
        {
            string tmp = "[ ";
            foreach (JSONNode N in m_List)
            {
                // The opening "[ " is two characters long, so the first child gets no comma and
                // each later child does.
                if (tmp.Length > 2)
                    tmp += ", ";
                tmp += N.ToString();
            }
            tmp += " ]";
            return tmp;
        }
        public override string ToString(string aPrefix)
        {
            string tmp = "[ ";
            foreach (JSONNode N in m_List)
            {
                if (tmp.Length > 3)
                    tmp += ", ";
                tmp += "\n" + aPrefix + "   ";
                tmp += N.ToString(aPrefix+"   ");
            }
            tmp += "\n" + aPrefix + "]";
            return tmp;
        }
        public override void Serialize(System.IO.BinaryWriter aWriter)
        {
            // Layout: the Array tag byte, then the child count as an int, then each child's own
            // serialized form in list order.
            aWriter.Write((byte)JSONBinaryTag.Array);
            aWriter.Write(m_List.Count);
            for (int i = 0; i < m_List.Count; i++)
            {
                m_List[i].Serialize(aWriter);
            }
        }
    }
}
