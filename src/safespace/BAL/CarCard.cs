/*
 * Saves a card and its related company, user, file-accept and photo data as one unit of work,
 * taking a grid of existing company details and three ArrayLists of form values. Both public
 * methods open the shared connection, start a transaction, and hand a single SqlCommand through
 * the same chain of private steps: company, user record, file-accept update, card detail, then the
 * photo move. Each step passes the ids it obtains to the next, so the call order is fixed. Any
 * exception rolls everything back, and the connection is closed in finally.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections;
namespace safespace.BAL
{
  public class CarCard
  {
    /// <summary>
    /// Builds the SQL text for most save steps through CombineString; only the photo step uses a
    /// stored procedure instead.
    /// </summary>
    CommClass.DBComm myDBComm = new CommClass.DBComm();

    //宣告好資料庫連接
    SqlConnection myConn=new SqlConnection(CommClass.Constant.ConnectString);
    public CarCard()
    {
    }
    #region 
    //檢驗是否有開啓過
    private void InitConn()
    {
      // Only a connection whose state name is "Closed" gets opened. Both save methods close this
      // shared field in finally, so each call reopens it here.
      if (myConn.State.ToString()=="Closed")
      {
        myConn.Open();
      }
    }
    #endregion
    #region -------------  儲存  ----------------

    // * --- 儲存退回車帳ㄧ定要全部復原
    // * --- 故要有一個主的saveexec,再呼叫其他副的saveexec
    // * --- 這樣才能一併處理Transaction
    // * --- 當儲存退回車帳需再加status='1'
    #region -----  無設定status

    /// <summary>
    /// 儲存退回車帳
    /// </summary>
    public void SaveCarCreate(DataGrid DataGrid1,string Cardnameid,
      ArrayList Companyfields,ArrayList Userfields,ArrayList Cardfields,out string cardid)
    {
      // The out value starts empty, so after a rollback, or when the detail insert returns no row,
      // the caller receives an empty cardid.
      cardid="";
      InitConn();//呼叫初始化Connection,它會去判斷是否在開啓

      //取得Transaction
      SqlTransaction myTran=myConn.BeginTransaction();

      try
      {
        //自已開啓一個Command
        SqlCommand myCommand=new SqlCommand();
        //宣告為跟myTran一樣的Transaction
        myCommand.Transaction=myTran;
        myCommand.Connection=myConn;

        //前置參數,會應用於cardcommcar/carduser/cardcompany/carddetail/fileaccept等table
        string companyid,companydetailid,commcarid;

        // Order matters: companyid and companydetailid from this step feed SaveCarUser, and the
        // commcarid produced there feeds both the file-accept and card-detail steps.
        SaveCarCompany(myCommand,DataGrid1,Cardnameid,
          Companyfields,out companyid,out companydetailid);
        SaveCarUser(myCommand,companyid,companydetailid,
          Userfields,out commcarid);
        SaveCarFileAccept(myCommand,companyid,commcarid);
        SaveCarCardDetail(myCommand,Cardnameid,
          companyid,companydetailid,commcarid,Cardfields,out cardid);

        //最後再將照片寫入到CommunityCL,要叫什麼檔名用ID
        //照片欄位------
        SaveCommPhoto(myCommand,Userfields[11].ToString(),Cardnameid);

        //處理完以後
        //做commit 正確救commit ,沒有成功則mybTran.Rollback();

        myTran.Commit();
      }
      catch(Exception)
      {
        //Error 則做RollBack
        myTran.Rollback();
        // The exception is not rethrown, so callers can only tell that the save failed from this
        // empty cardid.
        cardid="";
        return;
      }
      finally
      {
        //宣告好commit rollback 離開前一定要close 不可以放在try 
        //try,catch都有可能return 離開離開
        myConn.Close();
      }
    }
    #endregion
    #region -----  有設定status

    /// <summary>
    /// Runs the same chain as SaveCarCreate, but calls the overload that updates the existing card
    /// detail keyed by cardid. It takes the photo id from Userfields[3] rather than Userfields[11],
    /// and returns false when the transaction was rolled back.
    /// </summary>
    public bool SaveCarCreateEdit(DataGrid DataGrid1,string Cardnameid, 
      ArrayList Companyfields,ArrayList Userfields,ArrayList Cardfields,string cardid)
    {
      bool blnTran=true;//儲存是否正確
      InitConn();//呼叫初始化Connection,它會去判斷是否在開啓

      //取得Transaction
      SqlTransaction myTran=myConn.BeginTransaction();

      try
      {
        //自已開啓一個Command
        SqlCommand myCommand=new SqlCommand();
        //宣告為跟myTran一樣的Transaction
        myCommand.Transaction=myTran;
        myCommand.Connection=myConn;

        //前置參數,會應用於cardcommcar/carduser/cardcompany/carddetail/fileaccept等table
        string companyid,companydetailid,commcarid;

        SaveCarCompany(myCommand,DataGrid1,Cardnameid,
          Companyfields,out companyid,out companydetailid);
        SaveCarUser(myCommand,companyid,companydetailid,
          Userfields,out commcarid);
        SaveCarFileAccept(myCommand,companyid,commcarid);
        SaveCarCardDetail(myCommand,Cardnameid,
          companyid,companydetailid,commcarid,
          Cardfields,cardid);
        //最後再將照片寫入到CommCommCL,要叫什麼檔名用ID
        //照片欄位------
        SaveCommPhoto(myCommand,Userfields[3].ToString(),Cardnameid);

        //處理完以後
        //做commit 正確救commit ,沒有成功則mybTran.Rollback();

        myTran.Commit();
      }
      catch(Exception)
      {
        //Error 則做RollBack
        myTran.Rollback();
        blnTran=false;
        return blnTran;
      }
      finally
      {
        //宣告好commit rollback 離開前一定要close 不可以放在try 
        //try,catch都有可能return 離開離開
        myConn.Close();
      }
      // Reached only after a successful commit, so it returns true.
      return blnTran;
    }
    #endregion
    //儲存公司及公司明細           
    private void SaveCarCompany(SqlCommand myCommand, DataGrid DataGrid1,
      string Cardnameid,ArrayList fields,out string companyid,out string companydetailid)
    {
      // Defaults to the company id supplied by the form; it is replaced only when a new company
      // row is inserted below.
      companyid=fields[0].ToString().Trim();
      companydetailid="";
      // The first loop only detects whether any grid row is checked; the second loop reads the
      // keys.
      bool blnCheck=false;//判斷如明細正背是否有勾選
      //先判斷Datagrid有無勾選
      for (int i=0;i<DataGrid1.Items.Count;i++)
      {
        CheckBox cb; 
        cb=(CheckBox)DataGrid1.Items[i].Cells[0].FindControl("chkItem");
        if (cb.Checked) blnCheck=true;
      }
      if (blnCheck)
      {
        //抓取有勾選的比對資料
        for (int i=0;i<DataGrid1.Items.Count;i++)
        {
          CheckBox cb; 
          cb=(CheckBox)DataGrid1.Items[i].Cells[0].FindControl("chkItem");
          if (cb.Checked)
          {
            // When several rows are checked, each one overwrites the last, so the last checked
            // row's DataKey wins and no new company or detail is inserted.
            companydetailid=DataGrid1.DataKeys[DataGrid1.Items[i].ItemIndex].ToString();
          }
        }
      }
      else
      {
        //儲存公司先取得companyid
        SqlDataReader myReader;	
        //設定Command為以下Select的語法
        StringBuilder myStr=new StringBuilder();

        // With nothing checked, a new company is built from fields[1] and fields[7], and the first
        // column of the first returned row becomes companyid.
        myStr.Append(myDBComm.CombineString("CompanyEdit","new"
          ,null,null
          ,fields[1].ToString().Trim()
          ,fields[7].ToString().Trim()));
        myCommand.CommandText=myStr.ToString();
        myReader=myCommand.ExecuteReader();
        if (myReader.Read())
        {
          companyid=myReader[0].ToString().Trim();
        }
        // The same command and connection are reused for the next statement, so the reader is
        // closed first.
        myReader.Close();


        //一併儲存companydetail
        myStr.Remove(0,myStr.ToString().Length);	
        // The detail insert uses the companyid just obtained plus Cardnameid and fields[2] through
        // fields[6].
        myStr.Append(myDBComm.CombineString("CompanyDetailEdit","new"
          ,null
          ,companyid
          ,Cardnameid
          ,fields[2].ToString().Trim()
          ,fields[3].ToString().Trim()
          ,fields[4].ToString().Trim()
          ,fields[5].ToString().Trim()
          ,fields[6].ToString().Trim()));
        myCommand.CommandText=myStr.ToString();
        myReader=myCommand.ExecuteReader();
        if (myReader.Read())
        {
          companydetailid=myReader[0].ToString().Trim();
        }
        myReader.Close();
      }
    }
    //儲存CarComm
    private void SaveCarUser(SqlCommand myCommand, string companyid,
      string companydetailid,ArrayList fields,out string commcarid)
    {
      //儲存徽號優先以新的來儲存
      string str_job_license=fields[11].ToString().Trim();
      // Falls back to fields[12] only when fields[11] is blank. For example, "" and "A12" gives
      // "A12", while "B7" and "A12" keeps "B7".
      if (str_job_license=="") str_job_license=fields[12].ToString().Trim();
      // An empty id from the form selects the insert branch; any other value updates that existing
      // row.
      commcarid=fields[0].ToString().Trim();

      //先判斷是否為新增還是修改
      StringBuilder myStr=new StringBuilder();
      SqlDataReader myReader;
      //新增時取得newid
      if (commcarid=="")
      {
        // The insert passes fields in the order 5, 6, 7, 8, 1, 2, 4, 3, 9, 10, and appends
        // fields[11] after companydetailid, which the update branch does not.
        myStr.Append(myDBComm.CombineString("CardCommCarEdit","new"
          ,null
          ,companyid,fields[5].ToString().Trim()
          ,fields[6].ToString().Trim(),fields[7].ToString().Trim()
          ,fields[8].ToString().Trim(),fields[1].ToString().Trim()
          ,fields[2].ToString().Trim(),fields[4].ToString().Trim()
          ,fields[3].ToString().Trim(),fields[9].ToString().Trim()
          ,fields[10].ToString().Trim(),str_job_license
          ,companydetailid,fields[11].ToString().Trim()));
        myCommand.CommandText=myStr.ToString();
        myReader=myCommand.ExecuteReader();
        if (myReader.Read())
        {
          // The new id is the first column returned by the insert; if no row comes back, commcarid
          // stays empty and later steps receive an empty id.
          commcarid=myReader[0].ToString().Trim();
        }
        myReader.Close();
      }
      else//  修改
      {
        myStr.Remove(0,myStr.ToString().Length);	//先將指令清掉
        // The update passes commcarid as the key and leaves out the trailing fields[11] argument
        // that the insert sends.
        myStr.Append(myDBComm.CombineString("CardCommCarEdit","update"
          ,commcarid
          ,companyid,fields[5].ToString().Trim()
          ,fields[6].ToString().Trim(),fields[7].ToString().Trim()
          ,fields[8].ToString().Trim(),fields[1].ToString().Trim()
          ,fields[2].ToString().Trim(),fields[4].ToString().Trim()
          ,fields[3].ToString().Trim(),fields[9].ToString().Trim()
          ,fields[10].ToString().Trim()
          ,str_job_license,companydetailid));
        myCommand.CommandText=myStr.ToString();
        myCommand.ExecuteNonQuery();
      }
    }
    //儲存FileAccept
    private void SaveCarFileAccept(SqlCommand myCommand, 
      string companyid,string commcarid)
    {
      //檔案編號如果為空白就是Update檔案編號
      StringBuilder myStr=new StringBuilder();
      // Always an update with no key of its own, linking the file-accept data to the company and
      // user ids from the earlier steps.
      myStr.Append(myDBComm.CombineString("FileAcceptEdit","update" 
        ,null
        ,companyid,commcarid));
      myCommand.CommandText=myStr.ToString();
      myCommand.ExecuteNonQuery();
    }
    //儲存Carddetail
    private void SaveCarCardDetail(SqlCommand myCommand, 
      string cardnameid,string companyid, string companydetailid,
      string commcarid,ArrayList fields,out string cardid)
    {
      cardid="";
      StringBuilder myStr=new StringBuilder();
      SqlDataReader myReader;	

      // Builds a new card detail with fixed "13" and null positional arguments, and passes
      // fields[3] twice.
      myStr.Append(myDBComm.CombineString("CardDetailEdit","new"
        ,null
        ,cardnameid
        ,null,null
        ,companyid,null,commcarid
        ,fields[0].ToString().Trim()
        ,fields[1].ToString().Trim(),fields[2].ToString().Trim()
        ,null,"13",null
        ,companydetailid
        ,fields[3].ToString().Trim()
        ,fields[3].ToString().Trim()));
      myCommand.CommandText=myStr.ToString();
      myReader=myCommand.ExecuteReader();
      if (myReader.Read())
      {
        // Unlike the other ids read in this class, the returned cardid is not trimmed.
        cardid=myReader[0].ToString();
      }
      myReader.Close();
    }
    //將照片由暫存區搬移到個人照片區
    private void SaveCommPhoto(SqlCommand myCommand,
      string cardfileid,string cardnameid)
    {
      // The "Move" transaction type, the temporary file id taken from Userfields and the card name
      // id are passed as named parameters instead of concatenated text.
      SqlParameter[] param= { 
                              new SqlParameter("@TranType","Move"),//資料搬移
                              new SqlParameter("@cardfileid",cardfileid),
                              new SqlParameter("@ID",cardnameid)
                            };                     
      // This call reshapes the shared command for a stored procedure, which is why it runs as the
      // last step before commit.
      CommClass.DBComm.PrepareCommand(myCommand, CommandType.StoredProcedure, 
        "CardHuman_Save_sp", param);
      myCommand.ExecuteNonQuery();
    }
    #region -------  Car 修改  --------
    /// <summary>
    /// 修改Carddetail
    /// </summary>
    private void SaveCarCardDetail(SqlCommand myCommand, 
      string cardnameid,string companyid, string companydetailid,
      string commcarid,ArrayList fields,string cardid)
    {
      StringBuilder myStr=new StringBuilder();
      // Differs from the insert overload only in the "update" verb, cardid as the key argument,
      // and running without a reader, since no id needs to be returned.
      myStr.Append(myDBComm.CombineString("CardDetailEdit","update"
        ,cardid,cardnameid
        ,null,null
        ,companyid,null,commcarid
        ,fields[0].ToString().Trim()
        ,fields[1].ToString().Trim(),fields[2].ToString().Trim()
        ,null,"13",null
        ,companydetailid
        ,fields[3].ToString().Trim()
        ,fields[3].ToString().Trim()));
      myCommand.CommandText=myStr.ToString();
      myCommand.ExecuteNonQuery();
    }
    #endregion
    #endregion
  }
}
