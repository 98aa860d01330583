// Stand-in for LINQ to SQL (System.Data.Linq) on the phone's SQL Server CE: a DataContext over a
// SQLite file, handed on to Microsoft.Data.Sqlite, whose Table<T> reads the rows of the table named
// after T into the [Column] properties of T.
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.IO;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace System.Data.Linq
{
    /// <summary>
    /// The derived context's public Table&lt;T&gt; fields share one SQLite connection, which a
    /// table opens on its first enumeration.
    /// </summary>
    public class DataContext
    {
        // Fills the public Table<T> fields of the derived context.
        public DataContext(string connectionString)
        {
            SqliteConnection connection = new SqliteConnection(Translate(connectionString));
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(Table<>))
                    field.SetValue(this, Activator.CreateInstance(field.FieldType, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { connection }, null));
            }
        }

        // "Data Source=appdata:/x" is the file x in the app's install folder; "File Mode = read only"
        // opens it read-only.
        static string Translate(string connectionString)
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            foreach (string part in connectionString.Split(';'))
            {
                string[] kv = part.Split('=', 2);
                string key = kv[0].Trim().ToLowerInvariant();
                string value = kv.Length > 1 ? kv[1].Trim() : "";
                if (key == "data source")
                    builder.DataSource = value.StartsWith("appdata:/") ? Path.Combine(AppContext.BaseDirectory, value.Substring(9)) : value;
                else if (key == "file mode" && value == "read only")
                    builder.Mode = SqliteOpenMode.ReadOnly;
            }
            return builder.ToString();
        }
    }

    /// <summary>
    /// Unlike LINQ to SQL's Table&lt;T&gt;, which is IQueryable&lt;T&gt; and turns queries into
    /// SQL, this one is only IEnumerable&lt;T&gt;: each enumeration reads every row with SELECT *,
    /// and any Where or OrderBy on it runs in memory.
    /// </summary>
    public sealed class Table<TEntity> : IEnumerable<TEntity> where TEntity : class, new()
    {
        readonly SqliteConnection connection;

        internal Table(SqliteConnection connection)
        {
            this.connection = connection;
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT * FROM \"" + typeof(TEntity).Name + "\"";
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        TEntity row = new TEntity();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            PropertyInfo property = typeof(TEntity).GetProperty(reader.GetName(i));
                            if (property != null && property.IsDefined(typeof(ColumnAttribute)) && !reader.IsDBNull(i))
                                property.SetValue(row, Convert.ChangeType(reader.GetValue(i), property.PropertyType));
                        }
                        yield return row;
                    }
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace System.Data.Linq.Mapping
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TableAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ColumnAttribute : Attribute
    {
    }
}
