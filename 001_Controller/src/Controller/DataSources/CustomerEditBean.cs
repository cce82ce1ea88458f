/*
 * Loads the whole Customer table over OLE DB the first time Data is read and returns that table's
 * default view. When CustomerID holds a positive number, the view is narrowed to that one
 * customer. The connection string comes from the SampleConnectionString app setting.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Controller.DataSources
{
	/// <summary>
	/// Summary description for CustomerEditBean.
	/// </summary>
	public class CustomerEditBean : IDataViewSource, IDataSource<DataView>
	{
		/// <summary>
		/// -1 marks that no customer is selected, and Data then returns every row.
		/// </summary>
		private int m_CustomerID			=	-1;
		private DataSet m_CustomerData		=	null;

		public CustomerEditBean()
		{			
		}

		public int CustomerID
		{
			set
			{				
				// Only negative values throw. Zero is stored and, like -1, leaves Data unfiltered.
				if( !( value > -1 )) throw new ArgumentException( "Cannot initialize CustomerID to zero or less" );
				m_CustomerID	=	value;
			}
			get {return m_CustomerID; }
		}

		public DataView Data
		{
			get
			{										
				// The query runs once per instance. Later reads reuse the cached DataSet and do
				// not see database changes.
				if( null == m_CustomerData ) FetchData();
			
				// For example, CustomerID 7 gives the row filter "CustomerID = 7".
				if( CustomerID > 0 )								
					m_CustomerData.Tables[0].DefaultView.RowFilter=	String.Format( "CustomerID = {0}", CustomerID );

				return m_CustomerData.Tables[0].DefaultView;
			}
		}

		public bool Update()
		{
			return true;
		}

		private void FetchData()
		{
			m_CustomerData					=	new DataSet();			
			OleDbDataAdapter adapter		=	new OleDbDataAdapter("select * from Customer", System.Configuration.ConfigurationSettings.AppSettings["SampleConnectionString"]);
			adapter.Fill(m_CustomerData);						
		}					
	}
}
