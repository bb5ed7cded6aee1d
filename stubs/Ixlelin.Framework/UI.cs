// Stand-in for the maker's framework: the page side (Ixlelin.Framework.UI). It renders one plain
// HTML page, with no script, and keeps the panel store in the memory of the host's process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;

using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Data;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// The page's controller: Process dispatches ZZEventArgs, written "ACTION" or "ACTION:CODE".
	/// </summary>
	public class BaseAction
	{
		public StreamContext Trans;
		public string DbName = "";
		public string ZZEventArgs = "";
		public string ZZVIEW_STATUS_CODE = "";

		public virtual void OnInit(HttpContext objHttpContext)
		{
		}

		public virtual void OnRetrieve(string cDefined_Code)
		{
		}

		public virtual void OnAddNew()
		{
		}

		public virtual void OnUpdate()
		{
		}

		public virtual void OnDelete()
		{
		}

		public virtual void OnDefault()
		{
		}

		public virtual void OnUserDef(string cAction_Code, string cDefined_Code)
		{
		}

		public virtual void Process()
		{
			string[] parts = (ZZEventArgs ?? "").Split(new char[] { ':' }, 2);
			string code = parts.Length > 1 ? parts[1] : "";
			switch (parts[0])
			{
				case "":
					break;
				case "RETRIEVE":
					OnRetrieve(code);
					break;
				case "ADDNEW":
					OnAddNew();
					break;
				case "UPDATE":
					OnUpdate();
					break;
				case "DELETE":
					OnDelete();
					break;
				case "DEFAULT":
					OnDefault();
					break;
				default:
					OnUserDef(parts[0], code);
					break;
			}
		}

		public virtual void Render(HtmlTextWriter objTextWriter)
		{
		}
	}

	/// <summary>
	/// The window's state: a key reads from the request until the code sets it; the Window writes
	/// every key back as a hidden field, but the event keys (ZZEvent...).
	/// </summary>
	public class XStatus
	{
		internal Dictionary<string, string> Values = new Dictionary<string, string>();
		private HttpRequest _Request;

		public void OnInit(HttpContext objHttpContext)
		{
			_Request = objHttpContext.Request;
		}

		public string this[string key]
		{
			get
			{
				string value;
				if (!Values.TryGetValue(key, out value))
				{
					Values[key] = value = (_Request == null ? null : _Request[key]) ?? "";
				}
				return value;
			}
			set { Values[key] = value ?? ""; }
		}
	}

	/// <summary>
	/// Values kept for a screen between requests.
	/// </summary>
	public class WebPanels
	{
		private Dictionary<string, object> _Values = new Dictionary<string, object>();

		public string this[string UID_CODE, string key]
		{
			get { object value; return _Values.TryGetValue(UID_CODE + "." + key, out value) ? value as string ?? "" : ""; }
			set { _Values[UID_CODE + "." + key] = value; }
		}

		public void setValue(string UID_CODE, string key, VContexts value)
		{
			_Values[UID_CODE + "." + key] = value;
		}

		public VContexts getVContexts(string UID_CODE, string key)
		{
			object value;
			return _Values.TryGetValue(UID_CODE + "." + key, out value) ? value as VContexts ?? new VContexts() : new VContexts();
		}
	}

	/// <summary>
	/// The tab of a screen: Create gives the same panel store for its UID_CODE on every request.
	/// </summary>
	public class dbTab
	{
		private static Dictionary<string, WebPanels> _Stores = new Dictionary<string, WebPanels>();
		public string UID_CODE = "";
		public StreamContext Trans;
		public WebPanels Panels;

		public void Create()
		{
			if (!_Stores.TryGetValue(UID_CODE, out Panels))
			{
				_Stores[UID_CODE] = Panels = new WebPanels();
			}
		}
	}

	/// <summary>
	/// The signed-in sessions: a stored live block gives its LOGON_ID and LOGON_LANG.
	/// </summary>
	public class XLiveManagement
	{
		private static XLiveManagement _Instance = new XLiveManagement();
		public string DbName = "";

		public static XLiveManagement getInstance()
		{
			return _Instance;
		}

		public VContexts this[string ZZLiveBlock]
		{
			get
			{
				List<VContexts> rows = ZZTable.Rows(new StreamContext(DbName), "SELECT LOGON_ID, LOGON_LANG FROM ZZLIVEBLOCKTM WHERE LIVE_BLOCK = @p0", ZZLiveBlock);
				return rows.Count > 0 ? rows[0] : new VContexts();
			}
		}
	}

	/// <summary>
	/// Captions by screen and label; a shared label is stored with an empty UID_CODE, and a label
	/// without a row shows the label itself.
	/// </summary>
	public class ZZCaptions
	{
		private Dictionary<string, string> _Captions = new Dictionary<string, string>();
		public string DbName = "";

		public void LoadCaption()
		{
			foreach (VContexts row in ZZTable.Rows(new StreamContext(DbName), "SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTIONTM"))
			{
				_Captions[row["UID_CODE"] + "." + row["LABEL_ID"]] = row["CAPTION"];
			}
		}

		public string Caption(string UID_CODE, string LABEL_ID)
		{
			string caption;
			return _Captions.TryGetValue(UID_CODE + "." + LABEL_ID, out caption) ? caption : LABEL_ID;
		}

		public string Caption(string LABEL_ID)
		{
			return Caption("", LABEL_ID);
		}
	}

	/// <summary>
	/// The custom fields of a screen, one VContexts each.
	/// </summary>
	public class ZZCDF
	{
		public string UID_CODE = "";
		public StreamContext Trans;
		public List<VContexts> ZZCDFS = new List<VContexts>();

		public void Process()
		{
			ZZCDFS = ZZTable.Rows(Trans, "SELECT * FROM ZZCDFTM WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
		}
	}

	/// <summary>
	/// Field dependencies; there is no dependency data here.
	/// </summary>
	public class XDepend
	{
		public string UID_CODE = "";
		public StreamContext Trans;
		public List<VContexts> Depends = new List<VContexts>();

		public void Process()
		{
		}
	}

	public class XOption
	{
		public string UID_CODE = "";
		public StreamContext Trans;
	}

	/// <summary>
	/// Offers the values of its ACTIVE_FIELD (TABLE.COLUMN) to the box it is attached to.
	/// </summary>
	public class WebBrowser
	{
		public string UGET_CODE = "";
		public string Data_Viewer = "";
		public string ACTIVE_FIELD = "";

		internal string Html(string name, StreamContext trans)
		{
			string[] field = ACTIVE_FIELD.Split('.');
			StringBuilder html = new StringBuilder("<datalist id=\"" + HttpUtility.HtmlEncode(name) + "_list\">");
			foreach (VContexts row in ZZTable.Rows(trans, "SELECT DISTINCT " + ZZTable.Name(field[1]) + " AS VALUE FROM " + ZZTable.Name(field[0])))
			{
				html.Append("<option value=\"" + HttpUtility.HtmlEncode(row["VALUE"]) + "\"></option>");
			}
			return html + "</datalist>";
		}
	}

	/// <summary>
	/// One input named Name under its Caption; STATUS_CODE HIDDEN makes it a hidden input.
	/// </summary>
	public class AComponent
	{
		public string Name = "";
		public string Text = "";
		public string Caption = "";
		public string Title = "";
		public string STATUS_CODE = "";
		public string OnBlurEvents = "";
		public string UGET_CODE = "";
		public int Length;
		public int Height;
		public int Decimal_Point;
		public int COLSPAN = 1;
		public int ROWSPAN = 1;
		public int Index;
		public bool Compulsory;
		public bool NEW_LINE;
		public bool NEW_CELL;
		public bool LINE_REVEAL;
		public WebBrowser Browser;
		protected string InputType = "text";

		internal virtual string Html(StreamContext trans)
		{
			string input = "<input type=\"" + (STATUS_CODE == "HIDDEN" ? "hidden" : InputType) + "\" name=\"" + HttpUtility.HtmlEncode(Name)
				+ "\" value=\"" + HttpUtility.HtmlEncode(Text) + "\"" + (Browser != null ? " list=\"" + HttpUtility.HtmlEncode(Name) + "_list\"" : "") + " />";
			if (STATUS_CODE == "HIDDEN")
			{
				return input;
			}
			return "<td colspan=\"" + COLSPAN + "\"><label>" + HttpUtility.HtmlEncode(Caption) + "<br />" + input + "</label>"
				+ (Browser != null ? Browser.Html(Name, trans) : "") + "</td>";
		}
	}

	public class WebTextBox : AComponent
	{
	}

	public class WebMemoBox : AComponent
	{
	}

	public class WebFloatBox : AComponent
	{
	}

	public class WebDigitBox : AComponent
	{
		public WebDigitBox()
		{
			InputType = "number";
		}
	}

	public class WebDateBox : AComponent
	{
		public WebDateBox()
		{
			InputType = "date";
		}
	}

	public class WebCheckBox : AComponent
	{
		public WebCheckBox()
		{
			InputType = "checkbox";
		}
	}

	public class WebHideBox : AComponent
	{
		public WebHideBox()
		{
			InputType = "hidden";
		}
	}

	/// <summary>
	/// Shows its Text, as text, under its Caption.
	/// </summary>
	public class WebCaption : AComponent
	{
		internal override string Html(StreamContext trans)
		{
			return "<td colspan=\"" + COLSPAN + "\">" + HttpUtility.HtmlEncode(Caption) + "<br /><span id=\"" + HttpUtility.HtmlEncode(Name) + "\">"
				+ HttpUtility.HtmlEncode(Text) + "</span></td>";
		}
	}

	/// <summary>
	/// The form: its objects by Index, a new row at NEW_LINE, then the objects given by AuthObject.
	/// </summary>
	public class XForm
	{
		internal List<AComponent> Objects = new List<AComponent>();
		private List<AComponent> _AuthObjects = new List<AComponent>();
		public string UID_CODE = "";
		public string DbName = "";

		public void AddObject(AComponent objComponent)
		{
			Objects.Add(objComponent);
		}

		public void AuthObject(AComponent objComponent)
		{
			_AuthObjects.Add(objComponent);
		}

		public void AddXDepend(List<VContexts> Depends)
		{
		}

		internal string Html()
		{
			StreamContext trans = new StreamContext(DbName);
			StringBuilder hidden = new StringBuilder();
			StringBuilder table = new StringBuilder("<table><tr>");
			foreach (AComponent component in Objects.OrderBy(component => component.Index).Concat(_AuthObjects))
			{
				if (component.STATUS_CODE == "HIDDEN")
				{
					hidden.Append(component.Html(trans));
					continue;
				}
				if (component.NEW_LINE)
				{
					table.Append("</tr><tr>");
				}
				table.Append(component.Html(trans));
			}
			return hidden + table.ToString() + "</tr></table>";
		}
	}

	/// <summary>
	/// A list of values for the quick lookup; Text is the chosen value, the first when none is posted.
	/// </summary>
	public class WebOption
	{
		internal List<string[]> Items = new List<string[]>();
		private string _Text = null;
		public string Name = "";
		public string STATUS_CODE = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";

		public void Add(string value, string caption)
		{
			Items.Add(new string[] { value, caption });
		}

		public string Text
		{
			get { return _Text ?? (Items.Count > 0 ? Items[0][0] : ""); }
			set { _Text = value; }
		}
	}

	public class WebLookup
	{
		public string Name = "Txt_Quick_Lookup";
		public string Text = "";
		public string UGET_CODE = "";
		public string DbName = "";
		public StreamContext Trans;
		public WebOption XWebOption = new WebOption();
	}

	/// <summary>
	/// The events of the toolbar's submit buttons.
	/// </summary>
	public class WebBTNS : List<string>
	{
	}

	/// <summary>
	/// A button set; the BASIC set gives the record buttons, and there is no data for others here.
	/// </summary>
	public class ZZBTNS
	{
		public string BTNS_CODE = "";
		public string UID_CODE = "";
		public string BTN_CLASS_CODE = "";
		public string DATA_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public StreamContext Trans;
		public WebBTNS XWebBTNS = new WebBTNS();

		public void Process()
		{
			if (Array.IndexOf(BTNS_CODE.Split(';'), "BASIC") >= 0)
			{
				XWebBTNS.AddRange(new string[] { "RETRIEVE:FIRST", "RETRIEVE:PREV", "RETRIEVE:NEXT", "RETRIEVE:LAST", "RETRIEVE:CANCEL", "DEFAULT", "ADDNEW", "UPDATE", "DELETE" });
			}
		}
	}

	public class dbToolbar : ZZBTNS
	{
	}

	/// <summary>
	/// The grid: USQL_CODE's rows with the filters added, PageSize at the most, into Wxf.
	/// </summary>
	public class WebCellsPanel
	{
		private List<string[]> _Clauses = new List<string[]>();
		public string Name = "";
		public string UID_CODE = "";
		public string USQL_CODE = "";
		public string STATUS_CODE = "";
		public string DbName = "";
		public string ZZMUKI_EDITION = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public string ZZEventArgs = "";
		public string Pointer_Value = "";
		public bool IsRender;
		public bool WxfLook_Up;
		public int PageSize;
		public StreamContext Trans;
		public VContexts VIEW_STATUS = new VContexts();
		public Wxf Wxf = new Wxf();

		public void OnInit(HttpContext objHttpContext)
		{
		}

		public void AddXWhereClause(string kind, string columns, string text)
		{
			_Clauses.Add(new string[] { kind, columns, text });
		}

		public void Process()
		{
			ZZSQLStatement statement = new ZZSQLStatement();
			statement.Trans = Trans;
			statement.UID_CODE = UID_CODE;
			statement.Restrict = PageSize;
			statement.Process(USQL_CODE);
			ZZQLite query = statement.oZZQLite;
			foreach (string[] clause in _Clauses)
			{
				query.AddXWhereClause(clause[0], clause[1], clause[2]);
			}
			query.Make();
			QueryRows rows = new QueryRows(Trans);
			rows.CommandText = query.SQLStatement;
			rows.Open();
			ZZCOLUMN column = new ZZCOLUMN();
			column.Trans = Trans;
			Wxf.XDeclareStart();
			query.AttributeMappings.ForEach(Wxf.XDeclare);
			for (; !rows.EOF; rows.MoveNext())
			{
				Wxf.AddNew();
				for (int i = 0; i < query.AttributeMappings.Count; i++)
				{
					AttributeMapping mapping = query.AttributeMappings[i];
					Wxf[mapping.Name] = rows[i];
					column.getDefault(mapping.TableName, mapping.ColumnName);
					if (column.PK_COLUMN_BIT)
					{
						Wxf.PK_DATA += (Wxf.PK_DATA != "" ? "|" : "") + Ixlelin.Framework.Util.ZZGeneral.Base64Encoder(mapping.ColumnName + "=" + rows[i]);
					}
				}
				Wxf.Update();
			}
			rows.Close();
		}
	}

	/// <summary>
	/// The page: a POST form with the status fields, toolbar, lookup, exceptions and form, then
	/// the grid, whose rows link to PICKUP with their PK_DATA.
	/// </summary>
	public class Window
	{
		private WebPanels _Panels = new WebPanels();
		private WebLookup _Lookup = new WebLookup();
		private XForm _Form = new XForm();
		private WebCellsPanel _Grid;
		private WebBTNS _Buttons = new WebBTNS();
		private string _Path = "/";
		public StreamContext Trans;
		public string ZZLiveBlock = "";
		public string LOGON_LANG = "";
		public string DbName = "";
		public string UID_CODE = "";
		public string Template = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public XStatus WindowsStatus = new XStatus();
		public List<LogisticException> Exceptions = new List<LogisticException>();

		public void AddPanels(WebPanels objWebPanels)
		{
			_Panels = objWebPanels;
		}

		public void AddLookUp(WebLookup objWebLookup)
		{
			_Lookup = objWebLookup;
		}

		public void AddWebForm(XForm objXForm)
		{
			_Form = objXForm;
		}

		public void AddWxfPanel(WebCellsPanel objWebCellsPanel)
		{
			_Grid = objWebCellsPanel;
		}

		public void AddToolBar(WebBTNS objWebBTNS)
		{
			_Buttons.AddRange(objWebBTNS);
		}

		/// <summary>
		/// Loads the posted values into the form's controls, the lookup and its option.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
			HttpRequest request = objHttpContext.Request;
			_Path = request.Path;
			foreach (AComponent component in _Form.Objects)
			{
				component.Text = request[component.Name] ?? component.Text;
			}
			_Lookup.Text = request[_Lookup.Name] ?? _Lookup.Text;
			if (request[_Lookup.XWebOption.Name] != null)
			{
				_Lookup.XWebOption.Text = request[_Lookup.XWebOption.Name];
			}
		}

		public void Render(HtmlTextWriter objTextWriter)
		{
			WindowsStatus["IsPostBack"] = "1";
			StringBuilder status = new StringBuilder();
			StringBuilder link = new StringBuilder(_Path + "?");
			foreach (KeyValuePair<string, string> value in WindowsStatus.Values.Where(value => !value.Key.StartsWith("ZZEvent")))
			{
				status.Append(Hidden(value.Key, value.Value));
				link.Append(HttpUtility.UrlEncode(value.Key) + "=" + HttpUtility.UrlEncode(value.Value) + "&");
			}
			StringBuilder html = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\" /><title>" + HttpUtility.HtmlEncode(UID_CODE)
				+ "</title><style>.pointer{background:#ffd}</style></head><body><form method=\"post\" action=\"" + HttpUtility.HtmlEncode(_Path) + "\">" + status + "<div>");
			foreach (string button in _Buttons)
			{
				html.Append(Button(button));
			}
			WebOption option = _Lookup.XWebOption;
			html.Append("</div><div>");
			if (option.STATUS_CODE == "HIDDEN")
			{
				html.Append(Hidden(option.Name, option.Text));
			}
			else
			{
				html.Append("<select name=\"" + HttpUtility.HtmlEncode(option.Name) + "\">");
				foreach (string[] item in option.Items)
				{
					html.Append("<option value=\"" + HttpUtility.HtmlEncode(item[0]) + "\"" + (item[0] == option.Text ? " selected" : "") + ">" + HttpUtility.HtmlEncode(item[1]) + "</option>");
				}
				html.Append("</select>");
			}
			html.Append("<input type=\"text\" name=\"" + HttpUtility.HtmlEncode(_Lookup.Name) + "\" value=\"" + HttpUtility.HtmlEncode(_Lookup.Text) + "\" />" + Button("RETRIEVE:LOOKUP") + "</div><ul>");
			foreach (LogisticException exception in Exceptions)
			{
				html.Append("<li class=\"exception\">" + HttpUtility.HtmlEncode(exception.Name + " " + exception.Logistic + " " + exception.Refx) + "</li>");
			}
			html.Append("</ul>" + _Form.Html() + "</form>");
			if (_Grid != null)
			{
				html.Append("<table border=\"1\"><tr>");
				foreach (AttributeMapping column in _Grid.Wxf.Columns)
				{
					html.Append("<th>" + HttpUtility.HtmlEncode(column.Name) + "</th>");
				}
				foreach (VContexts row in _Grid.Wxf.Rows)
				{
					html.Append("</tr><tr" + (row["PK_DATA"] == _Grid.Pointer_Value ? " class=\"pointer\"" : "") + ">");
					for (int i = 0; i < _Grid.Wxf.Columns.Count; i++)
					{
						string cell = HttpUtility.HtmlEncode(row[_Grid.Wxf.Columns[i].Name]);
						html.Append("<td>" + (i > 0 ? cell : "<a href=\"" + HttpUtility.HtmlEncode(link + "ZZEventArgs=RETRIEVE%3aPICKUP&ZZEventOpts=" + HttpUtility.UrlEncode(row["PK_DATA"])) + "\">" + cell + "</a>") + "</td>");
					}
				}
				html.Append("</tr></table>");
			}
			objTextWriter.Write(html + "</body></html>");
		}

		private static string Hidden(string name, string value)
		{
			return "<input type=\"hidden\" name=\"" + HttpUtility.HtmlEncode(name) + "\" value=\"" + HttpUtility.HtmlEncode(value) + "\" />";
		}

		private static string Button(string ZZEventArgs)
		{
			return "<button type=\"submit\" name=\"ZZEventArgs\" value=\"" + HttpUtility.HtmlEncode(ZZEventArgs) + "\">" + HttpUtility.HtmlEncode(ZZEventArgs.Substring(ZZEventArgs.IndexOf(':') + 1)) + "</button>";
		}
	}
}
