/*
 * Formats an exception and its chain of inner exceptions as text. BuildMessage writes the message,
 * type and any Data entries for each level of the chain, then one stack trace. BuildMessageLines
 * writes only the messages. Both are extension methods and return an empty string for a null
 * exception.
 */
using System;
using System.Collections;
using System.Text;

namespace Alrivel.Menhir.Base
{
    public static class ExceptionHelper
    {
        public static string BuildMessage(this Exception exception)
        {
            StringBuilder builder = new StringBuilder();

            if (exception != null)
            {
                // Walks from the given exception through each InnerException until null, outermost
                // first, so a chain of three exceptions gives three blocks.
                for (Exception current = exception; current != null; current = current.InnerException)
                {

                    builder.AppendLine("--- Message ---");
                    builder.AppendLine(current.Message);

                    builder.AppendLine();
                    builder.AppendLine("--- Type ---");
                    builder.AppendLine((current.GetType()).FullName);

                    // The Data heading appears only when the exception carries entries, and each
                    // entry becomes one "key : value" line.
                    if (current.Data.Count != 0)
                    {
                        builder.AppendLine("--- Data ---");
                        IDictionaryEnumerator enumerator = current.Data.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            builder.AppendLine($"{enumerator.Key} : {enumerator.Value}");
                        }
                    }

                    builder.AppendLine();
                }

                // Only the outermost exception's stack trace is written, after all the per-level
                // blocks.
                builder.AppendLine("--- StackTrace ---");
                builder.AppendLine(exception.StackTrace);
            }

            return builder.ToString();
        }

        public static string BuildMessageLines(this Exception exception)
        {
            StringBuilder builder = new StringBuilder();

            if (exception != null)
            {
                for (Exception current = exception; current != null; current = current.InnerException)
                {
                    builder.AppendLine(current.Message);
                    builder.AppendLine();
                }
            }

            // Trim drops the blank line left after the last message, so two messages come back as
            // the first, a blank line and the second, with no trailing newline.
            return builder.ToString().Trim();
        }
    }
}
