using System;
using System.IO;
using System.Web;

using FilterChain;

namespace Controller.Utils
{
	/// <summary>
	/// Summary description for GenericLogFilter.	
	/// Derive from this base class to log data using different output streams
	/// </summary>
	public abstract class GenericLogFilter : Filter
	{	
		public GenericLogFilter()
		{			
		}
	
		public abstract override Object Proccess( object input );

		protected void Log( string message )
		{
			// Flushes after every message so each line is written out at once.
			OutputStream.WriteLine( message );
			OutputStream.Flush();
		}

		protected abstract TextWriter OutputStream
		{
			get;
		}
	}
}
