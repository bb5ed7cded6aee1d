// Stand-in for the maker's framework: the business helpers (Ixlelin.Framework.Business), each
// reading the framework's own tables of stubs/framework.sql through the caller's StreamContext.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Dot.StreamObject;
using Ixlelin.Framework.Data;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
	public class BLogic
	{
		public StreamContext Trans;
		public string ZZLiveBlock = "";
		public string ZZLOGON_ID = "";
	}

	/// <summary>
	/// A value that is set stays; else the default stored for UID_CODE and the column, if any.
	/// </summary>
	public class ZZDefault : BLogic
	{
		public string UID_CODE = "";

		private string Stored(string column)
		{
			List<VContexts> rows = ZZTable.Rows(Trans, "SELECT DEFAULT_VALUE FROM ZZDEFAULTTM WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, column);
			return rows.Count > 0 ? rows[0]["DEFAULT_VALUE"] : "";
		}

		public string getDefault(string column, string current)
		{
			string stored = current != "" ? "" : Stored(column);
			return stored != "" ? stored : current;
		}

		public int getDefault(string column, int current)
		{
			string stored = current != 0 ? "" : Stored(column);
			return stored != "" ? new XConvert().ToInt(stored) : current;
		}

		public DateTime getDefault(string column, DateTime current)
		{
			string stored = current != DateTime.MinValue ? "" : Stored(column);
			return stored != "" ? new XConvert().ToDateTime(stored) : current;
		}
	}

	/// <summary>
	/// The logon's security codes and right; a row is reached only while its ZSECURITY_RIGHT is
	/// at most the logon's SECURITY_RIGHT.
	/// </summary>
	public class ZZDataPermission : BLogic
	{
		public string TABLE_NAME = "";
		public VContexts ACCESS_AUTH = new VContexts();

		public void DataAccessRight()
		{
			List<VContexts> rows = ZZTable.Rows(Trans, "SELECT * FROM ZZLOGONTM WHERE LOGON_ID = @p0", ZZLOGON_ID);
			ACCESS_AUTH = rows.Count > 0 ? rows[0] : new VContexts();
		}

		public void AccessCondition(Condition condition)
		{
			condition.LessThan("ZSECURITY_RIGHT", ACCESS_AUTH.getInteger("SECURITY_RIGHT") + 1);
		}

		public void UpdateCondition(Condition condition)
		{
			AccessCondition(condition);
		}

		public void DeleteCondition(Condition condition)
		{
			AccessCondition(condition);
		}
	}

	public class ZZDocsPermission : BLogic
	{
		/// <summary>
		/// A row for the screen, the logon and the right grants it.
		/// </summary>
		public bool AccessRight(string UID_CODE, string LOGON_ID, string RIGHT_CODE)
		{
			return ZZTable.Rows(Trans, "SELECT RIGHT_CODE FROM ZZDOCSRIGHTTM WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", UID_CODE, LOGON_ID, RIGHT_CODE).Count > 0;
		}
	}

	public class ZZSetting : BLogic
	{
		public bool getBoolean(string SETTING_CODE, string DEFAULT_VALUE)
		{
			List<VContexts> rows = ZZTable.Rows(Trans, "SELECT SETTING_VALUE FROM ZZSETTINGTM WHERE SETTING_CODE = @p0", SETTING_CODE);
			return (rows.Count > 0 ? rows[0]["SETTING_VALUE"] : DEFAULT_VALUE) == "YES";
		}
	}

	/// <summary>
	/// The next order number of a series: COMP_CODE + ODTP_CODE + the number, zero-padded to 12
	/// characters. The series is written through Trans, so a rolled back add gives it back.
	/// </summary>
	public class ZZHDKeyLib : BLogic
	{
		public string COMP_CODE = "";
		public string ODTP_CODE = "";
		public string ODTP_CLASS_CODE = "";
		public string ORD_NO = "";

		public void Process()
		{
			List<VContexts> rows = ZZTable.Rows(Trans, "SELECT LAST_NO FROM ZZKEYSERIESTM WHERE COMP_CODE = @p0 AND ODTP_CODE = @p1 AND ODTP_CLASS_CODE = @p2", COMP_CODE, ODTP_CODE, ODTP_CLASS_CODE);
			int next = (rows.Count > 0 ? rows[0].getInteger("LAST_NO") : 0) + 1;
			ZZTable.Rows(Trans, "INSERT OR REPLACE INTO ZZKEYSERIESTM (COMP_CODE, ODTP_CODE, ODTP_CLASS_CODE, LAST_NO) VALUES (@p0, @p1, @p2, @p3)", COMP_CODE, ODTP_CODE, ODTP_CLASS_CODE, next);
			string prefix = COMP_CODE + ODTP_CODE;
			ORD_NO = prefix + next.ToString().PadLeft(Math.Max(0, 12 - prefix.Length), '0');
		}
	}

	public class ZZCOLUMN : BLogic
	{
		public bool PK_COLUMN_BIT = false;

		public void getDefault(string TABLE_NAME, string COLUMN_NAME)
		{
			PK_COLUMN_BIT = Trans.Keys(TABLE_NAME).Contains(COLUMN_NAME);
		}
	}

	/// <summary>
	/// Reads a stored query (ZZQUERYTM) into oZZQLite; Restrict limits its rows.
	/// </summary>
	public class ZZSQLStatement : BLogic
	{
		public string UID_CODE = "";
		public int Restrict = 0;
		public ZZQLite oZZQLite;

		public void Process(string USQL_CODE)
		{
			List<VContexts> rows = ZZTable.Rows(Trans, "SELECT SQL_TEXT FROM ZZQUERYTM WHERE USQL_CODE = @p0", USQL_CODE);
			oZZQLite = new ZZQLite(rows.Count > 0 ? rows[0]["SQL_TEXT"] : "", Trans);
			oZZQLite.Restrict = Restrict;
		}
	}

	/// <summary>
	/// A stored query with the filters added to it; its select list, TABLE.COLUMN each, gives
	/// the AttributeMappings.
	/// </summary>
	public class ZZQLite
	{
		private string _Text;
		private StreamContext _Trans;
		private List<Condition> _Clauses = new List<Condition>();
		public int Restrict = 0;
		public string SQLStatement = "";
		public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();

		public ZZQLite(string text, StreamContext trans)
		{
			_Text = text;
			_Trans = trans;
			Match select = Regex.Match(text, @"^\s*SELECT\s+(.*?)\s+FROM\s", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			foreach (string column in select.Groups[1].Value.Split(','))
			{
				string[] names = column.Trim().Split('.');
				if (names.Length == 2)
				{
					AttributeMappings.Add(new AttributeMapping { TableName = names[0], ColumnName = names[1] });
				}
			}
		}

		/// <summary>
		/// Nothing when the columns or the text is empty. ZZLOOKUP_ANY_COLUMN with a ";" list:
		/// any of those columns contains the text; else that one column does.
		/// </summary>
		public void AddXWhereClause(string kind, string columns, string text)
		{
			if (string.IsNullOrEmpty(columns) || string.IsNullOrEmpty(text))
			{
				return;
			}
			Condition clause = new Condition();
			if (kind == "ZZLOOKUP_ANY_COLUMN")
			{
				foreach (string column in columns.Split(';'))
				{
					clause.NewCondition().Expression(column, text);
				}
			}
			else
			{
				clause.Expression(columns, text);
			}
			_Clauses.Add(clause);
		}

		public void Make()
		{
			List<object> values = new List<object>();
			List<string> where = new List<string>();
			foreach (Condition clause in _Clauses)
			{
				string made = clause.Make(values);
				if (made != "")
				{
					where.Add(made);
				}
			}
			SQLStatement = _Text + (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : "")
				+ (Restrict > 0 ? " LIMIT " + Restrict : "");
			_Trans.Bindings[SQLStatement] = values;
		}
	}
}
