<%@ Control Language="C#" Inherits="MIDENIA.App.BMC.UI.DynamicData.FieldTemplates.SalesRankView_EditField" %>
<%@ Register TagPrefix="dd" Namespace="System.Web.DynamicData" Assembly="System.Web.DynamicData, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35" %>
<asp:TextBox ID="TextBox1" runat="server" Text='<%# FieldValueEditString %>' />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" Display="Dynamic" Enabled="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="TextBox1" Display="Dynamic" Enabled="false" />
<dd:DynamicValidator ID="DynamicValidator1" runat="server" ControlToValidate="TextBox1" Display="Dynamic" />
