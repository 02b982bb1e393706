/*
 * Runs the static SqlCommandFactory helpers (DataSet, scalar, command and stored procedure calls,
 * with and without a transaction) and the generic SqlCommandFactory<T>, which maps result rows
 * onto properties and writes entities by Id. Each test uses one MySqlConnection, and xUnit builds
 * a new instance for each test, so the constructor and Dispose wrap every test. The tests show
 * that the helpers open a closed connection themselves and leave it open afterwards.
 * BeginTransaction on _db works only because an earlier helper call in the same test opened it.
 * Bracketed names such as [mm_entity] rely on the server's MSSQL mode.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using ELBELIA.Common.DataAccessLayer;
using MessageManagerDataSource.Common.DataAccessLayer;
using MySqlConnector;
using Xunit;

namespace MessageManagerDataSource.Tests
{
    /// <summary>
    /// The SQL helpers against the MariaDB server that scripts/test.sh starts (sql_mode MSSQL), on a
    /// table and two procedures of the tests' own, made before each test and dropped after it.
    /// </summary>
    public class SqlTests : IDisposable
    {
        /// <summary>
        /// Nullable Id and Amount let "not set" be told apart from a value: a null Id is refused,
        /// and null properties are left out of an update.
        /// </summary>
        public class Entity
        {
            public int? Id { get; set; }
            public string Name { get; set; }
            public decimal? Amount { get; set; }
        }

        /// <summary>
        /// Names in capitals, so the mapping must match columns to properties ignoring case. The
        /// initial AMOUNT of 7 shows that a NULL column leaves the property as it is: row 2 maps to
        /// 7.
        /// </summary>
        public class Shouting
        {
            public int ID { get; set; }
            public string NAME { get; set; }
            public decimal? AMOUNT { get; set; } = 7m;
        }

        /// <summary>
        /// Name is an int here, but the column is VARCHAR, so mapping it is a type mismatch.
        /// </summary>
        public class Mismatch
        {
            public int Id { get; set; }
            public int Name { get; set; }
        }

        /// <summary>
        /// A type with no Id property can't be looked up by Id; EntityExists refuses it.
        /// </summary>
        public class NoId
        {
            public string Name { get; set; }
        }

        private readonly MySqlConnection _db = Connection();

        private static MySqlConnection Connection()
        {
            return new MySqlConnection("Server=127.0.0.1;User ID=messagemanager;Password=messagemanager;Database=messagemanager_test");
        }

        /// <summary>
        /// Row 2 gets an explicit NULL Amount, not the column default of 5. Closing at the end
        /// means each test's first call has to open the connection again.
        /// </summary>
        public SqlTests()
        {
            SqlCommandFactory.ExecuteCommand(_db, "DROP TABLE IF EXISTS mm_entity");
            SqlCommandFactory.ExecuteCommand(_db, "CREATE TABLE mm_entity (Id INT PRIMARY KEY, Name VARCHAR(50) NULL, Amount DECIMAL(10,2) NULL DEFAULT 5)");
            SqlCommandFactory.ExecuteCommand(_db, "DROP PROCEDURE IF EXISTS mm_list");
            SqlCommandFactory.ExecuteCommand(_db, "CREATE PROCEDURE mm_list(IN minId INT) SELECT Id, Name, Amount FROM mm_entity WHERE Id >= minId ORDER BY Id");
            SqlCommandFactory.ExecuteCommand(_db, "DROP PROCEDURE IF EXISTS mm_rename");
            SqlCommandFactory.ExecuteCommand(_db, "CREATE PROCEDURE mm_rename(IN newName VARCHAR(50)) UPDATE mm_entity SET Name = newName");
            SqlCommandFactory.ExecuteCommand(_db, "INSERT INTO [mm_entity] (Id, Name, Amount) VALUES (1, 'one', 1.5), (2, 'two', NULL)");
            _db.Close();
        }

        /// <summary>
        /// Runs after every test. The procedures and table are dropped so the next test's
        /// constructor starts clean.
        /// </summary>
        public void Dispose()
        {
            SqlCommandFactory.ExecuteCommand(_db, "DROP PROCEDURE mm_rename");
            SqlCommandFactory.ExecuteCommand(_db, "DROP PROCEDURE mm_list");
            SqlCommandFactory.ExecuteCommand(_db, "DROP TABLE mm_entity");
            _db.Dispose();
        }

        /// <summary>
        /// Text queries use "@" names and procedures use the bare names of their IN parameters
        /// (minId, newName).
        /// </summary>
        private static DbParameter P(string name, object value)
        {
            return new MySqlParameter(name, value);
        }

        [Fact]
        public void QueriesAndProceduresFillDataSetsOnOneConnection()
        {
            DataTable table = SqlCommandFactory.GetDataSetCommand(_db, "SELECT [Id], [Name] FROM [mm_entity] WHERE Id >= @Id ORDER BY Id", P("@Id", 1)).Tables[0];
            Assert.Equal(new[] { "Id", "Name" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // ItemArray of the two rows, flattened in order: 1, "one", 2, "two".
            Assert.Equal(new object[] { 1, "one", 2, "two" }, table.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));

            DataTable stored = SqlCommandFactory.GetDataSetStoredCommand(_db, "mm_list", P("minId", 2)).Tables[0];
            Assert.Equal("two", stored.Rows.Cast<DataRow>().Single()["Name"]);
            // mm_list with minId 2 returns only row 2, whose NULL Amount comes back as
            // DBNull.Value.
            Assert.Equal(DBNull.Value, stored.Rows[0]["Amount"]);

            // Two result columns both named Id are refused with DuplicateNameException.
            Assert.Throws<DuplicateNameException>(() => SqlCommandFactory.GetDataSetCommand(_db, "SELECT Id, Name AS Id FROM mm_entity"));
            // COUNT(*) is converted with Convert.ToInt64, so the check holds whatever integer type
            // the server returns.
            Assert.Equal(2L, Convert.ToInt64(SqlCommandFactory.ExecuteScalerCommand(_db, "SELECT COUNT(*) FROM mm_entity")));
        }

        [Fact]
        public void CommandsRunWithAndWithoutTransactions()
        {
            Assert.Equal(1, SqlCommandFactory.ExecuteCommand(_db, "INSERT INTO mm_entity (Id, Name) VALUES (@Id, @Name)", P("@Id", 3), P("@Name", "three")));
            Assert.Equal(3L, Convert.ToInt64(SqlCommandFactory.ExecuteScalerCommand(_db, "SELECT COUNT(*) FROM [mm_entity]")));

            using (DbTransaction tx = _db.BeginTransaction())
            {
                Assert.Equal(1, SqlCommandFactory.ExecuteCommand(_db, tx, "INSERT INTO mm_entity (Id) VALUES (@Id)", P("@Id", 4)));
                Assert.Equal(4L, Convert.ToInt64(SqlCommandFactory.ExecuteScalerCommand(_db, tx, "SELECT COUNT(*) FROM mm_entity")));
                // mm_rename updates every row, and inside the transaction there are four,
                // including the uncommitted row 4.
                Assert.Equal(4, SqlCommandFactory.ExecuteStoredCommand(_db, tx, "mm_rename", new[] { P("newName", "tx") }));
                // The rollback undoes the insert and the rename, so row 4 is gone and row 1 keeps
                // "one"; a scalar query with no row returns null.
                tx.Rollback();
            }
            Assert.Null(SqlCommandFactory.ExecuteScalerCommand(_db, "SELECT Id FROM mm_entity WHERE Id = 4"));
            Assert.Equal("one", SqlCommandFactory.ExecuteScalerCommand(_db, "SELECT Name FROM mm_entity WHERE Id = 1"));

            // Closed on purpose: ExecuteStoredCommand must reopen the connection and, with no
            // transaction, commits the rename of all three rows.
            _db.Close();
            Assert.Equal(3, SqlCommandFactory.ExecuteStoredCommand(_db, "mm_rename", new[] { P("newName", "all") }));
            Assert.Equal("all", SqlCommandFactory.ExecuteScalerCommand(_db, "SELECT Name FROM mm_entity WHERE Id = 3"));
        }

        [Fact]
        public void RowsMapOntoPropertiesByNameInAnyCase()
        {
            var rows = SqlCommandFactory<Shouting>.ExecuteQuery(_db, false, "SELECT Id, Name, Amount FROM mm_entity ORDER BY Id");
            Assert.Equal(new[] { 1, 2 }, rows.Select(r => r.ID));
            Assert.Equal(new[] { "one", "two" }, rows.Select(r => r.NAME));
            Assert.Equal(new decimal?[] { 1.5m, 7m }, rows.Select(r => r.AMOUNT));

            var stored = SqlCommandFactory<Entity>.ExecuteStoredQuery(_db, false, "mm_list", P("minId", 2));
            Assert.Equal("two", stored.Single().Name);

            // Both helpers return the number of affected rows, 2 for the two rows.
            Assert.Equal(2, SqlCommandFactory<Entity>.ExecuteQueryCommand(_db, false, "UPDATE mm_entity SET Amount = 9"));
            Assert.Equal(2, SqlCommandFactory<Entity>.ExecuteStoredCommand(_db, false, "mm_rename", P("newName", "x")));
            using (DbTransaction tx = _db.BeginTransaction())
            {
                // Reads inside an open transaction see the committed changes. The query leaves out
                // Id, so that property stays unset.
                var inTx = SqlCommandFactory<Entity>.ExecuteQuery(_db, tx, false, "SELECT Name, Amount FROM mm_entity");
                Assert.Equal(new decimal?[] { 9m, 9m }, inTx.Select(e => e.Amount));
                Assert.Equal(new[] { "x", "x" }, inTx.Select(e => e.Name));
            }
        }

        [Fact]
        public void TypeMismatchesAreSkippedOnlyWhenAskedTo()
        {
            // With true, the mismatched Name is skipped and stays 0, while Id is still mapped.
            var rows = SqlCommandFactory<Mismatch>.ExecuteQuery(_db, true, "SELECT Id, Name FROM mm_entity ORDER BY Id");
            Assert.Equal(new[] { 1, 2 }, rows.Select(r => r.Id));
            Assert.All(rows, r => Assert.Equal(0, r.Name));

            // With false, the same mismatch throws an ArgumentException or a subclass of it; here
            // it is run on a connection of its own.
            using (MySqlConnection other = Connection())
                Assert.ThrowsAny<ArgumentException>(() => SqlCommandFactory<Mismatch>.ExecuteQuery(other, false, "SELECT Id, Name FROM mm_entity"));
        }

        [Fact]
        public void EntitiesAreInsertedUpdatedAndFoundById()
        {
            Assert.True(SqlCommandFactory<Entity>.EntityExists(_db, new Entity { Id = 1 }, "mm_entity"));
            Assert.False(SqlCommandFactory<Entity>.EntityExists(_db, new Entity { Id = 9 }, "mm_entity"));

            SqlCommandFactory<Entity>.InsertEntity(_db, new Entity { Id = 9, Name = "nine" }, "mm_entity");
            // An update with only Id and Amount set changes Amount alone, and the Name from the
            // insert stays.
            SqlCommandFactory<Entity>.UpdateEntity(_db, new Entity { Id = 9, Amount = 2.25m }, "mm_entity");

            Entity saved = SqlCommandFactory<Entity>.ExecuteQuery(_db, false, "SELECT * FROM mm_entity WHERE Id = 9").Single();
            Assert.Equal("nine", saved.Name);
            Assert.Equal(2.25m, saved.Amount);
            // Row 1 is unchanged, so the update touched only the row with Id 9.
            Assert.Equal("one", SqlCommandFactory.ExecuteScalerCommand(_db, "SELECT Name FROM mm_entity WHERE Id = 1"));
            // AsNullable turns a null, typed or untyped, into DBNull.Value and passes a value
            // through unchanged.
            Assert.Equal(DBNull.Value, DbHelper.AsNullable((long?)null));
            Assert.Equal(DBNull.Value, DbHelper.AsNullable((object)null));
            Assert.Equal(5L, DbHelper.AsNullable((long?)5));
        }

        [Fact]
        public void EntitiesWithoutIdOrValuesAreRefused()
        {
            // Insert and update without an Id, and an update with an Id but no other value, each
            // throw DataMisalignedException.
            Assert.Throws<DataMisalignedException>(() => SqlCommandFactory<Entity>.InsertEntity(_db, new Entity { Name = "no id" }, "mm_entity"));
            Assert.Throws<DataMisalignedException>(() => SqlCommandFactory<Entity>.UpdateEntity(_db, new Entity { Name = "no id" }, "mm_entity"));
            Assert.Throws<DataMisalignedException>(() => SqlCommandFactory<Entity>.UpdateEntity(_db, new Entity { Id = 1 }, "mm_entity"));
            Assert.Throws<DataMisalignedException>(() => SqlCommandFactory<NoId>.EntityExists(_db, new NoId(), "mm_entity"));
            // Still two rows, so none of the refused calls wrote anything.
            Assert.Equal(2L, Convert.ToInt64(SqlCommandFactory.ExecuteScalerCommand(_db, "SELECT COUNT(*) FROM mm_entity")));
        }
    }
}
