<%@ Application Codebehind="ApprenticeTrainee/Global.asax.cs" Inherits="ApprenticeTrainee.Global" Language="C#" %>
