<%@ Page Language="C#" %>
<html>
<head><title>Proofs and algorithms</title></head>
<body>
	<h1>Proofs and algorithms</h1>
	<ul>
		<li><a href="customer.view">Customers</a> (<a href="customer.view?CustomerID=2">customer 2</a>)</li>
		<li><a href="user.view">Users</a> (<a href="user.view?UserID=1">user 1</a>)</li>
		<li><a href="browser.handler">Your browser</a></li>
	</ul>
</body>
</html>
