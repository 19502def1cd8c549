/*
 * Plain data holder for one SchoolRelation record: two integer keys and several string fields,
 * with dates kept as text. It has no behaviour beyond get and set, so any checking or defaulting
 * is left to the code that fills and saves it.
 */
namespace Safe.Class.DataAccessLayer
{
	/// <summary>
	/// SchoolRelation entity
	/// </summary>
	public class SchoolRelationEntity
	{
		/// <summary>
		/// Fields start at 0 for the integers and null for the strings, not at the HelpConstant
		/// default values.
		/// </summary>
		public SchoolRelationEntity()
		{
		}		
		
		/// <summary>
		/// ID
		/// </summary>
		private int _ID;
		public int ID
		{
			get{ return _ID; }
			set{ _ID = value; }
		}
		
		/// <summary>
		/// Schoolid
		/// </summary>
		private int _Schoolid;
		public int Schoolid
		{
			get{ return _Schoolid; }
			set{ _Schoolid = value; }
		}
		
		/// <summary>
		/// Chargername
		/// </summary>
		private string _Chargername;
		public string Chargername
		{
			get{ return _Chargername; }
			set{ _Chargername = value; }
		}
		
		/// <summary>
		/// Relationname
		/// </summary>
		private string _Relationname;
		public string Relationname
		{
			get{ return _Relationname; }
			set{ _Relationname = value; }
		}
		
		/// <summary>
		/// RelationTel
		/// </summary>
		private string _RelationTel;
		public string RelationTel
		{
			get{ return _RelationTel; }
			set{ _RelationTel = value; }
		}
		
		/// <summary>
		/// RelationDate
		/// </summary>
		private string _RelationDate;
		/// <summary>
		/// Stored as a string, so no date format or range is checked here.
		/// </summary>
		public string RelationDate
		{
			get{ return _RelationDate; }
			set{ _RelationDate = value; }
		}
		
		/// <summary>
		/// Remark
		/// </summary>
		private string _Remark;
		public string Remark
		{
			get{ return _Remark; }
			set{ _Remark = value; }
		}
		
		
	

		/// <summary>
		/// LastEditBy
		/// </summary>
		private string _LastEditBy;
		public string LastEditBy
		{
			get{ return _LastEditBy; }
			set{ _LastEditBy = value; }
		}

		/// <summary>
		/// LastEditDt
		/// </summary>
		private string _LastEditDt;
		/// <summary>
		/// Kept as text like RelationDate, so its format is whatever the caller or database
		/// supplies.
		/// </summary>
		public string LastEditDt
		{
			get{ return _LastEditDt; }
			set{ _LastEditDt = value; }
    }
    
}
}
