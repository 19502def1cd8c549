/*
 * Adds nothing of its own; all loading, searching and saving comes from edKillSendBase.
 */
using System.Data.SqlClient;
using Share.Data;
using Safe.Class.DataAccessLayer;
using Safe.Class.Constant;

namespace Safe.Class.BusinessLogicLayer
{
	public class edKillSend:Safe.Class.DataAccessLayer.edKillSendBase
	{
		public edKillSend()
		{

		}


	}
}
