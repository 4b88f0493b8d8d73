using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    /// <summary>
    /// Base of the JSON tree: JSONClass (object), JSONArray, JSONData (value) and JSONLazyCreator
    /// (a missing entry). Members a node kind does not have read as empty, zero or null.
    /// </summary>
    public abstract class JSONNode
    {
        public virtual JSONNode this[int aIndex] { get { return null; } set { } }

        public virtual JSONNode this[string aKey] { get { return null; } set { } }

        public virtual string Value { get { return string.Empty; } set { } }

        public virtual int Count { get { return 0; } }

        public virtual void Add(string aKey, JSONNode aItem)
        {
        }

        public virtual void Add(JSONNode aItem)
        {
            // A keyless add goes through the keyed Add with an empty key, which the base node
            // ignores.
            Add(string.Empty, aItem);
        }

        public virtual JSONNode Remove(string aKey)
        {
            return null;
        }

        public virtual JSONNode Remove(int aIndex)
        {
            return null;
        }

        public virtual JSONNode Remove(JSONNode aNode)
        {
            return aNode;
        }

        public virtual IEnumerable<JSONNode> Childs
        {
            get { yield break; }
        }

        public override string ToString()
        {
            return "JSONNode";
        }

        public virtual string ToString(string aPrefix)
        {
            return "JSONNode";
        }

        public virtual void Serialize(System.IO.BinaryWriter aWriter)
        {
        }

        // Typed access to Value; text that does not parse reads as 0 (false).
        public virtual int AsInt
        {
            get
            {
                int v;
                if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                    return v;
                // Text such as "1.9" or "1e3" is not an int; it goes through AsDouble and is
                // truncated, so "1.9" reads 1 and "-1.9" reads -1.
                return (int)AsDouble;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual float AsFloat
        {
            get { return (float)AsDouble; }
            // Invariant culture keeps "1.5" rather than a comma form, so the text parses back the
            // same on any device culture.
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual double AsDouble
        {
            get
            {
                double v;
                if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                    return v;
                return 0.0;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual bool AsBool
        {
            get
            {
                bool v;
                if (bool.TryParse(Value, out v))
                    return v;
                // Besides "true" or "false" in any case, a number reads true when it is nonzero:
                // "2" is true, while "0" or "abc" is false.
                return AsDouble != 0.0;
            }
            set { Value = value ? "true" : "false"; }
        }

        public virtual JSONArray AsArray
        {
            // Null for anything but an array, a missing entry included.
            get { return this as JSONArray; }
        }

        public virtual JSONClass AsObject
        {
            get { return this as JSONClass; }
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }

        public static implicit operator string(JSONNode d)
        {
            // Null stays null; a missing entry gives its empty Value.
            return (d == null) ? null : d.Value;
        }

        // A JSONLazyCreator (a missing entry) compares equal to null; other nodes by reference.
        public static bool operator ==(JSONNode a, object b)
        {
            if (b == null && a is JSONLazyCreator)
                return true;
            if (System.Object.ReferenceEquals(a, null) && b is JSONLazyCreator)
                return true;
            // Anything else compares by reference, so two separate JSONData holding "1" are not
            // ==. Null tests inside the tree use ReferenceEquals for this reason.
            return System.Object.ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return System.Object.ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal static string Escape(string aText)
        {
            if (aText == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder(aText.Length + 2);
            foreach (char c in aText)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\"': sb.Append("\\\""); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads JSON text: objects, arrays, strings with their escapes, and numbers, true, false
        /// and null, which become JSONData holding their text. Empty text gives null; anything
        /// else that is not JSON throws.
        /// </summary>
        public static JSONNode Parse(string aJSON)
        {
            // Text holding only whitespace counts as empty.
            if (aJSON == null || aJSON.Trim().Length == 0)
                return null;

            int pos = 0;
            JSONNode node = ParseElement(aJSON, ref pos);
            SkipWhite(aJSON, ref pos);
            // Anything after the first value, such as a second object, is rejected rather than
            // ignored.
            if (pos < aJSON.Length)
                throw new FormatException("JSON Parse: unexpected text at " + pos);
            return node;
        }

        static void SkipWhite(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos]))
                pos++;
        }

        static void Expect(string s, ref int pos, char c)
        {
            SkipWhite(s, ref pos);
            if (pos >= s.Length || s[pos] != c)
                throw new FormatException("JSON Parse: '" + c + "' expected at " + pos);
            pos++;
        }

        static JSONNode ParseElement(string s, ref int pos)
        {
            SkipWhite(s, ref pos);
            if (pos >= s.Length)
                throw new FormatException("JSON Parse: unexpected end");

            switch (s[pos])
            {
                case '{':
                    {
                        pos++;
                        JSONClass obj = new JSONClass();
                        SkipWhite(s, ref pos);
                        // An empty object returns here because the loop below demands a key, so a
                        // trailing comma as in {"a":1,} throws.
                        if (pos < s.Length && s[pos] == '}')
                        {
                            pos++;
                            return obj;
                        }
                        while (true)
                        {
                            SkipWhite(s, ref pos);
                            if (pos >= s.Length || s[pos] != '\"')
                                throw new FormatException("JSON Parse: key expected at " + pos);
                            string key = ParseString(s, ref pos);
                            Expect(s, ref pos, ':');
                            obj.Add(key, ParseElement(s, ref pos));
                            SkipWhite(s, ref pos);
                            if (pos < s.Length && s[pos] == ',')
                            {
                                pos++;
                                continue;
                            }
                            Expect(s, ref pos, '}');
                            return obj;
                        }
                    }
                case '[':
                    {
                        pos++;
                        JSONArray arr = new JSONArray();
                        SkipWhite(s, ref pos);
                        // [] returns at once, while [1,] throws because the empty token before ']'
                        // is not a value.
                        if (pos < s.Length && s[pos] == ']')
                        {
                            pos++;
                            return arr;
                        }
                        while (true)
                        {
                            arr.Add(ParseElement(s, ref pos));
                            SkipWhite(s, ref pos);
                            if (pos < s.Length && s[pos] == ',')
                            {
                                pos++;
                                continue;
                            }
                            Expect(s, ref pos, ']');
                            return arr;
                        }
                    }
                case '\"':
                    return new JSONData(ParseString(s, ref pos));
                default:
                    {
                        int start = pos;
                        // A bare token runs up to a delimiter, a quote or whitespace, so "12abc"
                        // is a single token and fails the number test.
                        while (pos < s.Length && "{}[],:\"".IndexOf(s[pos]) < 0 && !char.IsWhiteSpace(s[pos]))
                            pos++;
                        string token = s.Substring(start, pos - start);
                        double number;
                        // null becomes JSONData holding "null", not a null node. Numbers keep
                        // their text, so 1e3 stays "1e3". double.TryParse also lets "+1", ".5",
                        // "NaN" and "Infinity" through.
                        if (token != "true" && token != "false" && token != "null"
                            && !double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                            throw new FormatException("JSON Parse: unexpected token '" + token + "' at " + start);
                        return new JSONData(token);
                    }
            }
        }

        // pos is on the opening quote; returns the unescaped text and leaves pos after the closing one.
        static string ParseString(string s, ref int pos)
        {
            pos++;
            StringBuilder sb = new StringBuilder();
            while (pos < s.Length)
            {
                char c = s[pos++];
                if (c == '\"')
                    return sb.ToString();
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                // A backslash at the very end leaves the loop and ends in the unterminated-string
                // error.
                if (pos >= s.Length)
                    break;
                char e = s[pos++];
                switch (e)
                {
                    case '\"': sb.Append('\"'); break;
                    case '\\': sb.Append('\\'); break;
                    case '/': sb.Append('/'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        // Exactly four hex digits must follow; a non-hex digit makes int.Parse
                        // throw. Each escape gives one UTF-16 unit, so a surrogate pair takes two
                        // escapes.
                        if (pos + 4 > s.Length)
                            throw new FormatException("JSON Parse: bad \\u escape at " + pos);
                        sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.AllowHexSpecifier));
                        pos += 4;
                        break;
                    default:
                        throw new FormatException("JSON Parse: bad escape '\\" + e + "' at " + pos);
                }
            }
            throw new FormatException("JSON Parse: unterminated string");
        }
    }
}
