<%@ Application Inherits="MedDeliver.MvcApplication" Language="C#" %>
