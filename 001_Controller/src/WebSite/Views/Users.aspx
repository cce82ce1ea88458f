<%@ Page Language="C#" %>
<%@ Implements Interface="Controller.View.ISimpleView" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Controller.DataSources" %>
<script runat="server">
	private object m_Data = null;

	public object Data
	{
		get { return m_Data; }
		set { m_Data = value; }
	}

	protected void Page_Load( object sender, EventArgs e )
	{
		Grid.DataSource = ((IDataSource<DataView>)Data).Data;
		Grid.DataBind();
	}
</script>
<html>
<head><title>Users</title></head>
<body>
	<h1>Users</h1>
	<form runat="server">
		<asp:GridView ID="Grid" runat="server" />
	</form>
</body>
</html>
