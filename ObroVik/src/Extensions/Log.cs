using System;
using System.Diagnostics;

namespace ObroVik.Extensions
{
  /// <summary>
  /// Writes the form's trace through System.Diagnostics.Trace, indented by the open LogIndent
  /// and LogEvent scopes.
  /// </summary>
  internal static class Log
  {
    private static int fIndent;

    internal static void AddMessage(string message)
    {
      Write(message);
    }

    internal static void AddWarning(string message)
    {
      Write("Warning: " + message);
    }

    internal static void AddException(string message, string source)
    {
      Write("Exception in " + source + ": " + message);
    }

    internal static void Indent()
    {
      fIndent++;
    }

    internal static void Unindent()
    {
      if (fIndent > 0)
        fIndent--;
    }

    private static void Write(string text)
    {
      Trace.WriteLine(new string(' ', 2 * fIndent) + text);
    }
  }

  /// <summary>
  /// Logs a title and indents the lines logged until it is disposed.
  /// </summary>
  internal class LogIndent : IDisposable
  {
    internal LogIndent(string title)
    {
      Log.AddMessage(title);
      Log.Indent();
    }

    public void Dispose()
    {
      Log.Unindent();
    }
  }

  /// <summary>
  /// The scope of one public call such as Show; logged like LogIndent.
  /// </summary>
  internal class LogEvent : LogIndent
  {
    internal LogEvent(string title) : base(title)
    {
    }
  }
}
