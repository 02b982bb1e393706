/*
 * Describes one table column, with property names that mirror INFORMATION_SCHEMA.COLUMNS;
 * IS_NULLABLE is held as a bool.
 */
namespace MessageManagerDataSource.Common.Domain
{
    public class SqlField
    {
        public long ORDINAL_POSITION { get; set; }
        public string COLUMN_NAME { get; set; }
        public string DATA_TYPE { get; set; }
        public long CHARACTER_MAXIMUM_LENGTH { get; set; }
        public bool IS_NULLABLE { get; set; }
    }
}
