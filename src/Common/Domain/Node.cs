/*
 * Describes one remote node, mapped to XML attributes for XmlSerializer;
 * ManagerContext.CreateQueue keys a queue by IpAddress and copies Name and EnableStoreAndForward.
 */
namespace MessageManagerDataSource.Common.Domain {
    using System.Xml.Serialization;

    public class Node {

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Hostname { get; set; }
        
        [XmlAttribute]
        public string IpAddress { get; set; }

        [XmlAttribute]
        public bool EnableStoreAndForward { get; set; }
    }
}
