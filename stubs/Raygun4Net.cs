// Working replacement for the crash-report client Mindscape.Raygun4Net, which no registry here serves:
// the members RhinoWindows calls. Send posts the message as JSON, with the API key, to the service's
// entries endpoint, or to the address in the RAYGUN_ENDPOINT environment variable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using Mindscape.Raygun4Net.Messages;

namespace Mindscape.Raygun4Net
{
  public class RaygunClient
  {
    readonly string m_api_key;

    public RaygunClient(string apiKey)
    {
      m_api_key = apiKey;
    }

    public string ApplicationVersion { get; set; }

    public string User { get; set; }

    /// <summary>
    /// Read from the environment on every send; Raygun4Net takes a custom endpoint from its
    /// settings instead.
    /// </summary>
    static string Endpoint => Environment.GetEnvironmentVariable("RAYGUN_ENDPOINT") ?? "https://api.raygun.com/entries";

    public void Send(Exception exception)
    {
      RaygunMessageBuilder builder = RaygunMessageBuilder.New;
      builder.SetClientDetails();
      builder.SetEnvironmentDetails();
      builder.SetMachineName(Environment.MachineName);
      RaygunMessage message = builder.Build();
      // The stack trace is sent as one string and inner exceptions are dropped, whereas Raygun4Net
      // sends the trace as a list of frames and includes the inner error.
      message.Details.Error = new RaygunErrorMessage
      {
        ClassName = exception.GetType().FullName,
        Message = exception.Message,
        StackTrace = exception.StackTrace
      };
      Send(message);
    }

    /// <summary>
    /// The client's version and user fill what the message leaves empty.
    /// </summary>
    public void Send(RaygunMessage message)
    {
      if (message.Details.Version is null)
        message.Details.Version = ApplicationVersion;
      if (message.Details.User is null && User != null)
        message.Details.User = new RaygunIdentifierMessage(User);
      using (var web = new WebClient { Encoding = Encoding.UTF8 })
      {
        web.Headers["X-ApiKey"] = m_api_key;
        web.Headers[HttpRequestHeader.ContentType] = "application/json";
        web.UploadString(Endpoint, new JavaScriptSerializer().Serialize(message));
      }
    }
  }

  public class RaygunMessageBuilder
  {
    readonly RaygunMessage m_message = new RaygunMessage();

    public static RaygunMessageBuilder New => new RaygunMessageBuilder();

    public void SetClientDetails()
    {
      var name = typeof(RaygunClient).Assembly.GetName();
      m_message.Details.Client = new RaygunClientMessage { Name = name.Name, Version = name.Version.ToString() };
    }

    public void SetEnvironmentDetails()
    {
      m_message.Details.Environment = new RaygunEnvironmentMessage
      {
        OSVersion = Environment.OSVersion.VersionString,
        ProcessorCount = Environment.ProcessorCount,
        Locale = CultureInfo.CurrentCulture.Name
      };
    }

    public void SetUser(RaygunIdentifierMessage user) => m_message.Details.User = user;

    public void SetVersion(string version) => m_message.Details.Version = version;

    public void SetMachineName(string machineName) => m_message.Details.MachineName = machineName;

    public RaygunMessage Build() => m_message;
  }
}

namespace Mindscape.Raygun4Net.Messages
{
  public class RaygunMessage
  {
    /// <summary>
    /// Holds the round-trip text of the UTC time at which the message object was made, whereas
    /// Raygun4Net holds a DateTime.
    /// </summary>
    public string OccurredOn { get; set; } = DateTime.UtcNow.ToString("o");
    public RaygunMessageDetails Details { get; set; } = new RaygunMessageDetails();
  }

  public class RaygunMessageDetails
  {
    public string MachineName { get; set; }
    public string Version { get; set; }
    public RaygunErrorMessage Error { get; set; }
    public RaygunEnvironmentMessage Environment { get; set; }
    public RaygunClientMessage Client { get; set; }
    public RaygunIdentifierMessage User { get; set; }
    public IList<string> Tags { get; set; }
    public IDictionary UserCustomData { get; set; }
  }

  public class RaygunErrorMessage
  {
    public string ClassName { get; set; }
    public string Message { get; set; }
    public string StackTrace { get; set; }
  }

  public class RaygunEnvironmentMessage
  {
    public string OSVersion { get; set; }
    public int ProcessorCount { get; set; }
    public string Locale { get; set; }
  }

  public class RaygunClientMessage
  {
    public string Name { get; set; }
    public string Version { get; set; }
  }

  public class RaygunIdentifierMessage
  {
    public RaygunIdentifierMessage(string identifier)
    {
      Identifier = identifier;
    }

    public string Identifier { get; set; }
  }
}
