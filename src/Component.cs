/*
 * Loads customer rows from a local SQL Server Cargo database into a DataSet and exposes them as a
 * table. CustList reads what GetCustomers fills, so call GetCustomers first.
 */
using System.Data;
using System.Data.SqlClient;

namespace Component
{
	public class Cargo
	{		
		private DataSet dstCargo;
		
		public Cargo()
		{
		}
		
		public void GetCustomers()
		{
			SqlConnection conCargo;
			conCargo = new SqlConnection();
			conCargo.ConnectionString = "Data Source=localhost" +
				";Initial Catalog=Cargo" + 
				";Integrated Security=True;";
			
			SqlDataAdapter dadCustomers = new SqlDataAdapter(
				"Select CustomerID, FirstName, LastName, CompanyName, " +
				"Email, Address from Customers", conCargo);
			dstCargo = new DataSet();
			
			// Fill opens the closed connection itself. The name CustTable must match the key
			// CustList looks up.
			dadCustomers.Fill(dstCargo, "CustTable");
			conCargo.Close();
		}
		public DataTable CustList
		{
			get
			{
				return dstCargo.Tables["CustTable"];
			}
		}
	}
}
