/*
 * Loads every row of the users table over OLE DB on the first read of Data and returns the table's
 * default view. When UserID is positive, the view is filtered down to that one user.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Controller.DataSources
{
	/// <summary>
	/// Summary description for UserEditBean.
	/// </summary>
	public class UserEditBean : IDataViewSource, IDataSource<DataView>
	{		
		/// <summary>
		/// -1 marks that no user is selected, so Data returns all rows.
		/// </summary>
		private int m_UserID		=	-1;
		private DataSet m_UserData	=	null;

		public UserEditBean()
		{			
		}

		public int UserID
		{
			set
			{				
				// Only negative values throw. Zero is kept and leaves the view unfiltered.
				if( !( value > -1 )) throw new ArgumentException( "Cannot initialize UserID to zero or less" );

				m_UserID	=	value;
			}

			get {return m_UserID; }
		}
		
		public DataView Data
		{
			get
			{										
				// The DataSet is cached for the life of the instance.
				if( null == m_UserData ) FetchData();
			
				if( UserID > 0 )								
					m_UserData.Tables[0].DefaultView.RowFilter=	String.Format( "UserID = {0}", UserID );

				return m_UserData.Tables[0].DefaultView;
			}
		}

		public bool Update()
		{
			return true;
		}

		private void FetchData()
		{
			m_UserData						=	new DataSet();			
			OleDbDataAdapter adapter		=	new OleDbDataAdapter("select * from users", System.Configuration.ConfigurationSettings.AppSettings["SampleConnectionString"]);
			adapter.Fill(m_UserData);						
		}
	}
}
