/*
 * Declares the option sets for parsing: row type, array handling method and field value type. The
 * first member of each one is the default value, 0.
 */
using MessageManagerDataSource.Common.Collections.Threaded;
using System;

namespace MessageManagerDataSource.Common.Domain
{
    public enum RowTypeEnum
    {
        SingleRow,
        Index,
        Object
    }

    public enum ArrayMethodEnum
    {
        None,
        Csv,
        ExtractElement,
        Index,
    }

    public enum FieldTypeEnum
    {
        Double,
        Integer,
        String
    }

}
