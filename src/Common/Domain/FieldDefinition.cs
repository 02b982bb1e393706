/*
 * Describes one field for XML configuration by name, source path, field type, array method and
 * argument text, all written as attributes of one element.
 */
using System.Xml.Serialization;

namespace MessageManagerDataSource.Common.Domain
{
    public class FieldDefinition
    {
        public FieldDefinition()
        {
            // XmlSerializer runs this constructor first, so None stays in place when the XML omits
            // ArrayMethod.
            ArrayMethod = ArrayMethodEnum.None;
        }
       
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string SourcePath  { get; set; }
        
        [XmlAttribute]
        public FieldTypeEnum FieldType { get; set; }

        [XmlAttribute]
        public ArrayMethodEnum ArrayMethod { get; set; }
        
        [XmlAttribute]
        public string Arguments { get; set; }
    }
}
