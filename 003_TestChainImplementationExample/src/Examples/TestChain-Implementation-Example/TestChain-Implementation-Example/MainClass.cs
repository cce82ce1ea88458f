/*
 * Loads a filter chain from an XML file, deserialized as TestChain, runs it on the string "test"
 * and prints the result. TestChain maps XML element names to filter classes and logs around the
 * base processing, while each filter's attribute names its ProccessTyped method, which logs and
 * transforms its input.
 */
using System;
using System.Xml.Serialization;
using FilterChain;

namespace FilterChainTest
{
	class MainClass
	{
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				// The relative path resolves against the current working directory, so the file is
				// found only when the program starts two levels below the folder holding
				// resources.
				var chain = FilterChain.FilterChain.FromFile(System.IO.Path.Combine(Environment.CurrentDirectory, "../../resources/test-chain.xml"), typeof(TestChain));
				var results = chain.Proccess("test");
				
				Console.WriteLine("Processed and returned: {0}", results);
				
				// Waits for Enter so the console output stays visible.
				Console.ReadLine();
			}
			catch (Exception)
			{
				throw;
			}
		}
	}

	[XmlRoot("test-chain")]
	public class TestChain : FilterChain.FilterChain
	{
		/// <summary>
		/// XmlSerializer needs one XmlArrayItem per element name under "filters" to create the
		/// matching derived filter type.
		/// </summary>
		[XmlArrayItem("test-filter1", typeof(TestFilter1))]
		[XmlArrayItem("test-filter2", typeof(TestFilter2))]
		[XmlArrayItem("test-filter", typeof(TestFilter))]
		[XmlArrayItem("filter", typeof(Filter))]
		[XmlArray("filters")]
		public override Filter[] Filters { get => base.Filters; set => base.Filters = value; }

		public override object Proccess(object input)
		{
			Console.WriteLine(string.Format("Chain with name: {0} started.", this.Name));

			var output = base.Proccess(input);

			Console.WriteLine(string.Format("Chain with name: {0} ended.", this.Name));

			return output;

		}
	}
	
	[XmlRoot("test-filter")]
	[TypedMethod(TypedMethodName = "ProccessTyped")]
	public class TestFilter : TypedFilter
	{
		public string ProccessTyped(string input)
		{
			Console.WriteLine(string.Format("Filter with name: {0} called. input: {1}", Name, input));

			return input + string.Format("\n Filter with name: {0} called.", Name);
		}
	}

	[XmlRoot("test-filter1")]
	[TypedMethod(TypedMethodName = "ProccessTyped")]
	public class TestFilter1 : TypedFilter
	{
		public int ProccessTyped(string input)
		{
			Console.WriteLine(string.Format("Filter with name: {0} called. input: {1}", Name, input));

			// String hash codes can differ between runs, so this number is not stable.
			return input.GetHashCode();
		}
	}


	[XmlRoot("test-filter2")]
	[TypedMethod(TypedMethodName = "ProccessTyped")]
	public class TestFilter2 : TypedFilter
	{
		public string ProccessTyped(int input)
		{
			Console.WriteLine(string.Format("Filter with name: {0} called. input: {1}", Name, input));

			// Digits before the point are optional, so 42 becomes "42.00" but 0 becomes ".00".
			return string.Format("{0:#####.00}", input);
		}
	}
}
