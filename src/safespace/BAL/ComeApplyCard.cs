/*
 * Saves and edits entry-card applications and reads the lists and user records behind them. The
 * create and edit paths open the instance's shared connection and start a transaction. They then
 * take the company detail id from the ticked grid row, or create company rows from the form
 * fields. Next they insert or update the application on the same command, committing on success
 * and rolling back on any exception. The other reads use either SqlHelper with the connection
 * string or the shared connection, which each method closes in its finally block.
 */
using System;
using Safe.Class.Constant;
using Safe.Class.DataAccessLayer;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Share.Data;
namespace safespace.BAL
{
	/// <summary>
	/// Summary description for ComeApplyCard.
	/// </summary>
	public class ComeApplyCard
	{
		/// <summary>
		/// Builds the SQL text sent on the transaction's command and runs the checker lookups.
		/// </summary>
		private CommClass.DBComm myDBComm = new CommClass.DBComm();
		public ComeApplyCard()
		{
              
		}
		/// <summary>
		/// One connection per instance is shared by every method that opens it, and each of those
		/// methods closes it in finally, so calls on one instance must not overlap.
		/// </summary>
		SqlConnection myConn = new SqlConnection(CommClass.Constant.ConnectString);
		private void InitConn()
		{
			// Compares the state's name with "Closed", so an already open connection is reused
			// rather than reopened, since reopening would throw.
			if (myConn.State.ToString() == "Closed")
			{ 
				myConn.Open();
			}
		}
		public bool CheckChecker(string checher,string cometype)
		{
               
			bool Flag =false;
			object x = myDBComm.ExecSpScalar("CheckerInfoEdit_sp","chechchecker",null,checher,cometype );
			// Flag is true only when ExecSpScalar returns null, meaning the checker and type
			// lookup produced no value.
			if (x==null)
			{
				Flag = true;
				
			}
			return Flag;
		}
		public bool Checkcharger(string checher)
		{
               
			bool Flag =false;
			object x = myDBComm.ExecSpScalar("CheckerInfoEdit_sp","Checkcharger",null,checher );
			
			if (x==null)
			{
				Flag = true;
				
			}
			
			return Flag;
		}
		/// <summary>
		/// 保存入门证信息
		/// </summary>
		public void SaveComeAppCreate(System.Web.UI.WebControls.DataGrid DataGrid1,string Cardnameid, ArrayList Companyfields, ArrayList Comeappfields, out string Comeappid)
		{
			// Cleared first so that a failed save leaves the caller an empty id; the catch clears
			// it again because a partial insert may already have set it.
			Comeappid = "";
			InitConn();
			SqlTransaction myTransaction = myConn.BeginTransaction();
			try
			{
				SqlCommand myCommand = new SqlCommand();
				// Binding the command to the transaction makes both helper steps run inside it, so
				// a failed application insert also undoes a newly created company.
				myCommand.Transaction = myTransaction; 
				myCommand.Connection = myConn; 
				string companydetailid;
				string companyid;
				SaveCommCompany(myCommand,DataGrid1,Cardnameid, Companyfields, out companyid, out companydetailid);
				SaveComeAppDetail(myCommand,companydetailid,Comeappfields,out Comeappid);

				myTransaction.Commit();
			}
			catch(System.Exception  e)
			{
                 
				string str = e.ToString();
				// The exception is not rethrown; failure is signalled only by the empty Comeappid.
				myTransaction.Rollback();
				Comeappid = "";
			}
			finally
			{
				myConn.Close();
			}
		}
		/// <summary>
		/// 保存修改入门证信息
		/// </summary>
		public bool SaveComeAppCreateEdit(System.Web.UI.WebControls.DataGrid DataGrid1,string Cardnameid, ArrayList Companyfields, ArrayList Comeappfields, string Comeappid)
		{
			bool Re=true;
			InitConn();
			SqlTransaction myTransaction = myConn.BeginTransaction();

			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Transaction = myTransaction; 
				myCommand.Connection = myConn; 
				string companyid;
				string companydetailid;
				SaveCommCompany(myCommand,DataGrid1,Cardnameid, Companyfields, out companyid,out companydetailid);

				// Calls the update overload, which is chosen by passing Comeappid by value rather
				// than as out.
				SaveComeAppDetail(myCommand,companydetailid,Comeappfields,Comeappid);

				myTransaction.Commit();
			}
			catch(System.Exception  e)
			{
                 
				string str=e.Message;
				myTransaction.Rollback();
				Re=false;
                 
			}
			finally
			{
				myConn.Close();
			}
			return Re;
		}

		/// <summary>
		/// 保存公司信息
		/// </summary>
		private void  SaveCommCompany(SqlCommand myCommand,System.Web.UI.WebControls.DataGrid DataGrid1, string Cardnameid,ArrayList fields,
			out string companyid, out string companydetailid)
		{
			// fields[0] carries an existing company id, fields[1] and fields[4] feed a new
			// company, and fields[2] and fields[3] feed the new company detail.
			companyid = fields[0].ToString().Trim();
			companydetailid = "";
			bool ifselect = false;
			int m = 0;
			// This first pass only detects whether any row's chkItem box is ticked.
			for(m=0;m<DataGrid1.Items.Count;m++)
			{
				CheckBox myCheck= (CheckBox)DataGrid1.Items[m].Cells[0].FindControl("chkItem");
				if(myCheck.Checked)
				{
					ifselect = true;
				}
			}

			if (ifselect)
			{
				
				for(m=0;m<DataGrid1.Items.Count;m++)
				{
					CheckBox myCheck= (CheckBox)DataGrid1.Items[m].Cells[0].FindControl("chkItem");
					if(myCheck.Checked)
					{
						// Overwritten on each ticked row, so when rows 1 and 3 are ticked, the key
						// of row 3 wins.
						companydetailid = DataGrid1.DataKeys[DataGrid1.Items[m].ItemIndex].ToString();
					}
				}
			}
			else
			{

				SqlDataReader dr;
				StringBuilder sql = new StringBuilder();

                 // A company row is created only when no id was supplied. Its new id is read from
                 // the first column of the first returned row and stays empty if no row comes
                 // back.
                 if(companyid=="")
				{
					sql.Append(myDBComm.CombineString("CompanyEdit","new",null,null,fields[1].ToString().Trim(),fields[4].ToString().Trim()));
					myCommand.CommandText = sql.ToString();
                 
					dr = myCommand.ExecuteReader();
					if(dr.Read())
					{
						companyid = dr[0].ToString().Trim(); 
					}
					// Each reader is closed before the next ExecuteReader because the command's
					// connection can serve only one open reader at a time.
					dr.Close();
				}

				// Clears any company statement already appended, so only the detail statement is
				// sent.
				sql.Remove(0,sql.ToString().Length);
				sql.Append(myDBComm.CombineString("CompanyDetailEdit","new",null,companyid, Cardnameid, fields[2].ToString().Trim(), fields[3].ToString().Trim()));
                
				myCommand.CommandText = sql.ToString();
                
				dr = myCommand.ExecuteReader();
				if(dr.Read())
				{
					
					companydetailid =dr[0].ToString().Trim();
				}
				dr.Close();
                
			}

		}

		/// <summary>
		/// 保存入门证信息
		/// </summary>
		private void SaveComeAppDetail(SqlCommand myCommand,string companydetailid,ArrayList fields,out string Comeappid)
		{
			Comeappid="";
			StringBuilder sql = new StringBuilder();
			// Expects at least 25 entries. Entries 0 to 21 go in order, entry 22 is moved later
			// and sent as null when empty, entries 23 and 24 follow a null slot, and the fixed
			// text "25" fills another slot.
			sql.Append(myDBComm.CombineString("ComeAppFormEdit","INSERT",null, null, companydetailid, 
			  fields[0].ToString().Trim(),
			  fields[1].ToString().Trim(),
			  fields[2].ToString().Trim(),
			  fields[3].ToString().Trim(),
			  fields[4].ToString().Trim(),
			  fields[5].ToString().Trim(),
			  fields[6].ToString().Trim(),
			  fields[7].ToString().Trim(),
			  fields[8].ToString().Trim(),
			  fields[9].ToString().Trim(),
			  fields[10].ToString().Trim(),
			  fields[11].ToString().Trim(),
			  fields[12].ToString().Trim(),
			  fields[13].ToString().Trim(),
			  fields[14].ToString().Trim(),
			  fields[15].ToString().Trim(),
			  fields[16].ToString().Trim(),
			  fields[17].ToString().Trim(),
			  fields[18].ToString().Trim(),
			  fields[19].ToString().Trim(),
			  fields[20].ToString().Trim(),
			  fields[21].ToString().Trim(),
			  null,
			  fields[23].ToString().Trim(),
			  fields[24].ToString().Trim(),
			  null,
			  "25",
			  null,
			  fields[22].ToString().Trim() == "" ? null : fields[22].ToString().Trim(),
			  null,
			  null,
			  null,
			  null,
			  null));
              
			myCommand.CommandText = sql.ToString();

			SqlDataReader dr = myCommand.ExecuteReader();
			if(dr.Read())
			{
				// The new application id is the first column of the first row; with no row it
				// stays empty, yet the caller still commits.
				Comeappid = dr[0].ToString();
			}
			dr.Close();

		}
		
		/// <summary>
		/// 编辑入门证
		/// </summary>
		private void SaveComeAppDetail(SqlCommand myCommand,string companydetailid,ArrayList fields,string comeappid)
		{
			StringBuilder sql = new StringBuilder();
			// Uses the same argument layout as the insert, except that the application id is
			// passed and the slot holding "25" there is null here.
			sql.Append(myDBComm.CombineString("ComeAppFormEdit","update",comeappid, null, companydetailid, 
				fields[0].ToString().Trim(),
				fields[1].ToString().Trim(),
				fields[2].ToString().Trim(),
				fields[3].ToString().Trim(),
				fields[4].ToString().Trim(),
				fields[5].ToString().Trim(),
				fields[6].ToString().Trim(),
				fields[7].ToString().Trim(),
				fields[8].ToString().Trim(),
				fields[9].ToString().Trim(),
				fields[10].ToString().Trim(),
				fields[11].ToString().Trim(),
				fields[12].ToString().Trim(),
				fields[13].ToString().Trim(),
				fields[14].ToString().Trim(),
				fields[15].ToString().Trim(),
				fields[16].ToString().Trim(),
				fields[17].ToString().Trim(),
				fields[18].ToString().Trim(),
				fields[19].ToString().Trim(),
				fields[20].ToString().Trim(),
				fields[21].ToString().Trim(),
				null,
				fields[23].ToString().Trim(),
				fields[24].ToString().Trim(),
				null,
				null,
				null,
				fields[22].ToString().Trim() == "" ? null : fields[22].ToString().Trim(),
				null,
				null,
				null,
				null,
				null));
              
			myCommand.CommandText = sql.ToString();
    
			// No id is read back, and the affected-row count is discarded, so zero affected rows
			// is not treated as a failure here.
			myCommand.ExecuteNonQuery();
		}

        

		public DataSet GetApplyList(string idno,string applytime,string applyname,string cardnameid)
		{
			string TranType="";
			// Both branches set "ApplyList", so cardnameid does not change TranType; it reaches
			// the procedure only as @ID.
			if(cardnameid == "5")
			{
				TranType = "ApplyList";
			}
			else
			{
				TranType = "ApplyList";
			}
			SqlParameter[] commandParameters ={new SqlParameter("@TranType", "ApplyList"),
											  new SqlParameter("@Name", ""),
											  new SqlParameter("@IDNo", ""),
											  new SqlParameter("@InTime", ""),
											  new SqlParameter("@ID","")
											  };
              
			commandParameters[0].Value = TranType;
			commandParameters[1].Value = applyname;
			commandParameters[2].Value = idno;
			commandParameters[3].Value = applytime;
			commandParameters[4].Value = cardnameid;
              
			// Runs on its own connection built from the connection string, not on myConn.
			DataSet dstemp = SqlHelper.ExecuteDataset(CommClass.Constant.ConnectString, CommandType.StoredProcedure, "CardHuman_Sel_sp", commandParameters);
			return dstemp;
		}

		public DataSet GetComeUser(string userid)
		{
             
			InitConn();
             
			SqlCommand myCmd = new SqlCommand();
			myCmd.Connection = myConn; 
			myCmd.CommandType = CommandType.StoredProcedure;
			DataSet ds = new DataSet("Invoice");
			try
			{
				// One command serves both procedures, so its parameters are cleared before each
				// call to avoid resending the previous set.
				myCmd.Parameters.Clear();
				myCmd.CommandText="ComeUserEdit";
				myCmd.Parameters.Add("@TranType", "RealDetailgrid");
				myCmd.Parameters.Add("@Comeuserid", userid);
				SqlDataAdapter da1 = new SqlDataAdapter (myCmd);
				// Fill leaves the already open connection open, so both fills share it until
				// finally closes it; with no catch, errors propagate after the close.
				da1.Fill(ds, "Header");
             
				myCmd.Parameters.Clear();
				myCmd.CommandText="ComeRecordEdit";
				myCmd.Parameters.Add("@TranType", "ComeRecord");
				myCmd.Parameters.Add("@Comeuserid", userid);
				SqlDataAdapter da2 = new SqlDataAdapter (myCmd);
				da2.Fill(ds, "Detail");
			}
			finally
			{
				myConn.Close();
			}
			return ds;
		}
	}
}
