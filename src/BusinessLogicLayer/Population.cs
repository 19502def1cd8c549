/*
 * Writes the DataGrid rows a user has ticked to the database through stored procedures, one call
 * per row. SaveApplation sends each row's dates, address and two flag checkboxes to appTmp_New.
 * SaveApplicationConfirm sends only the row key and the confirming account to appTmp_confirm. Both
 * open their own connection and run every row in one transaction, so a batch commits or rolls back
 * as a whole. The grid must already be bound, with DataKeys set and the named controls in the
 * expected cells.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using Share.Data;
using Safe.Class.Constant;


namespace Safe.Class.BusinessLogicLayer
{
    public class Population
    {
        public Population()
        {
        }
        /// <summary>
        /// Only ticked rows are written, but every input control is read for every row. So each row
        /// must contain all six named controls, or the cast or the .Text access throws and the
        /// batch is rolled back.
        /// </summary>
        public void SaveApplation(DataGrid DataGrid1, string useraccount)
        {
            SqlConnection conn = null;
            SqlTransaction tran = null;
            string dbconnstr = HelpConstant.DBCONN_STRING;
            conn = new SqlConnection(dbconnstr);
            conn.Open();
            tran = conn.BeginTransaction();
            try
            {
                #region appTmp
                CheckBox ckb = null;
                CheckBox ckbLiveID = null;
                CheckBox ckbIsWHCenter = null;
                string comeLocalDate = null;
                string handleDate = null;
                string tempLiveAddr = null;
                int isLive = 0;
                int isWHCenter = 0;
                string strAppTmpID = "";
                #region 添加或更新

                for (int i = 0; i < DataGrid1.Items.Count; i++)
                {

                    // The key is taken through the item's ItemIndex, which ties it to the data row
                    // the item was bound from.
                    strAppTmpID = DataGrid1.DataKeys[DataGrid1.Items[i].ItemIndex].ToString();

                    ckb = (CheckBox)DataGrid1.Items[i].Cells[0].FindControl("chkItem");
                    comeLocalDate = ((TextBox)DataGrid1.Items[i].Cells[7].FindControl("comeLocalDateID1")).Text;
                    handleDate = ((TextBox)DataGrid1.Items[i].Cells[8].FindControl("handleDateID1")).Text;
                    tempLiveAddr = ((TextBox)DataGrid1.Items[i].Cells[9].FindControl("tempLiveAddr")).Text;
                    ckbLiveID = (CheckBox)DataGrid1.Items[i].Cells[10].FindControl("isLiveID");
                    ckbIsWHCenter = (CheckBox)DataGrid1.Items[i].Cells[11].FindControl("isWHCenter");
                    // Checkbox states become 1 or 0 for the integer parameters. For example,
                    // isLiveID ticked and isWHCenter clear send @isLive=1 and @isWHCenter=0. Both
                    // values are reassigned for every row, so nothing carries over from the
                    // previous row.
                    if (ckbLiveID.Checked)
                    {
                        isLive = 1;
                    }
                    else
                    {
                        isLive = 0;
                    }
                    if (ckbIsWHCenter.Checked)
                    {
                        isWHCenter = 1;
                    }
                    else
                        isWHCenter = 0;
                    if (ckb.Checked)
                    {
                        // Dates and the address go out as the raw TextBox strings, with no parsing
                        // or empty check here.
                        SqlParameter[] sp = { 
                                                 new SqlParameter("@tranType","INSERT"),
                                                 new SqlParameter("@id",strAppTmpID),
                                                 new SqlParameter("@user",useraccount),
                                                 new SqlParameter("@comeLocalDate",comeLocalDate),
                                                 new SqlParameter("@handleDate",handleDate),
                                                 new SqlParameter("@isLive",isLive),
                                                 new SqlParameter("@isWHCenter",isWHCenter),
                                                 new SqlParameter("@tempLiveAddr",tempLiveAddr)
                                             };
                        // Runs on the shared transaction, so a failure on any row also undoes the
                        // rows already inserted in this call.
                        SqlHelper.ExecuteNonQuery(tran, CommandType.StoredProcedure, "appTmp_New", sp);

                    }
                }
                #endregion
                #endregion
                // Reached only after every ticked row succeeded. With no ticked rows it commits an
                // empty transaction.
                tran.Commit();
            }
            catch
            {
                // Undoes all rows of this call, then rethrows so the caller still sees the
                // original error.
                tran.Rollback();
                throw;
            }
            finally
            {
                conn.Close();
            }
        }

        public void SaveApplicationConfirm(DataGrid DataGrid1, string useraccount)
        {
            SqlConnection conn = null;
            SqlTransaction tran = null;
            string dbconnstr = HelpConstant.DBCONN_STRING;
            conn = new SqlConnection(dbconnstr);
            conn.Open();
            tran = conn.BeginTransaction();
            try
            {
                #region appTmp
                string strAppTmpID = "";
                CheckBox ckb = null;
                #region 添加或更新
               
                for (int i = 0; i < DataGrid1.Items.Count; i++)
                {

                    strAppTmpID = DataGrid1.DataKeys[DataGrid1.Items[i].ItemIndex].ToString();
                  
                    ckb = (CheckBox)DataGrid1.Items[i].Cells[0].FindControl("chkItem");
                      
                    if (ckb.Checked)
                    {
                        SqlParameter[] sp = { 
                                                 new SqlParameter("@tranType","INSERT"),
                                                 new SqlParameter("@id",strAppTmpID),
                                                 new SqlParameter("@confirmer",useraccount)
                                             };
                        // A return value below 1 stops the batch. Everything confirmed so far is
                        // rolled back and the method returns normally, without an exception and
                        // without a commit.
                        if (SqlHelper.ExecuteNonQuery(tran, CommandType.StoredProcedure, "appTmp_confirm", sp) < 1)
                        {
                            tran.Rollback();
                            return;
                        }

                    }
                }
                #endregion
                #endregion
                tran.Commit();
            }
            catch
            {
                tran.Rollback();
                throw;
            }
            finally
            {
                // Also runs after the early return, so the connection is closed on every path.
                conn.Close();
            }
        }

    }
}
