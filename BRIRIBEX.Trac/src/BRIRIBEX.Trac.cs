/*
 * Declares typed client contracts for a remote XML-RPC service that covers introspection, tickets,
 * wiki pages, attachments, search, and named ticket metadata (milestones, components and
 * versions). The XML-RPC library builds a proxy object from an interface that derives from
 * IXmlRpcProxy. Each call on that proxy becomes an XML-RPC request, and the response is converted
 * back to the declared return type. Every call is an independent request, so no shared state or
 * call order is imposed here.
 */
namespace BRIRIBEX.Trac {
    using CookComputing.XmlRpc;
    using System;
    
    /// <summary>
    /// The C# method names are only local. The remote method name sent on the wire is the string in
    /// each attribute, so renaming a method is harmless, but editing an attribute string changes
    /// which remote call is made.
    /// </summary>
    public interface ITrac : IXmlRpcProxy {
        [XmlRpcMethodAttribute("system.listMethods")]
        string[] systemListMethods();
        
        [XmlRpcMethodAttribute("system.methodHelp")]
        string systemMethodHelp(string @method);
        
        [XmlRpcMethodAttribute("system.methodSignature")]
        string[] systemMethodSignature(string @method);
        
        [XmlRpcMethodAttribute("system.getAPIVersion")]
        int[] systemGetAPIVersion();
        
        /// <summary>
        /// The query string is passed through unchanged, and the result holds only ticket ids, so
        /// callers need ticketGet for each ticket's fields.
        /// </summary>
        [XmlRpcMethodAttribute("ticket.query")]
        int[] ticketQuery(string qstr);
        
        [XmlRpcMethodAttribute("ticket.getRecentChanges")]
        int[] ticketGetRecentChanges(System.DateTime since);
        
        [XmlRpcMethodAttribute("ticket.getAvailableActions")]
        string[] ticketGetAvailableActions(int id);
        
        /// <summary>
        /// The return type is object[] because the response array mixes value types, so callers
        /// must cast each element themselves.
        /// </summary>
        [XmlRpcMethodAttribute("ticket.get")]
        object[] ticketGet(int id);
        
        /// <summary>
        /// The struct holds arbitrary field name and value pairs in addition to the summary and
        /// description.
        /// </summary>
        [XmlRpcMethodAttribute("ticket.create")]
        int ticketCreate(string summary, string description, XmlRpcStruct attributes);
        
        [XmlRpcMethodAttribute("ticket.update")]
        object[] ticketUpdate(int id, string comment, XmlRpcStruct attributes);
        
        [XmlRpcMethodAttribute("ticket.delete")]
        void ticketDelete(int id);
        
        [XmlRpcMethodAttribute("ticket.changeLog")]
        object[] ticketChangeLog(int id);
        
        [XmlRpcMethodAttribute("ticket.listAttachments")]
        object[] ticketListAttachments(int ticket);
        
        /// <summary>
        /// Attachment bytes travel as XML-RPC base64 in both directions. The library handles the
        /// encoding, so callers pass and receive raw bytes.
        /// </summary>
        [XmlRpcMethodAttribute("ticket.getAttachment")]
        byte[] ticketGetAttachment(int ticket, string filename);
        
        [XmlRpcMethodAttribute("ticket.putAttachment")]
        void ticketPutAttachment(int ticket, string filename, string description, byte[] data, bool replace);
        
        [XmlRpcMethodAttribute("ticket.deleteAttachment")]
        bool ticketDeleteAttachment(int ticket, string filename);
        
        [XmlRpcMethodAttribute("ticket.getTicketFields")]
        XmlRpcStruct[] ticketGetTicketFields();
        
        [XmlRpcMethodAttribute("wiki.getRecentChanges")]
        XmlRpcStruct wikiGetRecentChanges(System.DateTime since);
        
        [XmlRpcMethodAttribute("wiki.getRPCVersionSupported")]
        int wikiGetRpcVersionSupported();
        
        [XmlRpcMethodAttribute("wiki.getPage")]
        string wikiGetPage(string pagename);
        
        [XmlRpcMethodAttribute("wiki.getPageHTML")]
        string wikiGetPageHTML(string pagename);
        
        [XmlRpcMethodAttribute("wiki.getAllPages")]
        string[] wikiGetAllPages();
        
        [XmlRpcMethodAttribute("wiki.getPageInfo")]
        XmlRpcStruct wikiGetPageInfo(string pagename);
        
        [XmlRpcMethodAttribute("wiki.putPage")]
        bool wikiPutPage(string pagename, string content, XmlRpcStruct attributes);
        
        [XmlRpcMethodAttribute("wiki.deletePage")]
        bool wikiDeletePage(string name);
        
        [XmlRpcMethodAttribute("wiki.listAttachments")]
        string[] wikiListAttachments(string pagename);
        
        [XmlRpcMethodAttribute("wiki.getAttachment")]
        byte[] wikiGetAttachment(string path);
        
        [XmlRpcMethodAttribute("wiki.putAttachment")]
        bool wikiPutAttachment(string path, byte[] data);
        
        [XmlRpcMethodAttribute("wiki.putAttachmentEx")]
        string wikiPutAttachmentEx(string pagename, string filename, string description, byte[] data);
        
        [XmlRpcMethodAttribute("wiki.deleteAttachment")]
        bool wikiDeleteAttachment(string path);
        
        [XmlRpcMethodAttribute("wiki.wikiToHtml")]
        string wikiWikiToHtml(string text);
        
        [XmlRpcMethodAttribute("search.getSearchFilters")]
        object searchGetSearchFilters();
        
        /// <summary>
        /// Both overloads target the same remote method. This overload sends the filters object as
        /// a second parameter.
        /// </summary>
        [XmlRpcMethodAttribute("search.performSearch")]
        object searchPerformSearch(string query, object filters);
        
        /// <summary>
        /// This overload sends only the query, so the request carries one parameter and no filters.
        /// </summary>
        [XmlRpcMethodAttribute("search.performSearch")]
        object searchPerformSearch(string query);
        
        /// <summary>
        /// The milestone, component and version groups follow the same pattern: getAll returns
        /// names, get returns a struct, and create and update take a name plus an attribute struct.
        /// </summary>
        [XmlRpcMethodAttribute("ticket.milestone.getAll")]
        string[] ticketMilestoneGetAll();
        
        [XmlRpcMethodAttribute("ticket.milestone.get")]
        XmlRpcStruct ticketMilestoneGet(string name);
        
        [XmlRpcMethodAttribute("ticket.milestone.delete")]
        int ticketMilestoneDelete(string name);
        
        [XmlRpcMethodAttribute("ticket.milestone.create")]
        int ticketMilestoneCreate(string name, XmlRpcStruct attributes);
        
        [XmlRpcMethodAttribute("ticket.milestone.update")]
        int ticketMilestoneUpdate(string name, XmlRpcStruct attributes);
        
        [XmlRpcMethodAttribute("ticket.component.getAll")]
        string[] ticketComponentGetAll();
        
        [XmlRpcMethodAttribute("ticket.component.get")]
        XmlRpcStruct ticketComponentGet(string name);
        
        [XmlRpcMethodAttribute("ticket.component.delete")]
        int ticketComponentDelete(string name);
        
        [XmlRpcMethodAttribute("ticket.component.create")]
        int ticketComponentCreate(string name, XmlRpcStruct attributes);
        
        [XmlRpcMethodAttribute("ticket.component.update")]
        int ticketComponentUpdate(string name, XmlRpcStruct attributes);
        
        [XmlRpcMethodAttribute("ticket.version.getAll")]
        string[] ticketVersionGetAll();
        
        [XmlRpcMethodAttribute("ticket.version.get")]
        XmlRpcStruct ticketVersionGet(string name);
        
        [XmlRpcMethodAttribute("ticket.version.delete")]
        int ticketVersionDelete(string name);
        
        [XmlRpcMethodAttribute("ticket.version.create")]
        int ticketVersionCreate(string name, XmlRpcStruct attributes);
        
        [XmlRpcMethodAttribute("ticket.version.update")]
        int ticketVersionUpdate(string name, XmlRpcStruct attributes);
    }
    
    /// <summary>
    /// This interface has no method attributes, so it sets no remote names. Its value arguments are
    /// plain strings rather than the XmlRpcStruct used by the grouped ITrac methods.
    /// </summary>
    public interface ITracNameAndValueField : IXmlRpcProxy {
        string[] GetAll();
        string Get(string name);
        int Delete(string name);
        int Create(string name, string value);
        int Update(string name, string value);
    }
}
