/*
 * Console helpers for a command-line tool. Initialize sets a white background and, when input is
 * interactive, prints a farewell on Ctrl+C. WriteHeader prints a banner with the product name and
 * version read from assembly attributes. WriteExeption prints an exception chain in the error
 * colour and then restores the caller's colour. GetOrAskParameter takes a value from the command
 * line, or prompts until a non-empty answer is typed.
 */
using Alrivel.Menhir.Base;
using System;
using System.Reflection;

namespace Alrivel.Menhir.Utils;

public static class ConsoleConfigurator
{
    public const ConsoleColor HeaderColor = ConsoleColor.DarkBlue;
    public const ConsoleColor TextColor = ConsoleColor.DarkGray;
    public const ConsoleColor ErrorColor = ConsoleColor.DarkRed;

    public static void Initialize()
    {
        // Any exception from setting up the console is swallowed, so startup continues.
        try
        {
            // When input is redirected, the background change, the Clear call and the Ctrl+C
            // handler are all skipped.
            if (!Console.IsInputRedirected)
            {
                Console.CancelKeyPress += Console_CancelKeyPress;
                Console.BackgroundColor = ConsoleColor.White;
                Console.Clear();
            }
        }
        catch { }
    }

    public static void WriteHeader()
    {
        var product = AssemblyProduct(AssemblyHelper.PeakAssembly);
        var version = AssemblyVersion(AssemblyHelper.PeakAssembly);
        WriteHeader(product, version);
    }

    public static void WriteHeader(string product, string version)
    {
        Console.ForegroundColor = HeaderColor;
        Console.Title = product;
        Console.WriteLine(@"        /\/\                          __               ");
        Console.WriteLine(@" ______(    )______   ____    _____  / /_  ___    ____ ");
        Console.WriteLine(@" \__            __/  / __ \  / ___/ / __/ / _ \  / __ \");
        Console.WriteLine(@"    \__      __/    / /_/ / / /    / /_  /  __/ / / / /");
        Console.WriteLine(@"       \_  _/       \____/ /_/     \__/  \___/ /_/ /_/ ");
        Console.WriteLine(@"---------\/----------------------------------------------");
        Console.WriteLine(String.Format("--- {0} ({1})", product, version));
        Console.WriteLine(@"---------------------------------------------------------");
        // The foreground is left at TextColor so that later output uses the text colour.
        Console.ForegroundColor = TextColor;
    }

    public static void WriteExeption(Exception ex)
    {
        WriteExeption(ex, false);
    }

    public static void WriteSubTitle(string title)
    {
        Console.WriteLine(string.Format("--- {0} ---", title));
    }

    public static void WriteExeption(Exception ex, bool stackTrace)
    {
        WriteExeption(ex, stackTrace, false);
    }

    public static void WriteExeption(Exception ex, bool stackTrace, bool innerException)
    {
        // Saved here so that the caller's colour can be restored after printing.
        ConsoleColor currentColor = Console.ForegroundColor;
        Console.ForegroundColor = ErrorColor;
        Exception current = ex;
        // The body runs at least once, and it follows InnerException only when innerException is
        // true. For example, an exception that wraps one inner exception prints two blocks when
        // innerException is true and one block otherwise.
        do
        {
            Console.WriteLine();
            WriteSubTitle("Exception");
            Console.WriteLine(current.Message);

            if (stackTrace)
            {
                WriteSubTitle("Stack");
                Console.WriteLine(current.StackTrace);
            }

            // A ContentException adds a Content section, but only when its RootExceptionContent is
            // non-empty.
            if (current is ContentException)
            {
                ContentException contentException = (ContentException)current;
                if (!string.IsNullOrEmpty(contentException.RootExceptionContent))
                {
                    WriteSubTitle("Content");
                    Console.WriteLine(contentException.RootExceptionContent);
                }
            }

            current = current.InnerException;
        }
        while (innerException && current != null);

        Console.ForegroundColor = currentColor;
    }

    public static string AssemblyVersion(Assembly assembly)
    {
        if (assembly == null)
            assembly = AssemblyHelper.PeakAssembly;

        Version version = assembly.GetName().Version;
        return version.ToString();
    }

    public static string AssemblyProduct(Assembly assembly)
    {
        if (assembly == null)
            assembly = AssemblyHelper.PeakAssembly;

        object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
        // Without an AssemblyProductAttribute the method returns an empty string; otherwise only
        // the first attribute is read.
        if (attributes.Length == 0)
            return String.Empty;

        return ((AssemblyProductAttribute)attributes[0]).Product;
    }

    public static string AssemblyCompany(Assembly assembly)
    {
        if (assembly == null)
            assembly = AssemblyHelper.PeakAssembly;

        object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
        if (attributes.Length == 0)
            return string.Empty;

        return ((AssemblyCompanyAttribute)attributes[0]).Company;
    }

    public static string GetOrAskParameter(string paramName, string displayParamName, CommandLineParameter cmdLine)
    {
        return GetOrAskParameter<string>(paramName, displayParamName, cmdLine);
    }

    public static T GetOrAskParameter<T>(string paramName, string displayParamName, CommandLineParameter cmdLine)
    {
        string answer = null;
        // A value given on the command line takes priority, and no prompt is shown.
        if (cmdLine.HasFlagValue(paramName))
        {
            answer = cmdLine.GetFlagValue(paramName, false, false);
        }
        else
        {
            // The cursor is shown while the user types, and its previous visibility is restored
            // afterward.
            bool cursorVisible = Console.CursorVisible;
            Console.CursorVisible = true;
            do
            {
                Console.Write(String.Format("{0}: ", displayParamName));
                // Input made only of whitespace trims to empty and triggers the prompt again.
                answer = Console.ReadLine().Trim();
            }
            while (string.IsNullOrEmpty(answer));
            Console.CursorVisible = cursorVisible;
        }
        // Convert.ChangeType parses the text with the current culture, so "42" becomes 42 for int;
        // text that cannot be parsed throws.
        return (T)Convert.ChangeType(answer, typeof(T));
    }

    /// <summary>
    /// The handler only writes the subtitle and leaves Cancel unset, so the process still
    /// terminates.
    /// </summary>
    private static void Console_CancelKeyPress(object sender, ConsoleCancelEventArgs e)
    {
        WriteSubTitle("Bye");
    }
}
