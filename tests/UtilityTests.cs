/*
 * Checks the TypeUtils reflection helpers and the clone helpers on beans, filters and parameters.
 * Each test builds its own objects, so the tests share no state.
 */
using System;
using System.Collections.Specialized;
using System.Xml.Serialization;
using brireLix.Common.Descriptors;
using brireLix.Common.Utils;
using Controller.DataSources;
using Controller.ViewChain;
using FilterChain;
using Xunit;

namespace Tests
{
	public class UtilityTests
	{
		[Fact]
		public void TypeUtilsReflectOnProperties()
		{
			UserEditBean bean				=	new UserEditBean();
			NameValueCollection values		=	new NameValueCollection();
			values["UserID"]				=	"3";
			values["Unknown"]				=	"x";
			// SetProperties is expected to set UserID from the string "3" and to skip "Unknown",
			// because the bean has no such property.
			TypeUtils.SetProperties( values, bean );

			Assert.Equal( 3, bean.UserID );
			// HasProperty matches both name and type, so UserID is found only when asked for as
			// int.
			Assert.True( TypeUtils.HasProperty( "UserID", typeof(int), bean ) );
			Assert.False( TypeUtils.HasProperty( "UserID", typeof(string), bean ) );
			Assert.False( TypeUtils.HasProperty( "Unknown", typeof(int), bean ) );
		}

		[Fact]
		public void GetCustomAtributesForClassAndProperty()
		{
			TypeUtils utils					=	new TypeUtils();
			ViewDispatcherFilter filter		=	new ViewDispatcherFilter();

			// For MemberType.CLASS the member name is null. The filter class carries one
			// TypedMethodAttribute naming "Process", and its Views property has the XML element
			// name "view-set".
			object[] typed					=	utils.GetCustomAtributesFor( filter, MemberType.CLASS, null, typeof(TypedMethodAttribute) );
			object[] element				=	utils.GetCustomAtributesFor( filter, MemberType.PROPERTY, "Views", typeof(XmlElementAttribute) );

			Assert.Equal( "Process", ((TypedMethodAttribute)Assert.Single( typed )).TypedMethodName );
			Assert.Equal( "view-set", ((XmlElementAttribute)Assert.Single( element )).ElementName );
			// A member name that does not exist throws ArgumentException.
			Assert.Throws<ArgumentException>( () => utils.GetCustomAtributesFor( filter, MemberType.FIELD, "Missing", typeof(XmlElementAttribute) ) );
		}

		[Fact]
		public void InvokeMethodCallsStaticAndInstanceMethods()
		{
			// Without constructor arguments, InvokeMethod calls a static method; here
			// TypeUtils.GetType resolves the bean's type from its name and assembly.
			object type	=	TypeUtils.InvokeMethod( "brireLix.Common.Utils.TypeUtils", "Common", "GetType", new object[] { "Controller.DataSources.UserEditBean", "Controller" } );
			// With constructor arguments it first builds a parallel FilterChain and then calls
			// Proccess on it, which returns its input.
			object output	=	TypeUtils.InvokeMethod( "FilterChain.FilterChain", "FilterChain", new object[] { "chain", FilterChainMode.Parallel }, "Proccess", new object[] { "in" } );

			Assert.Equal( typeof(UserEditBean), type );
			Assert.Equal( "in", output );
		}

		[Fact]
		public void CloneCopiesPropertiesAndFieldsAndClonesCloneableMembers()
		{
			ViewInitFilter filter				=	new ViewInitFilter();
			filter.Name							=	"init";
			filter.ViewDataSourceType			=	new ClassDescriptor();
			filter.ViewDataSourceType.ClassName	=	"Controller.DataSources.UserEditBean";
			filter.ViewDataSourceType.AssemblyName	=	"Controller";
			NamedParameter parameter			=	new NamedParameter();
			parameter.Id						=	"UserID";
			parameter.Size						=	4;

			// The clone gets its own ViewDataSourceType: a different descriptor object that keeps
			// the same class name.
			ViewInitFilter filterCopy			=	(ViewInitFilter)filter.Clone();
			NamedParameter parameterCopy		=	(NamedParameter)parameter.Clone();

			Assert.Equal( "init", filterCopy.Name );
			Assert.NotSame( filter.ViewDataSourceType, filterCopy.ViewDataSourceType );
			Assert.Equal( "Controller.DataSources.UserEditBean", filterCopy.ViewDataSourceType.ClassName );
			Assert.Equal( "UserID", parameterCopy.Id );
			Assert.Equal( 4, parameterCopy.Size );
		}

		[Fact]
		public void CloneBinaryRoundTrips()
		{
			NamedParameter parameter	=	new NamedParameter();
			parameter.Id				=	"UserID";
			parameter.Value				=	"3";

			// CloneBinary is expected to return a separate object with the same Id and Value.
			NamedParameter copy			=	(NamedParameter)Cloneable.CloneBinary( parameter );

			Assert.NotSame( parameter, copy );
			Assert.Equal( "UserID", copy.Id );
			Assert.Equal( "3", copy.Value );
		}
	}
}
