// Stand-in for IIS: serves an ASP.NET site folder (pages, .svc, .ashx) on a loopback address under Mono,
// handing each request of an HttpListener to the ASP.NET runtime of the site's application domain.
// Usage: mono WebHost.exe <site folder> <http://127.0.0.1:port/>   (WebHost.exe must sit in the site's bin/)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace WebHost
{
  public static class Program
  {
    public static int Main(string[] args)
    {
      if (args.Length != 2)
      {
        Console.Error.WriteLine("Usage: mono WebHost.exe <site folder> <http://127.0.0.1:port/>");
        return 1;
      }
      var siteFolder = Path.GetFullPath(args[0]);
      var prefix = args[1].EndsWith("/") ? args[1] : args[1] + "/";
      // The site's relative file settings name folders inside the site.
      Environment.CurrentDirectory = siteFolder;
      var host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", siteFolder);
      var listener = new HttpListener();
      listener.Prefixes.Add(prefix);
      listener.Start();
      Console.WriteLine("Serving {0} at {1}", siteFolder, prefix);
      while (true)
      {
        var context = listener.GetContext();
        ThreadPool.QueueUserWorkItem(_ => Serve(host, context));
      }
    }

    private static void Serve(Host host, HttpListenerContext context)
    {
      var request = context.Request;
      var response = context.Response;
      try
      {
        byte[] body;
        // The whole request body is read into memory before ASP.NET sees the request. IIS can pass
        // a large body on as it arrives.
        using (var buffer = new MemoryStream())
        {
          request.InputStream.CopyTo(buffer);
          body = buffer.ToArray();
        }
        var answer = host.Process(new RequestData
        {
          Verb = request.HttpMethod,
          RawUrl = request.RawUrl,
          Headers = request.Headers.AllKeys.Select(k => new[] { k, request.Headers[k] }).ToArray(),
          Body = body,
          RemoteAddress = request.RemoteEndPoint.Address.ToString(),
          RemotePort = request.RemoteEndPoint.Port,
          LocalAddress = request.LocalEndPoint.Address.ToString(),
          LocalPort = request.LocalEndPoint.Port
        });
        response.StatusCode = answer.Status;
        response.StatusDescription = answer.StatusDescription ?? HttpWorkerRequest.GetStatusDescription(answer.Status);
        foreach (var header in answer.Headers)
        {
          if (header[0] == "Content-Type")
            response.ContentType = header[1];
          else if (header[0] != "Content-Length" && header[0] != "Transfer-Encoding" && header[0] != "Connection" && header[0] != "Keep-Alive")
            response.Headers.Add(header[0], header[1]);
        }
        response.ContentLength64 = answer.Body.Length;
        response.OutputStream.Write(answer.Body, 0, answer.Body.Length);
      }
      catch (Exception e)
      {
        Console.Error.WriteLine(e);
        response.StatusCode = 500;
      }
      finally
      {
        response.Close();
      }
    }
  }

  [Serializable]
  public class RequestData
  {
    public string Verb;
    public string RawUrl;
    public string[][] Headers;
    public byte[] Body;
    public string RemoteAddress;
    public int RemotePort;
    public string LocalAddress;
    public int LocalPort;
  }

  [Serializable]
  public class ResponseData
  {
    public int Status = 200;
    public string StatusDescription;
    public List<string[]> Headers = new List<string[]>();
    public byte[] Body;
  }

  // Lives in the site's application domain and runs the requests there.
  public class Host : MarshalByRefObject
  {
    public override object InitializeLifetimeService()
    {
      return null;
    }

    public ResponseData Process(RequestData request)
    {
      var worker = new WorkerRequest(request);
      HttpRuntime.ProcessRequest(worker);
      worker.Done.WaitOne();
      worker.Response.Body = worker.Output.ToArray();
      return worker.Response;
    }
  }

  // Passes verb, URL, headers (SOAPAction among the unknown ones) and body to ASP.NET, and collects
  // status, headers and body.
  internal class WorkerRequest : SimpleWorkerRequest
  {
    private readonly RequestData request;
    private readonly string path;
    private readonly string query;

    public WorkerRequest(RequestData request) : this(request, request.RawUrl.Split(new[] { '?' }, 2))
    {
    }

    private WorkerRequest(RequestData request, string[] url) : base(url[0].TrimStart('/'), url.Length > 1 ? url[1] : string.Empty, TextWriter.Null)
    {
      this.request = request;
      path = HttpUtility.UrlDecode(url[0]);
      query = url.Length > 1 ? url[1] : string.Empty;
    }

    public readonly ManualResetEvent Done = new ManualResetEvent(false);
    public readonly MemoryStream Output = new MemoryStream();
    public readonly ResponseData Response = new ResponseData();

    public override string GetHttpVerbName() { return request.Verb; }
    /// <summary>
    /// HTTP/1.1 is reported whatever version the client used, where IIS reports the request's own
    /// version.
    /// </summary>
    public override string GetHttpVersion() { return "HTTP/1.1"; }
    public override string GetRawUrl() { return request.RawUrl; }
    public override string GetUriPath() { return path; }
    public override string GetFilePath() { return path.Substring(0, path.Length - GetPathInfo().Length); }
    public override string GetFilePathTranslated() { return MapPath(GetFilePath()); }

    // What follows the first step that names a file: "/Services/PrintService.svc/mex" gives "/mex".
    public override string GetPathInfo()
    {
      var file = path.IndexOf('.');
      var next = file < 0 ? -1 : path.IndexOf('/', file);
      return next < 0 ? string.Empty : path.Substring(next);
    }

    public override string GetQueryString() { return query; }
    public override byte[] GetQueryStringRawBytes() { return System.Text.Encoding.ASCII.GetBytes(query); }
    public override string GetRemoteAddress() { return request.RemoteAddress; }
    public override int GetRemotePort() { return request.RemotePort; }
    public override string GetLocalAddress() { return request.LocalAddress; }
    public override int GetLocalPort() { return request.LocalPort; }

    public override string GetKnownRequestHeader(int index)
    {
      return Header(GetKnownRequestHeaderName(index));
    }

    public override string GetUnknownRequestHeader(string name)
    {
      return Header(name);
    }

    public override string[][] GetUnknownRequestHeaders()
    {
      return request.Headers.Where(h => GetKnownRequestHeaderIndex(h[0]) < 0).ToArray();
    }

    public override byte[] GetPreloadedEntityBody() { return request.Body; }
    public override int GetPreloadedEntityBodyLength() { return request.Body.Length; }
    public override int GetTotalEntityBodyLength() { return request.Body.Length; }
    public override bool IsEntireEntityBodyIsPreloaded() { return true; }
    public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

    public override void SendStatus(int statusCode, string statusDescription)
    {
      Response.Status = statusCode;
      Response.StatusDescription = statusDescription;
    }

    public override void SendKnownResponseHeader(int index, string value)
    {
      Response.Headers.Add(new[] { GetKnownResponseHeaderName(index), value });
    }

    public override void SendUnknownResponseHeader(string name, string value)
    {
      Response.Headers.Add(new[] { name, value });
    }

    public override void SendResponseFromMemory(byte[] data, int length)
    {
      Output.Write(data, 0, length);
    }

    public override void SendResponseFromFile(string filename, long offset, long length)
    {
      using (var file = File.OpenRead(filename))
      {
        file.Seek(offset, SeekOrigin.Begin);
        var buffer = new byte[length < 0 ? file.Length - offset : length];
        var read = file.Read(buffer, 0, buffer.Length);
        Output.Write(buffer, 0, read);
      }
    }

    public override void SendResponseFromFile(IntPtr handle, long offset, long length)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Nothing reaches the client before the request ends. The output gathers in memory and goes
    /// out whole once EndOfRequest releases Host.Process, whereas IIS sends flushed output at once.
    /// </summary>
    public override void FlushResponse(bool finalFlush)
    {
    }

    public override void EndOfRequest()
    {
      Done.Set();
    }

    private string Header(string name)
    {
      var header = request.Headers.FirstOrDefault(h => string.Equals(h[0], name, StringComparison.OrdinalIgnoreCase));
      return header != null ? header[1] : null;
    }
  }
}
