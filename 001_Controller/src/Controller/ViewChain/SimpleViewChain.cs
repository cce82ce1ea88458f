/*
 * Builds the filter chain from an XML file named by the SimpleViewChainDef app setting, resolved
 * against the application's physical path. The Filters override carries the XmlArrayItem
 * attributes that map each XML element name to its filter class. Only those four filter types can
 * therefore be read from the file.
 */
using System.Configuration;
using System.IO;
using System.Xml.Serialization;
using System.Web;

using FilterChain;

namespace Controller.ViewChain
{
	/// <summary>
	/// Summary description for SimpleViewChain.
	/// </summary>
	[XmlRoot("simple-view-chain")]
	public class SimpleViewChain : FilterChain.FilterChain
	{
		public const string CHAIN_DEF_PARAM		=	"SimpleViewChainDef";

		/// <summary>
		/// Reads and parses the file on every call and needs a current HttpContext to find the
		/// application path.
		/// </summary>
		public static SimpleViewChain GetInstance()
		{
			string file			=	ConfigurationSettings.AppSettings[CHAIN_DEF_PARAM];				
			string filePath		=	Path.Combine( HttpContext.Current.Request.PhysicalApplicationPath, file );

			// A missing file raises ConfigurationException, with the full path in the message.
			if( !File.Exists( filePath ) ) 				
				throw new System.Configuration.ConfigurationException( string.Format("Could not retrieve ChainDefinitionFile: {0}", filePath)	);
			
			return (SimpleViewChain)FilterChain.FilterChain.FromFile( filePath, typeof(SimpleViewChain) );
		}

		[XmlArrayItem("view-init-filter", typeof(ViewInitFilter))]
		[XmlArrayItem("simple-view-log", typeof(SimpleViewChainLoggingFilter))]
		[XmlArrayItem("authorization-filter", typeof(AuthorizationFilter))]
		[XmlArrayItem("view-dispatcher-filter", typeof(ViewDispatcherFilter))]
		[XmlArray("filters")]
		public override Filter[] Filters
		{
			get 
			{
				return base.Filters;
			}
			set
			{
				base.Filters = value;
			}
		}
	}
}
