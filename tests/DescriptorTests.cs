/*
 * Checks how ClassDescriptor builds objects by reflection and how its named parameters reach them.
 * CustomerBean builds a descriptor for a CustomerEditBean with one parameter, and the tests create
 * instances from it and read the results back. The HTTP test sets the static HttpContext.Current,
 * so it must reset it in finally to keep later tests from seeing that context.
 */
using System;
using System.IO;
using System.Web;
using brireLix.Common.Descriptors;
using Controller.DataSources;
using FilterChain;
using Xunit;

namespace Tests
{
	public class DescriptorTests
	{
		/// <summary>
		/// The type and assembly are given as strings, so CreateInstance has to load them by name;
		/// the parameter's Id names the property it should set.
		/// </summary>
		private static ClassDescriptor CustomerBean( string id, string value )
		{
			ClassDescriptor descriptor	=	new ClassDescriptor();
			descriptor.ClassName		=	"Controller.DataSources.CustomerEditBean";
			descriptor.AssemblyName		=	"Controller";
			NamedParameter parameter	=	new NamedParameter();
			parameter.Id				=	id;
			parameter.Value				=	value;
			descriptor.Parameters		=	new[] { parameter };
			return descriptor;
		}

		[Fact]
		public void CreateInstanceParsesParametersIntoProperties()
		{
			Assert.Equal( 2, ((CustomerEditBean)CustomerBean( "CustomerID", "2" ).CreateInstance()).CustomerID );
			// A value that does not parse ("two") is expected to leave CustomerID at -1, while an
			// Id with no matching property throws ArgumentException.
			Assert.Equal( -1, ((CustomerEditBean)CustomerBean( "CustomerID", "two" ).CreateInstance()).CustomerID );
			Assert.Throws<ArgumentException>( () => CustomerBean( "NoSuchProperty", "2" ).CreateInstance() );
		}

		[Fact]
		public void CreateInstanceWithConstructorArguments()
		{
			ClassDescriptor descriptor	=	new ClassDescriptor();
			descriptor.ClassName		=	"FilterChain.FilterChain";
			descriptor.AssemblyName		=	"FilterChain";

			// The array goes to the constructor in order: first the name, then the chain mode.
			FilterChain.FilterChain chain	=	(FilterChain.FilterChain)descriptor.CreateInstance( new object[] { "chain", FilterChainMode.Parallel } );

			Assert.Equal( "chain", chain.Name );
			Assert.Equal( FilterChainMode.Parallel, chain.ChainMode );
		}

		[Fact]
		public void GetParameterValueReadsOnlyParametersNotAutoSet()
		{
			ClassDescriptor descriptor			=	CustomerBean( "CustomerID", "2" );
			NamedParameter manual				=	new NamedParameter();
			manual.Id							=	"Mode";
			manual.Value						=	"edit";
			manual.IsAutoSet					=	false;
			descriptor.Parameters				=	new[] { descriptor.Parameters[0], manual };

			Assert.Equal( "edit", descriptor.GetParameterValue( "Mode" ) );
			// GetParameterValue reads only parameters whose IsAutoSet is false. The CustomerID
			// parameter never sets IsAutoSet, so it gives null here, yet CreateInstance still
			// copies it into the property.
			Assert.Null( descriptor.GetParameterValue( "CustomerID" ) );
			Assert.Equal( 2, ((CustomerEditBean)descriptor.CreateInstance()).CustomerID );
		}

		[Fact]
		public void HttpParametersReadTheirContext()
		{
			// The query string "CustomerID=4" makes the Request value "4". "UserID" is stored only
			// in Items, so reading it as a Request value gives an empty string, and the number 7
			// comes back as the string "7".
			HttpContext.Current	=	new HttpContext( new HttpRequest( "", "http://localhost/customer.view", "CustomerID=4" ), new HttpResponse( TextWriter.Null ) );
			try
			{
				HttpContext.Current.Items["UserID"]	=	7;
				HttpContextParameter parameter		=	new HttpContextParameter();
				parameter.Id						=	"CustomerID";
				Assert.Equal( "4", parameter.Value );
				Assert.Equal( "7", HttpContextParameter.GetParameterValue( "UserID", HttpContextParameterType.ContextItems ) );
				Assert.Equal( String.Empty, HttpContextParameter.GetParameterValue( "UserID", HttpContextParameterType.Request ) );
				// ContextType takes only names of known context types, and "Cookie" is expected to
				// throw.
				Assert.Throws<ArgumentException>( () => parameter.ContextType = "Cookie" );
			}
			finally
			{
				HttpContext.Current	=	null;
			}
		}
	}
}
