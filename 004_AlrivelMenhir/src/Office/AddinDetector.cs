/*
 * Diagnoses how a COM add-in, identified by its ProgId, is registered for Office. Detect fills
 * seven RegistryComCluster objects with RegistryComAssessment entries: one for the detected Office
 * platform, and one for each registry hive and view. Inform then writes them as a text report.
 * Each assessment records a name, the registry path or value probed, whether it was found and an
 * optional note. Registry access goes through small delegates bound to one hive and view, so the
 * same fill methods serve the 32-bit and 64-bit views. Detect must run before Inform, because the
 * clusters are only created by Reset inside Detect.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Microsoft.Win32;

 using Alrivel.Menhir.Env;

namespace Alrivel.Menhir.Office
{
    public class AddinDetector
    {
        private const string ClsidSubPath = @"CLSID";
        /// <summary>
        /// Appended to a CLSID\{class id} path; the existence of this subkey is reported as the
        /// Managed-Code-Category assessment, with the GUID used as written.
        /// </summary>
        private const string ManagedCodeCategorySubPath = @"Implemented Categories\{62C8FE65-4EBB-45e7-B440-6E39B2CDBF29}";
        private const string InprocServerSubPath = @"InprocServer32";

        /// <summary>
        /// Only gates the per-application checks: if this key is missing in a hive and view, no
        /// Word, Excel, PowerPoint or Outlook assessment is created there.
        /// </summary>
        private const string OfficeSubPath = @"SOFTWARE\Microsoft\Office";

        /// <summary>
        /// Each application path ends in a backslash so that appending ProgId gives the add-in key,
        /// e.g. "My.Addin" yields SOFTWARE\Microsoft\Office\Word\Addins\My.Addin.
        /// </summary>
        private const string WordSubPath = @"SOFTWARE\Microsoft\Office\Word\Addins\";
        private const string ExcelSubPath = @"SOFTWARE\Microsoft\Office\Excel\Addins\";
        private const string PowerPointSubPath = @"SOFTWARE\Microsoft\Office\PowerPoint\Addins\";
        private const string OutlookSubPath = @"SOFTWARE\Microsoft\Office\Outlook\Addins\";

        /// <summary>
        /// Recreated by Reset on every Detect; these are null until the first Detect, so calling
        /// Inform before it throws a NullReferenceException on entry.Title.
        /// </summary>
        private RegistryComCluster _officeEntry;
        private RegistryComCluster _classRootCluster32;
        private RegistryComCluster _classRootCluster64;
        private RegistryComCluster _localMachineCluster32;
        private RegistryComCluster _localMachineCluster64;
        private RegistryComCluster _currentUserCluster32;
        private RegistryComCluster _currentUserCluster64;

        /// <summary>
        /// Used both as a subkey name under HKEY_CLASSES_ROOT and as the last segment of each
        /// Office add-in path.
        /// </summary>
        public string ProgId { get; private set; }

        public AddinDetector(string progId)
        {
            ProgId = progId;
        }

        #region Detect

        /// <summary>
        /// Checks the Office platform, the COM class entries in HKEY_CLASSES_ROOT and the Office
        /// add-in entries in HKEY_LOCAL_MACHINE and HKEY_CURRENT_USER, each in the 32-bit and the
        /// 64-bit view; Inform then reports them.
        /// </summary>
        public void Detect()
        {
            // Fresh clusters each time, so repeated Detect calls do not append to earlier results.
            Reset();
            FillOfficeEntry(_officeEntry);
            // Each reader pair is bound to one hive and view; on a 32-bit OS asking for Registry64
            // opens the 32-bit view, so both clusters of a hive then report the same keys.
            FillComAssesements(_classRootCluster32, GetKeyReader(RegistryHive.ClassesRoot, RegistryView.Registry32), GetValueReader(RegistryHive.ClassesRoot, RegistryView.Registry32));
            FillComAssesements(_classRootCluster64, GetKeyReader(RegistryHive.ClassesRoot, RegistryView.Registry64), GetValueReader(RegistryHive.ClassesRoot, RegistryView.Registry64));
            FillOfficeAssesements(_localMachineCluster32, GetKeyReader(RegistryHive.LocalMachine, RegistryView.Registry32), GetValueReader(RegistryHive.LocalMachine, RegistryView.Registry32));
            FillOfficeAssesements(_localMachineCluster64, GetKeyReader(RegistryHive.LocalMachine, RegistryView.Registry64), GetValueReader(RegistryHive.LocalMachine, RegistryView.Registry64));
            FillOfficeAssesements(_currentUserCluster32, GetKeyReader(RegistryHive.CurrentUser, RegistryView.Registry32), GetValueReader(RegistryHive.CurrentUser, RegistryView.Registry32));
            FillOfficeAssesements(_currentUserCluster64, GetKeyReader(RegistryHive.CurrentUser, RegistryView.Registry64), GetValueReader(RegistryHive.CurrentUser, RegistryView.Registry64));
        }

        /// <summary>
        /// Reads a key as its "name = value" entries; null when the key is missing.
        /// </summary>
        private static Func<string, List<string>> GetKeyReader(RegistryHive hive, RegistryView view)
        {
            // Each call reopens the base key and subkey and disposes both before returning, so no
            // handle outlives the lookup. A key that exists but holds no values still yields an
            // empty, non-null list and so counts as found.
            return subPath =>
            {
                using (var root = RegistryKey.OpenBaseKey(hive, view))
                using (var key = root.OpenSubKey(subPath))
                {
                    if (key == null)
                        return null;
                    var entries = new List<string>();
                    foreach (var name in key.GetValueNames())
                        entries.Add(string.Format("{0} = {1}", name, key.GetValue(name)));
                    return entries;
                }
            };
        }

        /// <summary>
        /// Reads a value of a key (null name: the default value); null when missing.
        /// </summary>
        private static Func<string, string, object> GetValueReader(RegistryHive hive, RegistryView view)
        {
            // Returns null both for a missing key and for a missing value, so callers cannot tell
            // these two cases apart.
            return (subPath, name) =>
            {
                using (var root = RegistryKey.OpenBaseKey(hive, view))
                using (var key = root.OpenSubKey(subPath))
                    return key?.GetValue(name);
            };
        }

        private void Reset()
        {
            _officeEntry = new RegistryComCluster("Office");
            _classRootCluster32 = new RegistryComCluster("HKEY_CLASSES_ROOT - 32bit");
            _classRootCluster64 = new RegistryComCluster("HKEY_CLASSES_ROOT - 64bit");
            _localMachineCluster32 = new RegistryComCluster("HKEY_LOCAL_MACHINE - 32bit");
            _localMachineCluster64 = new RegistryComCluster("HKEY_LOCAL_MACHINE - 64bit");
            _currentUserCluster32 = new RegistryComCluster("HKEY_CURRENT_USER - 32bit");
            _currentUserCluster64 = new RegistryComCluster("HKEY_CURRENT_USER - 64bit");
        }

        /// <summary>
        /// The platform's enum name is stored as the value; Success is false for PlatformKind.None
        /// and PlatformKind.Any and true for any other detected platform.
        /// </summary>
        private void FillOfficeEntry(RegistryComCluster officeEntry)
        {
            var od = new OfficeDetector();
            PlatformKind platform = od.Detect();
            var pa = officeEntry.CreateAssessment("Platform");
            pa.Value = platform.ToString();
            pa.Success = platform != PlatformKind.None && platform != PlatformKind.Any;
        }

        /// <summary>
        /// True when the ProgId key was found in either the 32-bit or the 64-bit classes-root view;
        /// before Detect the clusters are null and this throws.
        /// </summary>
        private bool ProgIdAvailable
        {
            get
            {
                return _classRootCluster32.IsAssessmentSucceeded("ProgId") || _classRootCluster64.IsAssessmentSucceeded("ProgId");
            }
        }

        /// <summary>
        /// Follows the COM registration as a chain, creating each step only when the previous one
        /// succeeded, so a cluster's last assessment is its first failure, or Inproc-Server when
        /// everything was found. Example: My.Addin, then My.Addin\CLSID, then its default value
        /// {id}, then CLSID\{id}, then both CLSID\{id}\Implemented Categories\... and
        /// CLSID\{id}\InprocServer32.
        /// </summary>
        private void FillComAssesements(RegistryComCluster entry, Func<string, List<string>> getClassRegKey, Func<string, string, object> getClassRegValue)
        {
            var pa = entry.CreateAssessment("ProgId");
            pa.Value = this.ProgId;
            pa.Success = getClassRegKey(pa.Value) != null;
            if (pa.Success)
            {
                var pca = entry.CreateAssessment("ProgId Clsid");
                pca.Value = this.ProgId + "\\" + ClsidSubPath;
                pca.Success = getClassRegKey(pca.Value) != null;
                if (pca.Success)
                {
                    var pcga = entry.CreateAssessment("ProgId Clsid Gui");
                    // A null name reads the key's default value; if that value is absent or not a
                    // string, the cast yields null and this step fails.
                    pcga.Value = getClassRegValue(pca.Value, null) as string;
                    pcga.Success = pcga.Value != null;
                    if (pcga.Success)
                    {
                        var ga = entry.CreateAssessment("ClassGui-COM");
                        ga.Value = "CLSID\\" + pcga.Value;
                        ga.Success = getClassRegKey(ga.Value) != null;
                        if (ga.Success)
                        {
                            var mca = entry.CreateAssessment("Managed-Code-Category");
                            mca.Value = ga.Value + "\\" + ManagedCodeCategorySubPath;
                            mca.Success = getClassRegKey(mca.Value) != null;

                            // Checked whatever the category result was; on success the note lists
                            // every value of InprocServer32 as "name = value", joined by " | ".
                            var ig = entry.CreateAssessment("Inproc-Server");
                            ig.Value = ga.Value + "\\" + InprocServerSubPath;
                            var ib = getClassRegKey(ig.Value);
                            ig.Success = ib != null;
                            if (ig.Success)
                                ig.Comment = string.Join(" | ", ib.ToArray());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The four application checks do not depend on each other: all four are created whenever
        /// the Office key exists, and each succeeds or fails on its own.
        /// </summary>
        private void FillOfficeAssesements(RegistryComCluster entry, Func<string, List<string>> getClassRegKey, Func<string, string, object> getClassRegValue)
        {
            var oa = entry.CreateAssessment("Office");
            oa.Value = OfficeSubPath;
            oa.Success = getClassRegKey(oa.Value) != null;
            if (oa.Success)
            {
                var wa = entry.CreateAssessment("Word");
                wa.Value = WordSubPath + ProgId;
                wa.Success = getClassRegKey(wa.Value) != null;
                if (wa.Success)
                {
                    // When LoadBehavior is missing, the null-conditional yields null and the note
                    // reads just "LoadBehavior = ".
                    wa.Comment = "LoadBehavior = " + getClassRegValue(wa.Value, "LoadBehavior")?.ToString();
                }

                var ea = entry.CreateAssessment("Excel");
                ea.Value = ExcelSubPath + ProgId;
                ea.Success = getClassRegKey(ea.Value) != null;
                if (ea.Success)
                {
                    ea.Comment = "LoadBehavior = " + getClassRegValue(ea.Value, "LoadBehavior")?.ToString();
                }

                var pa = entry.CreateAssessment("PowerPoint");
                pa.Value = PowerPointSubPath + ProgId;
                pa.Success = getClassRegKey(pa.Value) != null;
                if (pa.Success)
                {
                    pa.Comment = "LoadBehavior = " + getClassRegValue(pa.Value, "LoadBehavior")?.ToString();
                }

                var oa1 = entry.CreateAssessment("Outlook");
                oa1.Value = OutlookSubPath + ProgId;
                oa1.Success = getClassRegKey(oa1.Value) != null;
                if (oa1.Success)
                {
                    oa1.Comment = "LoadBehavior = " + getClassRegValue(oa1.Value, "LoadBehavior")?.ToString();
                }
            }
        }

        #endregion

        #region Inform

        public void Inform(StringBuilder log)
        {
            // Reports all 32-bit clusters first and then the 64-bit ones, unlike the order in
            // which Detect fills them.
            InformComRegisterEntry(log, this._officeEntry);
            InformComRegisterEntry(log, this._classRootCluster32);
            InformComRegisterEntry(log, this._localMachineCluster32);
            InformComRegisterEntry(log, this._currentUserCluster32);
            InformComRegisterEntry(log, this._classRootCluster64);
            InformComRegisterEntry(log, this._localMachineCluster64);
            InformComRegisterEntry(log, this._currentUserCluster64);
        }

        /// <summary>
        /// Each assessment becomes a "Name : Success" or "Name : Failed" line, followed by the
        /// probed value indented below it, an optional "Note:" line and a blank separator; e.g.
        /// "ProgId : Failed" followed by "   My.Addin".
        /// </summary>
        private void InformComRegisterEntry(StringBuilder log, RegistryComCluster entry)
        {
            log.AppendLine("-----------------------");
            log.AppendLine(entry.Title);
            log.AppendLine();
            foreach (var assessment in entry.Assessments)
            {
                log.AppendFormat("{0} : {1}", assessment.Name, assessment.Success ? "Success" : "Failed");
                log.AppendLine();
                log.AppendFormat("   {0}", assessment.Value);
                log.AppendLine();
                if (assessment.Comment != null)
                {
                    log.AppendFormat("   Note: {0}", assessment.Comment);
                    log.AppendLine();
                }
                log.AppendLine();
            }
        }

        #endregion
    }

    /// <summary>
    /// One probe result: Name is fixed at creation, while Value, Success and Comment are set
    /// afterwards by the fill methods. Comment stays null unless a note applies, and then Inform
    /// prints no Note line.
    /// </summary>
    public class RegistryComAssessment
    {
        public RegistryComAssessment(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public string Value { get; set; }

        public bool Success { get; set; }

        public string Comment { get; set; }
    }

    /// <summary>
    /// A titled list of assessments whose insertion order is also the order in which Inform reports
    /// them.
    /// </summary>
    public class RegistryComCluster
    {
        public RegistryComCluster(string title)
        {
            Title = title;
            Assessments = new List<RegistryComAssessment>();
        }

        public string Title { get; private set; }

        public List<RegistryComAssessment> Assessments { get; private set; }

        /// <summary>
        /// Matches names case-insensitively and lets the first match decide; a name that was never
        /// created, e.g. a step skipped after an earlier failure, returns false.
        /// </summary>
        public bool IsAssessmentSucceeded(string name)
        {
            foreach (var assessment in Assessments)
            {
                if (string.Equals(name, assessment.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return assessment.Success;
                }
            }
            return false;
        }

        /// <summary>
        /// Always appends, even when the name already exists, and returns the new instance for the
        /// caller to fill in.
        /// </summary>
        public RegistryComAssessment CreateAssessment(string name)
        {
            var ra = new RegistryComAssessment(name);
            Assessments.Add(ra);
            return ra;
        }
    }
}
