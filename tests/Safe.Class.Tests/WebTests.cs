/*
 * Runs requests against a live web site and checks sign-in redirects, user display, alert
 * escaping, error handling, a user control's frame check and file deletion. Every request goes
 * through Get, which shares one cookie container, so the session set up by SignIn carries over to
 * the test's later requests. xUnit builds a new instance for each test, so each test starts with
 * no cookies.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using Xunit;

namespace Safe.Class.Tests
{
	// StringHelper.DeleteFile, the page base and the user-control base in the ASP.NET host: the test
	// site tests/web behind nginx and fastcgi-mono-server4, started by the test command (SITE_URL,
	// SITE_DIR); cookies kept, redirects not followed
	public class WebTests
	{
		private static readonly string Site = Environment.GetEnvironmentVariable("SITE_URL");
		private CookieContainer cookies = new CookieContainer();

		private HttpWebResponse Get(string path)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Site + path);
			request.AllowAutoRedirect = false;
			request.CookieContainer = cookies;
			try
			{
				return (HttpWebResponse)request.GetResponse();
			}
			catch (WebException e)
			{
				// Error statuses throw WebException, so its response is returned and tests can
				// check the status. If the server cannot be reached there is no response, and the
				// caller gets null.
				return (HttpWebResponse)e.Response;
			}
		}

		private string Body(string path)
		{
			using (HttpWebResponse response = Get(path))
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				// Checked before reading, so a redirect or error fails the test here instead of
				// returning that body.
				Assert.Equal(HttpStatusCode.OK, response.StatusCode);
				return reader.ReadToEnd();
			}
		}

		private void SignIn()
		{
			// The names are not ASCII, so they are URL-encoded. Later tests expect u19/张三 on
			// pages, f20/李四 in the control, and site.test in the frame check.
			Body("/index.aspx?bzuseraccount=u19&bzusername=" + HttpUtility.UrlEncode("张三") +
				"&f_useraccount=f20&f_username=" + HttpUtility.UrlEncode("李四") + "&WebSiteHost=site.test");
		}

		[Fact]
		public void BasePageSignsInAndShowsTheUser()
		{
			using (HttpWebResponse response = Get("/pages/User.aspx"))
			{
				Assert.Equal(HttpStatusCode.Found, response.StatusCode);
				Assert.Equal(Site + "/index.aspx", response.Headers["Location"]);
			}
			// Under /app the redirect targets that folder's index, so the target follows the
			// page's path.
			using (HttpWebResponse response = Get("/app/pages/User.aspx"))
			{
				Assert.Equal(Site + "/app/index.aspx", response.Headers["Location"]);
			}
			Assert.Contains("signed in", Body("/index.aspx"));
			SignIn();
			Assert.Contains("account=u19;name=张三;", Body("/pages/User.aspx"));
		}

		[Fact]
		public void AddMessageEscapesTheAlert()
		{
			SignIn();
			string page = Body("/pages/Message.aspx?msg=" + HttpUtility.UrlEncode("It's \"done\"\r\nnext\\line"));
			// Expected C# text: the apostrophe, quotes, CR, LF and backslash are each escaped with
			// a backslash, and two \n are added at the end.
			Assert.Contains("alert(\"It\\'s \\\"done\\\"\\r\\nnext\\\\line\\n\\n\")", page);
		}

		[Fact]
		public void ShowErrorMsgAndPageErrorReachTheirPages()
		{
			SignIn();
			using (HttpWebResponse response = Get("/pages/ErrorMsg.aspx?msg=" + HttpUtility.UrlEncode("出错 a&b")))
			{
				Assert.Equal(HttpStatusCode.Found, response.StatusCode);
				Assert.EndsWith("/ErrorMessage.aspx?error=" + HttpUtility.UrlEncode("出错 a&b"), response.Headers["Location"]);
			}
			string error = Body("/pages/Throw.aspx");
			Assert.Contains("An Exception occurred in page/pages/Throw.aspx", error);
			Assert.Contains("InvalidOperationException: test page failed", error);
		}

		[Fact]
		public void UserControlShowsTheUserAndChecksTheFrame()
		{
			using (HttpWebResponse response = Get("/pages/Control.aspx"))
			{
				Assert.Equal(HttpStatusCode.Found, response.StatusCode);
				Assert.EndsWith("/login.aspx", response.Headers["Location"]);
			}
			SignIn();
			string page = Body("/pages/Control.aspx");
			Assert.Contains("control account=f20;name=李四;", page);
			Assert.Contains("top.location.host != \"site.test\"){top.window.location = '../login.aspx';}", page);
		}

		[Fact]
		public void DeleteFileRemovesAFileOfTheSite()
		{
			string folder = Path.Combine(Environment.GetEnvironmentVariable("SITE_DIR"), "pages", "files");
			Directory.CreateDirectory(folder);
			string file = Path.Combine(folder, "old.txt");
			File.WriteAllText(file, "old");
			Assert.Contains("deleted", Body("/pages/DeleteFile.aspx?folder=files/&file=old.txt"));
			Assert.False(File.Exists(file));
			// Deleting a file that is already gone still reports "deleted". Directory.Delete only
			// succeeds because the folder is empty again.
			Assert.Contains("deleted", Body("/pages/DeleteFile.aspx?folder=files/&file=old.txt"));
			Directory.Delete(folder);
		}
	}
}
