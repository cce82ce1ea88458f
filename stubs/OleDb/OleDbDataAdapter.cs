// Stand-in for the Jet OLE DB provider's OleDbDataAdapter, which Mono does not implement.
// It is compiled into the Controller assembly in place of the System.Data type, with only the members
// that the data beans call: the database named by the connection string's Data Source is read as a
// DataSet XML document, and Fill copies the table that the "select * from <table>" command names.
using System;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
	/// <summary>
	/// Fills a DataSet with one table of a DataSet XML database.
	/// </summary>
	public class OleDbDataAdapter
	{
		private string	m_SelectCommandText			=	null;
		private string	m_SelectConnectionString	=	null;

		public OleDbDataAdapter( string selectCommandText, string selectConnectionString )
		{
			m_SelectCommandText			=	selectCommandText;
			m_SelectConnectionString	=	selectConnectionString;
		}

		/// <summary>
		/// Adds the selected table to the DataSet and returns the number of its rows.
		/// </summary>
		public int Fill( DataSet dataSet )
		{
			// The Jet provider runs whatever SQL it is given. This stub accepts only "select *
			// from <table>" and throws ArgumentException for any other command.
			Match select	=	Regex.Match( m_SelectCommandText, @"^\s*select\s+\*\s+from\s+(\w+)\s*$", RegexOptions.IgnoreCase );
			if( !select.Success ) throw new ArgumentException( String.Format( "Unsupported command: {0}", m_SelectCommandText ) );

			DbConnectionStringBuilder connection	=	new DbConnectionStringBuilder();
			connection.ConnectionString				=	m_SelectConnectionString;
			string dataDirectory					=	AppDomain.CurrentDomain.GetData( "DataDirectory" ) as string ?? AppDomain.CurrentDomain.BaseDirectory;
			string file								=	((string)connection["Data Source"]).Replace( "|DataDirectory|", dataDirectory + Path.DirectorySeparatorChar );

			DataSet database	=	new DataSet();
			database.ReadXml( file );

			DataTable table		=	database.Tables[select.Groups[1].Value];
			if( null == table ) throw new ArgumentException( String.Format( "Table {0} does not exist in {1}", select.Groups[1].Value, file ) );

			// The table keeps its own name here. The library's Fill puts rows in a table named
			// "Table" by default and appends to it if that table already exists. Here, an existing
			// table of the same name makes Add throw.
			database.Tables.Remove( table );
			dataSet.Tables.Add( table );
			return table.Rows.Count;
		}
	}
}
