/*
 * Saves a card record together with its company, user and photo data inside one SQL transaction,
 * on a connection held by the instance. SaveDriverCreate and SaveDriverCreateEdit open the
 * connection, begin a transaction and pass one SqlCommand bound to it through a fixed chain of
 * private steps: company, user, file accept, card detail, photo. Each step sets the command text
 * from myDBComm.CombineString and runs it. IDs read back by earlier steps (company, company
 * detail, user, card) feed later ones. Any exception rolls the whole chain back, and the
 * connection is closed at the end either way. The ArrayList arguments are read by fixed index, so
 * their order must match what each step reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using CommClass;
using System.Web.UI.WebControls;
using System.Collections;
namespace safespace.BAL
{
    public class DriverCard
    {
        private DBComm myDBComm = new DBComm();
        /// <summary>
        /// Each instance has one connection, which InitConn opens and each save closes in finally,
        /// so the save methods can be called again on the same object.
        /// </summary>
        private SqlConnection myConn = new SqlConnection(Constant.ConnectString);
        public DriverCard()
        {
            
        }
        private void InitConn()
        {
            // The connection is opened only when its state is Closed; in any other state it is
            // used as it is.
            if (myConn.State.ToString() == "Closed")
                myConn.Open();
        }

        public void SaveDriverCreate(DataGrid DataGrid1
                    , string Cardnameid
                    , ArrayList Companyfields
                    , ArrayList Userfields
                    , ArrayList Cardfields
                    , ArrayList Photofields
                    , out string cardid)
        {//新增快車證  
            cardid = "";
            InitConn();
            // The transaction can begin only after InitConn has opened the connection. Every step
            // reaches the transaction through myCommand.
            SqlTransaction myTrans= myConn.BeginTransaction();  
            
            try
            {
                // One command bound to both the connection and the transaction is reused by every
                // step, so all their statements commit or roll back together.
                SqlCommand myCommand = new SqlCommand();
                myCommand.Transaction = myTrans;
                myCommand.Connection = myConn;
                  //公司資訊

                string companyid, companydetailid;
                // companyid and companydetailid come out of this step and are required by every
                // later step.
                this.SaveDriverCompany(myCommand, DataGrid1, Cardnameid, Companyfields, out companyid, out  companydetailid);
                  //使用者資訊
                string commuserid;
                this.SaveDriverUser(myCommand, companyid, companydetailid, Userfields, out commuserid);

                //是否允許特殊車種註記 
                this.SaveDriverFileAccept(myCommand, companyid, commuserid);
                //快車証資訊
                this.SaveDriverCardDetail(myCommand, Cardnameid, companyid, companydetailid, commuserid, Cardfields, out cardid);
                //照片註記 
                this.SaveDriverPhoto(myCommand, cardid, Photofields);

                // Commit is reached only when all five steps have run without throwing.
                myTrans.Commit();
            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                // cardid is reset to empty so callers can read an empty string as failure, because
                // the exception is not passed on.
                cardid="";
            }
            finally
            {
                myConn.Close();
            }
        }

        public bool SaveDriverCreateEdit(DataGrid DataGrid1
                       , string Cardnameid
                       , ArrayList Companyfields
                       , ArrayList Userfields
                       , ArrayList Cardfields
                       , ArrayList Photofields
                       , string cardid)
        {//修改快車證  
            // Follows the same chain as SaveDriverCreate, except that the card detail step updates
            // the given cardid instead of creating a new card. After a rollback the method returns
            // false.
            bool flag=true;
            InitConn();
            SqlTransaction myTrans = myConn.BeginTransaction();

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Transaction = myTrans;
                myCommand.Connection = myConn;
                //公司資訊

                string companyid, companydetailid;
                this.SaveDriverCompany(myCommand, DataGrid1, Cardnameid, Companyfields, out companyid, out  companydetailid);
                //使用者資訊
                string commuserid;
                this.SaveDriverUser(myCommand, companyid, companydetailid, Userfields, out commuserid);

                //是否允許特殊車種註記 
                this.SaveDriverFileAccept(myCommand, companyid, commuserid);
                //快車証資訊
                this.SaveDriverCardDetail(myCommand, Cardnameid, companyid, companydetailid, commuserid, Cardfields, cardid);
                //照片註記 
                this.SaveDriverPhoto(myCommand, cardid, Photofields);

                myTrans.Commit();
            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                flag=false;
            }
            finally
            {
                myConn.Close();
            }
            return flag;
        }



        /// <summary>
        /// When any grid row has its chkItem box checked, the company detail is taken from the
        /// grid. Otherwise a company detail row is created, and the company itself is created first
        /// if fields[0] is empty. fields[0] is always read, but fields[1] through fields[7] are
        /// read only on the create path.
        /// </summary>
        private void SaveDriverCompany(SqlCommand myCommand
                               , DataGrid DataGrid1
                               , string Cardnameid
                               , ArrayList fields
                               ,out string companyid
                               ,out  string companydetailid)
        { 
            //公司資訊
             companyid = fields[0].ToString().Trim();
             companydetailid = "";
             bool blnCheck =false;
             // This first pass only finds out whether any box is checked. Every row must hold a
             // CheckBox named chkItem in its first cell, or the cast or the Checked access fails.
             for (int i = 0; i < DataGrid1.Items.Count; i++)
             {
                 CheckBox chk = (CheckBox)DataGrid1.Items[i].Cells[0].FindControl("chkItem");
                 if (chk.Checked)
                 {
                     blnCheck=true;
                 }
             }
             if (blnCheck)
             {
                 for (int i = 0; i < DataGrid1.Items.Count; i++)
                 {
                     CheckBox chk = (CheckBox)DataGrid1.Items[i].Cells[0].FindControl("chkItem");
                     if (chk.Checked)
                     {
                         // When several rows are checked the loop keeps overwriting the ID, so the
                         // data key of the last checked row wins. On this path companyid stays as
                         // fields[0] and no command runs.
                         companydetailid= DataGrid1.DataKeys[DataGrid1.Items[i].ItemIndex].ToString();
                     }
                 }
             }
             else
             {
                 SqlDataReader myReader;
                 StringBuilder mySql = new StringBuilder();
                 // Only an empty fields[0] creates a company. The new ID is the first column of
                 // the first returned row, and it stays empty if no row comes back.
                 if (companyid == "")
                 {//是否有新助公司
                     mySql.Append(myDBComm.CombineString("CompanyEdit", "new", "", "", fields[1].ToString().Trim(), fields[7].ToString().Trim()));
                     myCommand.CommandText = mySql.ToString();
                     myReader = myCommand.ExecuteReader();
                     if (myReader.Read())
                     {
                         companyid = myReader[0].ToString().Trim();
                     }
                     // The reader has to be closed here because an open reader blocks any further
                     // command on the same connection.
                     myReader.Close();
                 }
                 // Clears the builder so the detail command text does not carry the company
                 // command text before it.
                 mySql.Remove(0, mySql.ToString().Length);
                 // Uses the companyid from fields[0] or from the row just created, together with
                 // Cardnameid and fields[2] to fields[6].
                 mySql.Append(myDBComm.CombineString("CompanyDetailEdit", "new", "", companyid, Cardnameid,
                                                      fields[2].ToString().Trim(),
                                                      fields[3].ToString().Trim(),
                                                      fields[4].ToString().Trim(),
                                                      fields[5].ToString().Trim(),
                                                      fields[6].ToString().Trim()
                     )); myCommand.CommandText = mySql.ToString();

                 myReader = myCommand.ExecuteReader();
                 if (myReader.Read())
                 {
                     companydetailid = myReader[0].ToString().Trim();
                 }
                 myReader.Close();
             }
        }

       
        private void SaveDriverUser(SqlCommand myCommand
                                , string  companyid
                                , string companydetailid
                                , ArrayList  fields
                                , out string commuserid)         
        { //使用者資訊
            // fields[10] is used when it is non-empty and fields[11] otherwise. The chosen value
            // fills the same slot in both commands.
            string drivernumber = fields[10].ToString().Trim();
            if (drivernumber == "")
            {
                drivernumber = fields[11].ToString().Trim();
            }
            commuserid = fields[0].ToString().Trim();
            StringBuilder mySql = new StringBuilder();
            SqlDataReader myReader;
            // An empty fields[0] inserts a user and reads its new ID from the first column.
            // Otherwise the existing ID is updated and kept as it is. fields must hold at least 13
            // entries.
            if (commuserid == "")
            {
                mySql.Append(myDBComm.CombineString("CardCommUserEdit",
                                                         "new"
                                                        , ""
                                                        , companyid
                                                        , fields[1].ToString().Trim()
                                                        , fields[2].ToString().Trim()
                                                        , fields[3].ToString().Trim()
                                                        , fields[4].ToString().Trim()
                                                        , fields[5].ToString().Trim()
                                                        , fields[6].ToString().Trim()
                                                        , fields[7].ToString().Trim()
                                                        , fields[8].ToString().Trim()
                                                        , fields[9].ToString().Trim()
                                                        , drivernumber
                                                        , ""
                                                        , ""
                                                        , fields[12].ToString().Trim()
                                                        , companydetailid
                    ));
                myCommand.CommandText = mySql.ToString();

                myReader = myCommand.ExecuteReader();
                if (myReader.Read())
                {
                    commuserid = myReader[0].ToString().Trim();
                }
                myReader.Close();

            }
            else
            {
                mySql.Remove(0, mySql.ToString().Length);
                mySql.Append(myDBComm.CombineString("CardCommUserEdit",
                                                         "update"
                                                        , commuserid
                                                        , companyid
                                                        , fields[1].ToString().Trim()
                                                        , fields[2].ToString().Trim()
                                                        , fields[3].ToString().Trim()
                                                        , fields[4].ToString().Trim()
                                                        , fields[5].ToString().Trim()
                                                        , fields[6].ToString().Trim()
                                                        , fields[7].ToString().Trim()
                                                        , fields[8].ToString().Trim()
                                                        , fields[9].ToString().Trim()
                                                        , drivernumber
                                                        , ""
                                                        , ""
                                                        , fields[12].ToString().Trim()
                                                        , companydetailid
                    ));
                myCommand.CommandText = mySql.ToString();
                myCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Runs in both save flows after the user step, so it receives the final commuserid. No
        /// result is read back.
        /// </summary>
        private void SaveDriverFileAccept(SqlCommand myCommand
                                , string companyid
                                , string commuserid)
        {
            StringBuilder mySql = new StringBuilder();
            mySql.Append(myDBComm.CombineString("FileAcceptEdit", "update", "", companyid,commuserid));
            myCommand.CommandText = mySql.ToString();
            myCommand.ExecuteNonQuery();
        }
        /// <summary>
        /// Creates the card and reads its ID from the first column without trimming. If no row
        /// comes back, cardid stays empty and that empty value still goes on to SaveDriverPhoto.
        /// fields[2] is sent in two adjacent slots.
        /// </summary>
        private void SaveDriverCardDetail(SqlCommand myCommand
                               , string cardnameid
                               , string companyid
                               ,string companydetailid
                               , string  commuserid
                               , ArrayList fields
                               , out string cardid)
        {
            cardid = "";
            StringBuilder mySql = new StringBuilder();
            mySql.Append(myDBComm.CombineString("CardDetailEdit", "new"
                                                            , ""
                                                            , cardnameid
                                                            , ""
                                                            , ""
                                                            , companyid
                                                            , commuserid
                                                            , ""
                                                            , ""
                                                            , fields[0].ToString().Trim()
                                                            , fields[1].ToString().Trim()
                                                            , ""
                                                            , "13"
                                                            , ""
                                                            , companydetailid
                                                            , fields[2].ToString().Trim()
                                                            , fields[2].ToString().Trim()
                ));
            myCommand.CommandText = mySql.ToString();

            SqlDataReader myReader = myCommand.ExecuteReader();
            if (myReader.Read())
            {
                cardid = myReader[0].ToString();
            }
            myReader.Close();
        }

        /// <summary>
        /// Sends the same values as the out overload, but with the caller's cardid and the update
        /// action, and reads nothing back.
        /// </summary>
        private void SaveDriverCardDetail(SqlCommand myCommand
                               , string cardnameid
                               , string companyid
                               , string companydetailid
                               , string commuserid
                               , ArrayList fields
                               , string cardid)
        {
            StringBuilder mySql = new StringBuilder();
            mySql.Append(myDBComm.CombineString("CardDetailEdit"
                                                , "update"
                                                , cardid
                                                , cardnameid
                                                , ""
                                                , ""
                                                , companyid
                                                , commuserid
                                                , ""
                                                , ""
                                                , fields[0].ToString().Trim()
                                                , fields[1].ToString().Trim()
                                                , ""
                                                , "13"
                                                , ""
                                                , companydetailid
                                                , fields[2].ToString().Trim()
                                                , fields[2].ToString().Trim()
                                            ));
            myCommand.CommandText = mySql.ToString();
            myCommand.ExecuteNonQuery();    
        }
        /// <summary>
        /// Runs the Insert action with the card ID and three photo fields in both the create and
        /// the edit flow, so every edit issues another Insert for the same card.
        /// </summary>
        private void SaveDriverPhoto(SqlCommand myCommand
                               , string  cardid
                               , ArrayList fields)
        {
            StringBuilder mySql = new StringBuilder();
            mySql.Append(myDBComm.CombineString("CardDetailExpandEdit",
                                                    "Insert"
                                                    , cardid
                                                    , fields[0].ToString().Trim()
                                                    , fields[1].ToString().Trim()
                                                    , fields[2].ToString().Trim()
                ));
            myCommand.CommandText = mySql.ToString();
            myCommand.ExecuteNonQuery();
        }
    }
}
