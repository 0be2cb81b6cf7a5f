/*
 * Maps entity type T to one SQLite table or view by reflection over its simple public properties.
 * The first read loads every row into _rows, and later finds and filters run in memory against
 * that list. Each entity read from a table or inserted is remembered by reference with its rowid
 * and a snapshot of its column values. SaveChanges writes queued inserts, then deletes, then
 * explicit or detected updates in one transaction, and afterwards refreshes the snapshots and the
 * cached list. GetPaged and Query go to the database directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Mono.Data.Sqlite;

namespace MIDENIA.Framework.Data
{
    /// <summary>
    /// Generic repository over one table or report view, used as callers use an Entity Framework
    /// context. The table of MIDENIA.MetaData.{Module}.{...}.{Entity} is V5ESB_{Module}_{Entity};
    /// its columns are the entity's public properties of simple types. Rows are read once per
    /// repository and queried with LINQ to objects; SaveChanges writes what was added, removed or
    /// modified, and what changed on the entities this repository handed out.
    /// </summary>
    public class Repository<T> where T : class, new()
    {
        /// <summary>
        /// For example, MIDENIA.MetaData.Customer.Model.CustomerShop splits into parts with
        /// MetaData at index 1, so the module is Customer and the table is
        /// V5ESB_Customer_CustomerShop.
        /// </summary>
        public static readonly string TableName = GetTableName(typeof(T));

        /// <summary>
        /// Columns are readable, writable, non-indexer properties of simple types. Lists and other
        /// objects are ignored when reading and writing.
        /// </summary>
        private static readonly PropertyInfo[] Columns = typeof(T).GetProperties()
            .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType))
            .ToArray();

        /// <summary>
        /// The key is a property named exactly ID of type int or long; otherwise it is null.
        /// </summary>
        private static readonly PropertyInfo Key = Columns.FirstOrDefault(p => p.Name == "ID" && IsInteger(p.PropertyType));

        /// <summary>
        /// Holds the rowid and column values as last read or written, which SaveChanges compares
        /// against to find edits.
        /// </summary>
        private class Tracked
        {
            public long RowId;
            public object[] Values;
        }

        private List<T> _rows;
        /// <summary>
        /// Keyed by reference, so two distinct entities that compare equal are still tracked
        /// separately.
        /// </summary>
        private readonly Dictionary<T, Tracked> _tracked = new Dictionary<T, Tracked>(new ReferenceComparer());
        private readonly List<T> _added = new List<T>();
        private readonly List<T> _removed = new List<T>();
        private readonly List<T> _modified = new List<T>();

        private List<T> Rows
        {
            get
            {
                if (_rows == null)
                {
                    // Tables also select rowid as __rowid so that loaded rows get tracked. Views
                    // have no rowid, so their rows are never tracked. The rows load once per
                    // repository, and later database changes are not seen.
                    _rows = Query("SELECT " + (IsView() ? "" : "rowid AS __rowid, ") + "* FROM " + TableName);
                }
                return _rows;
            }
        }

        public T Find(Expression<Func<T, bool>> predicate)
        {
            return Rows.AsQueryable().FirstOrDefault(predicate);
        }

        public IQueryable<T> Filter(Expression<Func<T, bool>> predicate)
        {
            return Rows.AsQueryable().Where(predicate);
        }

        public IQueryable<T> GetAll()
        {
            return Rows.AsQueryable();
        }

        public IQueryable<T> Get()
        {
            return Rows.AsQueryable();
        }

        /// <summary>
        /// Needs an ID key; values are compared as long, so int and long keys both match.
        /// </summary>
        public T Get(int id)
        {
            return Rows.FirstOrDefault(e => Convert.ToInt64(Key.GetValue(e, null)) == id);
        }

        /// <summary>
        /// Only queues the entity; nothing is written until SaveChanges.
        /// </summary>
        public void Add(T entity)
        {
            _added.Add(entity);
        }

        public void Modify(T entity)
        {
            _modified.Add(entity);
        }

        public void Remove(T entity)
        {
            _removed.Add(entity);
        }

        public void Remove(Expression<Func<T, bool>> predicate)
        {
            // The predicate runs now against the cached rows, and the matches are queued for
            // deletion.
            _removed.AddRange(Rows.AsQueryable().Where(predicate));
        }

        /// <summary>
        /// Writes the pending changes and answers the number of rows written.
        /// </summary>
        public int SaveChanges()
        {
            int count = 0;
            using (var connection = Database.Open())
            using (var transaction = connection.BeginTransaction())
            {
                foreach (T entity in _added)
                {
                    // A zero key is left out so that SQLite assigns the rowid. last_insert_rowid
                    // then reads it back into the key property. For example, a new entity with ID
                    // 0 that gets rowid 42 ends up with ID 42.
                    var columns = Columns.Where(p => p != Key || Convert.ToInt64(p.GetValue(entity, null)) != 0).ToList();
                    string sql = "INSERT INTO " + TableName + " (" + string.Join(", ", columns.Select(p => p.Name)) + ") VALUES ("
                        + string.Join(", ", columns.Select((p, i) => "@p" + i)) + "); SELECT last_insert_rowid();";
                    long rowId = Convert.ToInt64(Command(connection, sql, columns.Select(p => p.GetValue(entity, null))).ExecuteScalar());
                    if (Key != null)
                    {
                        Key.SetValue(entity, Convert.ChangeType(rowId, Key.PropertyType), null);
                    }
                    Track(entity, rowId);
                    count++;
                }
                foreach (T entity in _removed)
                {
                    // Deletes by tracked rowid, falling back to the key value for untracked
                    // entities; the count grows by the rows actually deleted.
                    count += Command(connection, "DELETE FROM " + TableName + " WHERE rowid = @p0", new object[] { RowId(entity) }).ExecuteNonQuery();
                    _tracked.Remove(entity);
                }
                // Explicit Modify calls plus any tracked entity whose current values differ from
                // its snapshot, excluding those just added or removed, with each entity taken once
                // by reference.
                var changed = _modified.Concat(_tracked.Where(t => !Values(t.Key).SequenceEqual(t.Value.Values)).Select(t => t.Key))
                    .Except(_added.Concat(_removed)).Distinct(new ReferenceComparer()).ToList();
                foreach (T entity in changed)
                {
                    // Every column is set. With 3 columns, @p0 to @p2 carry the values and @p3 the
                    // rowid.
                    string sql = "UPDATE " + TableName + " SET " + string.Join(", ", Columns.Select((p, i) => p.Name + " = @p" + i))
                        + " WHERE rowid = @p" + Columns.Length;
                    count += Command(connection, sql, Values(entity).Concat(new object[] { RowId(entity) })).ExecuteNonQuery();
                    // Re-snapshots the entity so the same edit is not written again next time.
                    Track(entity, RowId(entity));
                }
                // If any statement throws, Commit and the clearing below are skipped, so the
                // queued lists stay pending.
                transaction.Commit();
            }
            // Keeps the cached list in step with what was written: it drops removed entities and
            // appends added ones not already present.
            if (_rows != null)
            {
                _rows.RemoveAll(e => _removed.Contains(e));
                _rows.AddRange(_added.Where(e => !_rows.Contains(e)));
            }
            _added.Clear();
            _removed.Clear();
            _modified.Clear();
            return count;
        }

        /// <summary>
        /// One page of the rows meeting an SQL condition on the table's or report's columns.
        /// </summary>
        public List<T> GetPaged(string where, string orderBy, int pageSize, int pageIndex, out int total)
        {
            // where and orderBy are spliced into the SQL as given; an empty condition matches
            // every row.
            string condition = string.IsNullOrWhiteSpace(where) ? "1 = 1" : where;
            using (var connection = Database.Open())
            {
                total = Convert.ToInt32(Command(connection, "SELECT COUNT(*) FROM " + TableName + " WHERE " + condition, new object[0]).ExecuteScalar());
            }
            // Pages start at 1. With pageSize 20 and pageIndex 3, OFFSET is 40; pageIndex 0 or 1
            // both give OFFSET 0. These rows are not tracked, since no __rowid is selected.
            return Query("SELECT * FROM " + TableName + " WHERE " + condition + " ORDER BY " + orderBy + " LIMIT @p0 OFFSET @p1",
                pageSize, Math.Max(pageIndex - 1, 0) * pageSize);
        }

        /// <summary>
        /// Reads the entities that a query on this table or view answers.
        /// </summary>
        public List<T> Query(string sql, params object[] values)
        {
            var result = new List<T>();
            using (var connection = Database.Open())
            using (var reader = Command(connection, sql, values).ExecuteReader())
            {
                var names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToList();
                while (reader.Read())
                {
                    var entity = new T();
                    foreach (var column in Columns)
                    {
                        // Result columns match properties by name, ignoring case. Properties with
                        // no matching column keep their constructor defaults.
                        int index = names.FindIndex(n => string.Equals(n, column.Name, StringComparison.OrdinalIgnoreCase));
                        if (index >= 0)
                        {
                            column.SetValue(entity, ToProperty(reader.GetValue(index), column.PropertyType), null);
                        }
                    }
                    // Only queries that select __rowid make the loaded entities tracked.
                    int rowIndex = names.IndexOf("__rowid");
                    if (rowIndex >= 0)
                    {
                        Track(entity, Convert.ToInt64(reader.GetValue(rowIndex)));
                    }
                    result.Add(entity);
                }
            }
            return result;
        }

        private long RowId(T entity)
        {
            Tracked tracked;
            // Falls back to the ID value for entities this repository never tracked.
            return _tracked.TryGetValue(entity, out tracked) ? tracked.RowId : Convert.ToInt64(Key.GetValue(entity, null));
        }

        private void Track(T entity, long rowId)
        {
            _tracked[entity] = new Tracked { RowId = rowId, Values = Values(entity) };
        }

        private static object[] Values(T entity)
        {
            return Columns.Select(p => p.GetValue(entity, null)).ToArray();
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, IEnumerable<object> values)
        {
            return Database.Command(connection, sql, values.ToArray());
        }

        private static bool IsView()
        {
            using (var connection = Database.Open())
            {
                // Asks sqlite_master on each call whether the name belongs to a view rather than a
                // table.
                return "view".Equals(Command(connection, "SELECT type FROM sqlite_master WHERE name = @p0", new object[] { TableName }).ExecuteScalar());
            }
        }

        private static string GetTableName(Type type)
        {
            var parts = type.Namespace.Split('.').ToList();
            int index = parts.IndexOf("MetaData");
            // Without a MetaData segment, the last namespace part is the module; for example, A.B
            // gives B.
            string module = index >= 0 && index + 1 < parts.Count ? parts[index + 1] : parts.Last();
            return "V5ESB_" + module + "_" + type.Name;
        }

        private static bool IsSimple(Type type)
        {
            // Nullable types count by their underlying type, so int? is a column just like int.
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
        }

        private static bool IsInteger(Type type)
        {
            return type == typeof(int) || type == typeof(long);
        }

        private static object ToProperty(object value, Type type)
        {
            Type underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
            {
                // NULL becomes the default for non-nullable value types, such as 0 or false, and
                // null otherwise.
                return type.IsValueType && underlying == type ? Activator.CreateInstance(type) : null;
            }
            if (underlying.IsEnum)
            {
                // Enums are stored as integers and rebuilt from them.
                return Enum.ToObject(underlying, Convert.ToInt64(value));
            }
            if (underlying == typeof(DateTime) && value is string)
            {
                return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
            }
            if (underlying == typeof(bool) && value is string)
            {
                // Text booleans are true for "1" or any casing of "true"; everything else is
                // false.
                return (string)value == "1" || ((string)value).ToLower() == "true";
            }
            // Everything else is converted with invariant culture, for example SQLite's long
            // values into int properties.
            return Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Compares by identity and uses the identity hash, ignoring any Equals or GetHashCode
        /// override on T.
        /// </summary>
        private class ReferenceComparer : IEqualityComparer<T>
        {
            public bool Equals(T x, T y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(T obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
