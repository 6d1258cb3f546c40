/*
 * Hooks the application domain's AssemblyResolve event and answers failed loads by searching
 * assemblies already loaded, then a list of base folders. Register subscribes the handler, and
 * Unregister or Dispose removes it. The handler runs resolution rounds with looser and looser name
 * matching: an exact match first, then, only when ResolveMode is BestMatch, name plus version and
 * finally name alone. Each round compares parsed display names through the nested parser class,
 * whose equality depends on the compare mode it was built with.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Diagnostics;
using Alrivel.Menhir.Log;

namespace Alrivel.Menhir.Base
{
    public class AssemblyResolver : IDisposable
    {
        public enum ResolveKind
        {
            Equal,
            BestMatch
        };

        /// <summary>
        /// The bases are searched in the given order. An empty list limits resolution to assemblies
        /// already loaded, and the array must not be null when a round runs.
        /// </summary>
        public AssemblyResolver(params string[] resolvingBases)
        {
            ResolvingBases = resolvingBases;
        }

        ~AssemblyResolver()
        {
            // While registered, the AppDomain event holds a reference to this instance, so the
            // finalizer cannot run while the handler is still subscribed and this path has nothing
            // to remove.
            Dispose(false);
        }

        /// <summary>
        /// Defaults to Equal, the first enum member, which allows exact matches only.
        /// </summary>
        public ResolveKind ResolveMode { get; set; }

        public string[] ResolvingBases { get; set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    Unregister();
                }
                _disposed = true;
            }
        }

        public void Register()
        {
            // The lock and the flag make repeated Register calls subscribe only once, so the
            // handler does not run twice for one request. The lock object is static and shared by
            // every resolver instance.
            lock (_padlock)
            {
                if (!_registred)
                    AppDomain.CurrentDomain.AssemblyResolve += ResolveHandler;
                _registred = true;
            }
        }

        public void Unregister()
        {
            lock (_padlock)
            {
                if (_registred)
                    AppDomain.CurrentDomain.AssemblyResolve -= ResolveHandler;
                _registred = false;
            }
        }

        private Assembly ResolveHandler(object sender, ResolveEventArgs args)
        {
            // The exact round runs first in both modes, so a looser match is used only when no
            // exact candidate exists.
            Assembly assembly = ResolveRound(args.Name, AssemblyNameParser.CompareKind.Equal);
            if (assembly != null)
            {
                TraceLog.Debug($"Resolve by Equal: Query '{args.Name}' resolved '{assembly}'");
                return assembly;
            }

            if (ResolveMode == ResolveKind.BestMatch)
            {
                assembly = ResolveRound(args.Name, AssemblyNameParser.CompareKind.EqualNameVersionOnly);
                if (assembly != null)
                {
                    TraceLog.Debug($"Resolve by EqualNameVersionOnly: Query '{args.Name}' resolved '{assembly}'");
                    return assembly;
                }

                assembly = ResolveRound(args.Name, AssemblyNameParser.CompareKind.EqualNameOnly);
                if (assembly != null)
                {
                    TraceLog.Debug($"Resolve by EqualNameOnly: Query '{args.Name}' resolved '{assembly}'");
                    return assembly;
                }
            }

            // Returning null tells the runtime that this handler could not resolve the name.
            return null;
        }

        private Assembly ResolveRound(string name, AssemblyNameParser.CompareKind compareMode)
        {
            var query = new AssemblyNameParser(name, compareMode);

            // Already loaded assemblies are checked before files on disk, so a matching assembly
            // is not loaded a second time.
            foreach (var peak in AppDomain.CurrentDomain.GetAssemblies())
            {
                var parser = new AssemblyNameParser(peak.FullName, compareMode);
                if (query == parser)
                {
                    return peak;
                }
            }

            // Candidate folders are built per base, in order: the culture folder, then its
            // two-letter language folder, then the base itself. Example: culture "de-DE" and base
            // B give B\de-DE, B\de, B; for culture "de" the two-letter name equals the culture, so
            // only B\de and B are added.
            var pathes = new List<string>();
            foreach (var resolvingBase in ResolvingBases)
            {
                if (!query.IsNeutralCulture && query.Culture != null) //Without are too slow
                {
                    pathes.Add(Path.Combine(resolvingBase, query.Culture));
                    // CultureInfo throws CultureNotFoundException for an unknown culture name, and
                    // that exception escapes the handler.
                    var culture = new System.Globalization.CultureInfo(query.Culture);
                    if (query.Culture != culture.TwoLetterISOLanguageName) //Without are too slow
                        pathes.Add(Path.Combine(resolvingBase, culture.TwoLetterISOLanguageName));
                }
                pathes.Add(resolvingBase);
            }

            foreach (var path in pathes)
            {
                if (Directory.Exists(path))
                {
                    // Within each folder a .dll is tried before an .exe with the same simple name;
                    // folders missing from disk are skipped.
                    var file = Path.Combine(path, query.Name + ".dll");
                    if (File.Exists(file))
                    {
                        var assembly = Assembly.LoadFile(file);
                        // The loaded assembly's full name is checked against the query in the same
                        // compare mode; a mismatch moves on to the next candidate.
                        var parser = new AssemblyNameParser(assembly.FullName, compareMode);
                        if (query == parser)
                        {
                            return assembly;
                        }
                    }
                    file = Path.Combine(path, query.Name + ".exe");
                    if (File.Exists(file))
                    {
                        var assembly = Assembly.LoadFile(file);
                        var parser = new AssemblyNameParser(assembly.FullName, compareMode);
                        if (query == parser)
                        {
                            return assembly;
                        }
                    }
                }
            }

            return null;
        }

        [DebuggerDisplay("{FullName}")]
        private class AssemblyNameParser
        {
            public enum CompareKind
            {
                Equal,
                EqualNameOnly,
                EqualNameVersionOnly
            }

            private const int NameIndex = 0;
            private const string CultureTag = "culture";
            private const string VersionTag = "version";
            private const string PublicKeyTokenTag = "publickeytoken";
            public const string NeutralCulture = "neutral";

            public string FullName { get; private set; }
            public string Name { get; private set; }
            public string Culture { get; private set; }
            public string Version { get; private set; }
            public string PublicKeyToken { get; private set; }
            /// <summary>
            /// Case is ignored here, so "Neutral" also counts as neutral; a missing culture is not
            /// neutral.
            /// </summary>
            public bool IsNeutralCulture => Culture?.ToLower() == NeutralCulture;
            public CompareKind CompareMode { get; private set; }

            public AssemblyNameParser(string fullname, CompareKind compareMode = CompareKind.Equal)
            {
                FullName = fullname;
                CompareMode = compareMode;
                var parts = fullname.Split(',');
                Name = parts[NameIndex];
                foreach (string item in parts)
                {
                    var pair = item.Trim().Split('=');
                    if (pair.Length == 2)
                    {
                        var tag = pair[0].Trim().ToLower();
                        var content = pair[1].Trim();
                        if (tag == CultureTag) { Culture = content; }
                        if (tag == VersionTag) { Version = content; }
                        if (tag == PublicKeyTokenTag) { PublicKeyToken = content; }
                    }
                }
            }

            /// <summary>
            /// The comparison uses the left operand's CompareMode; ResolveRound builds both sides
            /// with the same mode, so the result does not depend on operand order.
            /// </summary>
            public static bool operator ==(AssemblyNameParser left, AssemblyNameParser right)
            {
                if (left is null)
                {
                    if (right is null)
                    {
                        return true;
                    }

                    return false;
                }
                return left.Equals(right);
            }

            public static bool operator !=(AssemblyNameParser left, AssemblyNameParser right)
            {
                return !(left == right);
            }

            public override bool Equals(object o)
            {
                return Equals(o as AssemblyNameParser);
            }

            public bool Equals(AssemblyNameParser o)
            {
                if (o is null)
                {
                    return false;
                }

                if (ReferenceEquals(this, o))
                {
                    return true;
                }

                if (GetType() != o.GetType())
                {
                    return false;
                }

                // EqualNameOnly ignores version, culture and token; EqualNameVersionOnly ignores
                // culture and token; any other mode compares all four fields, where two nulls
                // count as equal.
                if (CompareMode == CompareKind.EqualNameOnly)
                {
                    return Name == o.Name;
                }
                else if (CompareMode == CompareKind.EqualNameVersionOnly)
                {
                    return Name == o.Name && Version == o.Version;
                }
                else
                {
                    return Name == o.Name && Version == o.Version && Culture == o.Culture && PublicKeyToken == o.PublicKeyToken;
                }
            }

            public override int GetHashCode() =>
                HashCode.Combine(Name, Version, Culture, PublicKeyToken);
        }


        private bool _disposed = false;
        private bool _registred = false;
        private static readonly object _padlock = new object();
    }
}
