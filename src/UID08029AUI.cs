/*
 * Drives the UID08029A panel: UID08029AV holds the page state and entity, and UID08029AM does the
 * data work. OnInit copies DbName and the event arguments from the view, which Process needs
 * before it opens a writable StreamContext and hands it to the model. Process then runs
 * base.Process. Each handler passes the view's entity to the model. When the returned entity has
 * no exceptions, the handler adopts it along with the event status and stage, and most handlers
 * commit first. The returned exceptions are always written to the view. Any thrown exception is
 * added to the view and rolled back, and the context is closed in every case.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Dot.StreamObject;

using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Data;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
	public class UID08029AUI : BaseAction
	{
		private const string ZFILE_NAME = "UID08029AC";
		private const string IXLELIN_EDITION = "MIN";
		
		/// <summary>
		/// One instance per UI object, so UDEF_CODE and Data set by one handler persist into any
		/// later call on the same object.
		/// </summary>
		private XEventArgs _XEventArgs = new XEventArgs();
		private UID08029AM _UID08029AM = new UID08029AM();

		private WebLookup objWebLookup = new WebLookup();
		private WebOption objWebOption = new WebOption();

		/// <summary>
		/// Only its VIEW_STATUS is set, and only in the ACTIVETAB branch.
		/// </summary>
		private WebCellsPanel  oWebWxfPanel = new WebCellsPanel();
				
		private ZZCaptions _Captions = new ZZCaptions();

		private UID08029AV _UID08029AV = new UID08029AV();

		
		public UID08029AUI()
		{
		}

		/// <summary>
		/// cDefined_Code selects how the search is prepared. LOOKUP sets the lookup value and
		/// column, PICKUP takes MR_NO from the event options, and ACTIVETAB restores saved panel
		/// state. Any other code, such as "NEXT" from OnDelete, sends the view's entity to
		/// Retrieves unchanged.
		/// </summary>
		public override void OnRetrieve(String cDefined_Code)
		{
			_XEventArgs.UDEF_CODE = cDefined_Code;
			UID08029AE tEntity = _UID08029AV.Entity;		
	
			if (cDefined_Code == "LOOKUP")
			{
				// An empty column option falls back to searching MR_NO, and stores MR_NO as the
				// remembered column.
				if (_UID08029AV.ZZWebOption != "")
				{
					// ZZLOOKUP_ANY_COLUMN expands to a ';'-joined list of seven MRVHDTM columns
					// with a leading ';', for example ";MRVHDTM.MR_NO;MRVHDTM.ODTP_STATUS;...".
					// ODTP_XREV and MR_ODTP_DATE are not in the list.
					if (_UID08029AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
					{
						_XEventArgs.Data["LOOKUP_DATA"] = _UID08029AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID08029AV.ZZWebOption;
						
						// Saving the lookup text and column in ZZPanels is what lets the ACTIVETAB
						// branch restore them later.
						_UID08029AV.ZZPanels["UID08029A", "lookup"] = _UID08029AV.ZZLookup;
						_UID08029AV.ZZPanels["UID08029A", "column"] = _UID08029AV.ZZWebOption;
					}
					else
					{
						String tColumn = "";
												
						//KEY COLUMN..
                        tColumn  = ";" + "MRVHDTM" + "." + "MR_NO";
                        tColumn += ";" + "MRVHDTM" + "." + "ODTP_STATUS";
                        tColumn += ";" + "MRVHDTM" + "." + "ODTP_CODE";
                        tColumn += ";" + "MRVHDTM" + "." + "COMP_CODE";
                        tColumn += ";" + "MRVHDTM" + "." + "CTR_CODE";
                        tColumn += ";" + "MRVHDTM" + "." + "WO_NO";
                        tColumn += ";" + "MRVHDTM" + "." + "MR_ODTP_RMKS";

						_XEventArgs.Data["LOOKUP_DATA"] = _UID08029AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = tColumn;

						_UID08029AV.ZZPanels["UID08029A", "lookup"] = _UID08029AV.ZZLookup;
						// Saves the marker rather than the built list, so a restored option goes
						// back through this same branch on the next lookup.
						_UID08029AV.ZZPanels["UID08029A", "column"] = "ZZLOOKUP_ANY_COLUMN";
					}
				}
				else
				{
					//KEY COLUMN..
					_XEventArgs.Data["LOOKUP_DATA"] = _UID08029AV.ZZLookup;
					_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "MR_NO";
					
					_UID08029AV.ZZPanels["UID08029A", "lookup"] = _UID08029AV.ZZLookup;
					_UID08029AV.ZZPanels["UID08029A", "column"] = "MR_NO";
				}
			}

			//--------------------------------------------------
			if (cDefined_Code == "PICKUP")
			{
				// Splits the options on '|' into entries and each entry on '=' into key and value,
				// with DecodeBase64 enabled. Only the MR_NO key is used.
				Spliter tSpl = new Spliter(_UID08029AV.ZZEventOpts);
				
				tSpl.Separator  = '|';
				tSpl.Separatorb = '=';
				tSpl.DecodeBase64 = true;
				tSpl.Split();
				
				tEntity.MR_NO = tSpl["MR_NO"];
			}

			//--------------------------------------------------
			if (cDefined_Code == "ACTIVETAB")
			{
				// Restores the lookup, column and stage saved for this panel. The record key comes
				// from the "XMR_NO" panel entry.
				_UID08029AV.ZZLookup = _UID08029AV.ZZPanels["UID08029A", "lookup"];
				_UID08029AV.ZZWebOption = _UID08029AV.ZZPanels["UID08029A", "column"];
				_UID08029AV.ZZEventStage = _UID08029AV.ZZPanels["UID08029A", "stage"];
				
				oWebWxfPanel.VIEW_STATUS = _UID08029AV.ZZPanels.getVContexts("UID08029A", "view_status");
				
				tEntity.MR_NO = _UID08029AV.ZZPanels["UID08029A", "XMR_NO"];
			}

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
			// Runs for every code, with _XEventArgs carrying the UDEF_CODE and any lookup data set
			// above.
			UID08029AE tNewEntity = _UID08029AM.Retrieves(_XEventArgs, tEntity);	

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + tNewEntity.DATA_STATUS_CODE);
			
			foreach (LogisticException oExcep in tNewEntity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " 
					+ oExcep.Name + " - " + oExcep.Logistic + " - " + oExcep.Refx);
			}

			ZZTrace.Debug(ZFILE_NAME,"...123456...Count " + tNewEntity.Exceptions.Count);
			ZZTrace.Debug(ZFILE_NAME, tNewEntity.MR_NO);

			// In both branches the view keeps its current entity unless the result is "Verified",
			// and no commit happens in this method.
			if (cDefined_Code == "LOOKUP") 
			{
				if (tNewEntity.DATA_STATUS_CODE == "Verified") 
				{
					_UID08029AV.Entity = tNewEntity;
					
					_UID08029AV.ZZVIEW_STATUS_CODE = _UID08029AV.ZZEventStatus;
                    _UID08029AV.ZZVIEW_STAGEU_CODE = _UID08029AV.ZZEventStage;
				}
			}
			else
			{ 
				if (tNewEntity.DATA_STATUS_CODE == "Verified") 
				{
					_UID08029AV.Entity = tNewEntity; 

                    _UID08029AV.ZZVIEW_STATUS_CODE = _UID08029AV.ZZEventStatus;
                    _UID08029AV.ZZVIEW_STAGEU_CODE = _UID08029AV.ZZEventStage;
				}
			}
				
			// Assigned even when the result is not adopted, so the user sees why a retrieve
			// failed.
			_UID08029AV.Exceptions = tNewEntity.Exceptions;
		}

		public override void OnDefault()
		{
			// The handlers down to OnAddNew share one shape. They call the model, commit only when
			// no exceptions came back, then adopt the entity, status and stage. A non-empty list
			// leaves the transaction to Process, whose finally closes it.
			UID08029AE tNewEntity = _UID08029AM.Default(_UID08029AV.Entity);
			
			if (tNewEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				
				_UID08029AV.Entity = tNewEntity;

				_UID08029AV.ZZVIEW_STATUS_CODE = _UID08029AV.ZZEventStatus;
                _UID08029AV.ZZVIEW_STAGEU_CODE = _UID08029AV.ZZEventStage;
			}
	
			_UID08029AV.Exceptions = tNewEntity.Exceptions;
		}

		public override void OnUpdate()
		{
			// Same commit-then-adopt rule as OnDefault, with the model's result and exceptions
			// also written to the trace.
			UID08029AE tNewEntity = _UID08029AM.Update(_UID08029AV.Entity);
 
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + tNewEntity.DATA_STATUS_CODE);
			
			foreach (LogisticException oExcep in tNewEntity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " 
					+ oExcep.Name + " - " + oExcep.Logistic + " - " + oExcep.Refx);
			}
			
			ZZTrace.Debug(ZFILE_NAME,"...123456...Count " + tNewEntity.Exceptions.Count);

			if (tNewEntity.Exceptions.Count == 0) 
			{
				Trans.Commit();
				
				_UID08029AV.Entity = tNewEntity; 

				_UID08029AV.ZZVIEW_STATUS_CODE = _UID08029AV.ZZEventStatus;
                _UID08029AV.ZZVIEW_STAGEU_CODE = _UID08029AV.ZZEventStage;
			}

			_UID08029AV.Exceptions = tNewEntity.Exceptions;
																					
		}

		public override void OnAddNew()
		{
			// Same commit-then-adopt rule as OnUpdate, using the model's AddNew.
			UID08029AE tNewEntity = _UID08029AM.AddNew(_UID08029AV.Entity);
		
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + tNewEntity.DATA_STATUS_CODE);
			
			foreach (LogisticException oExcep in tNewEntity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " 
					+ oExcep.Name + " - " + oExcep.Logistic + " - " + oExcep.Refx);
				}
			
			ZZTrace.Debug(ZFILE_NAME,"...123456...Count " + tNewEntity.Exceptions.Count);

			if (tNewEntity.Exceptions.Count == 0) 
			{
				Trans.Commit();
				
				_UID08029AV.Entity = tNewEntity; 
				
				_UID08029AV.ZZVIEW_STATUS_CODE = _UID08029AV.ZZEventStatus;
                _UID08029AV.ZZVIEW_STAGEU_CODE = _UID08029AV.ZZEventStage;
			}
			
			_UID08029AV.Exceptions = tNewEntity.Exceptions;
		}

		public override void OnDelete()
		{
			// After a successful delete, the commit happens first. The handler then retrieves with
			// "NEXT", using the view's still-unchanged entity to pick the record to show.
			UID08029AE tNewEntity = _UID08029AM.Delete(_UID08029AV.Entity);

			if (tNewEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				
				this.OnRetrieve("NEXT");
				
				_UID08029AV.ZZVIEW_STATUS_CODE = _UID08029AV.ZZEventStatus;
                _UID08029AV.ZZVIEW_STAGEU_CODE = _UID08029AV.ZZEventStage;
			}
				
			// Overwrites the exceptions OnRetrieve set with the delete's own list, so any retrieve
			// error is replaced, on success by an empty list.
			_UID08029AV.Exceptions = tNewEntity.Exceptions;
		}

		/// <summary>
		/// Fills the shared event arguments with the action, the code, the current view status and
		/// the sender name. Unlike the other handlers, this one calls no Trans.Commit.
		/// </summary>
		public override void OnUserDef(String cAction_Code, string cDefined_Code) 
		{
			_XEventArgs.UDEF_CODE = cDefined_Code;
			_XEventArgs.Events = cAction_Code;
			
			_XEventArgs.STATUS_CODE = _UID08029AV.ZZVIEW_STATUS_CODE;
			_XEventArgs.Sender = "UID08029A";			
			
			UID08029AE tEntity = _UID08029AM.UserDefine(_XEventArgs, _UID08029AV.Entity);
			
			if (tEntity.Exceptions.Count == 0)
			{											
				_UID08029AV.Entity = tEntity;

				_UID08029AV.ZZVIEW_STATUS_CODE = _UID08029AV.ZZEventStatus;
                _UID08029AV.ZZVIEW_STAGEU_CODE = _UID08029AV.ZZEventStage;

				ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
			}

			_UID08029AV.Exceptions = tEntity.Exceptions; 
		}

		public override void Process()
		{
			try
			{
				// A new writable context per request. The model must receive it and ZZLiveBlock
				// before Initialize, because Initialize is called last.
				Trans = new StreamContext(this.DbName);
				Trans.Writeable = true;
				
				_UID08029AM.Trans = Trans;
				_UID08029AM.ZZLiveBlock = _UID08029AV.ZZLiveBlock;
				_UID08029AM.Initialize();

				base.Process();
				
				ZZTrace.Debug(ZFILE_NAME, "Process");
			}
			catch (LogisticException xe)
			{
				// A LogisticException is shown to the user as it is; other exceptions below are
				// shown as a SystemError with their message.
				_UID08029AV.Exceptions.Add(xe);
				ZZTrace.Error(ZFILE_NAME, xe);
				
				try
				{
					// A failed rollback is only logged, so the original LogisticException stays
					// the one shown.
					Trans.RollBack();
				}
				catch (Exception xe3)
				{
					ZZTrace.Error(ZFILE_NAME, xe3);
				}
			}
			catch(Exception xe4)
			{
				_UID08029AV.Exceptions.Add(new LogisticException("UID08029A", "SystemError", xe4.Message));
				ZZTrace.Error(ZFILE_NAME, xe4);
				
				try
				{
					// A failure here is ignored, so only the SystemError entry reaches the view.
					Trans.RollBack();
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				// Runs after either catch as well as after success, so the context is closed even
				// when a rollback failed.
				Trans.Close();
				ZZTrace.Debug(ZFILE_NAME, "Finally");
			}
		}

		/// <summary>
		/// The view initializes first because DbName, the event arguments, the view status and the
		/// logon id are all read from it. setValue runs last.
		/// </summary>
		public override void OnInit(HttpContext objHttpContext)
		{
			_UID08029AV.OnInit(objHttpContext);
			
			this.DbName = _UID08029AV.DbName;
			this.ZZEventArgs = _UID08029AV.ZZEventArgs;
			this.ZZVIEW_STATUS_CODE = _UID08029AV.ZZVIEW_STATUS_CODE;
			
			_UID08029AM.ZZLOGON_ID = _UID08029AV.ZZLOGON_ID;

			_UID08029AV.setValue();
		}
		
		/// <summary>
		/// getValue is called before the view renders its output.
		/// </summary>
		public override void Render(HtmlTextWriter objTextWriter)
		{			
			_UID08029AV.getValue();
			_UID08029AV.Render(objTextWriter);
		}
	}
}
