/*
 * Holds the views of a view-set XML element in a dictionary keyed by each view's id, so GetView
 * can find a view by that id.
 */
using brireLix.Common.Descriptors;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Controller.View.Descriptors
{
	/// <summary>
	/// Encapsualtes brireLix View Set Descriptor
	/// </summary>
	[XmlRoot("view-set")]
	public class ViewSet : NamedParameterContainer
	{
		private IDictionary<string, View> m_ViewDefinitions = new Dictionary<string, View>();

		public ViewSet() 
		{
		}

		[XmlElement("view")]
		public View[] ViewDefinitions
		{
			set
			{
				if( null == value ) throw new System.ArgumentNullException( "Views", "Views property cannot be initialized with null value" );
				foreach( View v in value )
				{
					// Dictionary.Add throws on a duplicate id. Assigning the property again adds
					// to the existing entries instead of replacing them.
					m_ViewDefinitions.Add( v.Id, v );
				}
			}
			get
			{
				// Returns a new array copied from the dictionary, whose order is not guaranteed to
				// match the XML order.
				View[] viewSet	=	new View[m_ViewDefinitions.Count];
				m_ViewDefinitions.Values.CopyTo( viewSet, 0 );
				return viewSet;
			}
		}

		public View GetView( string viewName )
		{
			// Throws KeyNotFoundException when no view has that id.
			return m_ViewDefinitions[viewName];
		}
	}
}
