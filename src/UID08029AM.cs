/*
 * Implements the business logic behind a screen that maintains header records of the MRVHDTM
 * table, keyed by MR_NO, and the rows stored under the same MR_NO in MRVDTLM. A caller sets the
 * inherited transaction, live block and logon id, then calls Initialize, which hands them to the
 * helper objects every other method uses. Verify checks required fields and looks each code up in
 * its master table under the data-permission filter; AddNew and Update run it and stop on any
 * error. Search, Retrieves, AddNew, Update and Delete each first check a document right, and all
 * methods report failures by adding a LogisticException to the entity's Exceptions rather than
 * throwing. The query fields objRetrieveEntity, objCondition and objEntityContainer are
 * overwritten by each lookup, so they only ever hold the latest query's state.
 */
using System.Collections.Generic;
using Ixlelin.Framework;
using Ixlelin.Entity;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// ZZLiveBlock, Trans and ZZLOGON_ID are not declared here and come from BLogic; the helper
	/// objects below see none of them until Initialize copies them across.
	/// </summary>
	public class UID08029AM : BLogic
	{
		/// <summary>
		/// Used as the tag on every trace message written by Retrieves.
		/// </summary>
		private const string ZFILE_NAME = "UID08029AM";
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Shared scratch state: Verify, Update and Delete reassign these for each query, and
		/// Retrieves writes objCondition while using its own local objRetrieveEntity.
		/// </summary>
		private CriteriaRetrieve objRetrieveEntity;
		private List<EntityObject> objEntityContainer;
		private Condition objCondition;

		/// <summary>
		/// Carries the screen code set in the constructor; Default asks it for a default per field
		/// name.
		/// </summary>
		private ZZDefault objDefault = new ZZDefault();
		/// <summary>
		/// Its TABLE_NAME is switched per master table in Verify and set back to MRVHDTM in
		/// Initialize, AddNew and Update, and every AccessCondition call filters against whichever
		/// name is current.
		/// </summary>
		private ZZDataPermission _DataPermission = new ZZDataPermission();
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		/// <summary>
		/// Supplies the ZZOrderByAsc setting that fixes the sort direction Retrieves navigates in.
		/// </summary>
		private ZZSetting _Setting = new ZZSetting();
		private XConvert _Convert = new XConvert();

		/// <summary>
		/// UID_CODE is set here so objDefault has its screen code even before Initialize runs.
		/// </summary>
		public UID08029AM()
		{
			objDefault.UID_CODE = "UID08029A";
		}

		/// <summary>
		/// Must run after Trans, ZZLiveBlock and ZZLOGON_ID are set; it also loads the data access
		/// right for MRVHDTM, which later AccessCondition calls rely on.
		/// </summary>
		public void Initialize()
		{
			objDefault.ZZLiveBlock = ZZLiveBlock;
			objDefault.Trans = Trans;
			objDefault.ZZLOGON_ID = ZZLOGON_ID;
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;
			_DataPermission.ZZLiveBlock = ZZLiveBlock;
			_DataPermission.Trans = Trans;
			_DataPermission.TABLE_NAME = "MRVHDTM";
			_DataPermission.ZZLOGON_ID = ZZLOGON_ID;
			_DataPermission.DataAccessRight();
			_DocsPermission.ZZLiveBlock = ZZLiveBlock;
			_DocsPermission.Trans = Trans;
			_Setting.ZZLOGON_ID = ZZLOGON_ID;
			_Setting.Trans = Trans;
		}

		/// <summary>
		/// Collects every problem instead of stopping at the first: each blank required field adds
		/// a DataMiss, and each non-blank code is then looked up (Top = 1) in its master table
		/// under the permission filter. A missing or unverified row adds DataNotFd; a found row
		/// overwrites the entity's value with the stored value. A blank field therefore gets
		/// DataMiss only and is never looked up. MR_ODTP_DATE is only checked for presence, not
		/// looked up.
		/// </summary>
		public UID08029AE Verify(UID08029AE _Entity)
		{
			// MR_NO is trimmed before anything else, so the key compared later in Update and
			// Delete has no surrounding spaces.
			_Entity.MR_NO = _Entity.MR_NO.Trim();
			if (Util.IsNullOrEmpty(_Entity.ODTP_CODE)) {
				_Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataMiss", ""));
			}
			if (Util.IsNullOrEmpty(_Entity.COMP_CODE)) {
				_Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataMiss", ""));
			}
			if (Util.IsNullOrEmpty(_Entity.CTR_CODE)) {
				_Entity.Exceptions.Add(new LogisticException("CTR_CODE", "DataMiss", ""));
			}
			if (Util.IsNullOrEmpty(_Entity.WO_NO)) {
				_Entity.Exceptions.Add(new LogisticException("WO_NO", "DataMiss", ""));
			}
			if (Util.IsNullOrEmpty(_Entity.MR_ODTP_DATE)) {
				_Entity.Exceptions.Add(new LogisticException("MR_ODTP_DATE", "DataMiss", ""));
			}
			// Same pattern for each of the four codes: build a one-row query, let _DataPermission
			// add its restriction for that table, then inspect the first result.
			if (!Util.IsNullOrEmpty(_Entity.ODTP_CODE)) {
				objRetrieveEntity = new CriteriaRetrieve(typeof(ZUODTPTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("ODTP_CODE", _Entity.ODTP_CODE);
				_DataPermission.TABLE_NAME = "ZUODTPTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0) {
					_Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
				} else {
					ZUODTPTMEntity objODTP_CODE_ZUODTPTMEntity = (ZUODTPTMEntity) objEntityContainer[0];
					// A returned row still counts as missing unless its Verified flag is set.
					if (objODTP_CODE_ZUODTPTMEntity.Verified) {
						_Entity.ODTP_CODE = objODTP_CODE_ZUODTPTMEntity.ODTP_CODE;
					} else	{
						_Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
					}
				}
			}
			if (!Util.IsNullOrEmpty(_Entity.COMP_CODE)) {
				objRetrieveEntity = new CriteriaRetrieve(typeof(ZNCOMPTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("COMP_CODE", _Entity.COMP_CODE);
				_DataPermission.TABLE_NAME = "ZNCOMPTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0) {
					_Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
				} else {
					ZNCOMPTMEntity objCOMP_CODE_ZNCOMPTMEntity = (ZNCOMPTMEntity) objEntityContainer[0];
					if (objCOMP_CODE_ZNCOMPTMEntity.Verified) {
						_Entity.COMP_CODE = objCOMP_CODE_ZNCOMPTMEntity.COMP_CODE;
					} else	{
						_Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
					}
				}
			}
			if (!Util.IsNullOrEmpty(_Entity.CTR_CODE)) {
				objRetrieveEntity = new CriteriaRetrieve(typeof(CENTERMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("CTR_CODE", _Entity.CTR_CODE);
				_DataPermission.TABLE_NAME = "CENTERM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0) {
					_Entity.Exceptions.Add(new LogisticException("CTR_CODE", "DataNotFd", _Entity.CTR_CODE));
				} else {
					CENTERMEntity objCTR_CODE_CENTERMEntity = (CENTERMEntity) objEntityContainer[0];
					if (objCTR_CODE_CENTERMEntity.Verified) {
						_Entity.CTR_CODE = objCTR_CODE_CENTERMEntity.CTR_CODE;
					} else	{
						_Entity.Exceptions.Add(new LogisticException("CTR_CODE", "DataNotFd", _Entity.CTR_CODE));
					}
				}
			}
			if (!Util.IsNullOrEmpty(_Entity.WO_NO)) {
				objRetrieveEntity = new CriteriaRetrieve(typeof(WORHDTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("WO_NO", _Entity.WO_NO);
				_DataPermission.TABLE_NAME = "WORHDTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0) {
					_Entity.Exceptions.Add(new LogisticException("WO_NO", "DataNotFd", _Entity.WO_NO));
				} else {
					WORHDTMEntity objWO_NO_WORHDTMEntity = (WORHDTMEntity) objEntityContainer[0];
					if (objWO_NO_WORHDTMEntity.Verified) {
						_Entity.WO_NO = objWO_NO_WORHDTMEntity.WO_NO;
					} else	{
						_Entity.Exceptions.Add(new LogisticException("WO_NO", "DataNotFd", _Entity.WO_NO));
					}
				}
			}
			return _Entity;
		}

		/// <summary>
		/// Returns a new list in input order, but its items are the same objects, each changed in
		/// place by the single-entity Verify.
		/// </summary>
		public List<UID08029AE> Verify(List<UID08029AE> _Entitys)
		{
			List<UID08029AE> _EntityContainer = new List<UID08029AE>();
			foreach(UID08029AE _Entity in _Entitys) {
				_EntityContainer.Add(Verify(_Entity));
			}
			return _EntityContainer;
		}

		/// <summary>
		/// Passes each field's current value into getDefault and stores what comes back, for the
		/// nine editable fields only; audit and security fields are left as they are.
		/// </summary>
		public UID08029AE Default(UID08029AE _Entity)
		{
			_Entity.MR_NO = objDefault.getDefault("MR_NO", _Entity.MR_NO);
			_Entity.ODTP_XREV = objDefault.getDefault("ODTP_XREV", _Entity.ODTP_XREV);
			_Entity.ODTP_STATUS = objDefault.getDefault("ODTP_STATUS", _Entity.ODTP_STATUS);
			_Entity.ODTP_CODE = objDefault.getDefault("ODTP_CODE", _Entity.ODTP_CODE);
			_Entity.COMP_CODE = objDefault.getDefault("COMP_CODE", _Entity.COMP_CODE);
			_Entity.CTR_CODE = objDefault.getDefault("CTR_CODE", _Entity.CTR_CODE);
			_Entity.WO_NO = objDefault.getDefault("WO_NO", _Entity.WO_NO);
			_Entity.MR_ODTP_DATE = objDefault.getDefault("MR_ODTP_DATE", _Entity.MR_ODTP_DATE);
			_Entity.MR_ODTP_RMKS = objDefault.getDefault("MR_ODTP_RMKS", _Entity.MR_ODTP_RMKS);
			return _Entity;
		}

		/// <summary>
		/// Same element-by-element pattern as the list form of Verify.
		/// </summary>
		public List<UID08029AE> Default(List<UID08029AE> _Entitys)
		{
			List<UID08029AE> _EntityContainer = new List<UID08029AE>();
			foreach(UID08029AE _Entity in _Entitys) {
				_EntityContainer.Add(Default(_Entity));
			}
			return _EntityContainer;
		}

		/// <summary>
		/// Runs the stored query QID08029A with up to three filter pairs taken from the event data
		/// (T1/V1, T2/V2, T3/V3) and returns the rows as a Wxf grid on the entity.
		/// </summary>
		public UID08029AE Search(XEventArgs objEventArgs, UID08029AE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID08029A", ZZLOGON_ID, "ACCESS")) {
				_Entity.Exceptions.Add(new LogisticException("UID08029A", "NotAccessRight", ""));
				return _Entity;
			}
			ZZSQLStatement objZZSQLStatement = new ZZSQLStatement();
			objZZSQLStatement.Trans = Trans;
			objZZSQLStatement.UID_CODE = "UID08029A";
			objZZSQLStatement.ZZLiveBlock = ZZLiveBlock;
			// Fetches one more row than requested: Top = 20 gives Restrict = 21.
			objZZSQLStatement.Restrict = objEventArgs.Top + 1;
			objZZSQLStatement.Process("QID08029A");
			ZZQLite objZZQLite = objZZSQLStatement.oZZQLite;

			objZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
			objZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
			objZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
			objZZQLite.Make();
			QueryRows objRows = new QueryRows(Trans);
			objRows.CommandText = objZZQLite.SQLStatement;
			objRows.Top = objZZSQLStatement.Restrict;
			objRows.Open();
			// The grid's columns are declared once, in AttributeMappings order, before any row is
			// added.
			Wxf objWxf = new Wxf();
			objWxf.XDeclareStart();
			foreach(AttributeMapping objAttributeMapping in objZZQLite.AttributeMappings) {
				objWxf.XDeclare(objAttributeMapping);
			}
			objWxf.XDeclareFinal();
			ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
			objZZCOLUMN.Trans = Trans;
			// Row values are read by position i, which only lines up with the mapping names
			// because both follow the same AttributeMappings order.
			while(!objRows.EOF) {
				string PK_DATA = "";
				objWxf.AddNew();
				int i = 0;
				foreach(AttributeMapping objAttributeMapping in objZZQLite.AttributeMappings) {
					object objValue = objRows[i];
					objWxf[objAttributeMapping.Name] = objValue;
					// Loads the column metadata for this mapping into the single shared
					// objZZCOLUMN, so PK_COLUMN_BIT always refers to the current column.
					objZZCOLUMN.getDefault(objAttributeMapping.TableName, objAttributeMapping.ColumnName);
					if (objZZCOLUMN.PK_COLUMN_BIT) {
						if (PK_DATA != "") {
							PK_DATA += "|";
						}
						// Each key column adds Base64("COLUMN=value"), and keys are joined with
						// "|": keys MR_NO = M001 and SEQ = 2 give Base64("MR_NO=M001") + "|" +
						// Base64("SEQ=2").
						PK_DATA += ZZGeneral.Base64Encoder(objAttributeMapping.ColumnName + "=" + objValue);
					}
					i++;
				}
				objWxf.PK_DATA = PK_DATA;
				objWxf.Update();
				objRows.MoveNext();
			}
			objRows.Close();
			_Entity.Wxf = objWxf;
			return _Entity;
		}
		
		/// <summary>
		/// Navigates MRVHDTM by MR_NO: UDEF_CODE picks the condition and order, and the first row
		/// returned is copied into the entity.
		/// </summary>
		public UID08029AE Retrieves(XEventArgs objEventArgs, UID08029AE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID08029A", ZZLOGON_ID, "ACCESS")) {
				_Entity.Exceptions.Add(new LogisticException("UID08029A", "NotAccessRight", ""));
				return _Entity;
			}
			
			CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(MRVHDTMEntity));
			objRetrieveEntity.Top = objEventArgs.Top;
			objCondition = objRetrieveEntity.NewCondition();
			// All cases below flip their comparisons and ordering on this flag, so descending mode
			// mirrors ascending.
			bool bOrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");
			switch (objEventArgs.UDEF_CODE)
			{
				case "FIRST":
					objRetrieveEntity.OrderBy("MR_NO", bOrderByAsc);
					break;
				// Sorting opposite to the configured direction puts the last record first, and
				// only the first row is used.
				case "LAST":
					objRetrieveEntity.OrderBy("MR_NO", !bOrderByAsc);
					break;
				// The anchor is P_DATA when it is non-empty, otherwise MR_NO; ascending with MR_NO
				// = M005 and P_DATA empty gives MR_NO > M005 sorted ascending, whose first row is
				// the next key.
				case "NEXT":
					if (_Entity.P_DATA == "") {
						if (bOrderByAsc) {
							objCondition.GreaterThan("MR_NO", _Entity.MR_NO);
						} else {
							objCondition.LessThan("MR_NO", _Entity.MR_NO);
						}
					} else {
						if (bOrderByAsc) {
							objCondition.GreaterThan("MR_NO", _Entity.P_DATA);
						} else {
							objCondition.LessThan("MR_NO", _Entity.P_DATA);
						}
					}
					objRetrieveEntity.OrderBy("MR_NO", bOrderByAsc);
					break;
				// Sorts in reverse so the nearest smaller key comes first: ascending with M005
				// gives MR_NO < M005 sorted descending, so M004 is returned before M003.
				case "PREV":
					if (bOrderByAsc) {
						objCondition.LessThan("MR_NO", _Entity.MR_NO);
					} else {
						objCondition.GreaterThan("MR_NO", _Entity.MR_NO);
					}
					objRetrieveEntity.OrderBy("MR_NO", !bOrderByAsc);
					break;
				case "CANCEL":
					objRetrieveEntity.OrderBy("MR_NO", bOrderByAsc);
					break;
				// LOOKUP_COLUMN_NAME is a semicolon-separated list, and each name gets an
				// Expression against the same LOOKUP_DATA.
				case "LOOKUP":
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);					
					string LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
					string LOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];
					// With the appended ';' the split yields one more element than names given:
					// "A;B" becomes A, B and an empty name.
					LOOKUP_COLUMN_NAME += ";";
					string[] sColumnNames = LOOKUP_COLUMN_NAME.Split(";".ToCharArray());
					for (int i = 0; i < sColumnNames.Length; i++)
					{
						string sColumnName = sColumnNames[i];
						// When the event data holds more than one entry, each expression goes into
						// a nested condition created from objCondition; otherwise it is added
						// directly to objCondition.
						if (objEventArgs.Data.Count > 1)
						{
							Condition objCondition0 = objCondition.NewCondition();
							objCondition0.Expression(sColumnName, LOOKUP_DATA);
						}
						else
						{
							objCondition.Expression(sColumnName, LOOKUP_DATA);
						}
					}
					objRetrieveEntity.OrderBy("MR_NO", bOrderByAsc);
					break;
				// With an MR_NO this is an exact match; with a blank MR_NO there is no key filter
				// and the first record in configured order is returned.
				case "ACTIVETAB":
					if (_Entity.MR_NO != "") {
						objCondition.Equals("MR_NO", _Entity.MR_NO);
					}
					objRetrieveEntity.OrderBy("MR_NO", bOrderByAsc);
					break;
				default:
					if (_Entity.MR_NO != "") {
						objCondition.Equals("MR_NO", _Entity.MR_NO);
					}
					objRetrieveEntity.OrderBy("MR_NO", bOrderByAsc);
					break;
			}
			// Added after the switch so every navigation mode is restricted by data permission.
			_DataPermission.AccessCondition(objCondition);
			List<MRVHDTMEntity> objMRVHDTMEntitys = Trans.RetrieveEntitys<MRVHDTMEntity>(objRetrieveEntity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objMRVHDTMEntitys.Count);
			// An empty result is reported by mode: NEXT gives DataEOF, PREV gives DataBOF, FIRST
			// or LAST give DataBlank; LOOKUP and ACTIVETAB return the entity unchanged with no
			// error, and CANCEL alone marks it Verified.
			if (objMRVHDTMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT") {
				_Entity.Exceptions.Add(new LogisticException("MR_NO", "DataEOF", "DataEOF"));
				return _Entity;
			} else	if (objMRVHDTMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV") {
				_Entity.Exceptions.Add(new LogisticException("MR_NO", "DataBOF", "DataBOF"));
				return _Entity;
			} else	if (objMRVHDTMEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST")) {
				_Entity.Exceptions.Add(new LogisticException("MR_NO", "DataBlank", "DataBlank"));
				return _Entity;
			} else	if (objMRVHDTMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP") {
			} else	if (objMRVHDTMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB") {
			} else	if (objMRVHDTMEntitys.Count == 0) {
				if (objEventArgs.UDEF_CODE == "CANCEL") {
					_Entity.DATA_STATUS_CODE = "Verified";
				}
			} else	{
				// Only the first row is used, whatever Top allowed; audit dates are turned into
				// strings through _Convert.
				MRVHDTMEntity objMRVHDTMEntity = objMRVHDTMEntitys[0];
				// Sets a static trace flag that stays set after this call.
				ZZTrace.IXLELIN_DEBUG_LOG = true;
				_Entity.MR_NO = objMRVHDTMEntity.MR_NO;
				_Entity.ODTP_XREV = objMRVHDTMEntity.ODTP_XREV;
				_Entity.ODTP_STATUS = objMRVHDTMEntity.ODTP_STATUS;
				_Entity.ODTP_CODE = objMRVHDTMEntity.ODTP_CODE;
				_Entity.COMP_CODE = objMRVHDTMEntity.COMP_CODE;
				_Entity.CTR_CODE = objMRVHDTMEntity.CTR_CODE;
				_Entity.WO_NO = objMRVHDTMEntity.WO_NO;
				_Entity.MR_ODTP_DATE = objMRVHDTMEntity.MR_ODTP_DATE;
				_Entity.MR_ODTP_RMKS = objMRVHDTMEntity.MR_ODTP_RMKS;
				_Entity.UZADD_DATE = _Convert.ToDateTimeString(objMRVHDTMEntity.ZADD_DATE);
				_Entity.UZADD_USER = objMRVHDTMEntity.ZADD_USER;
				_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objMRVHDTMEntity.ZCHG_DATE);
				_Entity.UZCHG_USER = objMRVHDTMEntity.ZCHG_USER;
				_Entity.USECURITY_CODE1 = objMRVHDTMEntity.ZSECURITY_CODE1;
				_Entity.USECURITY_CODE2 = objMRVHDTMEntity.ZSECURITY_CODE2;
				_Entity.USECURITY_CODE3 = objMRVHDTMEntity.ZSECURITY_CODE3;
				_Entity.USECURITY_CODE4 = objMRVHDTMEntity.ZSECURITY_CODE4;
				_Entity.USECURITY_CODE5 = objMRVHDTMEntity.ZSECURITY_CODE5;
				_Entity.USECURITY_CODE6 = objMRVHDTMEntity.ZSECURITY_CODE6;
				_Entity.DATA_STATUS_CODE = "Verified";
				
			}
			return _Entity;
			
		}
		/// <summary>
		/// Needs the ADDNEW right, then Verify must pass, because the key generator below uses the
		/// company and order-type codes that Verify has checked and replaced with their stored
		/// values.
		/// </summary>
		public UID08029AE AddNew(UID08029AE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID08029A", ZZLOGON_ID, "ADDNEW")) {
				_Entity.Exceptions.Add(new LogisticException("UID08029A", "NotAddnewRight", ""));
				return _Entity;
			}
			_Entity.ATVT_CODE = "ADDNEW";
			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count > 0)
			{
				return _Entity;
			}
			MRVHDTMEntity objMRVHDTMEntity = new MRVHDTMEntity();
			ZZHDKeyLib objZZHDKeyLib = new ZZHDKeyLib();
			objZZHDKeyLib.Trans = Trans;
			objZZHDKeyLib.COMP_CODE = _Entity.COMP_CODE;
			objZZHDKeyLib.ODTP_CODE = _Entity.ODTP_CODE;
			objZZHDKeyLib.ODTP_CLASS_CODE = "MR";
			// The new MR_NO is generated from COMP_CODE, ODTP_CODE and class "MR" and replaces any
			// MR_NO the caller supplied.
			objZZHDKeyLib.Process();
			_Entity.MR_NO = objZZHDKeyLib.ORD_NO;
			objMRVHDTMEntity.MR_NO = _Entity.MR_NO;
			// Existence probe: loading by the new key and finding it Verified means the number is
			// already taken, so DataExist is returned and nothing is saved.
			Trans.RetrieveEntity(objMRVHDTMEntity);
			if (objMRVHDTMEntity.Verified)
			{
				_Entity.Exceptions.Add(new LogisticException("MR_NO", "DataExist", _Entity.MR_NO));
				return _Entity;
			}
			objMRVHDTMEntity.ZADD_DATE = System.DateTime.Now;
			objMRVHDTMEntity.ZADD_USER = ZZLOGON_ID;
			_DataPermission.TABLE_NAME = "MRVHDTM";
			// The security codes and right are stamped from the current user's access right on
			// MRVHDTM at creation time; Update never changes them.
			_DataPermission.DataAccessRight();
			objMRVHDTMEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			objMRVHDTMEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			objMRVHDTMEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			objMRVHDTMEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			objMRVHDTMEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			objMRVHDTMEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			objMRVHDTMEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
			_Entity.UZADD_DATE = _Convert.ToDateTimeString(objMRVHDTMEntity.ZADD_DATE);
			_Entity.UZADD_USER = objMRVHDTMEntity.ZADD_USER;
			// No change date or user is assigned in this method, so these two fields show whatever
			// the new entity holds.
			_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objMRVHDTMEntity.ZCHG_DATE);
			_Entity.UZCHG_USER = objMRVHDTMEntity.ZCHG_USER;
			_Entity.USECURITY_CODE1 = objMRVHDTMEntity.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2 = objMRVHDTMEntity.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3 = objMRVHDTMEntity.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4 = objMRVHDTMEntity.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5 = objMRVHDTMEntity.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6 = objMRVHDTMEntity.ZSECURITY_CODE6;
			objMRVHDTMEntity.MR_NO = _Entity.MR_NO;
			objMRVHDTMEntity.ODTP_XREV = _Entity.ODTP_XREV;
			objMRVHDTMEntity.ODTP_STATUS = _Entity.ODTP_STATUS;
			objMRVHDTMEntity.ODTP_CODE = _Entity.ODTP_CODE;
			objMRVHDTMEntity.COMP_CODE = _Entity.COMP_CODE;
			objMRVHDTMEntity.CTR_CODE = _Entity.CTR_CODE;
			objMRVHDTMEntity.WO_NO = _Entity.WO_NO;
			objMRVHDTMEntity.MR_ODTP_DATE = _Entity.MR_ODTP_DATE;
			objMRVHDTMEntity.MR_ODTP_RMKS = _Entity.MR_ODTP_RMKS;
			// Status is forced to Draft on both objects, overriding the value copied just above
			// and whatever the caller sent.
			objMRVHDTMEntity.ODTP_STATUS = _Entity.ODTP_STATUS = "Draft";
			// DATA_STATUS_CODE becomes Verified only after SaveChanges returns without throwing.
			Trans.SaveChanges(objMRVHDTMEntity);
			_Entity.DATA_STATUS_CODE = "Verified";
			return _Entity;
			
		}

		/// <summary>
		/// A blank MR_NO adds DataMiss but Verify still runs, so the caller gets all errors
		/// together before anything is read.
		/// </summary>
		public UID08029AE Update(UID08029AE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID08029A", ZZLOGON_ID, "UPDATE")) {
				_Entity.Exceptions.Add(new LogisticException("UID08029A", "NotUpdateRight", ""));
				return _Entity;
			}
			_Entity.ATVT_CODE = "UPDATE";
			if (_Entity.MR_NO == "") {
				_Entity.Exceptions.Add(new LogisticException("MR_NO", "DataMiss", ""));
			}
			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count > 0)
			{
				return _Entity;
			}
			objRetrieveEntity = new CriteriaRetrieve(typeof(MRVHDTMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("MR_NO", _Entity.MR_NO);
			_DataPermission.TABLE_NAME = "MRVHDTM";
			// UpdateCondition narrows the query, so a record outside the user's update permission
			// is not found and ends in DataNotFd.
			_DataPermission.UpdateCondition(objCondition);
			EntityObject objEntityObject = Trans.RetrieveEntity(objRetrieveEntity);
			if (objEntityObject != null) {
				MRVHDTMEntity objMRVHDTMEntity = (MRVHDTMEntity) objEntityObject;
				if (objMRVHDTMEntity.Verified) {
					objMRVHDTMEntity.ZCHG_DATE = System.DateTime.Now;
					objMRVHDTMEntity.ZCHG_USER = ZZLOGON_ID;
					objMRVHDTMEntity.MR_NO = _Entity.MR_NO;
					objMRVHDTMEntity.ODTP_XREV = _Entity.ODTP_XREV;
					// Unlike AddNew, the caller's ODTP_STATUS is written as given.
					objMRVHDTMEntity.ODTP_STATUS = _Entity.ODTP_STATUS;
					objMRVHDTMEntity.ODTP_CODE = _Entity.ODTP_CODE;
					objMRVHDTMEntity.COMP_CODE = _Entity.COMP_CODE;
					objMRVHDTMEntity.CTR_CODE = _Entity.CTR_CODE;
					objMRVHDTMEntity.WO_NO = _Entity.WO_NO;
					objMRVHDTMEntity.MR_ODTP_DATE = _Entity.MR_ODTP_DATE;
					objMRVHDTMEntity.MR_ODTP_RMKS = _Entity.MR_ODTP_RMKS;
					Trans.SaveChanges(objMRVHDTMEntity);
					// Audit and security fields are read back after the save, so the entity
					// reflects the new change date and user.
					_Entity.UZADD_DATE = _Convert.ToDateTimeString(objMRVHDTMEntity.ZADD_DATE);
					_Entity.UZADD_USER = objMRVHDTMEntity.ZADD_USER;
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objMRVHDTMEntity.ZCHG_DATE);
					_Entity.UZCHG_USER = objMRVHDTMEntity.ZCHG_USER;
					_Entity.USECURITY_CODE1 = objMRVHDTMEntity.ZSECURITY_CODE1;
					_Entity.USECURITY_CODE2 = objMRVHDTMEntity.ZSECURITY_CODE2;
					_Entity.USECURITY_CODE3 = objMRVHDTMEntity.ZSECURITY_CODE3;
					_Entity.USECURITY_CODE4 = objMRVHDTMEntity.ZSECURITY_CODE4;
					_Entity.USECURITY_CODE5 = objMRVHDTMEntity.ZSECURITY_CODE5;
					_Entity.USECURITY_CODE6 = objMRVHDTMEntity.ZSECURITY_CODE6;
					_Entity.DATA_STATUS_CODE = "Verified";
				} else	{
					_Entity.Exceptions.Add(new LogisticException("MR_NO", "DataNotFd", ""));
				}
			} else	{
				_Entity.Exceptions.Add(new LogisticException("MR_NO", "DataNotFd", ""));
			}
			return _Entity;
			
		}
		/// <summary>
		/// Needs the DELETE right; a blank MR_NO returns at once, and Verify is not run.
		/// </summary>
		public UID08029AE Delete(UID08029AE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID08029A", ZZLOGON_ID, "DELETE")) {
				_Entity.Exceptions.Add(new LogisticException("UID08029A", "NotDeleteRight", ""));
				return _Entity;
			}
			_Entity.ATVT_CODE = "DELETE";
			if (_Entity.MR_NO == "")
			{
				_Entity.Exceptions.Add(new LogisticException("MR_NO", "DataMiss", ""));
				return _Entity;
			}
			objRetrieveEntity = new CriteriaRetrieve(typeof(MRVHDTMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("MR_NO", _Entity.MR_NO);
			// DeleteCondition filters against whatever TABLE_NAME _DataPermission currently holds.
			_DataPermission.DeleteCondition(objCondition);
			EntityObject objEntityObject = Trans.RetrieveEntity(objRetrieveEntity);
			if (objEntityObject != null) {
				if (objEntityObject.Verified) {
					// The header is deleted first, and only when it exists and is verified do its
					// detail rows get removed.
					Trans.DeleteEntity(objEntityObject);

					// 상세 물품입고의뢰내역 Delete
					CriteriaRetrieve objRetrieveEntity02 = new CriteriaRetrieve(typeof(MRVDTLMEntity));
					objCondition = objRetrieveEntity02.NewCondition();
					objCondition.Equals("MR_NO", _Entity.MR_NO);
					// The detail query has no permission condition, so every row with this MR_NO
					// is deleted, and zero rows is fine.
					List<EntityObject> objMRVDTLMEntitys = Trans.RetrieveEntitys(objRetrieveEntity02);
					for (int i=0; i<objMRVDTLMEntitys.Count;i++)
					{
						Trans.DeleteEntity(objMRVDTLMEntitys[i]);
					}


				} else	{
					_Entity.Exceptions.Add(new LogisticException("MR_NO", "DataNotFd", ""));
					return _Entity;
				}
			} else	{
				_Entity.Exceptions.Add(new LogisticException("MR_NO", "DataNotFd", ""));
			}
			return _Entity;
			
		}

		/// <summary>
		/// No UDEF_CODE is handled yet, so the entity is returned unchanged.
		/// </summary>
		public UID08029AE UserDefine(XEventArgs cMethod, UID08029AE _Entity)
		{
			switch (cMethod.UDEF_CODE)
			{
				default:
					break;
			}
			return _Entity;
		}
	}
}
