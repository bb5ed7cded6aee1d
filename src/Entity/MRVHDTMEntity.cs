/*
 * Holds one MRVHDTM row in twenty get/set properties, each backed by its own private field and
 * tagged with an AttributeMapping that names the MRVHDTM column of the same name. Fifteen are
 * strings, ODTP_XREV and ZSECURITY_RIGHT are ints, and MR_ODTP_DATE, ZADD_DATE and ZCHG_DATE are
 * DateTimes. No accessor checks, converts or derives anything, so a value read back is exactly the
 * value last set. A new instance starts with empty strings, zero ints and DateTime.MinValue dates
 * until its properties are set.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// Entity for one MRVHDTM row.
	/// </summary>
	public class MRVHDTMEntity : EntityObject
	{
		/// <summary>
		/// The string fields start as empty strings rather than null, so a fresh entity reads ""
		/// for each text column.
		/// </summary>
		private string _MR_NO = "";
		/// <summary>
		/// Starts at 0, as does _ZSECURITY_RIGHT.
		/// </summary>
		private int _ODTP_XREV = 0;
		private string _ODTP_STATUS = "";
		private string _ODTP_CODE = "";
		private string _COMP_CODE = "";
		private string _CTR_CODE = "";
		private string _WO_NO = "";
		/// <summary>
		/// This field has no initializer, so it holds default(DateTime), which is
		/// DateTime.MinValue, until a value is set; the same holds for _ZADD_DATE and _ZCHG_DATE.
		/// </summary>
		private DateTime _MR_ODTP_DATE;
		private string _MR_ODTP_RMKS = "";
		private DateTime _ZADD_DATE;
		private string _ZADD_USER = "";
		private DateTime _ZCHG_DATE;
		private string _ZCHG_USER = "";
		private string _ZSECURITY_CODE1 = "";
		private string _ZSECURITY_CODE2 = "";
		private string _ZSECURITY_CODE3 = "";
		private string _ZSECURITY_CODE4 = "";
		private string _ZSECURITY_CODE5 = "";
		private string _ZSECURITY_CODE6 = "";
		private int _ZSECURITY_RIGHT = 0;

		/// <summary>
		/// Each AttributeMapping in this class names the table MRVHDTM; a new property should keep
		/// that table name along with its own column name.
		/// </summary>
		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "MR_NO")]
		public string MR_NO
		{
			get { return _MR_NO; }
			// The setter stores the value unchanged, null included, so setting null here replaces
			// the empty-string start value.
			set { _MR_NO = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "ODTP_XREV")]
		public int ODTP_XREV
		{
			get { return _ODTP_XREV; }
			set { _ODTP_XREV = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "ODTP_STATUS")]
		public string ODTP_STATUS
		{
			get { return _ODTP_STATUS; }
			set { _ODTP_STATUS = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "ODTP_CODE")]
		public string ODTP_CODE
		{
			get { return _ODTP_CODE; }
			set { _ODTP_CODE = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "COMP_CODE")]
		public string COMP_CODE
		{
			get { return _COMP_CODE; }
			set { _COMP_CODE = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "CTR_CODE")]
		public string CTR_CODE
		{
			get { return _CTR_CODE; }
			set { _CTR_CODE = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "WO_NO")]
		public string WO_NO
		{
			get { return _WO_NO; }
			set { _WO_NO = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "MR_ODTP_DATE")]
		public DateTime MR_ODTP_DATE
		{
			get { return _MR_ODTP_DATE; }
			set { _MR_ODTP_DATE = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "MR_ODTP_RMKS")]
		public string MR_ODTP_RMKS
		{
			get { return _MR_ODTP_RMKS; }
			set { _MR_ODTP_RMKS = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "ZADD_DATE")]
		public DateTime ZADD_DATE
		{
			get { return _ZADD_DATE; }
			set { _ZADD_DATE = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "ZADD_USER")]
		public string ZADD_USER
		{
			get { return _ZADD_USER; }
			set { _ZADD_USER = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "ZCHG_DATE")]
		public DateTime ZCHG_DATE
		{
			get { return _ZCHG_DATE; }
			set { _ZCHG_DATE = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "ZCHG_USER")]
		public string ZCHG_USER
		{
			get { return _ZCHG_USER; }
			set { _ZCHG_USER = value; }
		}

		/// <summary>
		/// The six ZSECURITY_CODE properties differ only in their numeral and in the column each
		/// names.
		/// </summary>
		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "ZSECURITY_CODE1")]
		public string ZSECURITY_CODE1
		{
			get { return _ZSECURITY_CODE1; }
			set { _ZSECURITY_CODE1 = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "ZSECURITY_CODE2")]
		public string ZSECURITY_CODE2
		{
			get { return _ZSECURITY_CODE2; }
			set { _ZSECURITY_CODE2 = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "ZSECURITY_CODE3")]
		public string ZSECURITY_CODE3
		{
			get { return _ZSECURITY_CODE3; }
			set { _ZSECURITY_CODE3 = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "ZSECURITY_CODE4")]
		public string ZSECURITY_CODE4
		{
			get { return _ZSECURITY_CODE4; }
			set { _ZSECURITY_CODE4 = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "ZSECURITY_CODE5")]
		public string ZSECURITY_CODE5
		{
			get { return _ZSECURITY_CODE5; }
			set { _ZSECURITY_CODE5 = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "ZSECURITY_CODE6")]
		public string ZSECURITY_CODE6
		{
			get { return _ZSECURITY_CODE6; }
			set { _ZSECURITY_CODE6 = value; }
		}

		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "ZSECURITY_RIGHT")]
		public int ZSECURITY_RIGHT
		{
			get { return _ZSECURITY_RIGHT; }
			set { _ZSECURITY_RIGHT = value; }
		}
	}
}
