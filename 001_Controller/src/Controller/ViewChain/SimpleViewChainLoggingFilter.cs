using Controller.Utils;
using System;
using System.IO;
using System.Web;
using System.Xml.Serialization;

namespace Controller.ViewChain
{
	/// <summary>
	/// Summary description for SimpleViewChainLoggingFilter.
	/// user GenericLogFilter as a reference example for implementing custom logging
	/// </summary>
	[XmlRoot("simple-view-log")]
	public class SimpleViewChainLoggingFilter : GenericLogFilter
	{
		public SimpleViewChainLoggingFilter()
		{
			
		}

		public override Object Proccess( object input )
		{
			// Throws InvalidCastException if the chain passes anything other than SimpleViewData.
			SimpleViewData data	=	(SimpleViewData)input;
			Log( String.Format("Request for Url: {0} is being processed", data.Url ));
			return input;
		}

		protected override TextWriter OutputStream
		{
			// Writes into the response, so the log line becomes part of the page sent to the
			// client.
			get { return HttpContext.Current.Response.Output; }
		}
	}
}
