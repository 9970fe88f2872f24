<%@ WebHandler Language="C#" Class="ApprenticeTrainee.MathCaptcha" %>
