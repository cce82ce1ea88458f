/*
 * Runs HTTP tests against the web site started by the start-site script. Site is an xUnit class
 * fixture, created once for all SiteTests. Its constructor passes the ports to the script through
 * environment variables, then polls Default.aspx until it answers OK. Dispose sends TERM to the
 * script. Site.Get returns the status and the body, and turns error responses into return values
 * instead of exceptions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Starts the web site with the README's start script on loopback ports, and stops it after the tests.
	/// </summary>
	public class Site : IDisposable
	{
		public const int PORT	=	18080;

		private Process m_Script	=	null;

		public Site()
		{
			ProcessStartInfo start						=	new ProcessStartInfo( "bash", Path.Combine( ProgramTests.Root, "start-site" ) );
			start.UseShellExecute						=	false;
			start.EnvironmentVariables["SITE_PORT"]		=	PORT.ToString();
			start.EnvironmentVariables["FASTCGI_PORT"]	=	"19000";
			m_Script									=	Process.Start( start );

			// Polls up to 120 times, one second apart, so about two minutes, before giving up with
			// a TimeoutException.
			for( int tries = 0; tries < 120; tries++ )
			{
				if( HttpStatusCode.OK == Get( "/Default.aspx", out _ ) ) return;
				Thread.Sleep( 1000 );
			}
			throw new TimeoutException( "The site did not start" );
		}

		public static HttpStatusCode Get( string path, out string body )
		{
			HttpWebRequest request	=	(HttpWebRequest)WebRequest.Create( String.Format( "http://127.0.0.1:{0}{1}", PORT, path ) );
			// This is an IE 6 user agent, which is why the handler test expects type IE6 and
			// version 6.0.
			request.UserAgent		=	"Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)";
			HttpWebResponse response;
			try
			{
				response	=	(HttpWebResponse)request.GetResponse();
			}
			catch( WebException ex ) when ( null != ex.Response )
			{
				response	=	(HttpWebResponse)ex.Response;
			}
			catch( WebException )
			{
				// With no response at all, as when nothing is listening yet, status 0 is returned;
				// it never equals OK, so the start loop keeps polling.
				body	=	null;
				return 0;
			}
			using( StreamReader reader = new StreamReader( response.GetResponseStream() ) ) body = reader.ReadToEnd();
			return response.StatusCode;
		}

		public void Dispose()
		{
			// Sends TERM to the script's process only, then waits up to 30 seconds for it to end.
			Process.Start( "kill", String.Format( "-TERM {0}", m_Script.Id ) ).WaitForExit();
			m_Script.WaitForExit( 30000 );
		}
	}

	public class SiteTests : IClassFixture<Site>
	{
		/// <summary>
		/// Fails the test unless the status is OK, then returns the body.
		/// </summary>
		private static string Get( string path )
		{
			string body;
			Assert.Equal( HttpStatusCode.OK, Site.Get( path, out body ) );
			return body;
		}

		[Fact]
		public void ViewChainLogsAndShowsTheRequestedCustomer()
		{
			string page	=	Get( "/customer.view?CustomerID=2" );

			// The page opens with a log line naming the Url path without its query.
			Assert.StartsWith( "Request for Url: /customer.view is being processed", page );
			Assert.Contains( "<td>Brightwater Foods</td>", page );
			Assert.DoesNotContain( "<td>Alpha Traders</td>", page );
		}

		[Fact]
		public void ViewChainShowsEveryCustomerWithoutAnId()
		{
			string page	=	Get( "/customer.view" );

			Assert.Contains( "<td>Alpha Traders</td>", page );
			Assert.Contains( "<td>Brightwater Foods</td>", page );
			Assert.Contains( "<td>Cedar Supplies</td>", page );
		}

		[Fact]
		public void ViewChainShowsTheRequestedUser()
		{
			string page	=	Get( "/user.view?UserID=3" );

			Assert.Contains( "<td>carla</td>", page );
			Assert.DoesNotContain( "<td>akiko</td>", page );
		}

		[Fact]
		public void ViewChainRefusesAViewOutsideItsViewSetAndAnIdBelowZero()
		{
			// A view outside the view set and a negative id are both expected to answer 500.
			Assert.Equal( HttpStatusCode.InternalServerError, Site.Get( "/nothing.view", out _ ) );
			Assert.Equal( HttpStatusCode.InternalServerError, Site.Get( "/customer.view?CustomerID=-1", out _ ) );
		}

		[Fact]
		public void ControllerServesThePageTheUrlNames()
		{
			Assert.Contains( "<a href=\"customer.view\">Customers</a>", Get( "/Default.aspx" ) );
			// Adding page=1 is expected to give the same page with the customers link.
			Assert.Contains( "<a href=\"customer.view\">Customers</a>", Get( "/Default.aspx?page=1" ) );
		}

		[Fact]
		public void HandlerWritesTheBrowsersTypeAndVersion()
		{
			string page	=	Get( "/browser.handler" );

			Assert.Contains( "<H1>This is an HttpHandler Test.</H1>", page );
			Assert.Contains( "Type: IE6<br>", page );
			Assert.Contains( "Version: 6.0", page );
		}
	}
}
