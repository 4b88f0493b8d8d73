namespace SimpleJSON
{
    /// <summary>
    /// Stands for a missing entry of a JSONClass or JSONArray. Reading it gives empty or zero
    /// values and it compares equal to null; writing a value into it (or into a child of it) adds
    /// the entry to its parent.
    /// </summary>
    public class JSONLazyCreator : JSONNode
    {
        private JSONNode m_Node;
        private string m_Key;

        public JSONLazyCreator(JSONNode aNode)
        {
            m_Node = aNode;
            m_Key = null;
        }

        public JSONLazyCreator(JSONNode aNode, string aKey)
        {
            m_Node = aNode;
            m_Key = aKey;
        }

        private void Set(JSONNode aVal)
        {
            if (System.Object.ReferenceEquals(m_Node, null))
                return;
            if (m_Key == null)
                m_Node.Add(aVal);
            else
                m_Node.Add(m_Key, aVal);
            // Cleared after the first write, so later writes through this node add nothing a
            // second time.
            m_Node = null;
        }

        public override JSONNode this[int aIndex]
        {
            // A write to the returned node wraps its value in an array and adds it here:
            // x["a"][0].Value = "v" leaves x["a"] as ["v"].
            get { return new JSONLazyCreator(this); }
            set
            {
                JSONArray tmp = new JSONArray();
                tmp.Add(value);
                Set(tmp);
            }
        }

        public override JSONNode this[string aKey]
        {
            // Likewise x["a"]["b"].Value = "v" adds {"b":"v"} under "a" once the chain reaches the
            // real parent.
            get { return new JSONLazyCreator(this, aKey); }
            set
            {
                JSONClass tmp = new JSONClass();
                tmp.Add(aKey, value);
                Set(tmp);
            }
        }

        public override void Add(JSONNode aItem)
        {
            JSONArray tmp = new JSONArray();
            tmp.Add(aItem);
            Set(tmp);
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            JSONClass tmp = new JSONClass();
            tmp.Add(aKey, aItem);
            Set(tmp);
        }

        public override string Value
        {
            // An empty read makes AsInt and AsDouble give 0 and AsBool false.
            get { return string.Empty; }
            set { Set(new JSONData(value)); }
        }

        public override bool Equals(object obj)
        {
            // Equal to null, so Equals agrees with the == operator for a missing entry.
            if (obj == null)
                return true;
            return System.Object.ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return string.Empty;
        }

        public override string ToString(string aPrefix)
        {
            return string.Empty;
        }
    }
}
