/*
 * Finds Windows services by name in one snapshot taken with ServiceController.GetServices, then
 * enumerates, stops or starts them, or reads a service's executable path from the registry. Each
 * name is trimmed, blank ones are skipped, and names with no matching service are ignored without
 * error. TryStop and TryStart log and swallow exceptions both per service and around the whole
 * call, so a failing service does not keep the others from being handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Log;
using Microsoft.Win32;

namespace Alrivel.Menhir.Service
{
    public static class ServiceHelper
    {
        /// <summary>
        /// 60 * 1000 ms = 60 seconds, the longest TryStop and TryStart wait for each service to
        /// reach its target status.
        /// </summary>
        private const int DefaultWaitTimeout = 60 * 1000;    // [ms]

        /// <summary>
        /// An iterator: the snapshot is only taken when enumeration begins, and a name given twice
        /// yields the same service twice.
        /// </summary>
        public static IEnumerable<ServiceController> GetServices(params string[] serviceNames)
        {
            if(serviceNames != null && serviceNames.Any())
            {
                ServiceController[] allServicesBuffer = ServiceController.GetServices();
                foreach(var crudeServiceName in serviceNames)
                {
                    var cleanServiceName = crudeServiceName?.Trim();
                    if (string.IsNullOrEmpty(cleanServiceName))
                        continue;
                    var service = allServicesBuffer.FirstOrDefault(srv => StringHelper.IsSame(cleanServiceName, srv.ServiceName));
                    if (service != null)
                        yield return service;
                }
            }
        }

        public static void TryStop(params string[] serviceNames)
        {
            try
            {
                if (serviceNames != null && serviceNames.Any())
                {
                    ServiceController[] allServicesBuffer = ServiceController.GetServices();
                    foreach (string crudeServiceName in serviceNames)
                    {
                        string cleanServiceName = crudeServiceName?.Trim();
                        if (string.IsNullOrWhiteSpace(cleanServiceName))
                            continue;
                        var service = allServicesBuffer.FirstOrDefault(srv => StringHelper.IsSame(cleanServiceName, srv.ServiceName));
                        if (service != null)
                        {
                            // Refresh reloads the properties, because the snapshot's status may be
                            // stale by the time this service is reached.
                            service.Refresh();
                            // Only a stoppable, non-disabled service that is running or paused is
                            // stopped; a service in any other state is left alone.
                            if (service.CanStop && service.StartType != ServiceStartMode.Disabled && (service.Status == ServiceControllerStatus.Running || service.Status == ServiceControllerStatus.Paused))
                            {
                                try
                                {
                                    TraceLog.Verbose("Try stopping windows service '{0}'.", service.ServiceName);
                                    service.Stop();
                                    // If the status is not reached within the timeout,
                                    // WaitForStatus throws, and the exception is logged and
                                    // ignored below.
                                    service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(DefaultWaitTimeout));
                                }
                                catch (Exception ex)
                                {
                                    TraceLog.IgnoreException(ex);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Catches failures outside the per-service handling, such as taking the service
                // snapshot itself.
                TraceLog.IgnoreException(ex);
            }
        }

        public static void TryStart(params string[] serviceNames)
        {
            try
            {
                if (serviceNames != null && serviceNames.Any())
                {
                    var sc = ServiceController.GetServices();
                    foreach (var crudeServiceName in serviceNames)
                    {
                        var cleanServiceName = crudeServiceName?.Trim();
                        if (string.IsNullOrWhiteSpace(cleanServiceName))
                            continue;
                        var service = sc.FirstOrDefault(srv => StringHelper.IsSame(cleanServiceName, srv.ServiceName));
                        if (service != null)
                        {
                            service.Refresh();
                            // A service that is stopped or paused and not disabled is started;
                            // CanStop plays no part here.
                            if (service.StartType != ServiceStartMode.Disabled && (service.Status == ServiceControllerStatus.Stopped || service.Status == ServiceControllerStatus.Paused))
                            {
                                try
                                {
                                    TraceLog.Verbose("Try starting windows service '{0}'.", service.ServiceName);
                                    service.Start();
                                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(DefaultWaitTimeout));
                                }
                                catch (Exception ex)
                                {
                                    TraceLog.IgnoreException(ex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
        }

        /// <summary>
        /// Returns null for a null service, a missing service key, or an ImagePath value that is
        /// missing or not a string.
        /// </summary>
        public static string GetImagePath(ServiceController service)
        {
            if (service == null)
                return null;
            string subKeyPath = @"SYSTEM\CurrentControlSet\Services\" + service.ServiceName;
            var key = Registry.LocalMachine.OpenSubKey(subKeyPath);
            if (key == null)
                return null;
            var path = key.GetValue("ImagePath") as string;
            if (path == null)
                return null;
            // Strips spaces and quotes from both ends only, then expands environment variables,
            // e.g. a quoted %SystemRoot%\x.exe loses its quotes and gets SystemRoot replaced by
            // its value.
            path = path.Trim(' ', '"', '\'');
            return Environment.ExpandEnvironmentVariables(path);
        }
    }
}
