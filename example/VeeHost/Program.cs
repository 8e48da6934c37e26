// The host's part: starts the VEE stand-in, activates each add-in class of an assembly in its own
// AppDomain and runs it as VEE does, then prints what was written to VEE's output window.
using System;
using System.AddIn.Contract;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Agilent.Vee.AddInSideAdapter;
using Agilent.Vee.Contract;
using Vee;

namespace VeeHost
{
    public static class Program
    {
        /// <summary>
        /// Returns 2 when no arguments are given. Returns 1 when the file is missing or when
        /// loading or running throws. Returns 0 after printing every output pane.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: VeeHost.exe <add-in.dll> [name=value ...]");
                return 2;
            }
            string path = Path.GetFullPath(args[0]);
            if (!File.Exists(path))
            {
                Console.Error.WriteLine("cannot run " + path + ": no such file.");
                return 1;
            }
            // Each argument after the path is split at its first '=' only, so a value may contain
            // '=', and a bare name maps to an empty string. GroupBy with Last keeps the last value
            // of a repeated name, so ToDictionary never meets a duplicate key: x=1 x=2 y gives
            // x="2" and y="".
            Dictionary<string, string> inputs = args.Skip(1).Select(a => a.Split(new[] { '=' }, 2))
                .GroupBy(p => p[0]).Select(g => g.Last()).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
            VeeApplication vee = new VeeApplication();
            List<AppDomain> domains = new List<AppDomain>();
            try
            {
                AppDomain domain;
                // A throwaway domain serves only to list the add-in types and is unloaded before
                // any add-in is activated.
                string[] types = AddInLoader.CreateInNewDomain("VeeHost", out domain).GetAddInTypes(path);
                AppDomain.Unload(domain);
                if (types.Length == 0)
                {
                    Console.Error.WriteLine(path + " has no public class that implements IVeeExtensibility or IExtensibleVeeObject.");
                    return 1;
                }
                // Each type is activated in a new domain of its own. ToList forces all activations
                // here, and each domain is recorded so the finally block can unload it.
                List<IContract> addIns = types.Select(type =>
                {
                    IContract addIn = AddInLoader.CreateInNewDomain(type, out domain).Activate(path, type);
                    domains.Add(domain);
                    return addIn;
                }).ToList();
                Run(vee, addIns, inputs);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("cannot run " + path + ": " + e.Message);
                return 1;
            }
            finally
            {
                // Unloads every recorded activation domain, whether Run finished or threw.
                domains.ForEach(AppDomain.Unload);
            }
            // Pane text is read from the application object after the add-in domains are gone. The
            // cast requires vee.OutputWindow to be an OutputWindow.
            foreach (OutputWindowPane pane in ((OutputWindow)vee.OutputWindow).Panes)
            {
                Console.WriteLine("[" + pane.Name + "]");
                Console.Write(pane.Text);
            }
            return 0;
        }

        /// <summary>
        /// Order matters. Every extension is connected and started before any extensible object
        /// runs, and extensions are shut down only after the last object is detached.
        /// </summary>
        private static void Run(VeeApplication vee, List<IContract> addIns, Dictionary<string, string> inputs)
        {
            // Materialised because the extensions are walked twice.
            List<IVeeExtensibilityContract> extensions = addIns.OfType<IVeeExtensibilityContract>().ToList();
            foreach (IVeeExtensibilityContract extension in extensions)
            {
                // The extension contract itself is passed as the second argument.
                extension.OnConnection(new IApplicationViewToContractAddInAdapter(vee), extension);
                extension.OnStartupComplete();
            }
            foreach (IExtensibleVeeObjectContract veeObject in addIns.OfType<IExtensibleVeeObjectContract>())
            {
                // Each object gets its own site: inputs are set before Run, outputs are read after
                // it, and Detach comes last. A class implementing both contracts takes part in
                // both loops.
                ExtensibleVeeObjectSite site = new ExtensibleVeeObjectSite(veeObject, vee);
                site.SetInputs(inputs);
                site.Run();
                Console.WriteLine(veeObject.GetTitle() + ":");
                foreach (KeyValuePair<string, object> output in site.GetOutputs())
                {
                    Console.WriteLine("  " + output.Key + " = " + output.Value);
                }
                Console.WriteLine("  error output: " + veeObject.GetErrorOutput());
                site.Detach();
            }
            foreach (IVeeExtensibilityContract extension in extensions)
            {
                extension.OnBeginShutdown();
                extension.OnDisconnection();
            }
        }
    }
}
