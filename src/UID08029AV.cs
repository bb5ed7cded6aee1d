/*
 * Builds one record-entry web view for the MRVHDTM fields and renders it through a Window. OnInit
 * reads request state from XStatus and opens one StreamContext on the database, then shares it
 * with every part it builds: the panels, a quick-lookup column chooser, an XForm of fixed controls
 * with browsers, custom-defined fields, security and audit captions, and a paged grid. setValue
 * copies control text into the entity, and getValue copies the entity back into the controls.
 * Render builds three toolbars, writes the view status and stage back into the status data,
 * filters the grid from the lookup and renders the window. OnInit has to run first, because Render
 * reuses the Trans, form, window and grid it sets up.
 */
using System;
using System.IO;
using System.Web;
using System.Collections.Generic;
using System.Data.SqlClient;
using Dot.StreamObject;

using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;


namespace Ixlelin.UserPanel 
{
	/// <summary>
	/// Every control is held as a field, so OnInit, setValue, getValue and Render all work on the
	/// same instances. A new instance starts with empty state strings and a DATA_STATUS_CODE of
	/// NONE.
	/// </summary>
	public class UID08029AV
	{
	   
		
		/// <summary>
		/// Tag passed to ZZTrace, so this view's debug and error lines can be told apart.
		/// </summary>
		const String ZFILE_NAME = "UID08029AV";
		/// <summary>
		/// Handed to the grid panel as ZZMUKI_EDITION in OnInit; nothing else in this class reads
		/// it.
		/// </summary>
		const string IXLELIN_EDITION = "MIN";  
		
		/// <summary>
		/// Replaced in OnInit by the panels dbTab creates, and it can also be swapped through
		/// ZZPanels. getValue writes the current MR_NO into it under this view's UID_CODE.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels();
		private XForm oXForm;
		private StreamContext Trans;
		private XEventArgs objXEventArgs = new XEventArgs();
		/// <summary>
		/// Given Trans in OnInit before its AccessRight result decides whether the security and
		/// audit captions join the form.
		/// </summary>
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		/// <summary>
		/// Request state bag: OnInit fills it and reads from it, Render writes view status and
		/// stage back into it, and the whole bag becomes the window's WindowsStatus.
		/// </summary>
		private	XStatus _STATUS_DATA = new XStatus();		
		private WebLookup _WebLookup = new WebLookup();
		private WebOption _WebOption = new WebOption();
		private Window oWindow = new Window();
		private WebBTNS objWebBTNS = new WebBTNS();
	    private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
                /// <summary>
                /// Display-only captions for security and audit values. getValue always sets their
                /// Text, but OnInit adds them to the form only when the logon passes the
                /// SECURITY_CODE access check.
                /// </summary>
                private WebCaption objMRVHDTM_USECURITY_CODE1 = new WebCaption();
                private WebCaption objMRVHDTM_USECURITY_CODE2 = new WebCaption();
                private WebCaption objMRVHDTM_USECURITY_CODE3 = new WebCaption();
                private WebCaption objMRVHDTM_USECURITY_CODE4 = new WebCaption();
                private WebCaption objMRVHDTM_USECURITY_CODE5 = new WebCaption();
                private WebCaption objMRVHDTM_USECURITY_CODE6 = new WebCaption();
                private WebCaption objMRVHDTM_UZADD_DATE = new WebCaption();
                private WebCaption objMRVHDTM_UZADD_USER = new WebCaption();
                private WebCaption objMRVHDTM_UZCHG_DATE = new WebCaption();
                private WebCaption objMRVHDTM_UZCHG_USER = new WebCaption();
                private WebCaption objMRVHDTM_USECURITY_RIGHT = new WebCaption();
                private WebCaption objMRVHDTM_USTAGE_CODE = new WebCaption();
                /// <summary>
                /// Hidden box that OnInit adds to the form whatever the access check returns.
                /// </summary>
                private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
                /// <summary>
                /// Caption whose Text is fixed to the view code in OnInit and is always added
                /// through AuthObject.
                /// </summary>
                private WebCaption objMRVHDTM_XUID_CODE = new WebCaption();
        /// <summary>
        /// Collects each custom-field component OnInit creates, in the order ZZCDFS yields them;
        /// each one is also added to the form.
        /// </summary>
        private List<AComponent> _ZZCDFElect = new List<AComponent>();
		
                        /*Exception*/
				      public List<LogisticException> Exceptions = new List<LogisticException>();
	   
		
		 string _ATVT_CODE = "";
             /// <summary>
             /// Key for captions, panels, permissions, toolbars and the form; OnInit assigns it the
             /// same literal again.
             /// </summary>
             string UID_CODE = "UID08029A";
             string _DbName = "";		
             /// <summary>
             /// Backs DATA_STATUS_CODE. Render's toolbars take the status from the entity, not from
             /// this field.
             /// </summary>
             string _DATA_STATUS_CODE = "NONE";
		 /// <summary>
		 /// LOGON_LANG, ZZLiveBlock and the event and view fields below are loaded from the
		 /// matching _STATUS_DATA keys in OnInit through their properties.
		 /// </summary>
		 string _LOGON_LANG="";
		 string _ZZLiveBlock = "";
		 string _ZZEventOpts = "";
		 string _ZZVIEW_STATUS_CODE="";	
		 string _ZZVIEW_STAGEU_CODE="";
		 string _ZZEventStatus = "";
		 string _ZZEventStage = "";
		 string _ZZEventArgs = "";
		 string _ZZLOGON_ID="";
		
		private XConvert _Convert = new XConvert();
		private ZZCaptions _Captions = new ZZCaptions();
		/// <summary>
		/// Record whose values setValue and getValue move to and from the controls; Render also
		/// reads its DATA_STATUS_CODE and PK_DATA.
		/// </summary>
		private UID08029AE _UID08029AEntity = new UID08029AE(); 
                /// <summary>
                /// Editable controls, each registered with oXForm in OnInit. The code and number
                /// fields each get their own WebBrowser for picking values.
                /// </summary>
                private WebTextBox objMRVHDTM_MR_NO = new WebTextBox();
                private WebDigitBox objMRVHDTM_ODTP_XREV = new WebDigitBox();
                private WebTextBox objMRVHDTM_ODTP_STATUS = new WebTextBox();
                private WebTextBox objMRVHDTM_ODTP_CODE = new WebTextBox();
                private WebBrowser objMRVHDTM_ODTP_CODEBrw = new WebBrowser();
                private WebTextBox objMRVHDTM_COMP_CODE = new WebTextBox();
                private WebBrowser objMRVHDTM_COMP_CODEBrw = new WebBrowser();
                private WebTextBox objMRVHDTM_CTR_CODE = new WebTextBox();
                private WebBrowser objMRVHDTM_CTR_CODEBrw = new WebBrowser();
                private WebTextBox objMRVHDTM_WO_NO = new WebTextBox();
                private WebBrowser objMRVHDTM_WO_NOBrw = new WebBrowser();
                private WebDateBox objMRVHDTM_MR_ODTP_DATE = new WebDateBox();
                private WebMemoBox objMRVHDTM_MR_ODTP_RMKS = new WebMemoBox();

        /// <summary>
        /// Intentionally empty; all setup happens in OnInit, which needs the HttpContext.
        /// </summary>
        public UID08029AV()
        {
        }

		/// <summary>
		/// Copies control text into the entity through _Convert, typed per field: int for
		/// ODTP_XREV, DateTime for MR_ODTP_DATE, string for the rest. MR_NO alone can come from the
		/// request instead. Example: on a first request with lnk_MRVHDTM_MR_NO=A1, MR_NO becomes A1
		/// even if the box is empty. On a post back the box value stays.
		/// </summary>
		public void setValue()
		{
			
			_UID08029AEntity.MR_NO  = _Convert.ToString(objMRVHDTM_MR_NO.Text);
			// The inner if has no braces around the outer one, so the request value is consulted
			// only while IsPostBack is empty.
			if(_STATUS_DATA["IsPostBack"]=="")
				if(ZZGeneral.XRequest("lnk_MRVHDTM_MR_NO")!="")	{
						_UID08029AEntity.MR_NO =  ZZGeneral.XRequest("lnk_MRVHDTM_MR_NO");
					}

			_UID08029AEntity.ODTP_XREV  = _Convert.ToInt(objMRVHDTM_ODTP_XREV.Text);
			_UID08029AEntity.ODTP_STATUS  = _Convert.ToString(objMRVHDTM_ODTP_STATUS.Text);
			_UID08029AEntity.ODTP_CODE  = _Convert.ToString(objMRVHDTM_ODTP_CODE.Text);
			_UID08029AEntity.COMP_CODE  = _Convert.ToString(objMRVHDTM_COMP_CODE.Text);
			_UID08029AEntity.CTR_CODE  = _Convert.ToString(objMRVHDTM_CTR_CODE.Text);
			_UID08029AEntity.WO_NO  = _Convert.ToString(objMRVHDTM_WO_NO.Text);
			// The date box text is converted here; getValue turns it back into text with
			// _Convert.ToString.
			_UID08029AEntity.MR_ODTP_DATE  = _Convert.ToDateTime(objMRVHDTM_MR_ODTP_DATE.Text);
			_UID08029AEntity.MR_ODTP_RMKS  = _Convert.ToString(objMRVHDTM_MR_ODTP_RMKS.Text);
			
		}
		
		/// <summary>
		/// Copies entity values back into the controls, formatting each through _Convert.ToString.
		/// It also fills the display-only security and audit captions.
		/// </summary>
		public void getValue()
		{
			// Besides the text box, MR_NO is stored in the shared panel collection under this
			// view's UID_CODE and the key XMR_NO.
			objWebPanels[UID_CODE,"XMR_NO"]  = _Convert.ToString(_UID08029AEntity.MR_NO);
			objMRVHDTM_MR_NO.Text  = _Convert.ToString(_UID08029AEntity.MR_NO);
			objMRVHDTM_ODTP_XREV.Text  = _Convert.ToString(_UID08029AEntity.ODTP_XREV);
			objMRVHDTM_ODTP_STATUS.Text  = _Convert.ToString(_UID08029AEntity.ODTP_STATUS);
			objMRVHDTM_ODTP_CODE.Text  = _Convert.ToString(_UID08029AEntity.ODTP_CODE);
			objMRVHDTM_COMP_CODE.Text  = _Convert.ToString(_UID08029AEntity.COMP_CODE);
			objMRVHDTM_CTR_CODE.Text  = _Convert.ToString(_UID08029AEntity.CTR_CODE);
			objMRVHDTM_WO_NO.Text  = _Convert.ToString(_UID08029AEntity.WO_NO);
			objMRVHDTM_MR_ODTP_DATE.Text  = _Convert.ToString(_UID08029AEntity.MR_ODTP_DATE);
			objMRVHDTM_MR_ODTP_RMKS.Text  = _Convert.ToString(_UID08029AEntity.MR_ODTP_RMKS);

			// The security and audit strings are assigned as they are, without _Convert;
			// USECURITY_RIGHT is turned into text with ToString.
			objMRVHDTM_USECURITY_CODE1.Text = _UID08029AEntity.USECURITY_CODE1;
			objMRVHDTM_USECURITY_CODE2.Text = _UID08029AEntity.USECURITY_CODE2;
			objMRVHDTM_USECURITY_CODE3.Text = _UID08029AEntity.USECURITY_CODE3;
			objMRVHDTM_USECURITY_CODE4.Text = _UID08029AEntity.USECURITY_CODE4;
			objMRVHDTM_USECURITY_CODE5.Text = _UID08029AEntity.USECURITY_CODE5;
			objMRVHDTM_USECURITY_CODE6.Text = _UID08029AEntity.USECURITY_CODE6;
			objMRVHDTM_USECURITY_RIGHT.Text = _UID08029AEntity.USECURITY_RIGHT.ToString();
			objMRVHDTM_UZADD_DATE.Text = _UID08029AEntity.UZADD_DATE;
			objMRVHDTM_UZADD_USER.Text = _UID08029AEntity.UZADD_USER;
			objMRVHDTM_UZCHG_DATE.Text = _UID08029AEntity.UZCHG_DATE;
			objMRVHDTM_UZCHG_USER.Text = _UID08029AEntity.UZCHG_USER;
		}

		/// <summary>
		/// Builds the whole view for one request. The order matters: the status data comes first,
		/// then the StreamContext, then the captions, and only then the controls that use captions.
		/// The window's own OnInit runs last, after everything is attached.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
			 UID_CODE  = "UID08029A";
                     
                    
			 // DbName has to be known before the StreamContext at the Trans assignment below is
			 // opened on it. It overwrites any DbName set on this object before OnInit.
			 DbName = ZZGeneral.DbName();
			// Must run before any _STATUS_DATA read or write below.
			_STATUS_DATA.OnInit(objHttpContext);
                    _STATUS_DATA["ZZXUID_CODE"] = UID_CODE;  
			 // The same query code is given to the grid panel as USQL_CODE further down.
			 _STATUS_DATA["ZZUSQL_CODE"] = "QID08029A";
			 // These copies go through the properties, so the values stay available to Render
			 // later in the request.
			 ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			 ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			 LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			 ZZEventStatus= _STATUS_DATA["ZZEventStatus"];
			 ZZEventStage= _STATUS_DATA["ZZEventStage"];
			 ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			ZZVIEW_STATUS_CODE =_STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE =_STATUS_DATA["ZZVIEW_STAGEU_CODE"];			
			// The only StreamContext this view creates; every component below receives this same
			// Trans.
			Trans =	new StreamContext(DbName);		
            ZZTrace.Debug(ZFILE_NAME,"...123456...---" + ZZLiveBlock);
			// Shared singleton; its DbName is set before the block keyed by ZZLiveBlock is read
			// for LOGON_ID.
			XLiveManagement _XLiveManagement = XLiveManagement.getInstance();
                   _XLiveManagement.DbName= DbName;
			 ZZLOGON_ID = _XLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
						 
				// A language in the status data wins; only when it is empty does the live block's
				// LOGON_LANG apply.
				if(LOGON_LANG == "")
					LOGON_LANG = _XLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
				
			_Convert.ZZLiveBlock = ZZLiveBlock; 
			_Convert.Trans = Trans;                    
			// Recreated with DbName here. LoadCaption runs below before the first Caption lookup.
			_Captions = new ZZCaptions();
                    _Captions.DbName = DbName;
                    _DocsPermission.Trans=Trans;
                    // dbTab builds the panels for UID_CODE; they replace objWebPanels and are
                    // attached to the window.
                    dbTab zxTab = new dbTab();
                    zxTab.UID_CODE = UID_CODE;
                    zxTab.Trans = Trans;
                    zxTab.Create();	                
	                objWebPanels = zxTab.Panels ; 
			oWindow.AddPanels(objWebPanels);	
			oWindow.Trans = Trans; 
			oWindow.ZZLiveBlock = ZZLiveBlock;	
			oWindow.LOGON_LANG =LOGON_LANG;			
			// Settings reader sharing Trans; it supplies the ZZLOOKUP_ANY_COLUMN switch with a
			// default of YES.
			ZZSetting zs = new ZZSetting();	
			zs.Trans = Trans;							
                _Captions.LoadCaption();
				
			// Column chooser for the quick lookup; Render later reads its Text to decide how to
			// filter the grid.
			_WebOption.Name = "Txt_Quick_Field";
              _WebOption.STATUS_CODE = "VIEW";
              _WebOption.VIEW_STATUS_CODE = "VIEW";
		    bool zx_Look_User_Field_On_Entry = zs.getBoolean("ZZLOOKUP_ANY_COLUMN","YES");
                // With the switch on, an any-column choice is added, and STATUS_CODE and
                // VIEW_STAGEU_CODE become HIDDEN instead of the VIEW set just above.
                if(zx_Look_User_Field_On_Entry){
                    _WebOption.Add("ZZLOOKUP_ANY_COLUMN",
							_Captions.Caption(UID_CODE,"lbl_ZZLOOKUP_ANY_COLUMN"));
			 	_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";
				}                
		 
			
			 // One searchable column per option, keyed table.column. These seven keys match the
			 // default any-column list built in Render, so change both together.
			 _WebOption.Add("MRVHDTM.MR_NO",
                                   _Captions.Caption(UID_CODE,"lbl_MR_NO"));
                    _WebOption.Add("MRVHDTM.ODTP_STATUS",
                                   _Captions.Caption(UID_CODE,"lbl_ODTP_STATUS"));
                    _WebOption.Add("MRVHDTM.ODTP_CODE",
                                   _Captions.Caption(UID_CODE,"lbl_ODTP_CODE"));
                    _WebOption.Add("MRVHDTM.COMP_CODE",
                                   _Captions.Caption(UID_CODE,"lbl_COMP_CODE"));
                    _WebOption.Add("MRVHDTM.CTR_CODE",
                                   _Captions.Caption(UID_CODE,"lbl_CTR_CODE"));
                    _WebOption.Add("MRVHDTM.WO_NO",
                                   _Captions.Caption(UID_CODE,"lbl_WO_NO"));
                    _WebOption.Add("MRVHDTM.MR_ODTP_RMKS",
                                   _Captions.Caption(UID_CODE,"lbl_MR_ODTP_RMKS"));
			 
			// Lookup box tied to the chooser and added to the window; its Text is the search value
			// Render applies.
			_WebLookup.UGET_CODE = "QDD08029A";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;	
			oWindow.AddLookUp(_WebLookup);

			XOption oXOption = new XOption();
			oXOption.UID_CODE = UID_CODE;
			oXOption.Trans = Trans;            			  
	
                    // Processed after all controls are added, and its Depends are then handed to
                    // the form.
                    XDepend oXDepend = new XDepend();
                    oXDepend.UID_CODE = UID_CODE;
                    oXDepend.Trans = Trans;

                    // Custom-field source; Process runs before its ZZCDFS are iterated further
                    // down.
                    ZZCDF objZZCDF = new ZZCDF();
                    objZZCDF.UID_CODE = UID_CODE;
                    objZZCDF.Trans = Trans;			
                    // A new form on each OnInit, so controls from an earlier call are not carried
                    // over.
                    oXForm = new XForm();			
                oXForm.UID_CODE = UID_CODE;
                oXForm.DbName = DbName;
		  // Each control's Name is its form field name. The fixed controls' Index values run from
		  // 102000 to 112000, and custom fields take theirs from ORDINAL. NEW_LINE true starts a
		  // new row.
		  objMRVHDTM_MR_NO.Name = "Txt_MRVHDTM_MR_NO";
                objMRVHDTM_MR_NO.OnBlurEvents = "";
                objMRVHDTM_MR_NO.Length = 12;
                objMRVHDTM_MR_NO.Height = 0;
                objMRVHDTM_MR_NO.Decimal_Point = 0;
                objMRVHDTM_MR_NO.STATUS_CODE = "";
                objMRVHDTM_MR_NO.Compulsory = false;
                objMRVHDTM_MR_NO.Caption =_Captions.Caption(UID_CODE,"lbl_MR_NO");
                objMRVHDTM_MR_NO.COLSPAN = 1;
                objMRVHDTM_MR_NO.ROWSPAN = 1;
                objMRVHDTM_MR_NO.Index = 102000;
                objMRVHDTM_MR_NO.NEW_LINE = true;
                objMRVHDTM_MR_NO.NEW_CELL = true;
                objMRVHDTM_MR_NO.LINE_REVEAL = false;
                oXForm.AddObject(objMRVHDTM_MR_NO);
                objMRVHDTM_ODTP_XREV.Name = "Txt_MRVHDTM_ODTP_XREV";
                objMRVHDTM_ODTP_XREV.OnBlurEvents = "";
                objMRVHDTM_ODTP_XREV.Length = 10;
                objMRVHDTM_ODTP_XREV.Height = 0;
                objMRVHDTM_ODTP_XREV.Decimal_Point = 0;
                // ODTP_XREV is HIDDEN but still registered, so setValue and getValue still move
                // its value.
                objMRVHDTM_ODTP_XREV.STATUS_CODE = "HIDDEN";
                objMRVHDTM_ODTP_XREV.Compulsory = false;
                objMRVHDTM_ODTP_XREV.Caption =_Captions.Caption(UID_CODE,"lbl_ODTP_XREV");
                objMRVHDTM_ODTP_XREV.COLSPAN = 1;
                objMRVHDTM_ODTP_XREV.ROWSPAN = 1;
                objMRVHDTM_ODTP_XREV.Index = 103000;
                objMRVHDTM_ODTP_XREV.NEW_LINE = false;
                objMRVHDTM_ODTP_XREV.NEW_CELL = true;
                objMRVHDTM_ODTP_XREV.LINE_REVEAL = false;
                oXForm.AddObject(objMRVHDTM_ODTP_XREV);
                objMRVHDTM_ODTP_STATUS.Name = "Txt_MRVHDTM_ODTP_STATUS";
                objMRVHDTM_ODTP_STATUS.OnBlurEvents = "";
                objMRVHDTM_ODTP_STATUS.Length = 8;
                objMRVHDTM_ODTP_STATUS.Height = 0;
                objMRVHDTM_ODTP_STATUS.Decimal_Point = 0;
                objMRVHDTM_ODTP_STATUS.STATUS_CODE = "";
                objMRVHDTM_ODTP_STATUS.Compulsory = false;
                objMRVHDTM_ODTP_STATUS.Caption =_Captions.Caption(UID_CODE,"lbl_ODTP_STATUS");
                objMRVHDTM_ODTP_STATUS.COLSPAN = 1;
                objMRVHDTM_ODTP_STATUS.ROWSPAN = 1;
                objMRVHDTM_ODTP_STATUS.Index = 104000;
                objMRVHDTM_ODTP_STATUS.NEW_LINE = false;
                objMRVHDTM_ODTP_STATUS.NEW_CELL = true;
                objMRVHDTM_ODTP_STATUS.LINE_REVEAL = false;
                oXForm.AddObject(objMRVHDTM_ODTP_STATUS);
                objMRVHDTM_ODTP_CODE.Name = "Txt_MRVHDTM_ODTP_CODE";
                objMRVHDTM_ODTP_CODE.OnBlurEvents = "";
                objMRVHDTM_ODTP_CODE.Length = 8;
                objMRVHDTM_ODTP_CODE.Height = 0;
                objMRVHDTM_ODTP_CODE.Decimal_Point = 0;
                // The ODTP_CODE and COMP_CODE codes carry ADDNEW only, while CTR_CODE, WO_NO, the
                // date and the remarks carry ADDNEW,UPDATE.
                objMRVHDTM_ODTP_CODE.STATUS_CODE = "ADDNEW";
                objMRVHDTM_ODTP_CODE.Compulsory = true;
                objMRVHDTM_ODTP_CODE.Caption =_Captions.Caption(UID_CODE,"lbl_ODTP_CODE");
                objMRVHDTM_ODTP_CODE.COLSPAN = 1;
                objMRVHDTM_ODTP_CODE.ROWSPAN = 1;
                objMRVHDTM_ODTP_CODE.Index = 106000;
                objMRVHDTM_ODTP_CODE.NEW_LINE = true;
                objMRVHDTM_ODTP_CODE.NEW_CELL = true;
                objMRVHDTM_ODTP_CODE.LINE_REVEAL = false;
                oXForm.AddObject(objMRVHDTM_ODTP_CODE);
			// Browser pattern used for the code fields: attach the browser, give it a UGET_CODE
			// and ACTIVE_FIELD, then replace the empty OnBlurEvents with a RefreshData call. The
			// call is built from the Name set earlier, which must already be assigned.
			objMRVHDTM_ODTP_CODE.Browser = objMRVHDTM_ODTP_CODEBrw;
                objMRVHDTM_ODTP_CODEBrw.UGET_CODE = "BXD20133A";
                objMRVHDTM_ODTP_CODEBrw.Data_Viewer = "";
                objMRVHDTM_ODTP_CODEBrw.ACTIVE_FIELD = "ZUODTPTM.ODTP_CODE";
                // Yields RefreshData('BXD20133A','XREF','Txt_MRVHDTM_ODTP_CODE'); the first
                // argument matches the browser's UGET_CODE.
                objMRVHDTM_ODTP_CODE.OnBlurEvents = "RefreshData('BXD20133A','XREF','" +
                                objMRVHDTM_ODTP_CODE.Name + "');";
                objMRVHDTM_ODTP_CODE.UGET_CODE = "BXD20133A";

                objMRVHDTM_COMP_CODE.Name = "Txt_MRVHDTM_COMP_CODE";
                objMRVHDTM_COMP_CODE.OnBlurEvents = "";
                objMRVHDTM_COMP_CODE.Length = 8;
                objMRVHDTM_COMP_CODE.Height = 0;
                objMRVHDTM_COMP_CODE.Decimal_Point = 0;
                objMRVHDTM_COMP_CODE.STATUS_CODE = "ADDNEW";
                objMRVHDTM_COMP_CODE.Compulsory = true;
                objMRVHDTM_COMP_CODE.Caption =_Captions.Caption(UID_CODE,"lbl_COMP_CODE");
                objMRVHDTM_COMP_CODE.COLSPAN = 1;
                objMRVHDTM_COMP_CODE.ROWSPAN = 1;
                objMRVHDTM_COMP_CODE.Index = 108000;
                objMRVHDTM_COMP_CODE.NEW_LINE = false;
                objMRVHDTM_COMP_CODE.NEW_CELL = true;
                objMRVHDTM_COMP_CODE.LINE_REVEAL = false;
                oXForm.AddObject(objMRVHDTM_COMP_CODE);
			// Same browser pattern, keyed COMP_CODE and using ZNCOMPTM.COMP_CODE as the active
			// field.
			objMRVHDTM_COMP_CODE.Browser = objMRVHDTM_COMP_CODEBrw;
                objMRVHDTM_COMP_CODEBrw.UGET_CODE = "COMP_CODE";
                objMRVHDTM_COMP_CODEBrw.Data_Viewer = "";
                objMRVHDTM_COMP_CODEBrw.ACTIVE_FIELD = "ZNCOMPTM.COMP_CODE";
                objMRVHDTM_COMP_CODE.OnBlurEvents = "RefreshData('COMP_CODE','XREF','" +
                                objMRVHDTM_COMP_CODE.Name + "');";
                objMRVHDTM_COMP_CODE.UGET_CODE = "COMP_CODE";
                objMRVHDTM_CTR_CODE.Name = "Txt_MRVHDTM_CTR_CODE";
                objMRVHDTM_CTR_CODE.OnBlurEvents = "";
                objMRVHDTM_CTR_CODE.Length = 8;
                objMRVHDTM_CTR_CODE.Height = 0;
                objMRVHDTM_CTR_CODE.Decimal_Point = 0;
                objMRVHDTM_CTR_CODE.STATUS_CODE = "ADDNEW,UPDATE";
                objMRVHDTM_CTR_CODE.Compulsory = true;
                objMRVHDTM_CTR_CODE.Caption =_Captions.Caption(UID_CODE,"lbl_CTR_CODE");
                objMRVHDTM_CTR_CODE.COLSPAN = 1;
                objMRVHDTM_CTR_CODE.ROWSPAN = 1;
                objMRVHDTM_CTR_CODE.Index = 109000;
                objMRVHDTM_CTR_CODE.NEW_LINE = false;
                objMRVHDTM_CTR_CODE.NEW_CELL = true;
                objMRVHDTM_CTR_CODE.LINE_REVEAL = false;
                oXForm.AddObject(objMRVHDTM_CTR_CODE);
			// Same browser pattern, keyed CTR_CODE and using CENTERM.CTR_CODE.
			objMRVHDTM_CTR_CODE.Browser = objMRVHDTM_CTR_CODEBrw;
                objMRVHDTM_CTR_CODEBrw.UGET_CODE = "CTR_CODE";
                objMRVHDTM_CTR_CODEBrw.Data_Viewer = "";
                objMRVHDTM_CTR_CODEBrw.ACTIVE_FIELD = "CENTERM.CTR_CODE";
                objMRVHDTM_CTR_CODE.OnBlurEvents = "RefreshData('CTR_CODE','XREF','" +
                                objMRVHDTM_CTR_CODE.Name + "');";
                objMRVHDTM_CTR_CODE.UGET_CODE = "CTR_CODE";
                objMRVHDTM_WO_NO.Name = "Txt_MRVHDTM_WO_NO";
                objMRVHDTM_WO_NO.OnBlurEvents = "";
                objMRVHDTM_WO_NO.Length = 12;
                objMRVHDTM_WO_NO.Height = 0;
                objMRVHDTM_WO_NO.Decimal_Point = 0;
                objMRVHDTM_WO_NO.STATUS_CODE = "ADDNEW,UPDATE";
                objMRVHDTM_WO_NO.Compulsory = true;
                objMRVHDTM_WO_NO.Caption =_Captions.Caption(UID_CODE,"lbl_WO_NO");
                objMRVHDTM_WO_NO.COLSPAN = 1;
                objMRVHDTM_WO_NO.ROWSPAN = 1;
                objMRVHDTM_WO_NO.Index = 110000;
                objMRVHDTM_WO_NO.NEW_LINE = true;
                objMRVHDTM_WO_NO.NEW_CELL = true;
                objMRVHDTM_WO_NO.LINE_REVEAL = false;
                oXForm.AddObject(objMRVHDTM_WO_NO);
			// Same browser pattern, keyed WO_NO and using WORHDTM.WO_NO.
			objMRVHDTM_WO_NO.Browser = objMRVHDTM_WO_NOBrw;
                objMRVHDTM_WO_NOBrw.UGET_CODE = "WO_NO";
                objMRVHDTM_WO_NOBrw.Data_Viewer = "";
                objMRVHDTM_WO_NOBrw.ACTIVE_FIELD = "WORHDTM.WO_NO";
                objMRVHDTM_WO_NO.OnBlurEvents = "RefreshData('WO_NO','XREF','" +
                                objMRVHDTM_WO_NO.Name + "');";
                objMRVHDTM_WO_NO.UGET_CODE = "WO_NO";
                objMRVHDTM_MR_ODTP_DATE.Name = "Txt_MRVHDTM_MR_ODTP_DATE";
                objMRVHDTM_MR_ODTP_DATE.OnBlurEvents = "";
                // Length 0 for the date box, unlike the text boxes, which carry their character
                // lengths.
                objMRVHDTM_MR_ODTP_DATE.Length = 0;
                objMRVHDTM_MR_ODTP_DATE.Height = 0;
                objMRVHDTM_MR_ODTP_DATE.Decimal_Point = 0;
                objMRVHDTM_MR_ODTP_DATE.STATUS_CODE = "ADDNEW,UPDATE";
                objMRVHDTM_MR_ODTP_DATE.Compulsory = true;
                objMRVHDTM_MR_ODTP_DATE.Caption =_Captions.Caption(UID_CODE,"lbl_MR_ODTP_DATE");
                objMRVHDTM_MR_ODTP_DATE.COLSPAN = 1;
                objMRVHDTM_MR_ODTP_DATE.ROWSPAN = 1;
                objMRVHDTM_MR_ODTP_DATE.Index = 111000;
                objMRVHDTM_MR_ODTP_DATE.NEW_LINE = false;
                objMRVHDTM_MR_ODTP_DATE.NEW_CELL = true;
                objMRVHDTM_MR_ODTP_DATE.LINE_REVEAL = false;
                // The title caption is looked up without UID_CODE, using the single-argument
                // Caption overload.
                objMRVHDTM_MR_ODTP_DATE.Title =_Captions.Caption("lbl_Date_Column_Title");
                oXForm.AddObject(objMRVHDTM_MR_ODTP_DATE);
                objMRVHDTM_MR_ODTP_RMKS.Name = "Txt_MRVHDTM_MR_ODTP_RMKS";
                objMRVHDTM_MR_ODTP_RMKS.OnBlurEvents = "";
                objMRVHDTM_MR_ODTP_RMKS.Length = 60;
                objMRVHDTM_MR_ODTP_RMKS.Height = 0;
                objMRVHDTM_MR_ODTP_RMKS.Decimal_Point = 0;
                objMRVHDTM_MR_ODTP_RMKS.STATUS_CODE = "ADDNEW,UPDATE";
                objMRVHDTM_MR_ODTP_RMKS.Compulsory = false;
                objMRVHDTM_MR_ODTP_RMKS.Caption =_Captions.Caption(UID_CODE,"lbl_MR_ODTP_RMKS");
                // The remarks box spans five columns on its own row and takes up to 60 characters.
                objMRVHDTM_MR_ODTP_RMKS.COLSPAN = 5;
                objMRVHDTM_MR_ODTP_RMKS.ROWSPAN = 1;
                objMRVHDTM_MR_ODTP_RMKS.Index = 112000;
                objMRVHDTM_MR_ODTP_RMKS.NEW_LINE = true;
                objMRVHDTM_MR_ODTP_RMKS.NEW_CELL = true;
                objMRVHDTM_MR_ODTP_RMKS.LINE_REVEAL = false;
                oXForm.AddObject(objMRVHDTM_MR_ODTP_RMKS);
                // Loads the custom-field rows that the loop below turns into controls.
                objZZCDF.Process();
                foreach ( VContexts zz_CDF in objZZCDF.ZZCDFS){
                    AComponent zz_CDF_Component;
                    // CDF_TP_CODE selects the control: D gives a date box, L a checkbox, N a float
                    // box, and any other value, empty included, a text box.
                    if(zz_CDF.getValue("CDF_TP_CODE")=="D"){
                              zz_CDF_Component = new WebDateBox();
                              }
                    else if (zz_CDF.getValue("CDF_TP_CODE")=="L"){
                              zz_CDF_Component = new WebCheckBox();
                              }
                    else if (zz_CDF.getValue("CDF_TP_CODE")=="N"){
                              zz_CDF_Component = new WebFloatBox();
                              }                              
                    else{                                                            
                              zz_CDF_Component = new WebTextBox();
                              }
                            
                    // Names are Txt_CDF_ plus CDF_CODE, so two rows with the same CDF_CODE produce
                    // controls with the same Name.
                    zz_CDF_Component.Name = "Txt_CDF_" + zz_CDF.getValue("CDF_CODE");
                    zz_CDF_Component.Length = zz_CDF.getInteger("CDF_LENGTH");
                    zz_CDF_Component.Height = 1;
                    zz_CDF_Component.Decimal_Point = zz_CDF.getInteger("DECIMAL_POINT");
                    zz_CDF_Component.STATUS_CODE = zz_CDF.getValue("STATUS_CODE");
                    // A nullable column gives a non-compulsory control, and a non-nullable one a
                    // compulsory control.
                    zz_CDF_Component.Compulsory = !zz_CDF.getBoolean("COLUMN_NULLABLE");
                    // A non-empty LABEL_ID is looked up as a caption; otherwise the raw CDF_NAME01
                    // text is shown.
                    if(zz_CDF.getValue("LABEL_ID") != "")
                       zz_CDF_Component.Caption = _Captions.Caption(UID_CODE, zz_CDF.getValue("LABEL_ID"));
                    else
                       zz_CDF_Component.Caption = zz_CDF.getValue("CDF_NAME01");
                    zz_CDF_Component.COLSPAN = 1;
                    zz_CDF_Component.ROWSPAN = 1;
                    // ORDINAL sets the position among the fixed Index values above, and every
                    // custom field starts its own row.
                    zz_CDF_Component.Index = zz_CDF.getInteger("ORDINAL");
                    zz_CDF_Component.NEW_LINE = true;
                    zz_CDF_Component.NEW_CELL = true;
                    zz_CDF_Component.LINE_REVEAL = false;
                    _ZZCDFElect.Add(zz_CDF_Component);
                    oXForm.AddObject(zz_CDF_Component);
                }
                // Only when this logon has the SECURITY_CODE right on this view are the security
                // and audit captions added. Otherwise they stay off the form, even though getValue
                // still fills them.
                if (_DocsPermission.AccessRight(UID_CODE,ZZLOGON_ID,"SECURITY_CODE"))
                {
                                      // Rows pair up as laid out: codes 1 and 2, 3 and 4, and 5
                                      // and 6 share rows, USECURITY_RIGHT shares a row with
                                      // USTAGE_CODE, and the add and change date/user pairs each
                                      // get a row.
                                      objMRVHDTM_USECURITY_CODE1.NEW_LINE = true;
                                      objMRVHDTM_USECURITY_CODE1.Name = "Txt_MRVHDTM_USECURITY_CODE1";
                                      objMRVHDTM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
                                      oXForm.AuthObject(objMRVHDTM_USECURITY_CODE1);
                                      objMRVHDTM_USECURITY_CODE2.Name = "Txt_MRVHDTM_USECURITY_CODE2";
                                      objMRVHDTM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
                                      oXForm.AuthObject(objMRVHDTM_USECURITY_CODE2);
                                      objMRVHDTM_USECURITY_CODE3.NEW_LINE = true;
                                      objMRVHDTM_USECURITY_CODE3.Name = "Txt_MRVHDTM_USECURITY_CODE3";
                                      objMRVHDTM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
                                      oXForm.AuthObject(objMRVHDTM_USECURITY_CODE3);
                                      objMRVHDTM_USECURITY_CODE4.Name = "Txt_MRVHDTM_USECURITY_CODE4";
                                      objMRVHDTM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
                                      oXForm.AuthObject(objMRVHDTM_USECURITY_CODE4);
                                      objMRVHDTM_USECURITY_CODE5.NEW_LINE = true;
                                      objMRVHDTM_USECURITY_CODE5.Name = "Txt_MRVHDTM_USECURITY_CODE5";
                                      objMRVHDTM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
                                      oXForm.AuthObject(objMRVHDTM_USECURITY_CODE5);
                                      objMRVHDTM_USECURITY_CODE6.Name = "Txt_MRVHDTM_USECURITY_CODE6";
                                      objMRVHDTM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
                                      oXForm.AuthObject(objMRVHDTM_USECURITY_CODE6);
                                      objMRVHDTM_USECURITY_RIGHT.NEW_LINE = true;
                                      objMRVHDTM_USECURITY_RIGHT.Name = "Txt_MRVHDTM_USECURITY_RIGHT";
                                      objMRVHDTM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
                                      oXForm.AuthObject(objMRVHDTM_USECURITY_RIGHT);
                                      // USTAGE_CODE has no entity value; Render fills it from
                                      // ZZVIEW_STAGEU_CODE.
                                      objMRVHDTM_USTAGE_CODE.NEW_LINE = false;
                                      objMRVHDTM_USTAGE_CODE.Name = "Txt_MRVHDTM_USTAGE_CODE";
                                      objMRVHDTM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
                                      oXForm.AuthObject(objMRVHDTM_USTAGE_CODE);
                                      objMRVHDTM_UZADD_DATE.NEW_LINE = true;
                                      objMRVHDTM_UZADD_DATE.Name = "Txt_MRVHDTM_UZADD_DATE";
                                      objMRVHDTM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
                                      oXForm.AuthObject(objMRVHDTM_UZADD_DATE);
                                      objMRVHDTM_UZADD_USER.Name = "Txt_MRVHDTM_UZADD_USER";
                                      objMRVHDTM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
                                      oXForm.AuthObject(objMRVHDTM_UZADD_USER);
                                      objMRVHDTM_UZCHG_DATE.NEW_LINE = true;
                                      objMRVHDTM_UZCHG_DATE.Name = "Txt_MRVHDTM_UZCHG_DATE";
                                      objMRVHDTM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
                                      oXForm.AuthObject(objMRVHDTM_UZCHG_DATE);
                                      objMRVHDTM_UZCHG_USER.Name = "Txt_MRVHDTM_UZCHG_USER";
                                      objMRVHDTM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
                                      oXForm.AuthObject(objMRVHDTM_UZCHG_USER);
                }
            
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
                objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
                objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
                objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
                // Index 102002 falls between MR_NO at 102000 and ODTP_XREV at 103000.
                objDATA_VFS_UXDIR_CODE.Index = 102002;
                objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
                oXForm.AddObject(objDATA_VFS_UXDIR_CODE);                 
			

    objMRVHDTM_XUID_CODE.NEW_LINE = true;
    objMRVHDTM_XUID_CODE.Name = "Txt_MRVHDTM_XUID_CODE";
    objMRVHDTM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
    // Fixed to the view code, independent of the UID_CODE field.
    objMRVHDTM_XUID_CODE.Text = "UID08029A";
    oXForm.AuthObject(objMRVHDTM_XUID_CODE);


// Runs after every control, custom fields included, has been added to the form.
oXDepend.Process();
oXForm.AddXDepend(oXDepend.Depends);
	
 				//Insert XForm Details      				
                            oWindow.AddWebForm(oXForm);
                // Add_WxfPanel
			
				_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
                // Paged grid named Wxf, showing 15 rows per page and using the same query code
                // written to the status data. Its OnInit runs before WxfLook_Up is set.
                _WebCellsPanel.Name = "Wxf";
                _WebCellsPanel.UID_CODE = UID_CODE;
                _WebCellsPanel.USQL_CODE = "QID08029A";
                _WebCellsPanel.STATUS_CODE = "VIEW";
                _WebCellsPanel.IsRender = true;
                _WebCellsPanel.DbName = DbName;
                _WebCellsPanel.PageSize = 15;
                _WebCellsPanel.OnInit(objHttpContext);
                _WebCellsPanel.WxfLook_Up = true;
                // Only a grid with a query code is added; the same test guards the grid filtering
                // in Render.
                if(_WebCellsPanel.USQL_CODE != "")
                   oWindow.AddWxfPanel(_WebCellsPanel);

                oWindow.DbName = DbName;            
                // Window setup runs last, after the panels, lookup, form and grid have been
                // attached.
                oWindow.OnInit(objHttpContext);
		
		}
		
	

	
		
        /// <summary>
        /// Finishes and writes the page. It relies on OnInit having run and reads the entity's
        /// DATA_STATUS_CODE and PK_DATA, so the entity should be filled before this call.
        /// </summary>
        public void Render(System.Web.UI.HtmlTextWriter objTextWriter)
		{

		        // Records the grid's view status and the current stage in the panels under this
		        // view's UID_CODE.
		        objWebPanels.setValue(UID_CODE, "view_status",  _WebCellsPanel.VIEW_STATUS);
                objWebPanels[UID_CODE, "stage"] = ZZVIEW_STAGEU_CODE;

                //Insert Buttons To WebBTNS From Toolbar
			   dbToolbar zx_DB_Toolbar = new dbToolbar();
			   // Basic toolbar whose buttons depend on the entity's DATA_STATUS_CODE; its XWebBTNS
			   // replaces objWebBTNS.
			   zx_DB_Toolbar.BTNS_CODE = "BASIC;";
			   
                zx_DB_Toolbar.UID_CODE = UID_CODE;
                zx_DB_Toolbar.Trans = Trans;
				zx_DB_Toolbar.DATA_STATUS_CODE = _UID08029AEntity.DATA_STATUS_CODE;
                zx_DB_Toolbar.Process();
                objWebBTNS = zx_DB_Toolbar.XWebBTNS;

                ZZBTNS zx_Funs_Btns = new ZZBTNS();
                // Two button sets separated by a semicolon, grouped under the FUNS class.
                zx_Funs_Btns.BTNS_CODE = "UID08029A_FUNS;Basic_VFS";
                zx_Funs_Btns.UID_CODE = UID_CODE;
                zx_Funs_Btns.BTN_CLASS_CODE = "FUNS";
                zx_Funs_Btns.Trans = Trans;
				zx_Funs_Btns.DATA_STATUS_CODE = _UID08029AEntity.DATA_STATUS_CODE;
                zx_Funs_Btns.Process();

                
                ZZBTNS zx_Print_Btns = new ZZBTNS();
                // Print buttons also receive the view stage, so their set can vary by stage as
                // well as by data status.
                zx_Print_Btns.BTNS_CODE = "ADVANCE;UID08029A";
                zx_Print_Btns.UID_CODE = UID_CODE;
                zx_Print_Btns.BTN_CLASS_CODE = "PRINT";
                zx_Print_Btns.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
                zx_Print_Btns.Trans = Trans;
				zx_Print_Btns.DATA_STATUS_CODE = _UID08029AEntity.DATA_STATUS_CODE;
                zx_Print_Btns.Process();
				
			
				
                // The basic toolbar, then the function and print buttons, are added to the window.
                oWindow.AddToolBar(objWebBTNS);
                oWindow.AddToolBar(zx_Funs_Btns.XWebBTNS);
                oWindow.AddToolBar(zx_Print_Btns.XWebBTNS);

                



				// Shows the current stage in the audit caption area; it is visible only if the
				// access check in OnInit added it.
				objMRVHDTM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;




			//Initialise WindowsStatus
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			// Written back so the view status and stage travel with the status data, which becomes
			// WindowsStatus below.
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;	
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
				
            
            				// The grid gets the same Trans, view status and stage as the window,
            				// plus the event arguments. Pointer_Value is the entity's PK_DATA.
            				_WebCellsPanel.Trans = Trans;
                            _WebCellsPanel.VIEW_STATUS_CODE =  ZZVIEW_STATUS_CODE;
                            _WebCellsPanel.VIEW_STAGEU_CODE =  ZZVIEW_STAGEU_CODE;
            
            				_WebCellsPanel.ZZEventArgs = ZZEventArgs;
            				_WebCellsPanel.Pointer_Value =_UID08029AEntity.PK_DATA;
            
            				if(_WebCellsPanel.USQL_CODE !="")
            				{
            				// Filtering happens only when both a chooser value and search text are
            				// present; otherwise the grid is processed unfiltered.
            				if(_WebOption.Text != "" && _WebLookup.Text !=""){
							// Built with a leading semicolon:
							// ";MRVHDTM.MR_NO;MRVHDTM.ODTP_STATUS;...;MRVHDTM.MR_ODTP_RMKS", seven
							// columns in all.
							string ZZ_Default_Look_Up_Any_ZZText = "";
                            ZZ_Default_Look_Up_Any_ZZText = ZZ_Default_Look_Up_Any_ZZText  + ";MRVHDTM.MR_NO";
                            ZZ_Default_Look_Up_Any_ZZText = ZZ_Default_Look_Up_Any_ZZText  + ";MRVHDTM.ODTP_STATUS";
                            ZZ_Default_Look_Up_Any_ZZText = ZZ_Default_Look_Up_Any_ZZText  + ";MRVHDTM.ODTP_CODE";
                            ZZ_Default_Look_Up_Any_ZZText = ZZ_Default_Look_Up_Any_ZZText  + ";MRVHDTM.COMP_CODE";
                            ZZ_Default_Look_Up_Any_ZZText = ZZ_Default_Look_Up_Any_ZZText  + ";MRVHDTM.CTR_CODE";
                            ZZ_Default_Look_Up_Any_ZZText = ZZ_Default_Look_Up_Any_ZZText  + ";MRVHDTM.WO_NO";
                            ZZ_Default_Look_Up_Any_ZZText = ZZ_Default_Look_Up_Any_ZZText  + ";MRVHDTM.MR_ODTP_RMKS";

							// Logs the chosen option at error level under ZFILE_NAME each time a
							// filter is applied.
							ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
							// Three cases. Option text holding a semicolon is passed on as its own
							// column list under ZZLOOKUP_ANY_COLUMN. Exactly ZZLOOKUP_ANY_COLUMN
							// uses the default seven-column list. Any other text is a single
							// column with an empty key, so MRVHDTM.WO_NO with search W1 becomes
							// AddXWhereClause("", "MRVHDTM.WO_NO", "W1").
							if(_WebOption.Text.IndexOf(";") >= 0){
								_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN",
                                               _WebOption.Text,
                                               _WebLookup.Text);
							}
				  			else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN"){
								 _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN",
                                               ZZ_Default_Look_Up_Any_ZZText,
                                               _WebLookup.Text);
							}
				   			else{
							 _WebCellsPanel.AddXWhereClause("",
                                               _WebOption.Text,
                                               _WebLookup.Text);							
							}
				   }								
				   }
			// Runs after any where clause is added, so the filter applies to this page of rows.
			_WebCellsPanel.Process();
				oWindow.WindowsStatus = _STATUS_DATA;
 		   
				// Fixed view code and empty template; the window then renders with the shared
				// Trans and the Exceptions list.
				oWindow.UID_CODE = "UID08029A";
                oWindow.Template = "";
                oWindow.Trans = Trans;
				oWindow.Exceptions = Exceptions;
                // Writes the page through the given HtmlTextWriter.
                oWindow.Render(objTextWriter);	
		}
		
		/// <summary>
		/// Swapping the entity changes what setValue fills, what getValue shows, and the status and
		/// key Render uses.
		/// </summary>
		public UID08029AE Entity{
			set {
				_UID08029AEntity = value;
			}
			get{
                    return _UID08029AEntity;
			}
		}

        /// <summary>
        /// Search text of the quick lookup; Render compares it with empty before filtering.
        /// </summary>
        public string ZZLookup{
			get{
				return _WebLookup.Text;
			}
			set{
				_WebLookup.Text = value;
			}
		}
		
		/// <summary>
		/// Selected column key or list; Render chooses the filter case from this text.
		/// </summary>
		public string ZZWebOption{
			get{
				return _WebOption.Text;
			}
			set{
				_WebOption.Text = value;
			}
		}
		
		/// <summary>
		/// The panel collection OnInit replaces with dbTab's panels and Render writes status into.
		/// </summary>
		public WebPanels ZZPanels{
			get{
				return objWebPanels;
			}
			set{
				objWebPanels = value;
			}
		}		
		/// <summary>
		/// OnInit overwrites this from ZZGeneral, so a value set before OnInit does not survive.
		/// </summary>
		public string DbName{
				get{
                return  _DbName;
				}
				set
				{
                  _DbName = value;
				}
			
		}
		/// <summary>
		/// Loaded from the status data in OnInit; it keys the live-management block and is passed
		/// to the converter and window.
		/// </summary>
		public string ZZLiveBlock{
				get{
                return  _ZZLiveBlock;
				}
				set
				{
                  _ZZLiveBlock = value;
				}
			
		}
		
		/// <summary>
		/// Read from the live block in OnInit and used for the SECURITY_CODE access check.
		/// </summary>
		public string ZZLOGON_ID{
				get{
                return  _ZZLOGON_ID;
				}
				set
				{
                  _ZZLOGON_ID = value;
				}
			
		}

		/// <summary>
		/// Loaded from the ZZEventOpts status key in OnInit.
		/// </summary>
		public string ZZEventOpts{
				get{
                return  _ZZEventOpts;
				}
				set
				{
                  _ZZEventOpts =  value;
				}
			
		}

		/// <summary>
		/// Loaded in OnInit and written back to the status data, window and grid in Render.
		/// </summary>
		public string ZZVIEW_STATUS_CODE{
				get{
                return  _ZZVIEW_STATUS_CODE;
				}
				set
				{
                  _ZZVIEW_STATUS_CODE =  value;
				}
			
		}

		/// <summary>
		/// Stage code: loaded in OnInit, then used in Render for the panels, the print buttons, the
		/// stage caption, the window and the grid.
		/// </summary>
		public string ZZVIEW_STAGEU_CODE{
				get{
                return  _ZZVIEW_STAGEU_CODE;
				}
				set
				{
                  _ZZVIEW_STAGEU_CODE =  value;
				}
			
		}

		/// <summary>
		/// Loaded from the ZZEventStatus status key in OnInit.
		/// </summary>
		public string ZZEventStatus{
				get{
                return  _ZZEventStatus;
				}
				set
				{
                  _ZZEventStatus =  value;
				}
			
		}

		/// <summary>
		/// Loaded from the ZZEventStage status key in OnInit.
		/// </summary>
		public string ZZEventStage{
				get{
                return  _ZZEventStage;
				}
				set
				{
                  _ZZEventStage =  value;
				}
			
		}

		/// <summary>
		/// Loaded in OnInit and passed to the grid in Render.
		/// </summary>
		public string ZZEventArgs{
				get{
                return  _ZZEventArgs;
				}
				set
				{
                  _ZZEventArgs =  value;
				}
			
		}

		/// <summary>
		/// Status value or live-block fallback, given to the window in OnInit.
		/// </summary>
		public string LOGON_LANG{
				get{
                return  _LOGON_LANG;
				}
				set
				{
                  _LOGON_LANG =  value;
				}
			
		}
				public string ATVT_CODE
		{
			get{
                return  	_ATVT_CODE;
			}
			set
			{
            	_ATVT_CODE = value;
			}
		}   

				/// <summary>
				/// Starts as NONE; Render's toolbars use the entity's DATA_STATUS_CODE instead of
				/// this value.
				/// </summary>
				public String DATA_STATUS_CODE
			{
				get{
				return  _DATA_STATUS_CODE;
				}
				set
				{
					_DATA_STATUS_CODE = value;
				}
			}
      
    }
  
}
