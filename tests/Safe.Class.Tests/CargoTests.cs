/*
 * Seeds two customers with SqlHelper over a SQL login connection string, then has
 * Cargo.GetCustomers load the customers table into CustList. The test checks the six column names
 * in order and reads back one seeded row by last name. The Select finds a single match only while
 * the table holds one customer with that last name.
 */
using System.Data;
using Component;
using Share.Data;
using Xunit;

namespace Safe.Class.Tests
{
	// Cargo's customers, over Integrated Security (a Kerberos ticket of the test command)
	public class CargoTests
	{
		[Fact]
		public void GetCustomersFillsCustList()
		{
			SqlHelper.ExecuteNonQuery("Data Source=127.0.0.1,1433;Initial Catalog=Cargo;User ID=safe;Password=safe;", CommandType.Text,
				"INSERT INTO customers (firstname, lastname, companyname, email, address) VALUES " +
				"('小龙', '李', '长江货运', 'li@example.com', '武汉市江岸区'), ('Ann', 'Smith', 'Cargo Ltd', 'ann@example.com', 'London')");
			Cargo cargo = new Cargo();
			cargo.GetCustomers();
			DataTable list = cargo.CustList;
			Assert.Equal(new string[] { "customerid", "firstname", "lastname", "companyname", "email", "address" },
				new string[] { list.Columns[0].ColumnName, list.Columns[1].ColumnName, list.Columns[2].ColumnName,
					list.Columns[3].ColumnName, list.Columns[4].ColumnName, list.Columns[5].ColumnName });
			DataRow[] rows = list.Select("lastname = '李'");
			Assert.Single(rows);
			Assert.Equal("小龙", rows[0]["firstname"]);
			Assert.Equal("长江货运", rows[0]["companyname"]);
			Assert.Equal("li@example.com", rows[0]["email"]);
		}
	}
}
