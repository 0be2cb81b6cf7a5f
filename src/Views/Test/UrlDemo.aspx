<%@ Page Language="C#" MasterPageFile="~/Views/Shared/BootstrapSite.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<h2>地址示例</h2>
<ul>
    <li><a href="/Test/GetArea">当前请求的地址</a></li>
    <li><a href="/Test/CreatePortal">生成打印元素的INSERT脚本</a></li>
    <li><a href="/Test/subPortal?openID=demo">关注用户的重复请求</a></li>
</ul>
</asp:Content>
