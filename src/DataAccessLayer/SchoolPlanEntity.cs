/*
 * Four plain data holders for school records. Each keeps private fields behind get/set properties
 * with no validation, conversion or behavior. A new instance has every int at 0 and every string
 * at null until its properties are set. SchoolRealEntity carries the same fields as
 * SchoolPlanEntity plus LeaderID. SchoolMajorEntity holds two text fields instead of counts, and
 * SchoolOnTotalEntity holds a Grade string with boy and girl counts.
 */
namespace Safe.Class.DataAccessLayer
{
	#region SchoolPlanEntity

	public class SchoolPlanEntity {
        
		/// <summary>
		/// ID and SchoolID start at 0, so a fresh instance cannot be told apart from one explicitly
		/// set to 0.
		/// </summary>
		private int _ID;
		private int _SchoolID;
		/// <summary>
		/// Dates are kept as strings. Nothing here parses or checks their format, so any text the
		/// caller assigns is returned unchanged.
		/// </summary>
		private string _DeliverDT;
		/// <summary>
		/// Boy and girl counts are stored separately. No total is derived, and negative values are
		/// not rejected.
		/// </summary>
		private int _BoyTotal;
		private int _GirlTotal;
		private string _LastEditBy;
		private string _LastEditDt;
        
		public SchoolPlanEntity()
		{
		}
        
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		public int SchoolID
		{
			get { return _SchoolID; }
			set { _SchoolID = value; }
		}

		public string DeliverDT
		{
			get { return _DeliverDT; }
			set { _DeliverDT = value; }
		}

		public int BoyTotal
		{
			get { return _BoyTotal; }
			set { _BoyTotal = value; }
		}

		public int GirlTotal
		{
			get { return _GirlTotal; }
			set { _GirlTotal = value; }
		}

		public string LastEditBy
		{
			get { return _LastEditBy; }
			set { _LastEditBy = value; }
		}

		public string LastEditDt
		{
			get { return _LastEditDt; }
			set { _LastEditDt = value; }
		}
	}

	#endregion

	#region SchoolMajorEntity

	/// <summary>
	/// The only entity here with no count fields. Major and SchoolSystem are free text with no
	/// length or value checks.
	/// </summary>
	public class SchoolMajorEntity {
        
		private int _ID;
		private int _SchoolID;
		private string _Major;
		private string _SchoolSystem;
		private string _LastEditBy;
		private string _LastEditDt;
        
		public SchoolMajorEntity()
		{
		}
        
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		public int SchoolID
		{
			get { return _SchoolID; }
			set { _SchoolID = value; }
		}

		public string Major
		{
			get { return _Major; }
			set { _Major = value; }
		}

		public string SchoolSystem
		{
			get { return _SchoolSystem; }
			set { _SchoolSystem = value; }
		}

		public string LastEditBy
		{
			get { return _LastEditBy; }
			set { _LastEditBy = value; }
		}

		public string LastEditDt
		{
			get { return _LastEditDt; }
			set { _LastEditDt = value; }
		}
	}

	#endregion

	#region SchoolRealEntity

	public class SchoolRealEntity {
        
		private int _ID;
		private int _SchoolID;
		private string _DeliverDT;
		private int _BoyTotal;
		private int _GirlTotal;
		/// <summary>
		/// LeaderID is the one field not in SchoolPlanEntity. An unset value reads as 0.
		/// </summary>
		private int _LeaderID;
		private string _LastEditBy;
		private string _LastEditDt;
        
		public SchoolRealEntity()
		{
		}
        
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		public int SchoolID
		{
			get { return _SchoolID; }
			set { _SchoolID = value; }
		}

		public string DeliverDT
		{
			get { return _DeliverDT; }
			set { _DeliverDT = value; }
		}

		public int BoyTotal
		{
			get { return _BoyTotal; }
			set { _BoyTotal = value; }
		}

		public int GirlTotal
		{
			get { return _GirlTotal; }
			set { _GirlTotal = value; }
		}

		public int LeaderID
		{
			get { return _LeaderID; }
			set { _LeaderID = value; }
		}

		public string LastEditBy
		{
			get { return _LastEditBy; }
			set { _LastEditBy = value; }
		}

		public string LastEditDt
		{
			get { return _LastEditDt; }
			set { _LastEditDt = value; }
		}
	}

	#endregion

	#region SchoolOnTotalEntity

	public class SchoolOnTotalEntity {
        
		private int _ID;
		private int _SchoolID;
		/// <summary>
		/// Grade is held as text, not as a number.
		/// </summary>
		private string _Grade;
		private int _BoyTotal;
		private int _GirlTotal;
		private string _LastEditBy;
		private string _LastEditDt;
        
		public SchoolOnTotalEntity()
		{
		}
        
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		public int SchoolID
		{
			get { return _SchoolID; }
			set { _SchoolID = value; }
		}

		public string Grade
		{
			get { return _Grade; }
			set { _Grade = value; }
		}

		public int BoyTotal
		{
			get { return _BoyTotal; }
			set { _BoyTotal = value; }
		}

		public int GirlTotal
		{
			get { return _GirlTotal; }
			set { _GirlTotal = value; }
		}

		public string LastEditBy
		{
			get { return _LastEditBy; }
			set { _LastEditBy = value; }
		}

		public string LastEditDt
		{
			get { return _LastEditDt; }
			set { _LastEditDt = value; }
		}
	}

	#endregion
}
