<%@ Import Namespace="System.Web.Http" %>
<script runat="server">
void Application_Start()
{
    GlobalConfiguration.Configure(c => c.MapHttpAttributeRoutes());
}
</script>
