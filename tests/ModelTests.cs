/*
 * Each test drives UID08029AM directly, as UID08029AUI calls it, on a fresh database. Model()
 * prepares a writable StreamContext, sets the logon, and only then calls Initialize. Each result
 * entity is flattened by Exceptions into one comparable string. A test closes Trans at its end,
 * and closing without Commit discards that test's writes, as the numbering test shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel.Tests
{
	/// <summary>
	/// UID08029AM's rules that the screen's requests do not reach, called as UID08029AUI calls it.
	/// </summary>
	public class ModelTests : Fixture
	{
		/// <summary>
		/// Trans and ZZLOGON_ID are set before Initialize, in the same order the screen uses, so
		/// every model is built the same way.
		/// </summary>
		private static UID08029AM Model(string ZZLOGON_ID = "DEMO")
		{
			UID08029AM model = new UID08029AM();
			model.Trans = new StreamContext(DbName);
			model.Trans.Writeable = true;
			model.ZZLOGON_ID = ZZLOGON_ID;
			model.Initialize();
			return model;
		}

		/// <summary>
		/// With the default codes C1 and CT01, every compulsory field is filled and passes its
		/// reference check, so a test alters only the field it examines.
		/// </summary>
		private static UID08029AE Entity(string COMP_CODE = "C1", string CTR_CODE = "CT01")
		{
			UID08029AE entity = new UID08029AE();
			entity.ODTP_CODE = "MR";
			entity.COMP_CODE = COMP_CODE;
			entity.CTR_CODE = CTR_CODE;
			entity.WO_NO = "WO0001";
			entity.MR_ODTP_DATE = new DateTime(2026, 12, 1);
			return entity;
		}

		/// <summary>
		/// Each exception becomes "Name Logistic Refx". An empty Refx leaves a trailing space, and
		/// Trim removes it only at the very end, so inner entries keep it: "ODTP_CODE DataMiss
		/// ;COMP_CODE ...".
		/// </summary>
		private static string Exceptions(UID08029AE entity)
		{
			return string.Join(";", entity.Exceptions.Select(e => e.Name + " " + e.Logistic + " " + e.Refx).ToArray()).Trim();
		}

		[Fact]
		public void AddNew_ChecksEveryCompulsoryFieldAndEveryReferenceCode()
		{
			UID08029AM model = Model();
			// Refx is empty for DataMiss, which explains the space before each semicolon.
			Assert.Equal("ODTP_CODE DataMiss ;COMP_CODE DataMiss ;CTR_CODE DataMiss ;WO_NO DataMiss ;MR_ODTP_DATE DataMiss", Exceptions(model.AddNew(new UID08029AE())));
			UID08029AE entity = Entity("C9", "CT9");
			entity.ODTP_CODE = "XX";
			entity.WO_NO = "WO9";
			// The date is valid here, so only the four coded fields report DataNotFd, each
			// carrying its rejected value as Refx.
			Assert.Equal("ODTP_CODE DataNotFd XX;COMP_CODE DataNotFd C9;CTR_CODE DataNotFd CT9;WO_NO DataNotFd WO9", Exceptions(model.AddNew(entity)));
			model.Trans.Close();
		}

		[Fact]
		public void AddNew_NumbersEachSeries_CommitKeepsTheRow_AndCloseWithoutCommitGivesTheNumberBack()
		{
			UID08029AM model = Model();
			// The number is COMP_CODE, then ODTP_CODE, then an eight-digit counter kept per
			// company: C1 + MR + 00000001.
			Assert.Equal("C1MR00000001", model.AddNew(Entity()).MR_NO);
			model.Trans.Commit();
			Assert.Equal("C1MR00000002", model.AddNew(Entity()).MR_NO);
			Assert.Equal("C2MR00000001", model.AddNew(Entity("C2")).MR_NO);
			// Close without Commit drops both the uncommitted C1 row and the C2 row, so only the
			// committed row remains.
			model.Trans.Close();
			Assert.Equal("C1MR00000001", Value("SELECT GROUP_CONCAT(MR_NO) FROM MRVHDTM"));

			model = Model();
			// The counter of the rolled-back row comes back, so a new model hands out 00000002
			// again.
			Assert.Equal("C1MR00000002", model.AddNew(Entity()).MR_NO);
			model.Trans.Close();
		}

		[Fact]
		public void Update_NeedsAnMrNoThatIsThere()
		{
			UID08029AM model = Model();
			Assert.Equal("MR_NO DataMiss", Exceptions(model.Update(Entity())));
			UID08029AE entity = Entity();
			entity.MR_NO = "A9";
			Assert.Equal("MR_NO DataNotFd", Exceptions(model.Update(entity)));
			model.Trans.Close();
		}

		[Fact]
		public void RowsAboveTheLogonsSecurityRight_AreNotSeenUpdatedDeletedOrReferenced()
		{
			// A row and a center both set to 51 are beyond DEMO's reach, while the row set to 50
			// below is found, so 50 is the highest level this logon sees.
			Seed("A1", ZSECURITY_RIGHT: 51);
			Value("UPDATE CENTERM SET ZSECURITY_RIGHT = 51 WHERE CTR_CODE = 'CT02'");
			UID08029AM model = Model();
			XEventArgs args = new XEventArgs();
			args.UDEF_CODE = "FIRST";
			Assert.Equal("MR_NO DataBlank DataBlank", Exceptions(model.Retrieves(args, new UID08029AE())));
			UID08029AE entity = Entity();
			entity.MR_NO = "A1";
			Assert.Equal("MR_NO DataNotFd", Exceptions(model.Update(entity)));
			// The same entity is reused, so Update's exception must be cleared or Delete's result
			// would include it.
			entity.Exceptions.Clear();
			Assert.Equal("MR_NO DataNotFd", Exceptions(model.Delete(entity)));
			Assert.Equal("CTR_CODE DataNotFd CT02", Exceptions(model.AddNew(Entity("C1", "CT02"))));
			model.Trans.Close();

			Seed("A2", ZSECURITY_RIGHT: 50);
			Assert.Equal("A2", Model().Retrieves(args, new UID08029AE()).MR_NO);
		}

		[Theory]
		[InlineData("ACCESS", "UID08029A NotAccessRight")]
		[InlineData("UPDATE", "UID08029A NotUpdateRight")]
		public void RetrievesSearchAndUpdate_AreRefusedWithoutTheirRight_AndOnlyThey(string RIGHT_CODE, string refused)
		{
			Seed("A1");
			Value("DELETE FROM ZZDOCSRIGHTTM WHERE RIGHT_CODE = @p0", RIGHT_CODE);
			UID08029AM model = Model();
			UID08029AE entity = Entity();
			entity.MR_NO = "A1";
			string results = Exceptions(model.Retrieves(new XEventArgs(), Entity())) + "|" + Exceptions(model.Search(new XEventArgs(), Entity()))
				+ "|" + Exceptions(model.AddNew(Entity())) + "|" + Exceptions(model.Update(entity)) + "|" + Exceptions(model.Delete(Entity()));
			// Without ACCESS, both Retrieves and Search are refused. Without UPDATE, only Update
			// is. Counting matches also proves that no other call gets the refusal.
			Assert.Equal(RIGHT_CODE == "ACCESS" ? 2 : 1, results.Split('|').Count(result => result == refused));
			model.Trans.Close();
		}

		[Fact]
		public void Search_FiltersByUpToThreeColumns_GivesEachRowItsPkData_AndKeepsToTheRequestedTop()
		{
			Seed("A1", "CT01", "pump");
			Seed("A2", "CT02", "pump");
			Seed("A3", "CT02", "valve");
			for (int i = 4; i <= 12; i++)
			{
				Seed("A" + i);
			}
			UID08029AM model = Model();
			XEventArgs args = new XEventArgs();
			// The T/V pairs pair a column with a value, and the filters combine: only A2 has both
			// CT02 and "pump". Rows carry PK_DATA as Base64 of "MR_NO=A2" and dates as yyyy-MM-dd.
			args.Top = 10;
			args.Data["T1"] = "MRVHDTM.CTR_CODE";
			args.Data["V1"] = "CT02";
			args.Data["T3"] = "MRVHDTM.MR_ODTP_RMKS";
			args.Data["V3"] = "pump";
			List<VContexts> rows = model.Search(args, new UID08029AE()).Wxf.Rows;
			Assert.Equal("A2", rows.Single()["MR_NO"]);
			Assert.Equal(ZZGeneral.Base64Encoder("MR_NO=A2"), rows.Single()["PK_DATA"]);
			Assert.Equal("2026-12-01", rows.Single()["MR_ODTP_DATE"]);
			args = new XEventArgs();
			args.Top = 20;
			// With a Top of 20, all twelve rows come back.
			Assert.Equal(12, model.Search(args, new UID08029AE()).Wxf.Rows.Count);
			model.Trans.Close();
		}

		[Fact]
		public void ListForms_VerifyAndDefaultEachEntity()
		{
			// An empty entity takes the ZZDEFAULTTM values and COMP_CODE C1. The filled one keeps
			// its own values. Verify then reports without adding: WO_NO is still missing from the
			// first, and C9 is unknown.
			Value("INSERT INTO ZZDEFAULTTM VALUES ('UID08029A', 'ODTP_XREV', '2'), ('UID08029A', 'MR_ODTP_DATE', '2026-01-31')");
			UID08029AM model = Model();
			UID08029AE filled = Entity("C9");
			filled.ODTP_XREV = 5;
			List<UID08029AE> entitys = model.Default(new List<UID08029AE> { new UID08029AE(), filled });
			Assert.Equal("2 2026-01-31 C1", entitys[0].ODTP_XREV + " " + entitys[0].MR_ODTP_DATE.ToString("yyyy-MM-dd") + " " + entitys[0].COMP_CODE);
			Assert.Equal("5 2026-12-01 C9", entitys[1].ODTP_XREV + " " + entitys[1].MR_ODTP_DATE.ToString("yyyy-MM-dd") + " " + entitys[1].COMP_CODE);
			entitys = model.Verify(entitys);
			Assert.Equal("WO_NO DataMiss", Exceptions(entitys[0]));
			Assert.Equal("COMP_CODE DataNotFd C9", Exceptions(entitys[1]));
			model.Trans.Close();
		}
	}
}
