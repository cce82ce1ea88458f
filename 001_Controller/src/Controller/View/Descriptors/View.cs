/*
 * Describes one view read from XML: an id, the page url, and the type of data source to attach.
 * GetInstance compiles the page at that url and casts it to ISimpleView. It then assigns a freshly
 * created data source object to the page's Data, so each call yields a new handler with its own
 * data source.
 */
using brireLix.Common.Descriptors;
using Controller.View;
using System;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Xml.Serialization;

namespace Controller.View.Descriptors
{
	/// <summary>
	/// Summary description for ViewDescriptor.
	/// </summary>	
	[XmlRoot("view")]
	public class View : NamedParameterContainer
	{
		private string				m_Id				=	null;
		private string				m_ViewPath			=	null;
		private ClassDescriptor		m_DataSourceType	=	null;

		public View() 
		{ 
		}		

		/// <summary>
		/// Id and ViewPath both reject null or empty values on set and throw on get until they are
		/// set. A view used as a dictionary key or compiled into a page must therefore carry both
		/// XML attributes.
		/// </summary>
		[XmlAttribute("id")]
		public string Id
		{
			set
			{														
				if( String.IsNullOrEmpty( value ) )	throw new ArgumentNullException( "Id", "Can not be initialized to null or empty string" );
				m_Id	=	value;
			}
			get 
			{
				if ( null == m_Id )	throw new ArgumentNullException( "Id", "Has not yet been initialized" );
				return m_Id;
			}
		}

		[XmlAttribute("url")]
		public string ViewPath
		{
			set
			{				
				if( String.IsNullOrEmpty( value ) )	throw new ArgumentNullException( "ViewPath", "Can not be initialized to null or empty string" );
				m_ViewPath	=	value;
			}
			get 
			{
				if ( null == m_ViewPath )	throw new ArgumentNullException( "ViewPath", "Has not yet been initialized" );
				return m_ViewPath;
			}
		}

		/// <summary>
		/// GetInstance calls CreateInstance on this descriptor, so it has to be present in the XML
		/// for that call.
		/// </summary>
		[XmlElement("datasource-type")]
		public ClassDescriptor ViewDataSourceType
		{
			get { return m_DataSourceType; }
			set { m_DataSourceType = value; }
		}

		public ISimpleView GetInstance( HttpContext context )
		{			
			// The cast throws InvalidCastException if the page at ViewPath does not implement
			// ISimpleView.
			ISimpleView		viewInst			=	(ISimpleView)PageParser.GetCompiledPageInstance( ViewPath, context.Server.MapPath( ViewPath ), context );					
			viewInst.Data						=	ViewDataSourceType.CreateInstance();		
			
			return viewInst;
		}

	}
}
