/*
 * Static wrappers that run a command against SQL Server and return a data set, a reader, a scalar
 * or a row count. Each wrapper builds its command through DBComm.PrepareCommand. The data set,
 * scalar and plain row-count calls open their own connection from the given string and dispose of
 * it before returning. ExecuteReader leaves its connection to the returned reader. The transaction
 * overload runs on whatever connection the transaction belongs to.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Share.Data
{
	/// <summary>
	/// 数据库访问类：以存储过程或SQL语句访问SQL Server
	/// </summary>
	public sealed class SqlHelper
	{
		private SqlHelper()
		{
		}

		private static SqlCommand CreateCommand(SqlConnection cn, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = cn;
			CommClass.DBComm.PrepareCommand(cmd, commandType, commandText, commandParameters);
			return cmd;
		}

		/// <summary>
		/// 执行命令，返回数据集
		/// </summary>
		public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlConnection cn = new SqlConnection(connectionString))
			{
				DataSet ds = new DataSet();
				// Fill opens the closed connection itself and closes it again, so no Open call is
				// needed here.
				SqlDataAdapter da = new SqlDataAdapter(CreateCommand(cn, commandType, commandText, commandParameters));
				da.Fill(ds);
				return ds;
			}
		}

		/// <summary>
		/// 执行命令，返回SqlDataReader，关闭读取器时关闭连接
		/// </summary>
		public static SqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			SqlConnection cn = new SqlConnection(connectionString);
			try
			{
				cn.Open();
				// CloseConnection ties the connection to the reader: the caller must close or
				// dispose the reader, or the connection stays open.
				return CreateCommand(cn, commandType, commandText, commandParameters).ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				// No reader owns the connection yet when opening or executing fails, so it is
				// closed here before rethrowing.
				cn.Close();
				throw;
			}
		}

		/// <summary>
		/// 执行命令，返回第一行第一列
		/// </summary>
		public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlConnection cn = new SqlConnection(connectionString))
			{
				cn.Open();
				return CreateCommand(cn, commandType, commandText, commandParameters).ExecuteScalar();
			}
		}

		/// <summary>
		/// 执行命令，返回影响的行数
		/// </summary>
		public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlConnection cn = new SqlConnection(connectionString))
			{
				cn.Open();
				return CreateCommand(cn, commandType, commandText, commandParameters).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// 在事务中执行命令，返回影响的行数
		/// </summary>
		public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			SqlCommand cmd = CreateCommand(transaction.Connection, commandType, commandText, commandParameters);
			// SqlClient refuses a command on a connection with a pending local transaction unless
			// the command carries that transaction.
			cmd.Transaction = transaction;
			return cmd.ExecuteNonQuery();
		}
	}
}
