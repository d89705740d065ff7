/*
 * Wraps one Trac ticket reached over XML-RPC, and every call gets a fresh proxy from Trac.Proxy,
 * so Trac.TryConnect must have succeeded first. All field values live in one XmlRpcStruct: the
 * typed setters and SetCustomField write to it, and GetField reads from it through
 * XmlRpcAttributes. Create sends the struct to make a ticket. Update sends it and then replaces
 * the ticket's id, times and struct with the server's answer. Query reads each matching ticket
 * with its own ticket.get call.
 */
namespace BRIRIBEX.Trac {
    using CookComputing.XmlRpc;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    /// <summary>
    /// One ticket: its id, times and attributes under Trac's field names (custom fields included).
    /// </summary>
    public class Ticket {
        /// <summary>
        /// Starts empty, so a new Ticket's getters give default values (null for strings) until a
        /// field is set or Read replaces the struct.
        /// </summary>
        private XmlRpcStruct Attributes = new XmlRpcStruct();
        
        public int ID { get; private set; }
        public DateTime CreateTime { get; private set; }
        public DateTime ModifiedTime { get; private set; }
        
        public string Summary { get { return GetField<string>("summary"); } set { Attributes["summary"] = value; } }
        public string Description { get { return GetField<string>("description"); } set { Attributes["description"] = value; } }
        public string Reporter { get { return GetField<string>("reporter"); } set { Attributes["reporter"] = value; } }
        public string Owner { get { return GetField<string>("owner"); } set { Attributes["owner"] = value; } }
        public string Type { get { return GetField<string>("type"); } set { Attributes["type"] = value; } }
        public string Priority { get { return GetField<string>("priority"); } set { Attributes["priority"] = value; } }
        public string Milestone { get { return GetField<string>("milestone"); } set { Attributes["milestone"] = value; } }
        public string Component { get { return GetField<string>("component"); } set { Attributes["component"] = value; } }
        public string Version { get { return GetField<string>("version"); } set { Attributes["version"] = value; } }
        public string Keywords { get { return GetField<string>("keywords"); } set { Attributes["keywords"] = value; } }
        public string Cc { get { return GetField<string>("cc"); } set { Attributes["cc"] = value; } }
        
        public T GetField<T>(string name) {
            // Wraps the current struct on each call, so it sees whatever the setters or Read last
            // stored; a value stored as another type goes through Convert.ChangeType, for example
            // int 1 read as string gives "1".
            return new XmlRpcAttributes(Attributes).Get<T>(name);
        }
        
        public void SetCustomField<T>(string name, T value) {
            // Stored under the given name with no check against GetTicketFields; a null value is
            // stored as null, which GetField reads back as default(T).
            Attributes[name] = value;
        }
        
        public void Create() {
            // Only the id is taken from the answer; Read is not called, so CreateTime and
            // ModifiedTime stay at their defaults and the struct stays as it was sent.
            ID = Trac.Proxy.ticketCreate(Summary, Description, Attributes);
        }
        
        /// <summary>
        /// Saves the attributes with the comment; the ticket then holds what the server answers.
        /// </summary>
        public void Update(string comment) {
            // Read expects the same four-element shape as ticket.get, so the server's new
            // ModifiedTime and any fields it changed replace the local ones; ID must already come
            // from Create or Query.
            Read(Trac.Proxy.ticketUpdate(ID, comment, Attributes));
        }
        
        public List<TicketChangeLog> ChangeLog() {
            // ToList converts every row at once, so a row of another shape throws here rather than
            // later.
            return Trac.Proxy.ticketChangeLog(ID).Select(row => new TicketChangeLog((object[])row)).ToList();
        }
        
        public static XmlRpcStruct[] GetTicketFields() {
            return Trac.Proxy.ticketGetTicketFields();
        }
        
        public static List<Ticket> Query(string qstr) {
            // One proxy serves the query and each ticket.get: N matching ids cost N+1 requests,
            // made one after another.
            ITrac proxy = Trac.Proxy;
            return proxy.ticketQuery(qstr).Select(id => {
                var ticket = new Ticket();
                ticket.Read(proxy.ticketGet(id));
                return ticket;
            }).ToList();
        }
        
        /// <summary>
        /// Takes ticket.get's answer: id, time created, time changed, attributes.
        /// </summary>
        private void Read(object[] values) {
            // Each cast throws InvalidCastException unless the answer holds an int, a DateTime, a
            // DateTime and a struct, in that order.
            ID = (int)values[0];
            CreateTime = (DateTime)values[1];
            ModifiedTime = (DateTime)values[2];
            Attributes = (XmlRpcStruct)values[3];
        }
    }
    
    /// <summary>
    /// One row of ticket.changeLog: time, author, field, old value, new value, permanent.
    /// </summary>
    public class TicketChangeLog {
        public DateTime Modified { get; private set; }
        public string Name { get; private set; }
        public string Before { get; private set; }
        public string After { get; private set; }
        
        public TicketChangeLog(object[] row) {
            Modified = (DateTime)row[0];
            // The author (row[1]) and the permanent flag (row[5]) are not kept.
            Name = (string)row[2];
            Before = (string)row[3];
            After = (string)row[4];
        }
    }
}
