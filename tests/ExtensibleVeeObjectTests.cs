/*
 * Hosts ScaleObject, an object implemented in the add-in, through VEE's ExtensibleVeeObjectSite,
 * and drives it only through its contract, as VEE does. SetObjectData sets the factor. Adding or
 * removing terminals changes the object's lists and raises TerminalChanged, which the site counts.
 * Run produces PreRun, Execute and PostRun in that order, and GetOutputs reads Y.
 * GetCurrentApplication must come before any method that logs, because it creates the pane; the
 * first expected log line shows VEE calling it on placement.
 */
using System;
using System.AddIn.Contract;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using Vee;
using Xunit;

namespace Agilent.Vee.AddInSideAdapter.Tests
{
    /// <summary>
    /// An add-in object VEE places in a program: Y is its factor times the sum of its data inputs.
    /// Its saved state is the factor; each input VEE adds is a double. It logs what VEE asks of it
    /// to VEE's "Test" pane.
    /// </summary>
    public class ScaleObject : IExtensibleVeeObject
    {
        /// <summary>The object VEE placed, in the add-in's AppDomain.</summary>
        public static ScaleObject Placed;

        /// <summary>
        /// Every ScaleObject starts with one double input X, and the output list holds one double
        /// Y.
        /// </summary>
        private readonly List<EvoTerminal> m_inputs = new List<EvoTerminal> { new EvoTerminal { Name = "X", RequiredDataType = typeof(double) } };
        private readonly List<EvoTerminal> m_outputs = new List<EvoTerminal> { new EvoTerminal { Name = "Y", RequiredDataType = typeof(double) } };
        private readonly List<EvoTerminal> m_controls = new List<EvoTerminal>();
        private IOutputWindowPane m_log;
        /// <summary>
        /// Stays 1 until SetObjectData restores a saved factor.
        /// </summary>
        private double m_factor = 1;

        /// <summary>
        /// Keeps the instance in a static field so that static steps run through InAddIn, such as
        /// RaiseBoth, can reach it.
        /// </summary>
        public ScaleObject() { Placed = this; }

        public string Title { get { return "Scale"; } }
        public IList<EvoTerminal> DataInputs { get { return m_inputs; } }
        public IList<EvoTerminal> DataOutputs { get { return m_outputs; } }
        public IList<EvoTerminal> ControlInputs { get { return m_controls; } }
        public string ErrorOutput { get; set; }
        public int DefaultWidth { get { return 140; } }
        public int DefaultHeight { get { return 70; } }
        public event EventHandler ModifiedSet;
        public event EventHandler TerminalChanged;

        public void GetCurrentApplication(IApplication application)
        {
            m_log = application.OutputWindow.CreatePane("Test");
            m_log.WriteLine("placed in VEE " + application.Version);
        }

        /// <summary>
        /// Both writing and parsing use the invariant culture, so a saved factor such as "3" reads
        /// back the same under any culture.
        /// </summary>
        public string GetObjectData() { return m_factor.ToString(CultureInfo.InvariantCulture); }

        public void SetObjectData(string data)
        {
            m_factor = double.Parse(data, CultureInfo.InvariantCulture);
            // One SetObjectData call gives the site's ModifiedCount of 1 in the first test.
            ModifiedSet?.Invoke(this, EventArgs.Empty);
        }

        public void ShowHelp() { m_log.WriteLine("help: Y = " + GetObjectData() + " * sum of inputs"); }
        public void PreRun() { ErrorOutput = ""; m_log.WriteLine("PreRun"); }
        public void PostRun() { m_log.WriteLine("PostRun"); }

        public void Execute()
        {
            // Worked example: factor 3, X = 2 and Offset = 0.5 log "Execute 2 + 0.5" and set Y to
            // 3 * 2.5 = 7.5. Each input's Value must be a boxed double for the cast to succeed.
            m_log.WriteLine("Execute " + string.Join(" + ", m_inputs.Select(t => Convert.ToString(t.Value, CultureInfo.InvariantCulture))));
            m_outputs[0].Value = m_factor * m_inputs.Sum(t => (double)t.Value);
        }

        public Control GetControl() { return null; }
        public void InputEvoTerminalAdded(string name) { Add(m_inputs, name, typeof(double)); }
        public void InputEvoTerminalRemoved(string name) { Remove(m_inputs, name); }
        public void ControlEvoTerminalAdded(string name) { Add(m_controls, name, typeof(object)); }
        public void ControlEvoTerminalRemoved(string name) { Remove(m_controls, name); }

        /// <summary>The object tells VEE that it was modified and that its terminals changed.</summary>
        public static void RaiseBoth()
        {
            Placed.ModifiedSet?.Invoke(Placed, EventArgs.Empty);
            Placed.TerminalChanged?.Invoke(Placed, EventArgs.Empty);
        }

        /// <summary>
        /// Every add and every removal raises TerminalChanged once. RemoveAll drops all terminals
        /// with that name, and the event is raised even when none matched.
        /// </summary>
        private void Add(List<EvoTerminal> terminals, string name, Type type)
        {
            terminals.Add(new EvoTerminal { Name = name, RequiredDataType = type });
            TerminalChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Remove(List<EvoTerminal> terminals, string name)
        {
            terminals.RemoveAll(t => t.Name == name);
            TerminalChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ExtensibleVeeObjectTests
    {
        [Fact]
        public void VeePlacesTheObjectRestoresItsStateRunsItAndReadsItsOutputs()
        {
            using (TestAddIn addIn = new TestAddIn(typeof(ScaleObject)))
            {
                ExtensibleVeeObjectSite site = new ExtensibleVeeObjectSite((IExtensibleVeeObjectContract)addIn.Contract, addIn.Vee);
                IExtensibleVeeObjectContract veeObject = site.Object;
                veeObject.SetObjectData("3");
                veeObject.InputEvoTerminalAdded("Offset");
                veeObject.ControlEvoTerminalAdded("Reset");
                Assert.Equal("Scale 140x70 in X:Double Offset:Double out Y:Double control Reset:Object", Describe(veeObject));
                // The item fetched at index 1 must report index 1 through the list contract.
                Assert.Equal(1, veeObject.GetDataInputs().IndexOf(veeObject.GetDataInputs().GetItem(1)));

                // The inputs are given as strings, yet Execute's casts succeed, so they reach the
                // object as doubles.
                site.SetInputs(new Dictionary<string, string> { { "X", "2" }, { "Offset", "0.5" } });
                site.Run();
                Assert.Equal(new[] { new KeyValuePair<string, object>("Y", 7.5) }, site.GetOutputs());

                veeObject.InputEvoTerminalRemoved("Offset");
                veeObject.ControlEvoTerminalRemoved("Reset");
                Assert.Equal("Scale 140x70 in X:Double out Y:Double control", Describe(veeObject));
                Assert.Equal("3", veeObject.GetObjectData());
                veeObject.ShowHelp();

                Assert.Equal("placed in VEE 9.3\nPreRun\nExecute 2 + 0.5\nPostRun\nhelp: Y = 3 * sum of inputs\n", addIn.Log);
                Assert.Equal(1, site.ModifiedCount);
                // Two adds and two removals each raised TerminalChanged once, which makes 4.
                Assert.Equal(4, site.TerminalChangedCount);
            }
        }

        [Fact]
        public void AfterVeeDetachesTheObjectItsEventsNoLongerReachVee()
        {
            using (TestAddIn addIn = new TestAddIn(typeof(ScaleObject)))
            {
                ExtensibleVeeObjectSite site = new ExtensibleVeeObjectSite((IExtensibleVeeObjectContract)addIn.Contract, addIn.Vee);
                // RaiseBoth runs in the add-in's domain. Only the call before Detach reaches the
                // site, so each count stays at 1.
                addIn.InAddIn(ScaleObject.RaiseBoth);
                site.Detach();
                addIn.InAddIn(ScaleObject.RaiseBoth);

                Assert.Equal(1, site.ModifiedCount);
                Assert.Equal(1, site.TerminalChangedCount);
            }
        }

        private static string Describe(IExtensibleVeeObjectContract veeObject)
        {
            return veeObject.GetTitle() + " " + veeObject.GetDefaultWidth() + "x" + veeObject.GetDefaultHeight() +
                " in" + Describe(veeObject.GetDataInputs()) + " out" + Describe(veeObject.GetDataOutputs()) + " control" + Describe(veeObject.GetControlInputs());
        }

        /// <summary>
        /// Builds " name:Type" for each terminal, for example " X:Double", using the name of the
        /// terminal's required data type.
        /// </summary>
        private static string Describe(IListContract<IEvoTerminalContract> terminals)
        {
            string names = "";
            for (int i = 0; i < terminals.GetCount(); i++)
            {
                names += " " + terminals.GetItem(i).GetName() + ":" + terminals.GetItem(i).GetRequireDDatatype().Name;
            }
            return names;
        }
    }
}
