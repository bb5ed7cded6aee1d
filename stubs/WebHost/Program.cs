// Stand-in for the host that serves the screen: a console program listening on 127.0.0.1 that
// runs UID08029A for each request as the framework's page would: new UID08029AUI(); OnInit;
// Process; Render. A POSTed form is handed on with the query string.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.UI;
using Mono.Data.Sqlite;

using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;

namespace WebHost
{
	public class Program
	{
		public static void Main(string[] args)
		{
			string port = args.Length > 0 ? args[0] : "8080";
			CreateDatabase(ZZGeneral.DbName());
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("UID08029A: http://127.0.0.1:" + port + "/?ZZLiveBlock=DEMO");
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				string query = context.Request.Url.Query.TrimStart('?');
				using (StreamReader body = new StreamReader(context.Request.InputStream))
				{
					query += "&" + body.ReadToEnd();
				}
				byte[] page;
				try
				{
					page = Encoding.UTF8.GetBytes(Run(context.Request.Url.AbsolutePath, query));
				}
				catch (Exception xe)
				{
					ZZTrace.Error("WebHost", xe);
					context.Response.StatusCode = 500;
					page = Encoding.UTF8.GetBytes(HttpUtility.HtmlEncode(xe.Message));
				}
				context.Response.ContentType = "text/html; charset=utf-8";
				context.Response.OutputStream.Write(page, 0, page.Length);
				context.Response.Close();
			}
		}

		/// <summary>
		/// Runs the screen for one request and gives the page.
		/// </summary>
		public static string Run(string path, string query)
		{
			StringWriter page = new StringWriter();
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1" + path, query), new HttpResponse(page));
			UID08029AUI screen = new UID08029AUI();
			screen.OnInit(HttpContext.Current);
			screen.Process();
			screen.Render(new HtmlTextWriter(page));
			return page.ToString();
		}

		/// <summary>
		/// Creates the database from the .sql files beside the program when the file is missing.
		/// </summary>
		public static void CreateDatabase(string file)
		{
			if (File.Exists(file))
			{
				return;
			}
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
			{
				connection.Open();
				foreach (string script in new string[] { "framework.sql", "UID08029A.sql" })
				{
					using (SqliteCommand command = connection.CreateCommand())
					{
						command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, script));
						command.ExecuteNonQuery();
					}
				}
			}
		}
	}
}
