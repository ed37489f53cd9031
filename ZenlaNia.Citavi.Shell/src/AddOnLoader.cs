/*
 * Loads an add-on assembly from a file path and returns an instance of the first class found in it
 * that derives from CitaviAddOn, or null. The work has three guarded stages: loading the assembly,
 * enumerating its types, and creating an instance. Each stage has its own catch block. It appends
 * a timestamped entry to AddOnLoadErrors.log under the local application data folder and reports
 * the exception to telemetry as a warning. A failed load or type scan ends with null. A failed
 * instantiation moves on to the next candidate type.
 */
using ZenlaNia.ApplicationInsights;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace ZenlaNia.Citavi.Shell
{
    public class AddOnLoader : IAddOnLoader
    {
        /// <summary>
        /// Only one add-on is taken from each assembly: the first candidate type that constructs
        /// successfully is returned, and any further CitaviAddOn classes in the same file are not
        /// reached.
        /// </summary>
        public CitaviAddOn LoadBinary(string path)
        {
            Assembly assembly;

            try
            {
                Telemetry.TrackTrace("AddOnEngine.Scan: Trying to load assembly", SeverityLevel.Verbose, ("Description", "Trying to load assembly"), ("path", path));

                // A missing file, a bad image or a load conflict throws here and leads straight to
                // the null return below, without any type scan.
                assembly = Assembly.LoadFrom(path);

                Telemetry.TrackTrace("AddOnEngine.Scan: Assembly loaded", SeverityLevel.Verbose, ("Description", "Assembly loaded"), ("assembly", assembly));
            }
            catch (Exception ex)
            {
                // PERMANENT DIAGNOSTIC: Write to file so we can see the exception
                var logPath = System.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "ZenlaNia Software", "Citavi 7", "AddOnLoadErrors.log");
                // The folder is created first because File.AppendAllText does not create missing
                // directories.
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(logPath));
                System.IO.File.AppendAllText(logPath,
                    $"\n[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] Assembly.LoadFrom failed for {path}\n" +
                    $"Exception: {ex.GetType().FullName}: {ex.Message}\n");
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
                return null;
            }

            try
            {
                // GetTypes throws ReflectionTypeLoadException if some types cannot be resolved,
                // for example because a dependency is missing. That exception is handled by the
                // outer catch, so no type of that assembly is tried.
                foreach (Type type in assembly.GetTypes())
                {
                    // Interfaces and structs are skipped here. Abstract subclasses pass this test,
                    // fail in CreateInstance, and are logged and skipped by the inner catch.
                    if (!type.IsClass || !typeof(CitaviAddOn).IsAssignableFrom(type))
                        continue;
                    
                    CitaviAddOn addOn;

                    try
                    {
                        Telemetry.TrackTrace("AddOnEngine.Scan: Instantiating class", SeverityLevel.Verbose, ("Description", "Instatiating class"), ("type", type));
                        // Activator.CreateInstance needs a public parameterless constructor. An
                        // exception thrown by the add-on's constructor arrives wrapped in a
                        // TargetInvocationException.
                        addOn = Activator.CreateInstance(type) as CitaviAddOn;
                        Telemetry.TrackTrace("AddOnEngine.Scan: Class instantiated", SeverityLevel.Verbose, ("Description", "Class instantiated:"), ("type", type));
                    }
                    catch (Exception ex)
                    {
                        // PERMANENT DIAGNOSTIC: Write complete exception details
                        var logPath = System.IO.Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                            "ZenlaNia Software", "Citavi 7", "AddOnLoadErrors.log");
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(logPath));
                        System.IO.File.AppendAllText(logPath,
                            $"\n[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] CreateInstance failed for {type.FullName}\n" +
                            $"Exception: {ex.GetType().FullName}: {ex.Message}\n");
                        // Walks the whole InnerException chain, because the real cause of a
                        // constructor failure sits below the TargetInvocationException wrapper.
                        for (System.Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                            System.IO.File.AppendAllText(logPath,
                                $"  InnerException: {inner.GetType().FullName}: {inner.Message}\n" +
                                $"  Stack: {inner.StackTrace}\n");
                        Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
                        continue;
                    }

                    return addOn;
                }
            }
            catch (Exception ex)
            {
                // PERMANENT DIAGNOSTIC: Write assembly type scan details
                var logPath = System.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "ZenlaNia Software", "Citavi 7", "AddOnLoadErrors.log");
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(logPath));
                System.IO.File.AppendAllText(logPath,
                    $"\n[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] GetTypes() failed for {path}\n" +
                    $"Exception: {ex.GetType().FullName}: {ex.Message}\nStack: {ex.StackTrace}\n");
                // LoaderExceptions lists one entry per type that failed to load, and entries can
                // be null, hence the null-conditional access.
                if (ex is ReflectionTypeLoadException rtle)
                {
                    System.IO.File.AppendAllText(logPath, "LoaderExceptions:\n");
                    foreach (var le in rtle.LoaderExceptions)
                        System.IO.File.AppendAllText(logPath, "  - " + le?.GetType().FullName + ": " + le?.Message + "\n");
                }
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
            }

            // Reached when the assembly has no instantiable CitaviAddOn class or when the type
            // scan failed.
            return null;
        }
    }
}
