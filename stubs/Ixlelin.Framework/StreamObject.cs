// Stand-in for the maker's data layer (Dot.StreamObject), written for this project over SQLite
// through Mono.Data.Sqlite: an entity maps to a table through its AttributeMapping properties.
using System;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;

using Ixlelin.Framework.Data;

namespace Dot.StreamObject
{
	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		public string TableName { get; set; }
		public string ColumnName { get; set; }

		/// <summary>
		/// The property's or the column's name; the two are the same here.
		/// </summary>
		public string Name
		{
			get { return ColumnName; }
		}
	}

	public class EntityObject
	{
		/// <summary>
		/// True once the entity is read from or saved to the database.
		/// </summary>
		public bool Verified = false;
	}

	/// <summary>
	/// One SQLite file, opened on first use. A writeable context works in a transaction until
	/// Commit or RollBack and then goes on in a new one; a read-only one closes after each read.
	/// </summary>
	public class StreamContext
	{
		private string _DbName;
		private SqliteConnection _Connection;
		private SqliteTransaction _Transaction;
		private Dictionary<string, List<string>> _Keys = new Dictionary<string, List<string>>();
		internal Dictionary<string, List<object>> Bindings = new Dictionary<string, List<object>>();
		public bool Writeable = false;

		public StreamContext(string dbName)
		{
			_DbName = dbName;
		}

		/// <summary>
		/// Runs one statement whose values are the parameters @p0, @p1 ... and returns its rows.
		/// </summary>
		internal List<object[]> Run(string sql, List<object> values, out string[] names)
		{
			if (_Connection == null)
			{
				_Connection = new SqliteConnection("Data Source=" + _DbName);
				_Connection.Open();
			}
			if (Writeable && _Transaction == null)
			{
				_Transaction = _Connection.BeginTransaction();
			}
			List<object[]> rows = new List<object[]>();
			try
			{
				using (SqliteCommand command = _Connection.CreateCommand())
				{
					command.Transaction = _Transaction;
					command.CommandText = sql;
					for (int i = 0; i < values.Count; i++)
					{
						command.Parameters.AddWithValue("@p" + i, values[i]);
					}
					using (SqliteDataReader reader = command.ExecuteReader())
					{
						names = new string[reader.FieldCount];
						for (int i = 0; i < names.Length; i++)
						{
							names[i] = reader.GetName(i);
						}
						while (reader.Read())
						{
							object[] row = new object[reader.FieldCount];
							reader.GetValues(row);
							rows.Add(row);
						}
					}
				}
			}
			finally
			{
				if (!Writeable)
				{
					Close();
				}
			}
			return rows;
		}

		internal List<object[]> Run(string sql, List<object> values)
		{
			string[] names;
			return Run(sql, values, out names);
		}

		/// <summary>
		/// The table's key columns, as the table itself declares them; read once a context.
		/// </summary>
		internal List<string> Keys(string table)
		{
			List<string> keys;
			if (!_Keys.TryGetValue(table, out keys))
			{
				List<object[]> columns = Run("PRAGMA table_info(" + ZZTable.Name(table) + ")", new List<object>());
				columns.RemoveAll(column => Convert.ToInt64(column[5]) == 0);
				columns.Sort((a, b) => Convert.ToInt64(a[5]).CompareTo(Convert.ToInt64(b[5])));
				_Keys[table] = keys = columns.ConvertAll(column => (string) column[1]);
			}
			return keys;
		}

		public EntityObject RetrieveEntity(EntityObject entity)
		{
			Mapping map = new Mapping(entity.GetType());
			List<object> values = new List<object>();
			List<object[]> rows = Run("SELECT " + map.Select + " FROM " + ZZTable.Name(map.Table)
				+ " WHERE " + KeyWhere(map, entity, values), values);
			if (rows.Count > 0)
			{
				map.Fill(entity, rows[0]);
			}
			return entity;
		}

		public EntityObject RetrieveEntity(CriteriaRetrieve criteria)
		{
			List<EntityObject> entitys = RetrieveEntitys(criteria);
			return entitys.Count > 0 ? entitys[0] : null;
		}

		public List<EntityObject> RetrieveEntitys(CriteriaRetrieve criteria)
		{
			Mapping map = new Mapping(criteria.EntityType);
			List<object> values = new List<object>();
			string where = criteria.Root.Make(values);
			string sql = "SELECT " + map.Select + " FROM " + ZZTable.Name(map.Table)
				+ (where != "" ? " WHERE " + where : "")
				+ (criteria.Orders.Count > 0 ? " ORDER BY " + string.Join(", ", criteria.Orders) : "")
				+ (criteria.Top > 0 ? " LIMIT " + criteria.Top : "");
			List<EntityObject> entitys = new List<EntityObject>();
			foreach (object[] row in Run(sql, values))
			{
				EntityObject entity = (EntityObject) Activator.CreateInstance(criteria.EntityType);
				map.Fill(entity, row);
				entitys.Add(entity);
			}
			return entitys;
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve criteria) where T : EntityObject
		{
			return RetrieveEntitys(criteria).ConvertAll(entity => (T) entity);
		}

		/// <summary>
		/// Inserts a new entity, or updates a Verified one by its key.
		/// </summary>
		public void SaveChanges(EntityObject entity)
		{
			Mapping map = new Mapping(entity.GetType());
			List<object> values = new List<object>();
			List<string> sets = new List<string>();
			List<string> marks = new List<string>();
			for (int i = 0; i < map.Properties.Count; i++)
			{
				marks.Add("@p" + values.Count);
				sets.Add(ZZTable.Name(map.Columns[i]) + " = @p" + values.Count);
				values.Add(map.Properties[i].GetValue(entity, null));
			}
			if (entity.Verified)
			{
				Run("UPDATE " + ZZTable.Name(map.Table) + " SET " + string.Join(", ", sets)
					+ " WHERE " + KeyWhere(map, entity, values), values);
			}
			else
			{
				Run("INSERT INTO " + ZZTable.Name(map.Table) + " (" + map.Select + ") VALUES ("
					+ string.Join(", ", marks) + ")", values);
			}
			entity.Verified = true;
		}

		public void DeleteEntity(EntityObject entity)
		{
			Mapping map = new Mapping(entity.GetType());
			List<object> values = new List<object>();
			Run("DELETE FROM " + ZZTable.Name(map.Table) + " WHERE " + KeyWhere(map, entity, values), values);
		}

		private string KeyWhere(Mapping map, EntityObject entity, List<object> values)
		{
			List<string> terms = new List<string>();
			foreach (string key in Keys(map.Table))
			{
				terms.Add(ZZTable.Name(key) + " = @p" + values.Count);
				values.Add(map.Properties[map.Columns.IndexOf(key)].GetValue(entity, null));
			}
			return string.Join(" AND ", terms);
		}

		public void Commit()
		{
			if (_Transaction != null)
			{
				_Transaction.Commit();
				_Transaction = null;
			}
		}

		public void RollBack()
		{
			if (_Transaction != null)
			{
				_Transaction.Rollback();
				_Transaction = null;
			}
		}

		/// <summary>
		/// What is not committed is rolled back.
		/// </summary>
		public void Close()
		{
			RollBack();
			if (_Connection != null)
			{
				_Connection.Dispose();
				_Connection = null;
			}
		}
	}

	/// <summary>
	/// The table and the mapped properties of an entity type.
	/// </summary>
	internal class Mapping
	{
		public string Table = "";
		public List<PropertyInfo> Properties = new List<PropertyInfo>();
		public List<string> Columns = new List<string>();

		public Mapping(Type type)
		{
			foreach (PropertyInfo property in type.GetProperties())
			{
				AttributeMapping mapping = (AttributeMapping) Attribute.GetCustomAttribute(property, typeof(AttributeMapping));
				if (mapping != null)
				{
					Table = mapping.TableName;
					Properties.Add(property);
					Columns.Add(mapping.ColumnName);
				}
			}
		}

		public string Select
		{
			get { return string.Join(", ", Columns.ConvertAll(ZZTable.Name)); }
		}

		public void Fill(EntityObject entity, object[] row)
		{
			for (int i = 0; i < Properties.Count; i++)
			{
				if (row[i] != DBNull.Value)
				{
					Properties[i].SetValue(entity, Convert.ChangeType(row[i], Properties[i].PropertyType), null);
				}
			}
			entity.Verified = true;
		}
	}

	public class CriteriaRetrieve
	{
		internal Type EntityType;
		internal Condition Root = new Condition();
		internal List<string> Orders = new List<string>();
		/// <summary>
		/// The most rows to read; 0 for no limit.
		/// </summary>
		public int Top = 0;

		public CriteriaRetrieve(Type type)
		{
			EntityType = type;
		}

		public Condition NewCondition()
		{
			return Root;
		}

		public void OrderBy(string column, bool ascending)
		{
			Orders.Add(ZZTable.Name(column) + (ascending ? " ASC" : " DESC"));
		}
	}

	/// <summary>
	/// A condition's own terms join by AND; the conditions made by its NewCondition join each
	/// other by OR, and that group joins the own terms by AND. An empty column adds nothing.
	/// </summary>
	public class Condition
	{
		private List<object[]> _Terms = new List<object[]>();
		private List<Condition> _Conditions = new List<Condition>();

		public void Equals(string column, object value)
		{
			Add(column, " = ", value);
		}

		public void GreaterThan(string column, object value)
		{
			Add(column, " > ", value);
		}

		public void LessThan(string column, object value)
		{
			Add(column, " < ", value);
		}

		/// <summary>
		/// The column contains the text.
		/// </summary>
		public void Expression(string column, object value)
		{
			Add(column, " LIKE '%' || ", value);
		}

		public Condition NewCondition()
		{
			Condition condition = new Condition();
			_Conditions.Add(condition);
			return condition;
		}

		private void Add(string column, string operation, object value)
		{
			if (!string.IsNullOrEmpty(column))
			{
				_Terms.Add(new object[] { column, operation, value });
			}
		}

		internal string Make(List<object> values)
		{
			List<string> terms = new List<string>();
			foreach (object[] term in _Terms)
			{
				string operation = (string) term[1];
				terms.Add(ZZTable.Name((string) term[0]) + operation + "@p" + values.Count
					+ (operation.Contains("LIKE") ? " || '%'" : ""));
				values.Add(term[2]);
			}
			List<string> group = new List<string>();
			foreach (Condition condition in _Conditions)
			{
				string made = condition.Make(values);
				if (made != "")
				{
					group.Add(made);
				}
			}
			if (group.Count > 0)
			{
				terms.Add("(" + string.Join(" OR ", group) + ")");
			}
			return terms.Count > 0 ? "(" + string.Join(" AND ", terms) + ")" : "";
		}
	}

	/// <summary>
	/// The rows of a query; values that ZZQLite made for this text are bound on the same context.
	/// </summary>
	public class QueryRows
	{
		private StreamContext _Trans;
		private List<object[]> _Rows = new List<object[]>();
		private int _Index = 0;
		public string CommandText = "";
		public int Top = 0;

		public QueryRows(StreamContext trans)
		{
			_Trans = trans;
		}

		public void Open()
		{
			List<object> values;
			if (!_Trans.Bindings.TryGetValue(CommandText, out values))
			{
				values = new List<object>();
			}
			_Rows = _Trans.Run(CommandText, values);
			if (Top > 0 && _Rows.Count > Top)
			{
				_Rows.RemoveRange(Top, _Rows.Count - Top);
			}
			_Index = 0;
		}

		public bool EOF
		{
			get { return _Index >= _Rows.Count; }
		}

		public object this[int i]
		{
			get { return _Rows[_Index][i]; }
		}

		public void MoveNext()
		{
			_Index++;
		}

		public void Close()
		{
			_Rows.Clear();
		}
	}
}
