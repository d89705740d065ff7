namespace BRIRIBEX.Trac {
    using CookComputing.XmlRpc;
    using System;
    using System.Net;
    
    /// <summary>
    /// The connection to one Trac project: its URL, and the user and password that every call
    /// through the XML-RPC endpoint (the URL + "login/xmlrpc") authenticates with.
    /// </summary>
    public static class Trac {
        public static string Url { get; private set; }
        
        public static string UserName { get; private set; }
        
        private static string Password;
        
        /// <summary>
        /// Keeps the account as the connection only when an authenticated call succeeds with it;
        /// otherwise answers false and leaves the previous connection alone.
        /// </summary>
        public static bool TryConnect(string url, string userName, string password) {
            try {
                Create<ITrac>(url, userName, password).systemGetAPIVersion();
            }
            catch (Exception) {
                return false;
            }
            Url = url;
            UserName = userName;
            Password = password;
            return true;
        }
        
        internal static ITrac Proxy {
            get { return Create<ITrac>(); }
        }
        
        internal static T Create<T>() where T : IXmlRpcProxy {
            return Create<T>(Url, UserName, Password);
        }
        
        private static T Create<T>(string url, string userName, string password) where T : IXmlRpcProxy {
            T proxy = XmlRpcProxyGen.Create<T>();
            proxy.Url = url.TrimEnd('/') + "/login/xmlrpc";
            proxy.Credentials = new NetworkCredential(userName, password);
            return proxy;
        }
    }
    
    public static class Wiki {
        public static string WikiToHtml(string text) {
            return Trac.Proxy.wikiWikiToHtml(text);
        }
    }
    
    public static class Milestone {
        public static string[] GetAll() {
            return Trac.Proxy.ticketMilestoneGetAll();
        }
    }
    
    public static class Version {
        public static string[] GetAll() {
            return Trac.Proxy.ticketVersionGetAll();
        }
    }
    
    public class Component {
        private XmlRpcAttributes Attributes;
        
        public Component(string name) {
            Attributes = new XmlRpcAttributes(Trac.Proxy.ticketComponentGet(name));
        }
        
        public string Owner {
            get { return Attributes.Get<string>("owner"); }
        }
        
        public static string[] GetAll() {
            return Trac.Proxy.ticketComponentGetAll();
        }
    }
    
    /// <summary>
    /// The name/value lists (ticket types, priorities, severities), each reached through an
    /// interface derived from ITracNameAndValueField that gives the remote method names.
    /// </summary>
    public static class TracNameAndValueField<T> where T : ITracNameAndValueField {
        public static string[] GetAll() {
            return Trac.Create<T>().GetAll();
        }
    }
    
    public interface ITicketType : ITracNameAndValueField {
        [XmlRpcMethodAttribute("ticket.type.getAll")]
        new string[] GetAll();
    }
    
    public interface IPriority : ITracNameAndValueField {
        [XmlRpcMethodAttribute("ticket.priority.getAll")]
        new string[] GetAll();
    }
    
    public interface ISeverity : ITracNameAndValueField {
        [XmlRpcMethodAttribute("ticket.severity.getAll")]
        new string[] GetAll();
    }
    
    /// <summary>
    /// Typed reading of one XML-RPC struct: a missing member gives default(T), and an array
    /// (which arrives as object[]) can be read as string[].
    /// </summary>
    public class XmlRpcAttributes {
        private XmlRpcStruct Attributes;
        
        public XmlRpcAttributes(XmlRpcStruct attributes) {
            Attributes = attributes;
        }
        
        public T Get<T>(string name) {
            object value = Attributes[name];
            if (value == null) {
                return default(T);
            }
            if (value is T) {
                return (T)value;
            }
            if (typeof(T) == typeof(string[])) {
                return (T)(object)Array.ConvertAll((object[])value, Convert.ToString);
            }
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
