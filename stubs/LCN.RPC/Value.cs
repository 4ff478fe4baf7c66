// Stand-in for the LCN.RPC client library (not served by any registry): an XML-RPC value with
// the conversions and accessors that the monitor and the PCHK stand-in use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace LCN.RPC
{
    public class Map<K, V> : Dictionary<K, V>
    {
    }

    public class Vector<T> : List<T>
    {
    }

    public class Value
    {
        private const string DateTimeFormat = "yyyyMMdd'T'HH':'mm':'ss";

        private readonly object value;

        private Value(object value)
        {
            this.value = value;
        }

        public static implicit operator Value(string value) { return new Value(value); }
        public static implicit operator Value(int value) { return new Value(value); }
        public static implicit operator Value(bool value) { return new Value(value); }
        public static implicit operator Value(double value) { return new Value(value); }
        public static implicit operator Value(byte[] value) { return new Value(value); }
        public static implicit operator Value(DateTime value) { return new Value(value); }
        public static implicit operator Value(Map<string, Value> value) { return new Value(value); }
        public static implicit operator Value(Vector<Value> value) { return new Value(value); }

        public Map<string, Value> GetAsStruct() { return (Map<string, Value>)value; }
        public Vector<Value> GetAsArray() { return (Vector<Value>)value; }
        public int GetAsInt() { return (int)value; }
        public bool GetAsBool() { return (bool)value; }
        public double GetAsFloat() { return (double)value; }
        public string GetAsString() { return (string)value; }
        public byte[] GetAsBinary() { return (byte[])value; }
        public DateTime GetAsDateTime() { return (DateTime)value; }

        public XElement ToXml()
        {
            XElement typed;
            if (value is int)
                typed = new XElement("i4", value);
            else if (value is bool)
                typed = new XElement("boolean", (bool)value ? 1 : 0);
            else if (value is double)
                typed = new XElement("double", XmlConvert.ToString((double)value));
            else if (value is byte[])
                typed = new XElement("base64", Convert.ToBase64String((byte[])value));
            else if (value is DateTime)
                typed = new XElement("dateTime.iso8601", ((DateTime)value).ToString(DateTimeFormat, CultureInfo.InvariantCulture));
            else if (value is Map<string, Value>)
                typed = new XElement("struct", GetAsStruct().Select(member =>
                    new XElement("member", new XElement("name", member.Key), member.Value.ToXml())));
            else if (value is Vector<Value>)
                typed = new XElement("array", new XElement("data", GetAsArray().Select(item => item.ToXml())));
            else
                typed = new XElement("string", value);
            return new XElement("value", typed);
        }

        public static Value FromXml(XElement valueElement)
        {
            XElement typed = valueElement.Elements().FirstOrDefault();
            if (typed == null)
                return valueElement.Value;
            switch (typed.Name.LocalName)
            {
                case "i4":
                case "int":
                    return int.Parse(typed.Value.Trim(), CultureInfo.InvariantCulture);
                case "boolean":
                    return typed.Value.Trim() == "1";
                case "double":
                    return XmlConvert.ToDouble(typed.Value.Trim());
                case "base64":
                    return Convert.FromBase64String(typed.Value);
                case "dateTime.iso8601":
                    return DateTime.ParseExact(typed.Value.Trim(), DateTimeFormat, CultureInfo.InvariantCulture);
                case "struct":
                    Map<string, Value> map = new Map<string, Value>();
                    foreach (XElement member in typed.Elements("member"))
                        map[member.Element("name").Value] = FromXml(member.Element("value"));
                    return map;
                case "array":
                    Vector<Value> vector = new Vector<Value>();
                    vector.AddRange(typed.Element("data").Elements("value").Select(FromXml));
                    return vector;
                default:
                    return typed.Value;
            }
        }
    }

    public class ValuesCreator
    {
        private readonly Vector<Value> values = new Vector<Value>();

        public static ValuesCreator operator |(ValuesCreator creator, Value value)
        {
            creator.values.Add(value);
            return creator;
        }

        public Vector<Value> Get()
        {
            return values;
        }
    }
}
