/*
 * Runs the built example program under mono and checks its console output line by line. Root
 * climbs up from the tests' folder until it finds the solution file. The program's working
 * directory is the example's Debug output folder below that root.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
	public class ProgramTests
	{
		/// <summary>
		/// The project's root folder, found above the tests' own folder.
		/// </summary>
		public static string Root
		{
			get
			{
				DirectoryInfo folder	=	new DirectoryInfo( AppDomain.CurrentDomain.BaseDirectory );
				while( !File.Exists( Path.Combine( folder.FullName, "ProofsAndAlgorithms.slnx" ) ) ) folder = folder.Parent;
				return folder.FullName;
			}
		}

		[Fact]
		public void ExampleProgramRunsTheChainFromItsResources()
		{
			ProcessStartInfo start			=	new ProcessStartInfo( "mono", "TestChain-Implementation-Example.exe" );
			start.WorkingDirectory			=	Path.Combine( Root, "003_TestChainImplementationExample/src/Examples/TestChain-Implementation-Example/TestChain-Implementation-Example/bin/Debug" );
			start.UseShellExecute			=	false;
			start.RedirectStandardInput		=	true;
			start.RedirectStandardOutput	=	true;

			Process program	=	Process.Start( start );
			// Closing stdin right away gives the program end of input, so a read inside it cannot
			// wait forever.
			program.StandardInput.Close();
			// All output is read before WaitForExit, so a full pipe cannot stall the program.
			string[] lines	=	program.StandardOutput.ReadToEnd().Split( new[] { "\n" }, StringSplitOptions.None );
			program.WaitForExit();

			Assert.Equal( 0, program.ExitCode );
			Assert.Equal( "Chain with name: test-chain started.", lines[0] );
			Assert.Equal( "Filter with name: append-name called. input: test", lines[1] );
			Assert.Equal( "Filter with name: hash called. input: test", lines[2] );
			Assert.Equal( " Filter with name: append-name called.", lines[3] );
			Assert.StartsWith( "Filter with name: format called. input: ", lines[4] );
			// The hash comes from the format filter's input line. The last line must show it with
			// "#####.00", so 12345 appears as "12345.00".
			int hash		=	int.Parse( lines[4].Substring( "Filter with name: format called. input: ".Length ) );
			Assert.Equal( "Chain with name: test-chain ended.", lines[5] );
			Assert.Equal( String.Format( "Processed and returned: {0:#####.00}", hash ), lines[6] );
		}
	}
}
