/*
 * Writes a card request to the database through three public operations: creating a card, editing
 * it, and confirming it. Creating writes company, company detail, user, file-acceptance,
 * card-detail and photo records. Confirming sets the company short name, the card number and a
 * card record. Each public method opens the instance's shared connection, starts one transaction,
 * runs every step through a single SqlCommand bound to it, and commits. On any exception it rolls
 * back and reports failure only as an empty card id or false. The connection is closed after every
 * public call, so InitConn reopens it at the start of the next one.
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

namespace safespace.BAL
{
	/// <summary>
	/// Summary description for CommCard.
	/// </summary>
	public class CommCard
	{  
         
		/// <summary>
		/// Builds the SQL text for every private helper below; new ids are read from the first
		/// column of the first returned row.
		/// </summary>
		private CommClass.DBComm myDBComm= new CommClass.DBComm();
		 
		/// <summary>
		/// One connection per CommCard, shared by every public call on the instance; each public
		/// call closes it in its finally block.
		/// </summary>
		SqlConnection myConn = new SqlConnection(CommClass.Constant.ConnectString);
		public CommCard()
		{
		}
		private void InitConn()
		{  
			// Opens only when the state text is exactly "Closed"; any other state leaves the
			// connection as it is before BeginTransaction runs.
			if (myConn.State.ToString() == "Closed")
			{ 
                  
				myConn.Open();
			}
		}


		/// <summary>
		/// 保存车卡信息
		/// </summary>
		public void SaveCardCreate(System.Web.UI.WebControls.DataGrid DataGrid1,string Cardnameid, ArrayList Companyfields, ArrayList Userfields, ArrayList Cardfields, out string cardid)
		{
			// Preset so the out parameter is assigned even if a step throws; it also stays empty
			// on success when the card insert returns no row.
			cardid = "";
			InitConn();
			SqlTransaction myTransaction = myConn.BeginTransaction();
			
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Transaction = myTransaction; 
				myCommand.Connection = myConn; 
                
                
                
				// These locals are named opposite to SaveCommCompany's out parameters: the first
				// receives the company id and the second the detail id. Later calls pass them by
				// position, so each callee's companyid parameter still gets the company id.
				string companydetailid;
				string companyid;

				SaveCommCompany(myCommand,DataGrid1,Cardnameid, Companyfields, out companydetailid, out companyid);

				string commuserid;

				SaveCommUser(myCommand,companydetailid,companyid,Userfields, out commuserid);

				SaveCommFileAccept(myCommand,companydetailid, commuserid);

				// Needs the ids produced by both SaveCommCompany and SaveCommUser, so it must run
				// after them.
				SaveCommCardDetail(myCommand,Cardnameid,companydetailid, companyid,commuserid, Cardfields,out cardid);
                // Only the create path stores a photo: Userfields[6] is passed as the ID number,
                // and this stored-procedure call runs last on the shared command, after all text
                // commands.
                SaveCommPhoto(myCommand,Userfields[6].ToString(),Cardnameid);

				myTransaction.Commit();
			}
			catch(System.Exception  e)
			{
				// A failure in any step undoes every write made so far in this call, and the
				// exception itself is dropped.
				myTransaction.Rollback();
				cardid = "";
			}
			finally
			{
				myConn.Close();
			}
		}
		/// <summary>
		/// 保存修改车卡信息
		/// </summary>
		
		public bool SaveCardCreateEdit(System.Web.UI.WebControls.DataGrid DataGrid1,string Cardnameid, ArrayList Companyfields, ArrayList Userfields, ArrayList Cardfields,string cardid)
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

				// Here the local names match SaveCommCompany's order. Unlike create, no photo step
				// follows, and cardid is passed in rather than read back.
				SaveCommCompany(myCommand,DataGrid1,Cardnameid, Companyfields, out companyid,out companydetailid);

				string commuserid;

				SaveCommUser(myCommand,companyid,companydetailid,Userfields, out commuserid);

				SaveCommFileAccept(myCommand,companyid, commuserid);

				SaveCommCardDetail(myCommand,Cardnameid,companyid, companydetailid,commuserid, Cardfields,cardid);

				myTransaction.Commit();
			}
			catch(System.Exception  e)
			{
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
                
			// Default company id, kept when a grid row is ticked or when the company insert below
			// returns no row.
			companyid = fields[0].ToString().Trim();
                 
			companydetailid = "";
			bool ifselect = false;
			int m = 0;
			// First pass only checks whether any row is ticked.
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
				
				// Each ticked row overwrites the id, so the last one wins: with rows 1 and 2
				// ticked, companydetailid is DataKeys[2]. No company or detail record is written
				// in this branch.
				for(m=0;m<DataGrid1.Items.Count;m++)
				{
					CheckBox myCheck= (CheckBox)DataGrid1.Items[m].Cells[0].FindControl("chkItem");
					if(myCheck.Checked)
					{
						companydetailid = DataGrid1.DataKeys[DataGrid1.Items[m].ItemIndex].ToString();
					}
				}
			}
			else
			{
                  
			   
				SqlDataReader dr;
				StringBuilder sql = new StringBuilder();
                  
			    
                
				// No row ticked: insert a company from fields 1 and 7 and take its new id from the
				// reader.
				sql.Append(myDBComm.CombineString("CompanyEdit","new",null,null,fields[1].ToString().Trim(),fields[7].ToString().Trim()));
				myCommand.CommandText = sql.ToString();
                 
				dr = myCommand.ExecuteReader();
				if(dr.Read())
				{
					companyid = dr[0].ToString().Trim(); 
				}
				dr.Close();

				sql.Remove(0,sql.ToString().Length);
				// The detail insert uses the company id just read, so it runs after that reader is
				// closed; an open reader would block the next command on this connection.
				sql.Append(myDBComm.CombineString("CompanyDetailEdit","new",null,companyid, Cardnameid, fields[2].ToString().Trim(), fields[3].ToString().Trim(), fields[4].ToString().Trim(), fields[5].ToString().Trim(), fields[6].ToString().Trim()));
                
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
		/// 保存用户信息
		/// </summary>
		private void SaveCommUser(SqlCommand myCommand,string companyid, string companydetailid,ArrayList fields,out string commuserid)
		{
			string sex = fields[10].ToString().Trim();

			commuserid = fields[0].ToString().Trim();
			
			StringBuilder sql = new StringBuilder();
			SqlDataReader dr;
			// An empty id in fields[0] means a new user whose id is read back; otherwise that user
			// is updated and the given id is returned unchanged.
			if (commuserid=="")
			{
				sql.Append(myDBComm.CombineString("CardCommUserEdit","new",null,companyid,
					fields[1].ToString().Trim(),
					fields[2].ToString().Trim(),
					fields[3].ToString().Trim(),
					fields[4].ToString().Trim(),
					fields[5].ToString().Trim(),
					fields[6].ToString().Trim(),
					fields[7].ToString().Trim(),
					fields[8].ToString().Trim(),
					fields[9].ToString().Trim(),
					sex,
					fields[11].ToString().Trim(),null,null,companydetailid));
			 
				myCommand.CommandText = sql.ToString();
 
				dr = myCommand.ExecuteReader();
				if(dr.Read())
				{

					commuserid = dr[0].ToString().Trim();
				}
				dr.Close();
                 
			}
			else
			{
				sql.Remove(0,sql.ToString().Length);
				sql.Append(myDBComm.CombineString("CardCommUserEdit","update",commuserid,companyid,
					fields[1].ToString().Trim(),
					fields[2].ToString().Trim(),
					fields[3].ToString().Trim(),
					fields[4].ToString().Trim(),
					fields[5].ToString().Trim(),
					fields[6].ToString().Trim(),
					fields[7].ToString().Trim(),
					fields[8].ToString().Trim(),
					fields[9].ToString().Trim(),
					sex,
					fields[11].ToString().Trim(),null,null,companydetailid));
			 
				myCommand.CommandText = sql.ToString();
				myCommand.ExecuteNonQuery();


			}          
		    
		}

		/// <summary>
		/// 保存文件接收信息
		/// </summary>
		private void SaveCommFileAccept(SqlCommand myCommand,string companyid, string commuserid)
		{
			StringBuilder sql = new StringBuilder();
			// Links the user to the company for file acceptance; runs on both the create and edit
			// paths.
			sql.Append(myDBComm.CombineString("FileAcceptEdit","update",null,companyid,commuserid));
			myCommand.CommandText = sql.ToString();
			myCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// 保存卡片信息
		/// </summary>
        
		private void SaveCommCardDetail(SqlCommand myCommand,string cardnameid, string companyid, string companydetailid, string commuserid, ArrayList fields, out string cardid)
		{
                 
                  
			cardid = "";
            
			StringBuilder sql = new StringBuilder();
			// Inserts the card with fields[3] in two slots and constant strings passed as they
			// stand; cardid is the first column of the first row, or stays empty if none.
			sql.Append(myDBComm.CombineString("CardDetailEdit","new",null,cardnameid,null,null,companyid,commuserid,null,fields[0].ToString().Trim(),fields[1].ToString().Trim(),fields[2].ToString().Trim(),null,"13",null, companydetailid,fields[3].ToString().Trim(),fields[3].ToString().Trim()));
			myCommand.CommandText = sql.ToString();
    
			SqlDataReader dr = myCommand.ExecuteReader();
			if(dr.Read())
			{
				cardid = dr[0].ToString();
			}
			dr.Close();
		}

		/// <summary>
		/// 编辑保存卡片信息
		/// </summary>
		private void SaveCommCardDetail(SqlCommand myCommand,string cardnameid, string companyid, string companydetailid, string commuserid, ArrayList fields, string cardid)
		{
             
			StringBuilder sql = new StringBuilder();
			// Same argument layout as the insert, but with the existing cardid in the id slot;
			// nothing is read back.
			sql.Append(myDBComm.CombineString("CardDetailEdit","update",cardid, cardnameid,null,null,companyid,commuserid,null,fields[0].ToString().Trim(),fields[1].ToString().Trim(),fields[2].ToString().Trim(),null,"13",null, companydetailid,fields[3].ToString().Trim(),fields[3].ToString().Trim()));
			myCommand.CommandText = sql.ToString();
    
			myCommand.ExecuteNonQuery();
		   
		}

		/// <summary>
		/// 保存照片
		/// </summary>
        
		private void SaveCommPhoto(SqlCommand myCommand,string idno,string cardnameid)
		{
                  
			// Values go to the stored procedure as SqlParameter objects rather than being joined
			// into SQL text.
			SqlParameter[] commandParameters ={
                    new SqlParameter("@TranType", "Move"),
				          new SqlParameter("@IDNo", idno),
				          new SqlParameter("@ID", cardnameid)
			          };
                     

			CommClass.DBComm.PrepareCommand(myCommand, CommandType.StoredProcedure, "CardHuman_Save_sp", commandParameters);
			myCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// CardFields layout: 0 card number, 1 card id, 2 card name id, 3 maturity, 4 short name, 5
		/// user account. The three updates commit together or not at all, and false means they were
		/// rolled back.
		/// </summary>
		public bool  SaveCommConfirm(ArrayList CardFields)
		{
			bool Re = true;
			InitConn();
			SqlTransaction myTransaction = myConn.BeginTransaction();
                  
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Transaction = myTransaction; 
				myCommand.Connection = myConn; 
				UpdateCompanyName(myCommand,CardFields[1].ToString().Trim(),CardFields[5].ToString().Trim(),CardFields[4].ToString().Trim());
				UpdateCardNumber(myCommand,CardFields[1].ToString().Trim(),CardFields[2].ToString().Trim(),CardFields[3].ToString().Trim(),CardFields[0].ToString().Trim());
				UpdateCardStatus(myCommand,CardFields[1].ToString().Trim(),CardFields[5].ToString().Trim());
				myTransaction.Commit();
                
			}
			catch(System.Exception  e)
			{
				myTransaction.Rollback();
				Re = false;
                
			}
			finally
			{
				myConn.Close();
                
			}
			return Re;
		}

		
		/// <summary>
		/// Sets the company short name; the card id and user account are passed for CombineString
		/// to locate the row.
		/// </summary>
		private void UpdateCompanyName(SqlCommand myCommand,string cardid,string useraccount,string sname)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append(myDBComm.CombineString("CompanyEdit","updatesname",null,null,cardid,useraccount,null,sname));
			myCommand.CommandText = sql.ToString();
			myCommand.ExecuteNonQuery();
		}

		private void UpdateCardNumber(SqlCommand myCommand,string cardid,string cardnameid,string maturity,string cardnumber)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append(myDBComm.CombineString("CardDetailEdit","confirm",cardid,cardnameid,maturity,cardnumber));
			myCommand.CommandText = sql.ToString();
			myCommand.ExecuteNonQuery();
		}

		private void UpdateCardStatus(SqlCommand myCommand,string cardid,string useraccount)
		{
			StringBuilder sql = new StringBuilder();
			// Adds a card record through the "create" action, passing the card id, the literal "1"
			// and the account.
			sql.Append(myDBComm.CombineString("CardRecordEdit","create",null,cardid,"1",useraccount));
			myCommand.CommandText = sql.ToString();
			myCommand.ExecuteNonQuery();
		}

	}
}
