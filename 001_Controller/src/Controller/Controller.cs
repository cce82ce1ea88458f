/*
 * Serves as an ASP.NET handler factory that compiles the page at the requested file path and
 * returns it as the handler for the request; subclasses override GetHandler.
 */
using System.Web;
using System.Web.UI;

namespace Controller
{
	/// <summary>
	/// Summary description for Controller.
	/// </summary>	
	public class Controller : System.Web.IHttpHandlerFactory
	{
		public Controller()
		{			
		}

		/// <summary>
		/// Ignores the url and pathTranslated arguments and locates the page from Request.FilePath,
		/// mapped to disk with Server.MapPath.
		/// </summary>
		public virtual System.Web.IHttpHandler GetHandler( System.Web.HttpContext context, string requestType, string url, string pathTranslated )
		{						
			string viewUrl=context.Request.FilePath;
			return PageParser.GetCompiledPageInstance( viewUrl, context.Server.MapPath( viewUrl ), context );
		}
	
		public void ReleaseHandler(IHttpHandler handler)
		{		
		}
	}
}
