// Stand-in for the LCN.RPC client library (not served by any registry): XML-RPC method calls and
// responses; a fault is a response whose value is the struct c (code) and t (text).
using System.Linq;
using System.Xml.Linq;

namespace LCN.RPC
{
    public class Call
    {
        private readonly string methodName;
        private readonly Vector<Value> parameters;

        public Call(string methodName, Vector<Value> parameters)
        {
            this.methodName = methodName;
            this.parameters = parameters;
        }

        public string GetMethodName() { return methodName; }
        public Vector<Value> GetParams() { return parameters; }

        public XElement ToXml()
        {
            return new XElement("methodCall", new XElement("methodName", methodName),
                new XElement("params", parameters.Select(p => new XElement("param", p.ToXml()))));
        }

        public static Call FromXml(XElement methodCall)
        {
            Vector<Value> parameters = new Vector<Value>();
            XElement paramsElement = methodCall.Element("params");
            if (paramsElement != null)
                parameters.AddRange(paramsElement.Elements("param").Select(p => Value.FromXml(p.Element("value"))));
            return new Call(methodCall.Element("methodName").Value.Trim(), parameters);
        }
    }

    public class MethodResponse
    {
        private readonly Value returnValue;
        private readonly bool isException;

        public MethodResponse(Value returnValue)
            : this(returnValue, false)
        {
        }

        private MethodResponse(Value returnValue, bool isException)
        {
            this.returnValue = returnValue;
            this.isException = isException;
        }

        public static MethodResponse Fault(int code, string text)
        {
            Map<string, Value> fault = new Map<string, Value>();
            fault.Add("c", code);
            fault.Add("t", text);
            return new MethodResponse(fault, true);
        }

        public bool IsException() { return isException; }
        public Value GetReturnValue() { return returnValue; }

        public XElement ToXml()
        {
            if (isException)
                return new XElement("methodResponse", new XElement("fault", returnValue.ToXml()));
            return new XElement("methodResponse", new XElement("params", new XElement("param", returnValue.ToXml())));
        }

        public static MethodResponse FromXml(XElement methodResponse)
        {
            XElement fault = methodResponse.Element("fault");
            if (fault != null)
                return new MethodResponse(Value.FromXml(fault.Element("value")), true);
            return new MethodResponse(Value.FromXml(methodResponse.Element("params").Element("param").Element("value")));
        }
    }
}
