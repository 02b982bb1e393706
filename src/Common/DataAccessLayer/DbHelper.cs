/*
 * Converts null to DBNull.Value so it can be passed as a SQL parameter value; values that are not
 * null are returned unchanged.
 */
using System;
using System.Data.SqlClient;
using System.Dynamic;

namespace MessageManagerDataSource.Common.DataAccessLayer
{
    public static class DbHelper
    {
        public static Object AsNullable(Int64? v)
        {
            return v == null ? (Object)DBNull.Value : v;
        }

        public static Object AsNullable(Object v)
        {
            return v == null ? (Object)DBNull.Value : v;
        }
    }
}
