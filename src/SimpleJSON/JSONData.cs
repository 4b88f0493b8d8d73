using System;
using System.Globalization;

namespace SimpleJSON
{
    /// <summary>
    /// A value node. Every value is kept as text and written as a JSON string; AsInt, AsFloat and
    /// the others read it back.
    /// </summary>
    public class JSONData : JSONNode
    {
        private string m_Data;

        public override string Value
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        public JSONData(string aData)
        {
            m_Data = aData;
        }

        public JSONData(int aData)
        {
            AsInt = aData;
        }

        public JSONData(float aData)
        {
            AsFloat = aData;
        }

        public JSONData(double aData)
        {
            AsDouble = aData;
        }

        public JSONData(bool aData)
        {
            AsBool = aData;
        }

        public override string ToString()
        {
            return "\"" + Escape(m_Data) + "\"";
        }

        public override string ToString(string aPrefix)
        {
            return ToString();
        }

        public override void Serialize(System.IO.BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Value);
            aWriter.Write(m_Data ?? string.Empty);
        }
    }
}
