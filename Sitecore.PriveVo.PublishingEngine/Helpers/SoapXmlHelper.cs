using System.Xml;

namespace Sitecore.PriveVo.PublishingEngine.Helpers
{
  /// <summary>
  /// Builds the group messages the dashboard (DashBoardWebService.Send) schedules: a group with its
  /// sender, mail response and start, and jobs, each of which the dashboard sends to the queue its
  /// ServiceType names and a worker takes with its XmlSource.
  /// </summary>
  public static class SoapXmlHelper
  {
    /// <summary>
    /// Creates the document's group element: General (name and message counters), Userinfo, Logging
    /// (the response and its mail) and Schedule (start, and end when given), with no jobs yet.
    /// </summary>
    public static XmlElement CreateGroupNode(XmlDocument document, string groupName, string userName, string company, string start, string responseType, string address, string body, string subject, string cc, string bcc, string end, string mailType)
    {
      var group = document.CreateElement("Group");
      document.AppendChild(group);

      var general = Append(group, "General");
      Append(general, "Groupname", groupName);
      Append(general, "TotalMsgs", "0");
      Append(general, "SucceededMsgs", "0");
      Append(general, "FailedMsgs", "0");

      var userInfo = Append(group, "Userinfo");
      Append(userInfo, "Username", userName);
      Append(userInfo, "Company", company);

      var logging = Append(group, "Logging");
      Append(logging, "ResponseType", responseType);
      var email = Append(logging, "Email");
      Append(email, "Address", address);
      Append(email, "CC", cc);
      Append(email, "BCC", bcc);
      Append(email, "Subject", subject);
      Append(email, "Body", body);
      Append(email, "Type", mailType);

      var schedule = Append(group, "Schedule");
      Append(schedule, "Start", start);
      if (!string.IsNullOrEmpty(end))
      {
        Append(schedule, "End", end);
      }

      Append(group, "Jobs");
      return group;
    }

    /// <summary>
    /// Creates a job: the service queue (ServiceType), method, priority and the worker's XmlSource as
    /// params, the file and paths it works on, and the address of the service it reports to.
    /// </summary>
    public static XmlElement CreateJobNode(XmlDocument document, string groupName, string priority, string serviceType, string method, string jobName, string fileName, string relativePath, string absolutePath, string inputFormat, string outputFormat, string xmlSource, string language, string serviceUrl)
    {
      var job = document.CreateElement("Job");
      Append(job, "Groupname", groupName);
      Append(job, "ServiceInfo");
      Append(job, "JobID");
      Append(Append(job, "Service"), "ServiceUrl", serviceUrl);

      var parameters = Append(job, "Params");
      Param(parameters, "ServiceType", serviceType);
      Param(parameters, "Method", method);
      Param(parameters, "Priority", priority);
      Param(parameters, "JobName", jobName);
      Param(parameters, "FileName", fileName);
      Param(parameters, "RelativePath", relativePath);
      Param(parameters, "AbsolutePath", absolutePath);
      Param(parameters, "InputFormat", inputFormat);
      Param(parameters, "OutputFormat", outputFormat);
      Param(parameters, "Language", language);
      if (!string.IsNullOrEmpty(xmlSource))
      {
        var source = Append(parameters, "Param");
        source.SetAttribute("Type", "XmlSource");
        source.InnerXml = xmlSource;
      }

      Append(job, "Result");
      return job;
    }

    /// <summary>
    /// Adds a job to the group's jobs.
    /// </summary>
    public static void AddJobNode(XmlDocument document, XmlNode groupNode, XmlNode jobNode)
    {
      groupNode.SelectSingleNode("Jobs").AppendChild(jobNode.OwnerDocument == document ? jobNode : document.ImportNode(jobNode, true));
    }

    private static XmlElement Append(XmlNode parent, string name, string text = null)
    {
      var element = parent.OwnerDocument.CreateElement(name);
      if (text != null)
      {
        element.InnerText = text;
      }

      parent.AppendChild(element);
      return element;
    }

    // A param the dashboard reads by its Type; one with no value is left out.
    private static void Param(XmlNode parameters, string type, string value)
    {
      if (!string.IsNullOrEmpty(value))
      {
        var param = Append(parameters, "Param");
        param.SetAttribute("Type", type);
        param.SetAttribute("Value", value);
      }
    }
  }
}
