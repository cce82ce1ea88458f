/*
 * Acts as a handler factory that runs each request through the configured view chain and returns
 * the view that the chain placed on the SimpleViewData.
 */
using Controller.ViewChain;
using System.Web;

namespace Controller
{
	/// <summary>
	/// Summary description for SimpleViewController.
	/// </summary>
	public class SimpleViewChainController : Controller
	{
		public SimpleViewChainController() 
		{ 
		}

		public SimpleViewChain ViewChainInstance
		{
			// Each read loads the chain definition from disk afresh.
			get { return SimpleViewChain.GetInstance(); }
		}
		
		public override IHttpHandler GetHandler( HttpContext context, string requestType, string url, string pathTranslated )
		{									
			SimpleViewData viewData	=	new SimpleViewData( context, url );
			viewData				=	(SimpleViewData)ViewChainInstance.Proccess( viewData );

			// Throws ApplicationException if no filter in the chain set View.
			return viewData.View;

		}
	}
}
