// Stands in for XML-RPC.NET (CookComputing.XmlRpc), which no registry reachable here serves:
// a small XML-RPC client with only the members this project calls. A call on a proxy of an
// interface is POSTed as a methodCall to the proxy's Url, with HTTP basic auth from its
// Credentials, and the methodResponse is read back as the method's return type.
namespace CookComputing.XmlRpc {
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Runtime.Remoting.Messaging;
    using System.Runtime.Remoting.Proxies;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// XML-RPC.NET's IXmlRpcProxy has many more members, such as Timeout, UserAgent and
    /// PreAuthenticate; this stub keeps only Url and Credentials.
    /// </summary>
    public interface IXmlRpcProxy {
        string Url { get; set; }
        ICredentials Credentials { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class XmlRpcMethodAttribute : Attribute {
        public XmlRpcMethodAttribute(string method) { Method = method; }
        public string Method { get; private set; }
    }

    public class XmlRpcStruct : Hashtable {
    }

    [Serializable]
    public class XmlRpcFaultException : Exception {
        public XmlRpcFaultException(int faultCode, string faultString) : base(faultString) {
            FaultCode = faultCode;
        }
        public int FaultCode { get; private set; }
    }

    public static class XmlRpcProxyGen {
        /// <summary>
        /// Built on a remoting RealProxy, which needs .NET Framework; XML-RPC.NET instead emits a
        /// proxy class derived from XmlRpcClientProtocol.
        /// </summary>
        public static T Create<T>() {
            return (T)new Proxy(typeof(T)).GetTransparentProxy();
        }

        class Proxy : RealProxy {
            const string DateFormat = "yyyyMMdd'T'HH:mm:ss";
            readonly Type Interface;
            string Url;
            ICredentials Credentials;

            public Proxy(Type type) : base(type) { Interface = type; }

            public override IMessage Invoke(IMessage msg) {
                var call = (IMethodCallMessage)msg;
                try {
                    var method = (MethodInfo)call.MethodBase;
                    object ret = null;
                    switch (method.Name) {
                        case "get_Url": ret = Url; break;
                        case "set_Url": Url = (string)call.Args[0]; break;
                        case "get_Credentials": ret = Credentials; break;
                        case "set_Credentials": Credentials = (ICredentials)call.Args[0]; break;
                        default: ret = ToType(Call(WireName(method), call.Args), method.ReturnType); break;
                    }
                    return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
                }
                catch (Exception ex) {
                    return new ReturnMessage(ex, call);
                }
            }

            // A member of a base interface without a wire name takes the one of the member of the
            // same name and parameters on the interface the proxy was made for.
            string WireName(MethodInfo method) {
                var types = method.GetParameters().Select(p => p.ParameterType).ToArray();
                var attribute = method.GetCustomAttribute<XmlRpcMethodAttribute>()
                    ?? Interface.GetMethod(method.Name, types)?.GetCustomAttribute<XmlRpcMethodAttribute>();
                if (attribute == null) {
                    throw new NotSupportedException(method.Name + " has no XML-RPC method name");
                }
                return attribute.Method;
            }

            object Call(string name, object[] args) {
                var body = new StringBuilder();
                using (var w = XmlWriter.Create(body, new XmlWriterSettings { OmitXmlDeclaration = true })) {
                    w.WriteStartElement("methodCall");
                    w.WriteElementString("methodName", name);
                    w.WriteStartElement("params");
                    foreach (var arg in args) {
                        w.WriteStartElement("param");
                        WriteValue(w, arg);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                var request = (HttpWebRequest)WebRequest.Create(Url);
                request.Method = "POST";
                request.ContentType = "text/xml";
                // Basic credentials go out with the first request here; XML-RPC.NET hands
                // Credentials to the web request, which by default sends them only after the
                // server's 401 challenge.
                var credential = Credentials?.GetCredential(request.RequestUri, "Basic");
                if (credential != null) {
                    request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(
                        Encoding.UTF8.GetBytes(credential.UserName + ":" + credential.Password));
                }
                var bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?>" + body);
                using (var stream = request.GetRequestStream()) {
                    stream.Write(bytes, 0, bytes.Length);
                }
                var doc = new XmlDocument { XmlResolver = null };
                using (var response = request.GetResponse())
                using (var stream = response.GetResponseStream()) {
                    doc.Load(stream);
                }
                var fault = doc.SelectSingleNode("/methodResponse/fault/value");
                if (fault != null) {
                    var s = (XmlRpcStruct)ReadValue(fault);
                    throw new XmlRpcFaultException(Convert.ToInt32(s["faultCode"]), (string)s["faultString"]);
                }
                var value = doc.SelectSingleNode("/methodResponse/params/param/value");
                return value == null ? null : ReadValue(value);
            }

            static void WriteValue(XmlWriter w, object o) {
                w.WriteStartElement("value");
                switch (o) {
                    case int i: w.WriteElementString("i4", i.ToString(CultureInfo.InvariantCulture)); break;
                    case bool b: w.WriteElementString("boolean", b ? "1" : "0"); break;
                    case double d: w.WriteElementString("double", d.ToString("R", CultureInfo.InvariantCulture)); break;
                    case DateTime t: w.WriteElementString("dateTime.iso8601", t.ToString(DateFormat, CultureInfo.InvariantCulture)); break;
                    case byte[] data: w.WriteElementString("base64", Convert.ToBase64String(data)); break;
                    case string s: w.WriteElementString("string", s); break;
                    case IDictionary members:
                        w.WriteStartElement("struct");
                        foreach (DictionaryEntry member in members) {
                            w.WriteStartElement("member");
                            w.WriteElementString("name", member.Key.ToString());
                            WriteValue(w, member.Value);
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                        break;
                    case IEnumerable items:
                        w.WriteStartElement("array");
                        w.WriteStartElement("data");
                        foreach (var item in items) {
                            WriteValue(w, item);
                        }
                        w.WriteEndElement();
                        w.WriteEndElement();
                        break;
                    default: w.WriteElementString("string", Convert.ToString(o, CultureInfo.InvariantCulture)); break;
                }
                w.WriteEndElement();
            }

            static object ReadValue(XmlNode value) {
                var e = value.SelectSingleNode("*");
                if (e == null) {
                    return value.InnerText;
                }
                var text = e.InnerText;
                switch (e.Name) {
                    case "i4":
                    case "int": return int.Parse(text, CultureInfo.InvariantCulture);
                    case "boolean": return text.Trim() == "1";
                    case "double": return double.Parse(text, CultureInfo.InvariantCulture);
                    case "dateTime.iso8601": return DateTime.ParseExact(text.Trim().Replace("-", ""), DateFormat, CultureInfo.InvariantCulture);
                    case "base64": return Convert.FromBase64String(text);
                    case "array": return e.SelectNodes("data/value").Cast<XmlNode>().Select(ReadValue).ToArray();
                    case "struct":
                        var s = new XmlRpcStruct();
                        foreach (XmlNode member in e.SelectNodes("member")) {
                            s[member.SelectSingleNode("name").InnerText] = ReadValue(member.SelectSingleNode("value"));
                        }
                        return s;
                    default: return text;
                }
            }

            static object ToType(object value, Type type) {
                if (type.IsArray && value is object[] items) {
                    var array = Array.CreateInstance(type.GetElementType(), items.Length);
                    for (int i = 0; i < items.Length; i++) {
                        array.SetValue(ToType(items[i], type.GetElementType()), i);
                    }
                    return array;
                }
                return type == typeof(void) ? null : value;
            }
        }
    }
}
