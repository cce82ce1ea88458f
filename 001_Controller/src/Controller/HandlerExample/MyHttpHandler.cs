/*
 * Writes a small HTML page to the response that reports the requesting browser's type and version,
 * as given by Request.Browser.
 */
using System;
using System.Web;

namespace HandlerExample
{
	/// <summary>
	/// Summary description for MyHttpHandler.
	/// </summary>
	public class MyHttpHandler:IHttpHandler
	{
		public void ProcessRequest(HttpContext context)
		{
			context.Response.Write("<H1>This is an HttpHandler Test.</H1>");
			context.Response.Write("<p>Your Browser:</p>");
			context.Response.Write("Type: " + context.Request.Browser.Type + "<br>");
			context.Response.Write("Version: " + context.Request.Browser.Version);
		}

		/// <summary>
		/// Returns true, so ASP.NET may reuse one instance across requests; the handler keeps no
		/// per-request state.
		/// </summary>
		public bool IsReusable {get { return true;}}
	}
}
