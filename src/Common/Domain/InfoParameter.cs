/*
 * Pairs a Name with a Value, both plain strings without validation.
 */
namespace MessageManagerDataSource.Common.Domain {
    public class InfoParameter {

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
