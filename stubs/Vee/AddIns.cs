// Plain stand-in for Agilent VEE (see Application.cs). This file: how VEE activates add-ins,
// each in its own AppDomain as System.AddIn does, and how it runs an add-in object placed in
// a program.
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Agilent.Vee.AddInSideAdapter;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Vee
{
    /// <summary>
    /// Lives in an add-in's AppDomain: loads the add-in assembly and activates its classes through
    /// the add-in side adapter, handing back the contract that its [AddInAdapter] class makes.
    /// </summary>
    public class AddInLoader : MarshalByRefObject
    {
        private static readonly Type[] s_addInBases = { typeof(IVeeExtensibility), typeof(IExtensibleVeeObject) };

        /// <summary>Creates a loader in a new AppDomain whose base is this program's folder.</summary>
        public static AddInLoader CreateInNewDomain(string name, out AppDomain domain)
        {
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory };
            domain = AppDomain.CreateDomain(name, null, setup);
            return (AddInLoader)domain.CreateInstanceAndUnwrap(typeof(AddInLoader).Assembly.FullName, typeof(AddInLoader).FullName);
        }

        /// <summary>The public classes of the assembly that implement an add-in base.</summary>
        public string[] GetAddInTypes(string assemblyPath)
        {
            return Assembly.LoadFrom(assemblyPath).GetExportedTypes()
                .Where(t => t.IsClass && !t.IsAbstract && s_addInBases.Any(b => b.IsAssignableFrom(t)))
                .Select(t => t.FullName).ToArray();
        }

        /// <summary>Creates the add-in class and answers the contract its adapter makes of it.</summary>
        public IContract Activate(string assemblyPath, string typeName)
        {
            object addIn = Activator.CreateInstance(Assembly.LoadFrom(assemblyPath).GetType(typeName, true));
            foreach (Type adapter in typeof(IVeeExtensibilityViewToContractAddInAdapter).Assembly.GetExportedTypes())
            {
                if (!adapter.IsDefined(typeof(AddInAdapterAttribute), false))
                {
                    continue;
                }
                foreach (Type addInBase in s_addInBases.Where(b => b.IsInstanceOfType(addIn)))
                {
                    ConstructorInfo constructor = adapter.GetConstructor(new[] { addInBase });
                    if (constructor != null)
                    {
                        return (IContract)constructor.Invoke(new[] { addIn });
                    }
                }
            }
            throw new InvalidOperationException("No add-in adapter takes " + typeName + ".");
        }
    }

    /// <summary>
    /// VEE's side of an add-in object placed in a program: VEE hands it the application, listens
    /// to it, sets its inputs, runs it and reads its outputs.
    /// </summary>
    public class ExtensibleVeeObjectSite
    {
        private readonly IExtensibleVeeObjectContract m_object;
        private readonly IEventHandlerContract m_modifiedSetHandler;
        private readonly IEventHandlerContract m_terminalChangedHandler;

        public ExtensibleVeeObjectSite(IExtensibleVeeObjectContract veeObject, IApplication application)
        {
            m_object = veeObject;
            m_modifiedSetHandler = new IEventHandlerViewToContractAddInAdapter(this, GetType().GetMethod("OnModifiedSet", BindingFlags.Instance | BindingFlags.NonPublic));
            m_terminalChangedHandler = new IEventHandlerViewToContractAddInAdapter(this, GetType().GetMethod("OnTerminalChanged", BindingFlags.Instance | BindingFlags.NonPublic));
            m_object.GetCurrentApplication(new IApplicationViewToContractAddInAdapter(application));
            m_object.ModifiedSetEventAdd(m_modifiedSetHandler);
            m_object.TerminalChangedEventAdd(m_terminalChangedHandler);
        }

        public IExtensibleVeeObjectContract Object { get { return m_object; } }
        /// <summary>How many times the object told VEE that it was modified.</summary>
        public int ModifiedCount { get; private set; }
        /// <summary>How many times the object told VEE that its terminals changed.</summary>
        public int TerminalChangedCount { get; private set; }

        /// <summary>Sets each data input named, converted to the type the terminal requires.</summary>
        public void SetInputs(IDictionary<string, string> values)
        {
            IListContract<IEvoTerminalContract> inputs = m_object.GetDataInputs();
            for (int i = 0; i < inputs.GetCount(); i++)
            {
                IEvoTerminalContract input = inputs.GetItem(i);
                string value;
                if (values.TryGetValue(input.GetName(), out value))
                {
                    input.SetValue(Convert.ChangeType(value, input.GetRequireDDatatype(), System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>Runs the object once, as VEE runs a program.</summary>
        public void Run()
        {
            m_object.PreRun();
            m_object.Execute();
            m_object.PostRun();
        }

        /// <summary>The data outputs' names and values.</summary>
        public IList<KeyValuePair<string, object>> GetOutputs()
        {
            IListContract<IEvoTerminalContract> outputs = m_object.GetDataOutputs();
            List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
            for (int i = 0; i < outputs.GetCount(); i++)
            {
                values.Add(new KeyValuePair<string, object>(outputs.GetItem(i).GetName(), outputs.GetItem(i).GetValue()));
            }
            return values;
        }

        /// <summary>VEE stops listening to the object.</summary>
        public void Detach()
        {
            m_object.ModifiedSetEventRemove(m_modifiedSetHandler);
            m_object.TerminalChangedEventRemove(m_terminalChangedHandler);
        }

        private void OnModifiedSet(EventArgs e)
        {
            ModifiedCount++;
        }

        private void OnTerminalChanged(EventArgs e)
        {
            TerminalChangedCount++;
        }
    }
}
