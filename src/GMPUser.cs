/*
 * Holds a signed-in user's name, account, role ID, role name and rights as plain settable strings,
 * with no validation or derived values; every field stays null until set.
 */
namespace Safe.Class
{
	/// <summary>
	/// Summary description for GMPUser.
	/// </summary>
	public class GMPUser
	{
		private string userName;
		private string roleID;
		private string roleName;
		/// <summary>
		/// Stored as one opaque string; nothing in this class splits or checks it.
		/// </summary>
		private string right;
		private string account;
		public GMPUser()
		{

		}
		public string Right
		{
			get
			{
				return right;
			}
			set
			{
				right=value;
			}

		}
		public string UserName
		{
			set
			{
				userName=value;
			}
			get
			{
				return userName;
			}

		}

		public string RoleID
		{
			set
			{
				roleID=value;
			}
			get
			{
				return roleID;
			}

		}

		public string RoleName
		{
			set
			{
				roleName=value;
			}
			get
			{
				return roleName;
			}

		}
		public string Account
		{
			set
			{
				account=value;
			}
			get
			{
				return account;
			}

		}

}
}
