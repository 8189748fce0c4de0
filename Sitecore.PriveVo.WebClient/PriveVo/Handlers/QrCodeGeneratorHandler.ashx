<%@ WebHandler Language="C#" Class="Sitecore.PriveVo.WebServices.Handlers.QrCodeGeneratorHandler" %>
