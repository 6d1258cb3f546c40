/*
 * Gathers validation error strings and merges the results of IValidationable items. Static helpers
 * validate a sequence and either return the merged issue, report whether any item has an error, or
 * throw one exception whose message joins all errors with newlines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrivel.Menhir.Collection;

namespace Alrivel.Menhir.Base
{
    [Serializable]
    public class ValidationIssue
    {
        public List<string> Errors { get; private set; } = new List<string>();

        public bool IsValid
        {
            get { return !HasErrors; }
        }

        public bool HasErrors
        {
            get { return Errors != null && Errors.Count > 0; }
        }

        public string Messages
        {
            get
            {
                return string.Join(Environment.NewLine, Errors);
            }
        }

        public void Combine(ValidationIssue issue)
        {
            // A null issue is ignored; otherwise its errors are appended in order and duplicates
            // are kept.
            if (issue == null)
                return;

            Errors.AddRange(issue.Errors);
        }

        public static ValidationIssue All(IEnumerable<IValidationable> items)
        {
            ValidationIssue totalIssue = new ValidationIssue();

            if (items != null)
            {
                foreach (IValidationable x in items)
                {
                    totalIssue.Combine(x.Validate());
                }
            }

            return totalIssue;
        }

        public static bool AnyError(IEnumerable<IValidationable> items)
        {
            if (items == null)
                return false;

            // Any stops at the first item with errors, so the items after it are not validated,
            // unlike in All.
            return items.Any(x => x.Validate().HasErrors);
        }

        public ValidationIssue AddError(string error)
        {
            Errors.Add(error);
            // Returning this lets calls chain, as in new
            // ValidationIssue().AddError("a").AddError("b").
            return this;
        }

        public void ThrowOnErrors()
        {
            if (HasErrors)
            {
                string errors = string.Join(Environment.NewLine, Errors);
                // The exception message matches Messages, with one error per line.
                throw new Exception(errors);
            }
        }

        public static void ThrowOnErrors(IEnumerable<IValidationable> items)
        {
            if (items == null)
                return;

            ValidationIssue issues = new ValidationIssue();
            // The errors are merged into one issue first and then thrown together as a single
            // exception.
            items.ForEach(x => issues.Combine(x.Validate()));
            issues.ThrowOnErrors();
        }
    }
}
