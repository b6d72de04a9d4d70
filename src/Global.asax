<%@ Application Codebehind="Global.asax.cs" Inherits="EadTermProject.MvcApplication" Language="C#" %>
