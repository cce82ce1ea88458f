/*
 * Carries one request through the view chain: the HttpContext, the request url, and, once a filter
 * sets it, the ISimpleView that will handle the request. Each property rejects null on set and
 * throws ApplicationException on get until it is assigned. A filter that reads a value no earlier
 * step provided therefore fails at once instead of passing null along.
 */
using Controller.View;
using System;
using System.Web;

namespace Controller.ViewChain
{
	/// <summary>
	/// Summary description for SimpleViewData.
	/// </summary>
	public class SimpleViewData
	{
		private HttpContext	m_Context	=	null;
		private ISimpleView	m_View		=	null;
		
		private string m_Url		=	null;

		/// <summary>
		/// Leaves every field unset, so Context and Url must be assigned before they are read.
		/// </summary>
		public SimpleViewData()
		{			
		}

		public SimpleViewData(HttpContext context)
		{
			Context	=	context;
		}

		/// <summary>
		/// Chains to the context constructor first, so a null context throws before the url is
		/// checked.
		/// </summary>
		public SimpleViewData(HttpContext context, string url) : this(context)
		{
			Url	 =	url;
		}

		public string Url
		{
			get 
			{
				if ( null == m_Url )	throw new ApplicationException( "Url has not yet been initialized" );
				return m_Url;
			}
			set 
			{
				if ( null == value ) throw new ArgumentNullException( "Url", "Cannot be initialized to Null" );
				m_Url = value;
			}
		}

		public HttpContext	Context
		{
			set 
			{ 
				if ( null == value ) throw new ArgumentNullException("Context", "Cannot be initialized to Null");
				m_Context = value; 
			}
			get 
			{ 
				if ( null == m_Context ) throw new ApplicationException("Context has not yet been initialized");
				return m_Context;
			}
		}

		public ISimpleView View
		{
			set	
			{
				if( null == value )	throw new ArgumentNullException("View", "Cannot be initialized to Null");
				m_View	=	value;				
			}
			get
			{
				if ( null == m_View ) throw new ApplicationException("View has not yet been initialized" );
				return m_View;
			}
		}				
	}
}
