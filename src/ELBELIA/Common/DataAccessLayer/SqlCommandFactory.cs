/*
 * Runs ADO.NET commands on a DbConnection supplied by the caller, opening it first when it is
 * closed and never closing it. The non-generic class runs text or stored-procedure commands with
 * optional parameters and an optional transaction. It returns a scalar, an affected-row count, or
 * a DataSet built by copying a reader into one DataTable. The generic class maps query rows onto
 * new T instances by matching column names to property names. It also generates INSERT, UPDATE and
 * existence-check SQL from T's public properties and binds the values as parameters.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Diagnostics;
using System.Text;

namespace ELBELIA.Common.DataAccessLayer
{
    public static class SqlCommandFactory
    {
        /// <summary>
        /// Maps a C# null to DBNull.Value, the marker ADO.NET uses to send SQL NULL; any other
        /// value passes through unchanged.
        /// </summary>
        public static object UseNullValue(object o)
        {
            if (o == null)
            {
                return DBNull.Value;
            }
            else return o;
        }

        public static DataSet GetDataSetCommand(DbConnection ctx, string sqlQuery, params DbParameter[] sqlParams)
        {
            CheckConnection(ctx);
            DbCommand cmd = ctx.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sqlQuery;
            // Passing null explicitly for the params array skips this loop, so the command runs
            // with no parameters.
            if (sqlParams != null)
            {
                foreach (DbParameter p in sqlParams)
                    cmd.Parameters.Add(p);
            }
            // The DataSet is fully loaded before this returns, so it stays usable without the
            // connection.
            return ExecuteDisconnectedReader(cmd);
        }

        public static object ExecuteScalerCommand(DbConnection ctx, DbTransaction tx, string sqlCmd, params DbParameter[] sqlParams)
        {
            CheckConnection(ctx);
            DbCommand cmd = ctx.CreateCommand();
            cmd.CommandText = sqlCmd;
            cmd.CommandType = CommandType.Text;
            // Assigning tx enlists the command in the caller's transaction, and tx has to come
            // from this same connection.
            cmd.Transaction = tx;
            if (sqlParams != null)
            {
                foreach (DbParameter p in sqlParams)
                    cmd.Parameters.Add(p);
            }
            // ExecuteScalar returns the first column of the first row. It returns null when there
            // are no rows, and DBNull.Value when that cell is SQL NULL.
            return cmd.ExecuteScalar();
        }

        public static object ExecuteScalerCommand(DbConnection ctx, string sqlCmd, params DbParameter[] sqlParams)
        {
            CheckConnection(ctx);
            DbCommand cmd = ctx.CreateCommand();
            cmd.CommandText = sqlCmd;
            cmd.CommandType = CommandType.Text;
            if (sqlParams != null)
            {
                foreach (DbParameter p in sqlParams)
                    cmd.Parameters.Add(p);
            }
            return cmd.ExecuteScalar();
        }

        public static int ExecuteCommand(DbConnection ctx, DbTransaction tx, string sqlCmd, params DbParameter[] sqlParams)
        {
            CheckConnection(ctx);
            DbCommand cmd = ctx.CreateCommand();
            cmd.CommandText = sqlCmd;
            cmd.CommandType = CommandType.Text;
            cmd.Transaction = tx;
            if (sqlParams != null)
            {
                foreach (DbParameter p in sqlParams)
                    cmd.Parameters.Add(p);
            }
            // Returns the number of affected rows as reported by the provider.
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The object result is the boxed int row count from ExecuteNonQuery, not the procedure's
        /// return value. Return and output values are read from the passed parameters after the
        /// call.
        /// </summary>
        public static object ExecuteStoredCommand(DbConnection ctx, string storedProcName, DbParameter[] sqlParams)
        {
            CheckConnection(ctx);
            DbCommand cmd = ctx.CreateCommand();
            cmd.CommandText = storedProcName;
            cmd.CommandType = CommandType.StoredProcedure;
            if (sqlParams != null)
            {
                cmd.Parameters.Clear();
                foreach (DbParameter p in sqlParams)
                    cmd.Parameters.Add(p);
            }
            return cmd.ExecuteNonQuery();
        }

        public static object ExecuteStoredCommand(DbConnection ctx, DbTransaction tx, string storedProcName, DbParameter[] sqlParams)
        {
            CheckConnection(ctx);
            DbCommand cmd = ctx.CreateCommand();
            cmd.CommandText = storedProcName;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Transaction = tx;
            if (sqlParams != null)
            {
                cmd.Parameters.Clear();
                foreach (DbParameter p in sqlParams)
                    cmd.Parameters.Add(p);
            }
            return cmd.ExecuteNonQuery();
        }

        public static int ExecuteCommand(DbConnection ctx, string sqlCmd, params DbParameter[] sqlParams)
        {
            CheckConnection(ctx);
            DbCommand cmd = ctx.CreateCommand();
            cmd.CommandText = sqlCmd;
            cmd.CommandType = CommandType.Text;
            if (sqlParams != null)
            {
                foreach (DbParameter p in sqlParams)
                    cmd.Parameters.Add(p);
            }
            return cmd.ExecuteNonQuery();
        }

        private static void CheckConnection(DbConnection ctx)
        {
            // Only the Closed state triggers Open; other states pass through. The connection is
            // not closed here, so the caller owns its lifetime.
            if (ctx.State == ConnectionState.Closed)
                ctx.Open();
        }

        /// <summary>
        /// Copies the reader into a DataTable so the result no longer needs the connection. Column
        /// names and types come from the reader's schema: for example, a query returning Id int and
        /// Name nvarchar yields the columns Id (Int32) and Name (String). Only the first result set
        /// is read.
        /// </summary>
        private static DataSet ExecuteDisconnectedReader(DbCommand cmd)
        {
            DbDataReader results = cmd.ExecuteReader();
            DataTable dataTable = new DataTable();
            // The reader is closed even when loading throws, so the connection can run the next
            // command.
            try
            {
                int schemaRowCount = results.FieldCount;
                for (int i = 0; i < schemaRowCount; i++)
                {
                    // If two result columns share a name, for example two Id columns from a join,
                    // Columns.Add throws DuplicateNameException.
                    dataTable.Columns.Add(results.GetName(i), results.GetFieldType(i));
                }

                // BeginLoadData suspends notifications, index maintenance and constraint checks
                // while the rows load, and EndLoadData turns them back on.
                dataTable.BeginLoadData();
                // One values array is reused for every row. LoadDataRow copies the values into the
                // new row, so overwriting the array on the next Read leaves earlier rows
                // unchanged.
                object[] values = new object[schemaRowCount];
                while (results.Read())
                {
                    results.GetValues(values);
                    // The table has no primary key, so LoadDataRow always adds a new row, and
                    // passing true accepts changes so each row's state is Unchanged.
                    dataTable.LoadDataRow(values, true);
                }
                dataTable.EndLoadData();
            }
            finally
            {
                results.Close();
            }
            // The DataSet always holds exactly one table, which may have zero rows.
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(dataTable);
            return dataSet;
        }

        /// <summary>
        /// Works like GetDataSetCommand, except that sqlQuery names a stored procedure instead of
        /// holding SQL text.
        /// </summary>
        public static DataSet GetDataSetStoredCommand(DbConnection ctx, string sqlQuery, params DbParameter[] sqlParams)
        {
            CheckConnection(ctx);
            DbCommand cmd = ctx.CreateCommand();
            cmd.CommandText = sqlQuery;
            cmd.CommandType = CommandType.StoredProcedure;
            if (sqlParams != null)
            {
                foreach (DbParameter p in sqlParams)
                    cmd.Parameters.Add(p);
            }
            return ExecuteDisconnectedReader(cmd);
        }
    }

    /// <summary>
    /// Maps between the public properties of T and table columns by name. The new() constraint lets
    /// the methods create instances both for reading property lists and for building one object per
    /// result row.
    /// </summary>
    public static class SqlCommandFactory<T>
         where T : new()
    {
        public static int ExecuteStoredCommand(DbConnection ctx, bool ignoreTypeMismatches, string sqlQuery, params DbParameter[] sqlparams)
        {
            CheckConnection(ctx);

            DbCommand cmd = ctx.CreateCommand();
            cmd.CommandText = sqlQuery;
            cmd.CommandType = CommandType.StoredProcedure;
            if (sqlparams != null)
            {
                foreach (DbParameter p in sqlparams)
                    cmd.Parameters.Add(p);
            }

            return cmd.ExecuteNonQuery();
        }

        public static int ExecuteQueryCommand(DbConnection ctx, bool ignoreTypeMismatches, string sqlQuery, params DbParameter[] sqlparams)
        {
            CheckConnection(ctx);


            DbCommand cmd = ctx.CreateCommand();
            cmd.CommandText = sqlQuery;
            cmd.CommandType = CommandType.Text;
            if (sqlparams != null)
            {
                foreach (DbParameter p in sqlparams)
                    cmd.Parameters.Add(p);
            }

            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs the stored procedure and hands the command to ExecuteCommand, which maps each row
        /// to a new T.
        /// </summary>
        public static List<T> ExecuteStoredQuery(DbConnection ctx, bool ignoreTypeMismatches, string sqlQuery, params DbParameter[] sqlparams)
        {
            CheckConnection(ctx);

            DbCommand cmd = ctx.CreateCommand();
            cmd.CommandText = sqlQuery;
            cmd.CommandType = CommandType.StoredProcedure;
            if (sqlparams != null)
            {
                foreach (DbParameter p in sqlparams)
                    cmd.Parameters.Add(p);
            }

            return ExecuteCommand(ignoreTypeMismatches, cmd);
        }

        public static bool EntityExists(DbConnection ctx, T entity, string tableName)
        {
            CheckConnection(ctx);

            // Properties are read from a new T, so the runtime type of entity is not consulted,
            // and a subclass's extra properties are ignored.
            T t = new T();
            PropertyInfo[] props = t.GetType().GetProperties();

            // This match is exact and case-sensitive ("Id"), whereas InsertEntity and UpdateEntity
            // accept any casing of the key name.
            PropertyInfo prop = props.SingleOrDefault(a => a.Name == "Id");
            if (prop == null)
                throw new DataMisalignedException("No [Id] property as a primary key...cannot insert");

            // The table name is inserted as text inside brackets, and only the Id value is passed
            // as a parameter.
            string cmd = string.Format(@"SELECT Id FROM [{0}] WHERE Id = @Id", tableName);

            var sqlCmd = ctx.CreateCommand();
            sqlCmd.CommandText = cmd;
            sqlCmd.CommandType = CommandType.Text;

            DbParameter parm = sqlCmd.CreateParameter();
            parm.ParameterName = "Id";
            // A null Id is sent as DBNull, and because Id = NULL matches no row under standard
            // NULL comparison, the method then returns false.
            parm.Value = prop.GetValue(entity, null) ?? DBNull.Value;
            sqlCmd.Parameters.Add(parm);

            // Any returned row means the key exists, and using disposes the reader on both return
            // paths.
            using (var dr = sqlCmd.ExecuteReader())
            {
                if (dr.Read())
                    return true;
                else
                    return false;
            }
        }

        public static void InsertEntity(DbConnection ctx, T entity, string tableName)
        {
            StringBuilder values = new StringBuilder();
            StringBuilder parms = new StringBuilder();
            bool havePrimaryKey = false;

            CheckConnection(ctx);

            T t = new T();
            PropertyInfo[] props = t.GetType().GetProperties();
            Dictionary<string, object> plist = new Dictionary<string, object>();

            foreach (var prop in props)
            {
                // IsVirtual is also true for a getter that implements an interface member, so such
                // properties are skipped as well.
                if (prop.GetGetMethod().IsVirtual)        // Hasn't already been saved...cannot guarantee relationship
                {
                    continue;
                }

                // Leaving a null property out of the column list lets the table's column default
                // apply instead of NULL.
                if (prop.GetValue(entity, null) == null)      // destroys default values
                {
                    continue;
                }

                // The Id check ignores case, so ID or id also counts, and the key is inserted like
                // any other column.
                if (prop.Name.Equals("Id", StringComparison.OrdinalIgnoreCase))
                {
                    havePrimaryKey = true;
                }

                if (values.Length > 0) values.Append(", ");
                if (parms.Length > 0) parms.Append(", ");
                parms.Append(prop.Name);
                values.AppendFormat(@"@{0}", prop.Name);
                plist[prop.Name] = prop.GetValue(entity, null);
            }

            // If every property was skipped, the column and value lists are empty, and the key
            // check below throws before anything runs.
            string cmd = string.Format(@"INSERT INTO [{0}] ({1}) VALUES ({2})", tableName, parms, values);

            // A null or virtual Id never reaches the flag above, so it also fails this check.
            if (!havePrimaryKey)
                throw new DataMisalignedException("No [Id] property as a primary key...cannot update");

            var sqlCmd = ctx.CreateCommand();
            sqlCmd.CommandText = cmd;
            sqlCmd.CommandType = CommandType.Text;

            foreach (var prop in plist)
            {
                DbParameter parm = sqlCmd.CreateParameter();
                parm.ParameterName = prop.Key;
                parm.Value = prop.Value;
                sqlCmd.Parameters.Add(parm);
            }

            sqlCmd.ExecuteNonQuery();
        }

        public static void UpdateEntity(DbConnection ctx, T entity, string tableName)
        {
            CheckConnection(ctx);

            T t = new T();
            string updateValues = "";
            string primaryKey = "";
            object primaryKeyValue = null;
            PropertyInfo[] props = t.GetType().GetProperties();
            Dictionary<string, object> plist = new Dictionary<string, object>();

            foreach (var prop in props)
            {
                if (prop.GetGetMethod().IsVirtual)        // Hasn't already been saved...cannot guarantee relationship
                {
                    continue;
                }
                
                if (prop.GetValue(entity, null) == null)      // destroys default values
                {
                    continue;
                }

                if (prop.Name.Equals("Id", StringComparison.OrdinalIgnoreCase))
                {
                    // The key is kept out of the SET list and used only in the WHERE clause, and
                    // its value is saved for the separate key parameter added after the loop.
                    primaryKey = @"WHERE [Id] = @Id";
                    primaryKeyValue = prop.GetValue(entity, null);
                    continue;
                }

                if (updateValues.Length > 0)
                    updateValues += ", ";

                plist[prop.Name] = prop.GetValue(entity, null);
                updateValues += string.Format(@"[{0}] = @{0}", prop.Name);
            }

            // A null or virtual Id leaves primaryKey empty and ends up here.
            if (string.IsNullOrEmpty(primaryKey))
                throw new DataMisalignedException("No [Id] property as a primary key...cannot update");

            // An entity whose only non-null property is Id would produce an empty SET list, so it
            // is rejected.
            if (plist.Count == 0)
                throw new DataMisalignedException("No updatable properties");

            string cmd = string.Format(@"UPDATE [{0}] SET {1} {2}", tableName, updateValues, primaryKey);
            // Only the SQL text with its placeholders goes to the Trace listeners; parameter
            // values are not included.
            Trace.WriteLine(cmd);

            var sqlCmd = ctx.CreateCommand();
            sqlCmd.CommandText = cmd;
            sqlCmd.CommandType = CommandType.Text;

            foreach (var prop in plist)
            {
                DbParameter parm = sqlCmd.CreateParameter();
                parm.ParameterName = prop.Key;
                parm.Value = prop.Value;
                sqlCmd.Parameters.Add(parm);
            }

            // The key parameter is added last, named Id to match @Id in the WHERE clause. plist
            // never contains Id, so the name is not added twice.
            DbParameter keyParm = sqlCmd.CreateParameter();
            keyParm.ParameterName = "Id";
            keyParm.Value = primaryKeyValue;
            sqlCmd.Parameters.Add(keyParm);

            sqlCmd.ExecuteNonQuery();
        }

        public static List<T> ExecuteQuery(DbConnection ctx, bool ignoreTypeMismatches, string sqlQuery, params DbParameter[] sqlparams)
        {
            CheckConnection(ctx);

            DbCommand cmd = ctx.CreateCommand();
            cmd.CommandText = sqlQuery;
            cmd.CommandType = CommandType.Text;
            if (sqlparams != null)
            {
                foreach (DbParameter p in sqlparams)
                    cmd.Parameters.Add(p);
            }

            return ExecuteCommand(ignoreTypeMismatches, cmd);
        }

        /// <summary>
        /// Works like the overload above, and also enlists the command in the caller's transaction,
        /// which has to belong to ctx.
        /// </summary>
        public static List<T> ExecuteQuery(DbConnection ctx, DbTransaction tx, bool ignoreTypeMismatches, string sqlQuery, params DbParameter[] sqlparams)
        {
            CheckConnection(ctx);

            DbCommand cmd = ctx.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = sqlQuery;
            cmd.CommandType = CommandType.Text;

            if (sqlparams != null)
            {
                foreach (DbParameter p in sqlparams)
                    cmd.Parameters.Add(p);
            }

            return ExecuteCommand(ignoreTypeMismatches, cmd);
        }

        private static void CheckConnection(DbConnection ctx)
        {
            if (ctx.State == ConnectionState.Closed)
                ctx.Open();
        }

        /// <summary>
        /// Maps every row to a new T by matching column names to property names without regard to
        /// case, and skips unmatched columns and properties on either side. For example, the
        /// columns ID and NAME fill the properties Id and Name.
        /// </summary>
        private static List<T> ExecuteCommand(bool ignoreTypeMismatches, DbCommand cmd)
        {
            // This first instance only supplies the property list and is replaced before any row
            // is mapped.
            var results = new T();

            PropertyInfo[] properties = results.GetType().GetProperties();
            DbDataReader rdr = cmd.ExecuteReader();

            List<T> records = new List<T> { };

            // The reader is closed even when mapping throws, such as from SetValue in strict mode,
            // so the connection can run the next command.
            try
            {
                var columnOrdinals = new Dictionary<string, int>();
                for (int i = 0; i < rdr.FieldCount; i++)
                {
                    // Two result columns whose names differ only in case, or repeat exactly, make
                    // Add throw ArgumentException.
                    columnOrdinals.Add(rdr.GetName(i).ToLower(), i);
                }

                var columnsAndKeys = new Dictionary<int, PropertyInfo>();
                foreach (var prop in properties)
                {
                    if (columnOrdinals.ContainsKey(prop.Name.ToLower()))
                    {
                        // Two properties whose names differ only in case resolve to the same
                        // ordinal, and Add then throws.
                        columnsAndKeys.Add(columnOrdinals[prop.Name.ToLower()], prop);
                    }
                }

                while (rdr.Read())
                {
                    results = new T();
                    foreach (var colAndKey in columnsAndKeys)
                    {
                        // A NULL cell leaves the property as new T() set it, either its type
                        // default or its initializer value.
                        if (rdr.IsDBNull(colAndKey.Key))
                        {
                        }
                        else if (ignoreTypeMismatches)
                        {
                            // In lenient mode a failed assignment, such as a bigint column into an
                            // int property, is traced and the property keeps its initial value.
                            // The row is still added.
                            try
                            {
                                colAndKey.Value.SetValue(results, rdr[colAndKey.Key], null);
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine(string.Format("SetValue: {0} {1}", ex.Source, ex.Message));
                            }
                        }
                        else
                        {
                            // In strict mode the column's CLR type has to be assignable to the
                            // property, so a decimal column mapped to a double property throws and
                            // ends the whole call without returning any records.
                            colAndKey.Value.SetValue(results, rdr[colAndKey.Key], null);
                        }
                    }

                    records.Add(results);
                }
            }
            finally
            {
                rdr.Close();
            }

            // An empty result yields an empty list, never null.
            return records;
        }
    }
}
