// Stand-in for the XML-RPC library's method attribute (CookComputing.XmlRpc): it only holds the
// XML-RPC method name given to a method.
using System;

namespace CookComputing.XmlRpc
{
    [AttributeUsage(AttributeTargets.Method)]
    public class XmlRpcMethodAttribute : Attribute
    {
        public XmlRpcMethodAttribute(string method)
        {
            Method = method;
        }

        public string Method { get; }
    }
}
