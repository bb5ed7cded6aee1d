// Stand-in for the maker's framework: its shared types (Ixlelin.Framework), helpers
// (Ixlelin.Framework.Util) and the framework's own table reads (Ixlelin.Framework.Data).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Web;

using Dot.StreamObject;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework
{
	public class LogisticException : Exception
	{
		public string Name;
		public string Logistic;
		public string Refx;

		public LogisticException(string name, string logistic, string refx) : base(name + " " + logistic + " " + refx)
		{
			Name = name;
			Logistic = logistic;
			Refx = refx;
		}
	}

	/// <summary>
	/// Named values; a missing name reads as "".
	/// </summary>
	public class VContexts
	{
		private Dictionary<string, string> _Values = new Dictionary<string, string>();

		public string this[string name]
		{
			get { string value; return _Values.TryGetValue(name, out value) ? value : ""; }
			set { _Values[name] = value ?? ""; }
		}

		public int Count
		{
			get { return _Values.Count; }
		}

		public string getValue(string name)
		{
			return this[name];
		}

		public int getInteger(string name)
		{
			int value;
			int.TryParse(this[name], out value);
			return value;
		}

		public bool getBoolean(string name)
		{
			string value = this[name].ToUpper();
			return value == "YES" || value == "Y" || value == "1" || value == "TRUE";
		}
	}

	public class XEventArgs
	{
		public string UDEF_CODE = "";
		public string Events = "";
		public string STATUS_CODE = "";
		public string Sender = "";
		public int Top = 0;
		public VContexts Data = new VContexts();
	}

	/// <summary>
	/// Rows of declared columns; Update appends the row begun by AddNew, with its PK_DATA.
	/// </summary>
	public class Wxf
	{
		public List<AttributeMapping> Columns = new List<AttributeMapping>();
		public List<VContexts> Rows = new List<VContexts>();
		private VContexts _Row = new VContexts();
		public string PK_DATA = "";

		public void XDeclareStart()
		{
			Columns.Clear();
		}

		public void XDeclare(AttributeMapping column)
		{
			Columns.Add(column);
		}

		public void XDeclareFinal()
		{
		}

		public void AddNew()
		{
			_Row = new VContexts();
			PK_DATA = "";
		}

		public object this[string name]
		{
			get { return _Row[name]; }
			set { _Row[name] = value is DateTime ? new Ixlelin.Framework.Util.XConvert().ToString((DateTime) value) : Convert.ToString(value); }
		}

		public void Update()
		{
			_Row["PK_DATA"] = PK_DATA;
			Rows.Add(_Row);
		}
	}
}

namespace Ixlelin.Framework.Util
{
	public class Util
	{
		public static bool IsNullOrEmpty(string value)
		{
			return string.IsNullOrEmpty(value);
		}

		public static bool IsNullOrEmpty(DateTime value)
		{
			return value == DateTime.MinValue;
		}
	}

	/// <summary>
	/// Empty or unreadable text gives 0 or DateTime.MinValue; MinValue is written as "".
	/// </summary>
	public class XConvert : BLogic
	{
		public string ToString(string value)
		{
			return value ?? "";
		}

		public string ToString(int value)
		{
			return value.ToString();
		}

		public string ToString(DateTime value)
		{
			return value == DateTime.MinValue ? "" : value.ToString("yyyy-MM-dd");
		}

		public int ToInt(string value)
		{
			int result;
			int.TryParse(value, out result);
			return result;
		}

		public DateTime ToDateTime(string value)
		{
			DateTime result;
			return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : DateTime.MinValue;
		}

		public string ToDateTimeString(DateTime value)
		{
			return value == DateTime.MinValue ? "" : value.ToString("yyyy-MM-dd HH:mm:ss");
		}
	}

	public class ZZGeneral
	{
		public static string Base64Encoder(string value)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
		}

		/// <summary>
		/// The request's value of that name, or "".
		/// </summary>
		public static string XRequest(string name)
		{
			return HttpContext.Current == null ? "" : HttpContext.Current.Request[name] ?? "";
		}

		/// <summary>
		/// The appSettings DbName, read from the configuration file itself: once a request runs,
		/// Mono's System.Web puts a configuration system in place that needs a hosted application.
		/// </summary>
		public static string DbName()
		{
			KeyValueConfigurationElement setting = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["DbName"];
			return setting == null ? "" : setting.Value;
		}
	}

	/// <summary>
	/// Splits "NAME=value" pairs joined by Separator; with DecodeBase64 each pair is Base64 text.
	/// </summary>
	public class Spliter
	{
		private string _Text;
		private Dictionary<string, string> _Values = new Dictionary<string, string>();
		public char Separator = '|';
		public char Separatorb = '=';
		public bool DecodeBase64 = false;

		public Spliter(string text)
		{
			_Text = text ?? "";
		}

		public void Split()
		{
			foreach (string part in _Text.Split(Separator))
			{
				string pair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(part)) : part;
				int at = pair.IndexOf(Separatorb);
				if (at > 0)
				{
					_Values[pair.Substring(0, at)] = pair.Substring(at + 1);
				}
			}
		}

		public string this[string name]
		{
			get { string value; return _Values.TryGetValue(name, out value) ? value : ""; }
		}
	}

	public class ZZTrace
	{
		public static bool IXLELIN_DEBUG_LOG = false;

		public static void Debug(string file, object message)
		{
			if (IXLELIN_DEBUG_LOG)
			{
				Console.Error.WriteLine(file + ": " + message);
			}
		}

		public static void Error(string file, object message)
		{
			Console.Error.WriteLine(file + ": " + message);
		}
	}
}

namespace Ixlelin.Framework.Data
{
	/// <summary>
	/// The framework's reads and writes of its own tables: one statement, its values as @p0, @p1 ...
	/// </summary>
	public class ZZTable
	{
		public static List<VContexts> Rows(StreamContext trans, string sql, params object[] values)
		{
			string[] names;
			List<VContexts> rows = new List<VContexts>();
			foreach (object[] row in trans.Run(sql, new List<object>(values), out names))
			{
				VContexts values0 = new VContexts();
				for (int i = 0; i < names.Length; i++)
				{
					values0[names[i]] = Convert.ToString(row[i]);
				}
				rows.Add(values0);
			}
			return rows;
		}

		/// <summary>
		/// A column or TABLE.COLUMN name, quoted for SQL.
		/// </summary>
		public static string Name(string name)
		{
			return "[" + name.Replace("]", "").Replace(".", "].[") + "]";
		}
	}
}
