/*
 * Turns a procedure name and string arguments into one exec statement and runs it, and fills
 * SqlCommand objects for SqlHelper. ExecSpScalar puts the name ahead of the arguments and builds
 * the text with CombineString. It then runs that text on its own connection from
 * Constant.ConnectString, which is closed when the call returns.
 */
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace CommClass
{
	/// <summary>
	/// 数据库公用操作
	/// </summary>
	public class DBComm
	{
		public DBComm()
		{
		}

		/// <summary>
		/// 组合执行存储过程的语句：第一项为存储过程名，其余为参数，null为NULL
		/// </summary>
		public string CombineString(params string[] fields)
		{
			StringBuilder sql = new StringBuilder("exec ");
			sql.Append(fields[0]);
			for(int i=1;i<fields.Length;i++)
			{
				// For CombineString("p", "a", null, "O'k") this gives exec p 'a',null,'O''k'. A
				// space comes before the first argument, a comma before each later one, and single
				// quotes inside a value are doubled.
				sql.Append(i==1?" ":",");
				if(fields[i]==null)
				{
					sql.Append("null");
				}
				else
				{
					sql.Append("'").Append(fields[i].Replace("'","''")).Append("'");
				}
			}
			return sql.ToString();
		}

		/// <summary>
		/// 执行存储过程，返回第一行第一列
		/// </summary>
		public object ExecSpScalar(string procedure, params string[] arguments)
		{
			string[] fields = new string[arguments.Length+1];
			fields[0] = procedure;
			arguments.CopyTo(fields,1);
			using (SqlConnection myConn = new SqlConnection(Constant.ConnectString))
			{
				myConn.Open();
				SqlCommand myCommand = new SqlCommand(CombineString(fields),myConn);
				return myCommand.ExecuteScalar();
			}
		}

		/// <summary>
		/// 设置命令的类型、语句和参数
		/// </summary>
		public static void PrepareCommand(SqlCommand command, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			command.CommandType = commandType;
			command.CommandText = commandText;
			command.Parameters.Clear();
			if (commandParameters != null)
			{
				foreach (SqlParameter p in commandParameters)
				{
					command.Parameters.Add(p);
				}
			}
		}
	}
}
