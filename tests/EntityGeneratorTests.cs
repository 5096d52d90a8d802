/*
 * Runs the entity custom tool through its Generate entry point on small SQL scripts and checks the
 * generated C# text. Each test passes a script to the private Generate helper, which writes it to
 * a unique temp file, decodes the returned bytes and deletes the file even when generation throws.
 * The tests then inspect the text with substring or regex matches, and FieldType pulls out one
 * field's type by its lower-cased column name. They cover naming, type mapping, nullability,
 * insensitivity to comments and defaults, and the errors raised for bad scripts.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Generator;
using Xunit;

namespace Tests
{
    public class EntityGeneratorTests
    {
        /// <summary>
        /// Writes the script to a temp file and runs the custom tool on it as the host does.
        /// </summary>
        private static string Generate(string sql)
        {
            // The "N" format gives 32 hex digits with no dashes, and a fresh GUID keeps tests from
            // sharing a file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(path, sql);
            try
            {
                // "Shop.Entities" is the namespace that the first test expects to find in the
                // output.
                return Encoding.Default.GetString(new EntityGenerator().Generate(path, sql, "Shop.Entities"));
            }
            finally
            {
                // This runs when Generate throws too, so the failure cases leave no temp file
                // behind.
                File.Delete(path);
            }
        }

        /// <summary>
        /// The type of the field generated for a column, as written in the output.
        /// </summary>
        private static string FieldType(string code, string column)
        {
            // For column "f" this matches "private System.Nullable<int> _f;" and returns the type.
            // With no match the returned text is empty, so a missing field fails the equality
            // check instead of throwing.
            return Regex.Match(code, @"private (\S+) _" + column.ToLower() + ";").Groups[1].Value;
        }

        [Fact]
        public void EachTableBecomesAClassInTheNamespace()
        {
            string code = Generate(
                "CREATE TABLE dbo.customer (customer_id INTEGER, full_name VARCHAR(40));\n" +
                "create table ORDERS (ORDER_ID INTEGER);\n");

            Assert.Contains("namespace Shop.Entities {", code);
            Assert.Contains("public class Customer {", code);
            Assert.Contains("public class ORDERS {", code);
            // Fields keep the lower-cased column name with an underscore prefix, in column order.
            Assert.Matches(@"_customer_id;\s+private string _full_name;", code);
            // Properties capitalize each underscore-separated part, so customer_id becomes
            // Customer_Id. The class from dbo.customer is Customer, and upper-case names such as
            // ORDERS stay as written.
            Assert.Matches(@"Customer_Id \{(.|\n)*Full_Name \{", code);
            Assert.Contains("public System.Nullable<int> ORDER_ID {", code);
            // For orders.sql the host would write orders.sql.cs beside the script.
            Assert.Equal(".sql.cs", new EntityGenerator().GetDefaultExtension());
        }

        [Fact]
        public void ColumnTypesMapToClrTypes()
        {
            string code = Generate(
                "CREATE TABLE t (a CHAR, b CHAR(1), c CHAR(10), d VARCHAR(5), e NCHAR(3), f INTEGER,\n" +
                "g SMALLINT, h DECIMAL(10,2), i NUMERIC, j REAL, k DOUBLE, l DOUBLE PRECISION, m DATE,\n" +
                "n TIME, o TIMESTAMP, p INT, q BOOLEAN, r CHARACTER(5), s CHAR VARYING(10),\n" +
                "u NATIONAL CHARACTER(5), v NVARCHAR(20), w DEC(5,2), x FLOAT, y FLOAT(53));");

            // CHAR with no length or a length of one maps to char, and longer character types map
            // to string. String stays unwrapped, while every other mapped type is System.Nullable
            // because these columns allow null.
            string[][] expected =
            {
                new[] { "a", "System.Nullable<char>" }, new[] { "b", "System.Nullable<char>" },
                new[] { "c", "string" }, new[] { "d", "string" }, new[] { "e", "string" },
                new[] { "f", "System.Nullable<int>" }, new[] { "g", "System.Nullable<short>" },
                new[] { "h", "System.Nullable<decimal>" }, new[] { "i", "System.Nullable<decimal>" },
                new[] { "j", "System.Nullable<float>" }, new[] { "k", "System.Nullable<double>" },
                new[] { "l", "System.Nullable<double>" }, new[] { "m", "System.Nullable<System.DateTime>" },
                new[] { "n", "System.Nullable<System.DateTime>" }, new[] { "o", "System.Nullable<System.DateTime>" },
                new[] { "p", "System.Nullable<int>" }, new[] { "q", "System.Nullable<bool>" },
                new[] { "r", "string" }, new[] { "s", "string" }, new[] { "u", "string" }, new[] { "v", "string" },
                new[] { "w", "System.Nullable<decimal>" }, new[] { "x", "System.Nullable<double>" },
                new[] { "y", "System.Nullable<double>" },
            };
            foreach (string[] column in expected)
            {
                Assert.Equal(column[1], FieldType(code, column[0]));
            }
        }

        [Fact]
        public void NotNullAndPrimaryKeysMakeColumnsNonNullable()
        {
            string code = Generate(
                "CREATE TABLE a (n INTEGER NOT NULL, s VARCHAR(9) NOT NULL, p INTEGER PRIMARY KEY,\n" +
                "k INTEGER, c INTEGER, nu INTEGER NULL, un INTEGER UNIQUE, rf INTEGER REFERENCES b (id),\n" +
                "df INTEGER DEFAULT 1, fk INTEGER, uq INTEGER,\n" +
                "PRIMARY KEY (k), CONSTRAINT pk_a PRIMARY KEY (c), FOREIGN KEY (fk) REFERENCES b, UNIQUE (uq));\n" +
                "CREATE TABLE b (k INTEGER);");
            // Splitting at the second class header puts table a's members in classes[0] and b's in
            // classes[1], so b.k is checked apart from a.k.
            string[] classes = code.Split("public class B");

            // NOT NULL, an inline PRIMARY KEY and both table-level PRIMARY KEY forms all yield
            // plain int.
            foreach (string column in new[] { "n", "p", "k", "c" })
            {
                Assert.Equal("int", FieldType(classes[0], column));
            }
            Assert.Equal("string", FieldType(classes[0], "s"));
            foreach (string column in new[] { "nu", "un", "rf", "df", "fk", "uq" })
            {
                Assert.Equal("System.Nullable<int>", FieldType(classes[0], column));
            }
            // Table a's PRIMARY KEY (k) must not make b's column k non-nullable.
            Assert.Equal("System.Nullable<int>", FieldType(classes[1], "k"));
        }

        [Fact]
        public void CommentsDefaultsAndTableConstraintsLeaveTheOutputAlone()
        {
            string plain = Generate("CREATE TABLE t (a VARCHAR(9), b INTEGER, c DECIMAL, d INTEGER, e REAL);");
            string decorated = Generate(
                "-- line comment\r\n/* block\ncomment */ CREATE TABLE t (a VARCHAR(9) DEFAULT 'x y', -- trailing\n" +
                "b INTEGER DEFAULT -1, c DECIMAL DEFAULT 0.5, d INTEGER DEFAULT +1 /* inline */, e REAL DEFAULT NULL,\n" +
                "UNIQUE (a), FOREIGN KEY (b) REFERENCES o (id));");

            // Equal text shows that comments with CRLF or LF endings, string, signed and NULL
            // defaults, and table-level UNIQUE and FOREIGN KEY clauses change nothing.
            Assert.Equal(plain, decorated);
        }

        [Theory]
        [InlineData("CREATE TABLE a (id INTEGER)", typeof(Exception), "Expected SEMICOLON.")]
        [InlineData("DROP TABLE a;", typeof(NotImplementedException), null)]
        [InlineData("CREATE TABLE a (id BLOB);", typeof(NotImplementedException), null)]
        [InlineData("CREATE TABLE a (id INTEGER DEFAULT 1 DEFAULT 2);", typeof(Exception), "Duplicate default.")]
        public void BadScriptsFailWithTheParsersError(string sql, Type exceptionType, string message)
        {
            // Assert.Throws demands the exact type, so the plain Exception rows fail if a derived
            // exception is thrown.
            Exception exception = Assert.Throws(exceptionType, () => Generate(sql));
            // A null message leaves the text of a NotImplementedException unchecked.
            if (message != null)
            {
                Assert.Equal(message, exception.Message);
            }
        }
    }
}
