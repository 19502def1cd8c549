/*
 * Holds one card holder's record as a plain set of get/set properties, one per column named in
 * each region header, with no logic, validation or conversion between them.
 */
using System.Data.SqlTypes;

namespace Safe.Class.DataAccessLayer
{
	/// <summary>
	/// Summary description for CardHumanEntity.
	/// </summary>
	public class CardHumanEntity
	{
		/// <summary>
		/// All string fields start as null and ID starts as 0 until a caller assigns them.
		/// </summary>
		public CardHumanEntity()
		{
		}

		#region --- ID : int ---
		/// <summary>
		/// Backing field for ID; any int is accepted, so a zero here cannot be told apart from a
		/// record whose ID was never set.
		/// </summary>
		private int _ID;
		public int ID
		{
			set	{ _ID = value; }
			get	{ return _ID; }
		}

		#endregion
		
		#region --- Name : nvarchar(50) ---
		/// <summary>
		/// The setters do not enforce the nvarchar lengths in the region headers; they store
		/// whatever string they receive, including null or text longer than the stated limit.
		/// </summary>
		private string _Name;
		public string Name
		{
			set	{ _Name = value; }
			get	{ return _Name; }
		}

		#endregion
		
		#region --- Nation : nvarchar(20) ---
		private string _Nation;
		public string Nation
		{
			set	{ _Nation = value; }
			get	{ return _Nation; }
		}

		#endregion
		
		#region --- Sex : nvarchar(20) ---
		private string _Sex;
		public string Sex
		{
			set	{ _Sex = value; }
			get	{ return _Sex; }
		}

		#endregion
		
		#region --- Birth : nvarchar(20) ---
		/// <summary>
		/// Birth is declared as text in its header, unlike the datetime columns below, so its
		/// format is whatever the caller supplies.
		/// </summary>
		private string _Birth;
		public string Birth
		{
			set	{ _Birth = value; }
			get	{ return _Birth; }
		}

		#endregion
		
		#region --- Native : nvarchar(50) ---
		private string _Native;
		public string Native
		{
			set	{ _Native = value; }
			get	{ return _Native; }
		}

		#endregion
		
		#region --- Address : nvarchar(150) ---
		private string _Address;
		public string Address
		{
			set	{ _Address = value; }
			get	{ return _Address; }
		}

		#endregion
		
		#region --- IDNo : nvarchar(18) ---
		/// <summary>
		/// Kept as text of up to the 18 characters named in the region header; this class neither
		/// pads, trims nor checks it.
		/// </summary>
		private string _IDNo;
		public string IDNo
		{
			set	{ _IDNo = value; }
			get	{ return _IDNo; }
		}

		#endregion
		
		#region --- Married : nvarchar(20) ---
		private string _Married;
		public string Married
		{
			set	{ _Married = value; }
			get	{ return _Married; }
		}

		#endregion
		
		#region --- Degree : nvarchar(20) ---
		private string _Degree;
		public string Degree
		{
			set	{ _Degree = value; }
			get	{ return _Degree; }
		}

		#endregion
		
		#region --- Visage : nvarchar(20) ---
		private string _Visage;
		public string Visage
		{
			set	{ _Visage = value; }
			get	{ return _Visage; }
		}

		#endregion
		
		#region --- Depart : nvarchar(50) ---
		private string _Depart;
		public string Depart
		{
			set	{ _Depart = value; }
			get	{ return _Depart; }
		}

		#endregion
		
		#region --- PS : nvarchar(50) ---
		private string _PS;
		public string PS
		{
			set	{ _PS = value; }
			get	{ return _PS; }
		}

		#endregion
		
		#region --- Onhand : nvarchar(255) ---
		private string _Onhand;
		public string Onhand
		{
			set	{ _Onhand = value; }
			get	{ return _Onhand; }
		}

		#endregion
		
		#region --- Phone : nvarchar(50) ---
		private string _Phone;
		public string Phone
		{
			set	{ _Phone = value; }
			get	{ return _Phone; }
		}

		#endregion
		
		#region --- Cell : nvarchar(20) ---
		private string _Cell;
		public string Cell
		{
			set	{ _Cell = value; }
			get	{ return _Cell; }
		}

		#endregion
		
		#region --- Email : nvarchar(20) ---
		private string _Email;
		public string Email
		{
			set	{ _Email = value; }
			get	{ return _Email; }
		}

		#endregion
		
		#region --- Exper : nvarchar(100) ---
		private string _Exper;
		public string Exper
		{
			set	{ _Exper = value; }
			get	{ return _Exper; }
		}

		#endregion
		
		#region --- Education : nvarchar(100) ---
		private string _Education;
		public string Education
		{
			set	{ _Education = value; }
			get	{ return _Education; }
		}

		#endregion
		
		#region --- Home : nvarchar(150) ---
		private string _Home;
		public string Home
		{
			set	{ _Home = value; }
			get	{ return _Home; }
		}

		#endregion
		
		#region --- ContactPerson : nvarchar(30) ---
		private string _ContactPerson;
		public string ContactPerson
		{
			set	{ _ContactPerson = value; }
			get	{ return _ContactPerson; }
		}

		#endregion
		
		#region --- ContactPhone : nvarchar(30) ---
		private string _ContactPhone;
		public string ContactPhone
		{
			set	{ _ContactPhone = value; }
			get	{ return _ContactPhone; }
		}

		#endregion

		#region --- Photo : nvarchar(100) ---
		/// <summary>
		/// Photo and the image properties that follow hold text of up to 100 characters, not image
		/// bytes; what the text refers to is decided by the code that fills them.
		/// </summary>
		private string _Photo;
		public string Photo
		{
			set	{ _Photo = value; }
			get	{ return _Photo; }
		}

		#endregion

		#region --- IDImage : nvarchar(100) ---
		private string _IDImage;
		public string IDImage
		{
			set	{ _IDImage = value; }
			get	{ return _IDImage; }
		}

		#endregion

		#region --- CarImage : nvarchar(100) ---
		private string _CarImage;
		public string CarImage
		{
			set	{ _CarImage = value; }
			get	{ return _CarImage; }
		}

		#endregion

		#region --- HeadImage : nvarchar(100) ---
		private string _HeadImage;
		public string HeadImage
		{
			set	{ _HeadImage = value; }
			get	{ return _HeadImage; }
		}

		#endregion

		#region --- DriverImage : nvarchar(100) ---
		private string _DriverImage;
		public string DriverImage
		{
			set	{ _DriverImage = value; }
			get	{ return _DriverImage; }
		}

		#endregion

		#region --- Love : nvarchar(100) ---
		private string _Love;
		public string Love
		{
			set	{ _Love = value; }
			get	{ return _Love; }
		}

		#endregion

		#region --- College : nvarchar(100) ---
		private string _College;
		public string College
		{
			set	{ _College = value; }
			get	{ return _College; }
		}

		#endregion

		#region --- InTime : datetime ---
		/// <summary>
		/// Although the header names a datetime column, the value is held as a string, so callers
		/// must format it when setting and parse it when reading; no conversion happens here.
		/// </summary>
		private string _InTime;
		public string InTime
		{
			set	{ _InTime = value; }
			get	{ return _InTime; }
		}

		#endregion
		
		#region --- ImportTime : datetime ---
		/// <summary>
		/// Uses the same string-for-datetime arrangement as InTime.
		/// </summary>
		private string _ImportTime;
		public string ImportTime
		{
			set	{ _ImportTime = value; }
			get	{ return _ImportTime; }
		}

		#endregion
		
		#region --- LastEditBy : nvarchar(50) ---
		private string _LastEditBy;
		public string LastEditBy
		{
			set	{ _LastEditBy = value; }
			get	{ return _LastEditBy; }
		}

		#endregion
		
		#region --- LastEditDt : datetime ---
		/// <summary>
		/// Also a datetime column held as a string; it is paired with LastEditBy, but nothing here
		/// updates either one automatically.
		/// </summary>
		private string _LastEditDt;
		public string LastEditDt
		{
			set	{ _LastEditDt = value; }
			get	{ return _LastEditDt; }
		}

		#endregion

		#region --- CarID ---
		/// <summary>
		/// CarID's region header names no column type, and the property holds any string without
		/// checks.
		/// </summary>
		private string _CarID;
		public string CarID
		{
			set	{ _CarID = value; }
			get	{ return _CarID; }
		}

		#endregion


	}
}
