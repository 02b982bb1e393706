/*
 * Holds a named process data definition whose table layout can be read both as a TableDefinition
 * object and as a JSON string, both backed by one private property.
 */
using Newtonsoft.Json;
using System.Data.SqlClient;

namespace MessageManagerDataSource.Common.Domain
{
    public class ProcessDataDefinition
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string ProcessDataType { get; set; }

        /// <summary>
        /// Serializes the current table on every read; setting it replaces the whole table with the
        /// deserialized JSON.
        /// </summary>
        public string Definition 
        {
            get
            {
                return JsonConvert.SerializeObject(this._TableDefinition);
            }
            set
            {
                this._TableDefinition = JsonConvert.DeserializeObject<TableDefinition>(value);
            }
        }

        private TableDefinition _TableDefinition { get; set; }

        public TableDefinition TableDefinition
        {
            get { return _TableDefinition; }
            set { _TableDefinition = value; }
        }

        public ProcessDataDefinition()
        {
            // Both lines set the same backing property, so the second instance replaces the first.
            this.TableDefinition = new TableDefinition();
            this._TableDefinition = new TableDefinition();
            this.ProcessOnDataReceived = false;
            this.Name = "";
            this.ProcessDataType = "";
        }

        public bool ProcessOnDataReceived { get; set; }
     
    }
}
