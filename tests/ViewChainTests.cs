/*
 * Tests the view chain's init filter and the data beans' id checks. TestView is a bare ISimpleView
 * whose Data can be set and read, so the test can see what the chain puts there.
 */
using System;
using System.Web;
using Controller.DataSources;
using Controller.View;
using Controller.ViewChain;
using Xunit;

namespace Tests
{
	public class ViewChainTests
	{
		private class TestView : ISimpleView
		{
			public Object Data { get; set; }

			public bool IsReusable { get { return false; } }

			public void ProcessRequest( HttpContext context ) {}
		}

		[Fact]
		public void ViewInitFilterGivesTheViewANewInstanceOfItsDatasourceType()
		{
			// The XML holds one view-init-filter, and its datasource-type descriptor names
			// UserEditBean with UserID 2.
			SimpleViewChain chain	=	(SimpleViewChain)FilterChainTests.ReadChain( "<simple-view-chain id=\"init\" chain-mode=\"sequential\"><filters><view-init-filter id=\"init\">"
				+ "<datasource-type class=\"Controller.DataSources.UserEditBean\" assembly=\"Controller\"><parameters><param id=\"UserID\" value=\"2\" /></parameters></datasource-type>"
				+ "</view-init-filter></filters></simple-view-chain>", typeof(SimpleViewChain) );

			SimpleViewData data		=	new SimpleViewData();
			data.View				=	new TestView();
			data.View.Data			=	new UserEditBean();
			object previous			=	data.View.Data;

			// Proccess must return the same data object, while the view's Data is replaced by a
			// new bean whose UserID is 2.
			Assert.Same( data, chain.Proccess( data ) );
			Assert.NotSame( previous, data.View.Data );
			Assert.Equal( 2, Assert.IsType<UserEditBean>( data.View.Data ).UserID );
		}

		[Fact]
		public void DataBeansRefuseAnIdBelowZero()
		{
			// Both beans are expected to throw ArgumentException when their id is set below zero.
			Assert.Throws<ArgumentException>( () => new CustomerEditBean().CustomerID = -1 );
			Assert.Throws<ArgumentException>( () => new UserEditBean().UserID = -1 );
		}
	}
}
