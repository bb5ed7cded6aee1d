/*
 * Each test sends one request through Program.Run, as the host does, against a fresh database.
 * Post adds the DEMO live block and the postback flag. ZZEventArgs chooses the action, such as
 * RETRIEVE:FIRST or ADDNEW, and form inputs are named Txt_MRVHDTM_ plus the column. Pages are read
 * back with Fixture's pattern helpers, and stored rows are checked through Value.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using Mono.Data.Sqlite;
using Xunit;

using WebHost;

namespace Ixlelin.UserPanel.Tests
{
	/// <summary>
	/// The screen's jobs, each a request run through UID08029AUI as the host runs it.
	/// </summary>
	public class ScreenTests : Fixture
	{
		/// <summary>
		/// Every compulsory field except MR_ODTP_DATE is present, so an ADDNEW without a date
		/// fails. CT02 and WO0002 differ from Seed's values, so a saved update is visible.
		/// </summary>
		private const string Form = "Txt_MRVHDTM_ODTP_CODE=MR&Txt_MRVHDTM_COMP_CODE=C1&Txt_MRVHDTM_CTR_CODE=CT02&Txt_MRVHDTM_WO_NO=WO0002&Txt_MRVHDTM_MR_ODTP_RMKS=bolts";

		[Fact]
		public void Open_ShowsTheFormInOrder_FifteenGridRows_AndSecurityCaptionsOnlyWithTheRight()
		{
			// Sixteen rows are seeded, but the grid shows fifteen.
			for (int i = 10; i < 26; i++)
			{
				Seed("A" + i);
			}
			string page = Program.Run("/", "ZZLiveBlock=DEMO");
			Assert.True(page.IndexOf("Request No.") < page.IndexOf("Order Type") && page.IndexOf("Order Type") < page.IndexOf("Remarks"));
			Assert.Contains("<input type=\"date\" name=\"Txt_MRVHDTM_MR_ODTP_DATE\"", page);
			Assert.Contains("<option value=\"WO0002\">", page);
			Assert.Equal(15, Grid(page).Split(',').Length);
			Assert.Contains("Security Code 1", page);

			// Removing the SECURITY_CODE right hides the security captions. A ZZCDFTM row of type
			// D adds a date input named Txt_CDF_DUE, which with ORDINAL 105000 renders ahead of
			// the ODTP_CODE input.
			Value("DELETE FROM ZZDOCSRIGHTTM WHERE RIGHT_CODE = 'SECURITY_CODE'");
			Value("INSERT INTO ZZCDFTM (UID_CODE, CDF_CODE, CDF_TP_CODE, CDF_NAME01, ORDINAL) VALUES ('UID08029A', 'DUE', 'D', 'Due by', 105000)");
			page = Program.Run("/", "ZZLiveBlock=DEMO");
			Assert.DoesNotContain("Security Code 1", page);
			Assert.Contains("Due by<br /><input type=\"date\" name=\"Txt_CDF_DUE\"", page);
			Assert.True(page.IndexOf("Txt_CDF_DUE") < page.IndexOf("Txt_MRVHDTM_ODTP_CODE"));
		}

		[Fact]
		public void Navigation_MovesByMrNo_AndReportsTheEnds()
		{
			// On an empty table, LAST reports DataBlank rather than a record.
			Assert.Equal("MR_NO DataBlank DataBlank", Exceptions(Post("ZZEventArgs=RETRIEVE:LAST")));
			Seed("A1");
			Seed("A2");
			Seed("A3");
			Assert.Equal("A1", Field(Post("ZZEventArgs=RETRIEVE:FIRST"), "MR_NO"));
			Assert.Equal("A3", Field(Post("ZZEventArgs=RETRIEVE:LAST"), "MR_NO"));
			// NEXT and PREV step from the posted MR_NO. Past A3 or before A1, the page reports
			// DataEOF or DataBOF.
			Assert.Equal("A3", Field(Post("ZZEventArgs=RETRIEVE:NEXT&Txt_MRVHDTM_MR_NO=A2"), "MR_NO"));
			Assert.Equal("A1", Field(Post("ZZEventArgs=RETRIEVE:PREV&Txt_MRVHDTM_MR_NO=A2"), "MR_NO"));
			Assert.Equal("A1", Field(Post("ZZEventArgs=RETRIEVE:CANCEL&Txt_MRVHDTM_MR_NO=A3"), "MR_NO"));
			Assert.Equal("MR_NO DataEOF DataEOF", Exceptions(Post("ZZEventArgs=RETRIEVE:NEXT&Txt_MRVHDTM_MR_NO=A3")));
			Assert.Equal("MR_NO DataBOF DataBOF", Exceptions(Post("ZZEventArgs=RETRIEVE:PREV&Txt_MRVHDTM_MR_NO=A1")));

			// With ZZOrderByAsc set to NO the order reverses: NEXT from A2 gives A1, and FIRST
			// gives A3.
			Value("INSERT INTO ZZSETTINGTM VALUES ('ZZOrderByAsc', 'NO')");
			Assert.Equal("A1", Field(Post("ZZEventArgs=RETRIEVE:NEXT&Txt_MRVHDTM_MR_NO=A2"), "MR_NO"));
			Assert.Equal("A3", Field(Post("ZZEventArgs=RETRIEVE:FIRST"), "MR_NO"));
		}

		[Fact]
		public void Lookup_SearchesAnyColumn_OneColumn_OrMrNo_AndFiltersTheGrid()
		{
			Seed("A1", "CT01", "pump seals");
			Seed("A2", "CT02", "valve A1");
			// With no Txt_Quick_Field, "valve" matches A2 through its remarks. The grid is
			// filtered to the matches, and brackets mark the shown row.
			string page = Post("ZZEventArgs=RETRIEVE:LOOKUP&Txt_Quick_Lookup=valve");
			Assert.Equal("A2", Field(page, "MR_NO"));
			Assert.Equal("[A2]", Grid(page));

			page = Post("ZZEventArgs=RETRIEVE:LOOKUP&Txt_Quick_Field=MRVHDTM.CTR_CODE&Txt_Quick_Lookup=CT01");
			Assert.Equal("A1", Field(page, "MR_NO"));
			Assert.Equal("[A1]", Grid(page));
			// No MR_NO contains "valve", so the form keeps the posted A9 and the grid is empty.
			page = Post("ZZEventArgs=RETRIEVE:LOOKUP&Txt_Quick_Field=MRVHDTM.MR_NO&Txt_Quick_Lookup=valve&Txt_MRVHDTM_MR_NO=A9");
			Assert.Equal("A9", Field(page, "MR_NO"));
			Assert.Equal("", Grid(page));

			// A2's remarks also contain "A1", yet A1 is the record shown.
			Assert.Equal("A1", Field(Post("ZZEventArgs=RETRIEVE:LOOKUP&Txt_Quick_Field=&Txt_Quick_Lookup=A1"), "MR_NO"));
		}

		[Fact]
		public void ActiveTab_AfterALookupOnMrNo_BringsBackTheLookupAndTheRecord()
		{
			Seed("A1");
			Seed("A2", "CT02", "A1 spares");
			Post("ZZEventArgs=RETRIEVE:LOOKUP&Txt_Quick_Field=&Txt_Quick_Lookup=A2");
			// This post carries no lookup fields, yet the earlier request's lookup value, record
			// and filtered grid all come back.
			string page = Post("ZZEventArgs=RETRIEVE:ACTIVETAB");
			Assert.Equal("A2", Field(page, "MR_NO"));
			Assert.Contains("name=\"Txt_Quick_Lookup\" value=\"A2\"", page);
			Assert.Equal("[A2]", Grid(page));
		}

		[Fact]
		public void Pickup_FollowsTheGridRowLink()
		{
			Seed("A1");
			Seed("A2");
			string page = Post("ZZEventArgs=RETRIEVE:FIRST");
			string link = HttpUtility.HtmlDecode(Regex.Match(page, "<a href=\"([^\"]*)\">A2</a>").Groups[1].Value);
			// The link's decoded query runs as a new request without the postback flag, opening A2
			// with the grid unfiltered.
			page = Program.Run("/", link.Substring(link.IndexOf('?') + 1));
			Assert.Equal("A2", Field(page, "MR_NO"));
			Assert.Equal("A1,[A2]", Grid(page));
		}

		[Fact]
		public void Link_OpensOnItsRecord_OnTheFirstRequestOnly()
		{
			Seed("A1");
			Seed("A2");
			// On a first request, lnk_MRVHDTM_MR_NO opens A2. On a postback, the posted MR_NO A1
			// wins.
			Assert.Equal("A2", Field(Program.Run("/", "ZZLiveBlock=DEMO&ZZEventArgs=RETRIEVE&lnk_MRVHDTM_MR_NO=A2"), "MR_NO"));
			Assert.Equal("A1", Field(Post("ZZEventArgs=RETRIEVE&lnk_MRVHDTM_MR_NO=A2&Txt_MRVHDTM_MR_NO=A1"), "MR_NO"));
		}

		[Fact]
		public void AddNew_ShowsAMissingField_ThenAddsADraftWithItsStamps()
		{
			Assert.Equal("MR_ODTP_DATE DataMiss", Exceptions(Post("ZZEventArgs=ADDNEW&" + Form)));
			// The refused insert leaves no row; COUNT comes back as a long.
			Assert.Equal(0L, Value("SELECT COUNT(*) FROM MRVHDTM"));

			string page = Post("ZZEventArgs=ADDNEW&Txt_MRVHDTM_MR_ODTP_DATE=2026-12-03&" + Form);
			Assert.Equal("", Exceptions(page));
			// The number is built from C1 and MR. The row is stamped Draft, with security codes HQ
			// and MRP, right 50 and user DEMO.
			Assert.Equal("C1MR00000001", Field(page, "MR_NO"));
			Assert.Equal("Draft", Field(page, "ODTP_STATUS"));
			Assert.Equal("HQ", Caption(page, "USECURITY_CODE1"));
			Assert.Equal("DEMO", Caption(page, "UZADD_USER"));
			Assert.Equal("[C1MR00000001]", Grid(page));
			Assert.Equal("Draft|CT02|WO0002|bolts|HQ|MRP|50|DEMO", Value("SELECT ODTP_STATUS || '|' || CTR_CODE || '|' || WO_NO || '|' || MR_ODTP_RMKS || '|' "
				+ "|| ZSECURITY_CODE1 || '|' || ZSECURITY_CODE2 || '|' || ZSECURITY_RIGHT || '|' || ZADD_USER FROM MRVHDTM"));
		}

		[Fact]
		public void Update_SavesTheFormAndTheChangeStamps()
		{
			Seed("A1");
			string update = "ZZEventArgs=UPDATE&Txt_MRVHDTM_MR_NO=A1&Txt_MRVHDTM_MR_ODTP_DATE=2026-12-04&" + Form;
			string page;
			using (SqliteConnection other = new SqliteConnection("Data Source=" + DbName))
			{
				// Another writer holds the database: the update fails, and the page says so.
				other.Open();
				using (SqliteTransaction writing = other.BeginTransaction())
				{
					page = Post(update);
				}
			}
			// The refused update leaves the stored remarks empty. Once the other connection is
			// disposed, the same post succeeds.
			Assert.StartsWith("UID08029A SystemError", Exceptions(page));
			Assert.Equal("", Value("SELECT MR_ODTP_RMKS FROM MRVHDTM WHERE MR_NO = 'A1'"));
			page = Post(update);
			Assert.Equal("", Exceptions(page));
			Assert.Equal("DEMO", Caption(page, "UZCHG_USER"));
			Assert.Equal("CT02|bolts|DEMO", Value("SELECT CTR_CODE || '|' || MR_ODTP_RMKS || '|' || ZCHG_USER FROM MRVHDTM WHERE MR_NO = 'A1'"));
			Assert.Equal(new DateTime(2026, 12, 4), Value("SELECT MR_ODTP_DATE FROM MRVHDTM WHERE MR_NO = 'A1'"));
		}

		[Fact]
		public void Delete_RemovesTheHeaderAndItsLines_ThenShowsTheNext()
		{
			Seed("A1");
			Seed("A2");
			// Deleting A1 removes both of its MRVDTLM lines, keeps A2's line, and then shows A2.
			Value("INSERT INTO MRVDTLM (MR_NO, MR_LINE_NO) VALUES ('A1', 1), ('A1', 2), ('A2', 1)");
			string page = Post("ZZEventArgs=DELETE&Txt_MRVHDTM_MR_NO=A1");
			Assert.Equal("", Exceptions(page));
			Assert.Equal("A2", Field(page, "MR_NO"));
			Assert.Equal("A2", Value("SELECT GROUP_CONCAT(MR_NO) FROM MRVHDTM"));
			Assert.Equal("A2", Value("SELECT GROUP_CONCAT(MR_NO) FROM MRVDTLM"));
		}

		[Fact]
		public void Default_FillsOnlyTheEmptyFields()
		{
			// DEFAULT fills ODTP_CODE and CTR_CODE, keeps the posted C2, and leaves WO_NO empty.
			string page = Post("ZZEventArgs=DEFAULT&Txt_MRVHDTM_COMP_CODE=C2");
			Assert.Equal("MR", Field(page, "ODTP_CODE"));
			Assert.Equal("C2", Field(page, "COMP_CODE"));
			Assert.Equal("CT01", Field(page, "CTR_CODE"));
			Assert.Equal("", Field(page, "WO_NO"));
		}

		[Fact]
		public void UserDefinedAction_KeepsTheRecordAsPosted()
		{
			Seed("A1");
			// The unrecognised PRINT:PDF action echoes the posted "as+typed" decoded as "as
			// typed", and nothing is stored.
			string page = Post("ZZEventArgs=PRINT:PDF&Txt_MRVHDTM_MR_NO=A1&Txt_MRVHDTM_MR_ODTP_RMKS=as+typed");
			Assert.Equal("", Exceptions(page));
			Assert.Equal("as typed", Field(page, "MR_ODTP_RMKS"));
			Assert.Equal("", Value("SELECT MR_ODTP_RMKS FROM MRVHDTM"));
		}

		[Fact]
		public void Rights_ARefusedAction_AndAnUnknownLiveBlock_ChangeNothing()
		{
			Seed("A1");
			Value("DELETE FROM ZZDOCSRIGHTTM WHERE RIGHT_CODE = 'DELETE'");
			// With the DELETE right gone, the delete is refused and the row stays.
			Assert.Equal("UID08029A NotDeleteRight", Exceptions(Post("ZZEventArgs=DELETE&Txt_MRVHDTM_MR_NO=A1")));
			Assert.Equal(1L, Value("SELECT COUNT(*) FROM MRVHDTM"));

			// Under an unknown live block, ADDNEW is refused, the security captions are hidden,
			// RETRIEVE is refused for access, and the row count stays at one.
			string page = Program.Run("/", "ZZLiveBlock=UNKNOWN&ZZEventArgs=ADDNEW&Txt_MRVHDTM_MR_ODTP_DATE=2026-12-03&" + Form);
			Assert.Equal("UID08029A NotAddnewRight", Exceptions(page));
			Assert.DoesNotContain("Security Code 1", page);
			Assert.Equal("UID08029A NotAccessRight", Exceptions(Program.Run("/", "ZZLiveBlock=UNKNOWN&ZZEventArgs=RETRIEVE:FIRST")));
			Assert.Equal(1L, Value("SELECT COUNT(*) FROM MRVHDTM"));
		}
	}
}
