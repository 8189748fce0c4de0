// Stand-in for NVelocity, the template engine Sitecore ships (NVelocity, NVelocity.App, NVelocity.Exception):
// evaluates the references of a template against a context. A reference is $name, ${name}, or a chain of
// properties and argument-less methods ($item.Paths.FullPath, $user.Profile.FullName, $item.GetType());
// a reference the context cannot resolve stays as written, the quiet form ($!name, $!{name}) becomes empty.
// Directives (#if, #foreach, ...) are not evaluated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace NVelocity
{
  public class VelocityContext
  {
    private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

    public object Put(string key, object value)
    {
      object old;
      values.TryGetValue(key, out old);
      values[key] = value;
      return old;
    }

    public object Get(string key)
    {
      object value;
      return values.TryGetValue(key, out value) ? value : null;
    }

    public bool ContainsKey(string key)
    {
      return values.ContainsKey(key);
    }
  }
}

namespace NVelocity.App
{
  using NVelocity.Exception;

  public static class Velocity
  {
    private static readonly Regex Reference = new Regex(@"\$(!?)(\{)?([A-Za-z][\w-]*(?:\.[A-Za-z]\w*(?:\(\))?)*)(\})?");

    public static void Init()
    {
    }

    // Writes the template with its references replaced; false when a reference fails to evaluate.
    public static bool Evaluate(VelocityContext context, TextWriter writer, string logTag, string template)
    {
      var ok = true;
      var position = 0;
      foreach (Match match in Reference.Matches(template))
      {
        if (match.Groups[2].Success != match.Groups[4].Success)
        {
          if (match.Groups[2].Success)
            throw new ParseErrorException(logTag + ": unterminated reference at " + match.Index);
          continue;
        }
        writer.Write(template.Substring(position, match.Index - position));
        position = match.Index + match.Length;
        object value;
        if (TryResolve(context, match.Groups[3].Value, out value, ref ok) && value != null)
          writer.Write(value);
        else if (match.Groups[1].Value != "!")
          writer.Write(match.Value);
      }
      writer.Write(template.Substring(position));
      return ok;
    }

    private static bool TryResolve(VelocityContext context, string chain, out object value, ref bool ok)
    {
      var steps = chain.Split('.');
      value = context.Get(steps[0]);
      if (!context.ContainsKey(steps[0]))
        return false;
      for (var i = 1; i < steps.Length && value != null; i++)
      {
        var name = steps[i].TrimEnd(')', '(');
        var type = value.GetType();
        try
        {
          var property = steps[i].EndsWith("()") ? null : type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
          var method = property == null ? type.GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase, null, Type.EmptyTypes, null) : null;
          if (property == null && method == null)
            return false;
          value = property != null ? property.GetValue(value, null) : method.Invoke(value, null);
        }
        catch (TargetInvocationException)
        {
          ok = false;
          return false;
        }
      }
      return true;
    }
  }
}

namespace NVelocity.Exception
{
  public class ParseErrorException : System.Exception
  {
    public ParseErrorException(string message) : base(message)
    {
    }
  }
}
