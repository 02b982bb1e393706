/*
 * Describes a table layout: its name, fields, a JSON path for rows, the row type and
 * KeepAllRecords. A new instance has no fields, empty strings, SingleRow and KeepAllRecords false.
 */
using System.Collections.Generic;

namespace MessageManagerDataSource.Common.Domain
{
    public class TableDefinition
    {
        public TableDefinition()
        {
            this.Fields = new List<FieldDefinition>();
            this.Name = "";
            this.RowJsonPath = "";
            this.RowType = RowTypeEnum.SingleRow;
        }
        public long Id { get; set; }
        public string Name { get; set; }
        public List<FieldDefinition> Fields { get; set; }
        public string RowJsonPath { get; set; }
        public RowTypeEnum RowType { get; set; }

        public bool KeepAllRecords { get; set; }
       
    }
}
