/*
 * Holds one MRVHDTM record for the UID08029A panel. The first nine properties carry
 * AttributeMapping to MRVHDTM columns. The unmapped properties carry per-request state: the data
 * status, activity codes, a Wxf object, six user security codes with a right value, and add/change
 * audit strings. The UI sends this object to UID08029AM and gets one back. It copies the returned
 * object to the view only when Exceptions is empty, or, after a retrieve, when DATA_STATUS_CODE is
 * "Verified". String fields start as "" so getters return "" rather than null until a caller
 * assigns null.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

using Ixlelin.Framework;
using Ixlelin.Framework.Data;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Each backing field has a plain get/set property with no validation, so any value, including
	/// null, is stored as given.
	/// </summary>
	public class UID08029AE : EntityObject  
	{
		private string _MR_NO = "";
		private int _ODTP_XREV = 0;
		private string _ODTP_STATUS = "";
		private string _ODTP_CODE = "";
		private string _COMP_CODE = "";
		private string _CTR_CODE = "";
		private string _WO_NO = "";
		/// <summary>
		/// Has no initializer, so MR_ODTP_DATE reads as DateTime.MinValue until the model or view
		/// sets it.
		/// </summary>
		private DateTime _MR_ODTP_DATE;
		private string _MR_ODTP_RMKS = "";

		/// <summary>
		/// Public field that the model fills. The UI treats an empty list as success and commits,
		/// so anything added here stops the commit and is copied to the view.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();
																										
		
		private string _DATA_ATVT_CODE = "";
		/// <summary>
		/// Starts as "Unproven". OnRetrieve only replaces the view's entity when the returned
		/// entity reports "Verified", so an untouched default never reaches the view.
		/// </summary>
		private string _DATA_STATUS_CODE = "Unproven";			
		private string _ATVT_CODE = "";	
		private string _P_DATA = "";
		private Wxf _Wxf = new Wxf();

		private string _USECURITY_CODE1 = "";
		private string _USECURITY_CODE2 = "";
		private string _USECURITY_CODE3 = "";
		private string _USECURITY_CODE4 = "";
		private string _USECURITY_CODE5 = "";
		private string _USECURITY_CODE6 = "";
		/// <summary>
		/// Defaults to 50 unless set.
		/// </summary>
		private int _USECURITY_RIGHT = 50;

		/// <summary>
		/// The audit dates are held as strings, not DateTime, and have no column mapping here.
		/// </summary>
		private string _UZADD_DATE = "";
		private string _UZADD_USER = "";
		private string _UZCHG_DATE = "";
		private string _UZCHG_USER = "";

		/// <summary>
		/// Only this property and the eight below it carry AttributeMapping, all to table MRVHDTM.
		/// The properties from DATA_STATUS_CODE on have no mapping attribute.
		/// </summary>
		[AttributeMapping(TableName = "MRVHDTM", ColumnName = "MR_NO")]
		public string MR_NO 
		{
			get { return _MR_NO; }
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


		public string DATA_STATUS_CODE
		{
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}
		
		public string DATA_ATVT_CODE
		{
			get { return _DATA_ATVT_CODE; }
			set { _DATA_ATVT_CODE = value; }
		}

		public string ATVT_CODE
		{
			get { return _ATVT_CODE; }
			set { _ATVT_CODE = value; }
		}
				
		public string P_DATA
		{
			get { return _P_DATA; }
			set { _P_DATA = value; }
		}

		public Wxf Wxf
		{
			get { return _Wxf; }
			set { _Wxf = value; }
		}
		
		/// <summary>
		/// Read-only and recomputed on every read. It builds the single pair "MR_NO=" plus the
		/// current MR_NO and passes it through ZZGeneral.Base64Encoder. The PICKUP branch of
		/// OnRetrieve reads the same MR_NO key from '='-separated, '|'-delimited options with
		/// DecodeBase64 set.
		/// </summary>
		public string PK_DATA
		{
			get 
			{
				return ZZGeneral.Base64Encoder("MR_NO=" + this.MR_NO);
			}
		}

		public string USECURITY_CODE1
		{
			get { return _USECURITY_CODE1;}
			set { _USECURITY_CODE1 = value;}
		}
		
		public string USECURITY_CODE2
		{
			get { return _USECURITY_CODE2;}
			set { _USECURITY_CODE2 = value;}
		}
				
		public string USECURITY_CODE3
		{
			get { return _USECURITY_CODE3;}
			set { _USECURITY_CODE3 = value;}
		}


		public string USECURITY_CODE4
		{
			get { return _USECURITY_CODE4;}
			set { _USECURITY_CODE4 = value;}
  		}
										
		public string USECURITY_CODE5
		{
			get { return _USECURITY_CODE5;}
			set { _USECURITY_CODE5 = value;}
		}

		public string USECURITY_CODE6
		{
			get { return _USECURITY_CODE6;}
			set { _USECURITY_CODE6 = value;}
		}
				
		
		public int USECURITY_RIGHT
		{
			get { return _USECURITY_RIGHT;}
			set { _USECURITY_RIGHT = value;}
		}


		public string UZADD_DATE 
		{
			get { return _UZADD_DATE; } 
			set { _UZADD_DATE = value; }
		}

		public string UZADD_USER 
		{
			get { return _UZADD_USER; } 
			set { _UZADD_USER = value; }
		}


		public string UZCHG_DATE
		{ 
			get { return _UZCHG_DATE; }
			set { _UZCHG_DATE = value; }
		}
		
		public string UZCHG_USER
		{
			get { return _UZCHG_USER; }
			set { _UZCHG_USER = value; }
		}
	}
}
