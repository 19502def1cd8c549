using System.Data.SqlClient;
using Safe.Class.DataAccessLayer;

namespace Safe.Class.BusinessLogicLayer
{
	/// <summary>
	/// Summary description for SchoolRelation.
	/// </summary>
	public class SchoolRelation:Safe.Class.DataAccessLayer.SchoolRelationBase
	{
		public SchoolRelation()
		{

		}

	}
}
