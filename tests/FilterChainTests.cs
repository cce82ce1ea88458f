/*
 * Reads chains with FilterChain.FromFile and runs them. ReadChain writes the XML to a temporary
 * file because FromFile takes a path, and it deletes that file even when reading throws.
 * Sequential chains pass each output to the next filter, and parallel chains return their input
 * unchanged. Bad files, bad modes and filters without a typed method surface as exceptions.
 */
using System;
using System.IO;
using FilterChain;
using FilterChainTest;
using Xunit;

namespace Tests
{
	public class FilterChainTests
	{
		/// <summary>
		/// This filter has no typed method, so Proccess has nothing to call and is expected to
		/// throw ArgumentNullException.
		/// </summary>
		public class UntypedFilter : TypedFilter {}

		/// <summary>
		/// Reads a chain of the given type with FilterChain.FromFile from a file that holds the given XML.
		/// </summary>
		public static IFilterChain ReadChain( string xml, Type chainType )
		{
			string file	=	Path.GetTempFileName();
			File.WriteAllText( file, xml );
			try
			{
				return FilterChain.FilterChain.FromFile( file, chainType );
			}
			finally
			{
				File.Delete( file );
			}
		}

		private static IFilterChain ReadChain( string chainMode )
		{
			// Builds a chain of two filters and puts the given mode string into its chain-mode
			// attribute.
			return ReadChain( String.Format( "<test-chain id=\"chain\" chain-mode=\"{0}\"><filters><test-filter id=\"first\" /><test-filter id=\"second\" /></filters></test-chain>", chainMode ), typeof(TestChain) );
		}

		[Fact]
		public void SequentialChainFeedsEachOutputToTheNextTypedFilter()
		{
			IFilterChain chain	=	ReadChain( "sequential" );

			Assert.IsType<TestChain>( chain );
			Assert.Equal( new[] { "first", "second" }, Array.ConvertAll( chain.Filters, f => f.Name ) );
			// Each filter appends a line with its own name, so "in" gains one line per filter, in
			// order.
			Assert.Equal( "in\n Filter with name: first called.\n Filter with name: second called.", chain.Proccess( "in" ) );

			// Reading the same chain a second time must not load another assembly, so the assembly
			// count before and after must match.
			int assemblies		=	AppDomain.CurrentDomain.GetAssemblies().Length;
			ReadChain( "sequential" );
			Assert.Equal( assemblies, AppDomain.CurrentDomain.GetAssemblies().Length );
		}

		[Fact]
		public void ParallelChainReturnsItsInput()
		{
			IFilterChain chain	=	ReadChain( "parallel" );

			Assert.Equal( FilterChainMode.Parallel, chain.ChainMode );
			Assert.Equal( "in", chain.Proccess( "in" ) );
		}

		[Fact]
		public void ReadingAndRunningErrors()
		{
			Assert.Throws<ArgumentException>( () => FilterChain.FilterChain.FromFile( "no-such-chain.xml", typeof(TestChain) ) );

			// An unknown mode comes back as an InvalidOperationException that carries the
			// ArgumentException as its inner exception.
			InvalidOperationException badMode	=	Assert.Throws<InvalidOperationException>( () => ReadChain( "diagonal" ) );
			Assert.IsType<ArgumentException>( badMode.InnerException );

			Assert.Throws<ArgumentNullException>( () => new UntypedFilter().Proccess( "in" ) );
		}
	}
}
