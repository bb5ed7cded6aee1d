using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Mono.Data.Sqlite;
using Xunit;

using Ixlelin.Framework.Util;
using WebHost;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.UserPanel.Tests
{
	/// <summary>
	/// Each test starts on a fresh database, made as the host makes it; pages come from requests
	/// run as the host runs them.
	/// </summary>
	public class Fixture
	{
		public static readonly string DbName = ZZGeneral.DbName();

		public Fixture()
		{
			File.Delete(DbName);
			Program.CreateDatabase(DbName);
		}

		/// <summary>
		/// A postback of the demo live block.
		/// </summary>
		public static string Post(string form)
		{
			return Program.Run("/", "ZZLiveBlock=DEMO&IsPostBack=1&" + form);
		}

		public static object Value(string sql, params object[] values)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + DbName))
			{
				connection.Open();
				using (SqliteCommand command = connection.CreateCommand())
				{
					command.CommandText = sql;
					for (int i = 0; i < values.Length; i++)
					{
						command.Parameters.AddWithValue("@p" + i, values[i]);
					}
					return command.ExecuteScalar();
				}
			}
		}

		public static void Seed(string MR_NO, string CTR_CODE = "CT01", string MR_ODTP_RMKS = "", int ZSECURITY_RIGHT = 0)
		{
			Value("INSERT INTO MRVHDTM (MR_NO, ODTP_STATUS, ODTP_CODE, COMP_CODE, CTR_CODE, WO_NO, MR_ODTP_DATE, MR_ODTP_RMKS, ZSECURITY_RIGHT) "
				+ "VALUES (@p0, 'Draft', 'MR', 'C1', @p1, 'WO0001', @p2, @p3, @p4)", MR_NO, CTR_CODE, new DateTime(2026, 12, 1), MR_ODTP_RMKS, ZSECURITY_RIGHT);
		}

		/// <summary>
		/// The value of the form's input for that column.
		/// </summary>
		public static string Field(string page, string column)
		{
			return HttpUtility.HtmlDecode(Regex.Match(page, "name=\"Txt_MRVHDTM_" + column + "\" value=\"([^\"]*)\"").Groups[1].Value);
		}

		public static string Caption(string page, string column)
		{
			return Regex.Match(page, "id=\"Txt_MRVHDTM_" + column + "\">([^<]*)<").Groups[1].Value;
		}

		public static string Exceptions(string page)
		{
			return string.Join(";", Regex.Matches(page, "<li class=\"exception\">([^<]*)</li>").Cast<Match>().Select(m => m.Groups[1].Value.Trim()));
		}

		/// <summary>
		/// The MR_NO of each grid row, the marked one in brackets.
		/// </summary>
		public static string Grid(string page)
		{
			return string.Join(",", Regex.Matches(page, "<tr( class=\"pointer\")?><td><a href=\"[^\"]*\">([^<]*)</a>").Cast<Match>()
				.Select(m => m.Groups[1].Value != "" ? "[" + m.Groups[2].Value + "]" : m.Groups[2].Value));
		}
	}
}
