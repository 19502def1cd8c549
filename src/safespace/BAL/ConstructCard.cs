/*
 * Saves a card as three dependent writes on one connection and transaction. First the company
 * details, then the user, whose returned id feeds the card record; the card's returned id goes
 * back to the caller. Each step builds its command text with myDBComm.CombineString from a
 * fixed-size string array of constants, nulls and trimmed ArrayList entries. All steps run on the
 * same SqlCommand. The public SaveCardDetail owns the transaction and connection, while the
 * private steps only execute on the command they are given.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using System.Data;
using Safe.Class;
using CommClass;

namespace safespace.BAL
{
	/// <summary>
	/// Summary description for ConstructCard.
	/// </summary>
	public class ConstructCard
	{
		DBComm myDBComm = new DBComm();
		SqlConnection myConn = new SqlConnection(CommClass.Constant.ConnectString);

		public ConstructCard()
		{
		}
		private void InitConn()
		{
			// Opens only from the Closed state. The instance reuses this connection, and the
			// public save closes it again afterwards.
			if(myConn.State.ToString() == "Closed")
			{
				myConn.Open();
			}
		}

		/// <summary>
		/// Failure is reported through cardid, not an exception: any error rolls back all three
		/// writes and leaves cardid empty.
		/// </summary>
		public void SaveCardDetail(ArrayList Userfields, ArrayList Companyfields,ArrayList Cardfields,out string cardid)
		{
			cardid = "";
			InitConn();
			SqlTransaction myTrans = myConn.BeginTransaction();
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Transaction = myTrans;
				myCommand.Connection = myConn;
				SaveCompany(myCommand,Companyfields);
				string commuserid;
				// Must run after the company step and before the card step, which needs the user
				// id returned here.
				SaveUser(myCommand,Userfields,out commuserid);
				SaveCardDetail(myCommand,commuserid,Cardfields,out cardid);

				myTrans.Commit();
			}
			catch(Exception)
			{
				myTrans.Rollback();
				cardid = "";
			}
			finally
			{
				myConn.Close();
			}
		}

		private void SaveCompany(SqlCommand myCommand,ArrayList fields)
		{
			//保存公司的详细资料

			System.Text.StringBuilder strSql = new System.Text.StringBuilder();
			// Companyfields needs at least three non-null entries (indexes 0 to 2), or building
			// the array throws and the save is rolled back.
			strSql.Append(myDBComm.CombineString(new string [9]{"CompanyDetailEdit","construct",fields[0].ToString().Trim(),null,"8",null,null,fields[1].ToString().Trim(),fields[2].ToString().Trim()}));
			//执行
			myCommand.CommandText = strSql.ToString();
			myCommand.ExecuteNonQuery();

		}
		private void SaveUser(SqlCommand myCommand,ArrayList fields,out string commuserid)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			commuserid = "";
			// Userfields needs at least four entries, and index 3 fills two slots of the array.
			strSql.Append(
				myDBComm.CombineString(
				new string[18]{
								  "CardCommUserEdit" ,
								  "Construnctnew" ,
								  null ,
								  fields[2].ToString().Trim(),
								  null,
								  null,null,
								  null,
								  null,
								  fields[0].ToString().Trim(),
								  null,
								  null,
								  null,
								  null,
								  fields[1].ToString().Trim(),
								  fields[3].ToString().Trim(),
								  null,
								  fields[3].ToString().Trim()
							  }
				));
			myCommand.CommandText = strSql.ToString();
			object obj = myCommand.ExecuteScalar();
			// A DBNull result leaves commuserid empty, and the empty id is still passed on to the
			// card step.
			if(obj != System.DBNull.Value)
				commuserid = obj.ToString().Trim();
		}

		private void SaveCardDetail(SqlCommand myCommand,string commuserid,ArrayList fields,out string cardid)
		{
			//保存用户的				
			cardid = "";
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();                          
			strSql.Append(
				myDBComm.CombineString(
				new string[18]{
								  "CardDetailEdit",
								  "new",null,"8",null,
								  fields[0].ToString().Trim(),
								  fields[2].ToString().Trim(),
								  commuserid,null,
								  null,
								  fields[1].ToString().Trim(),
								  fields[4].ToString().Trim(),
								  null,
								  "1",
								  fields[5].ToString().Trim(),
								  fields[3].ToString().Trim(),
								  fields[6].ToString().Trim(),
								  fields[6].ToString().Trim()
							  })
				);
			myCommand.CommandText = strSql.ToString();
			// cardid is the first column of the first returned row. If no row comes back it stays
			// empty, yet the transaction still commits. Cardfields needs at least seven entries
			// (indexes 0 to 6).
			SqlDataReader myReader = myCommand.ExecuteReader();
			if(myReader.Read())
				cardid = myReader[0].ToString();
			myReader.Close();
		}
			
		/// <summary>
		/// This update form places the given cardid and related ids into the array and needs at
		/// least four entries in fields.
		/// </summary>
		private void SaveCardDetail(SqlCommand myCommand,string cardnameid,string companyid,string companydetailid,string commcarid,ArrayList fields,string cardid)
		{
			//保存用户的				
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();                          
			strSql.Append(
				myDBComm.CombineString(
				new string[18]{
								  "CardDetailEdit",
								  "update",cardid,
								  cardnameid,
								  null,
								  null,
								  companyid,null,
								  commcarid,
								  fields[0].ToString().Trim(),
								  fields[1].ToString().Trim(),
								  fields[2].ToString().Trim(),
								  null,
								  "13",
								  null,
								  companydetailid,
								  fields[3].ToString().Trim(),
								  fields[3].ToString().Trim()
							  })
				);
			myCommand.CommandText = strSql.ToString();
			myCommand.ExecuteNonQuery();
		}
		#region 照片保存
		/// <summary>
		/// 将照片移动到用户的基本相册中
		/// </summary>
		/// <param name="myCommand"></param>
		/// <param name="idno"></param>
		/// <param name="cardnameid"></param>
		private void SaveCommPhoto(SqlCommand myCommand,string idno,string cardnameid)
		{
		
			//把临时照片保存到用户的表中 
			SqlParameter[] param = {
									   new SqlParameter("@TranType","Move"),
								       new SqlParameter("@IDNo",idno),
									   new SqlParameter("@ID",cardnameid),
								   };
			// Unlike the other steps, this one runs CardHuman_Save_sp with parameters instead of
			// CombineString text.
			DBComm.PrepareCommand(myCommand, CommandType.StoredProcedure,"CardHuman_Save_sp",param);
			myCommand.ExecuteNonQuery();
		}
		#endregion
	}
}
