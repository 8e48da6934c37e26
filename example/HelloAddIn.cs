// A small add-in for the README: it greets VEE's output window and adds a command, and an
// add-in object that VEE can place in a program adds its two inputs.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.Vee.Extensibility;

/// <summary>
/// m_pane is set in OnConnection and used by OnStartupComplete, OnBeginShutdown and the command
/// lambda. Any of these that runs while m_pane is still null throws a NullReferenceException.
/// </summary>
public class HelloAddIn : IVeeExtensibility
{
    private IOutputWindowPane m_pane;

    public void OnConnection(IApplication application, IVeeExtensibility addin)
    {
        m_pane = application.OutputWindow.CreatePane("Hello");
        // String concatenation writes the edition by its enum name, so on Pro the line ends with
        // "Pro".
        m_pane.WriteLine("Hello from an add-in, VEE " + application.Version + " " + application.ProductEdition);
        // The lambda reads the m_pane field each time it runs.
        ICommandButton button = application.Commands.AddButtonCommand("Hello", "Greet", "Greet", (s, e) => m_pane.WriteLine("Greeted"));
        application.Commands.RaiseCommand(button);
    }

    public void OnStartupComplete() { m_pane.WriteLine("Startup complete"); }
    public void OnBeginShutdown() { m_pane.WriteLine("Shutting down"); }
    public void OnDisconnection() { }
}

public class Adder : IExtensibleVeeObject
{
    /// <summary>
    /// A and B are read by position, [0] and [1], and Sum is written at m_outputs[0]. The lists are
    /// created once for each Adder.
    /// </summary>
    private readonly List<EvoTerminal> m_inputs = new List<EvoTerminal>
    {
        new EvoTerminal { Name = "A", RequiredDataType = typeof(double) },
        new EvoTerminal { Name = "B", RequiredDataType = typeof(double) }
    };
    private readonly List<EvoTerminal> m_outputs = new List<EvoTerminal> { new EvoTerminal { Name = "Sum", RequiredDataType = typeof(double) } };

    public string Title { get { return "Adder"; } }
    public IList<EvoTerminal> DataInputs { get { return m_inputs; } }
    public IList<EvoTerminal> DataOutputs { get { return m_outputs; } }
    /// <summary>
    /// Each read returns a new empty list, so anything added to it is not kept.
    /// </summary>
    public IList<EvoTerminal> ControlInputs { get { return new List<EvoTerminal>(); } }
    public string ErrorOutput { get; set; }
    public int DefaultWidth { get { return 120; } }
    public int DefaultHeight { get { return 60; } }
    /// <summary>
    /// The empty accessors drop subscribers, and Adder never raises either event.
    /// </summary>
    public event EventHandler ModifiedSet { add { } remove { } }
    public event EventHandler TerminalChanged { add { } remove { } }

    public void Execute()
    {
        // If either input is null, Execute reports through ErrorOutput and returns without writing
        // Sum, which keeps its previous value.
        if (m_inputs[0].Value == null || m_inputs[1].Value == null)
        {
            ErrorOutput = "Adder needs A and B";
            return;
        }
        // Each value must be a boxed double, because unboxing a boxed int throws
        // InvalidCastException. For example, A = 2.5 and B = 4.0 give Sum = 6.5.
        m_outputs[0].Value = (double)m_inputs[0].Value + (double)m_inputs[1].Value;
    }

    /// <summary>
    /// Clearing ErrorOutput here stops a message from an earlier run from lingering.
    /// </summary>
    public void PreRun() { ErrorOutput = ""; }
    public void PostRun() { }
    public string GetObjectData() { return ""; }
    public void SetObjectData(string data) { }
    public void ShowHelp() { }
    public Control GetControl() { return null; }
    public void InputEvoTerminalAdded(string name) { }
    public void InputEvoTerminalRemoved(string name) { }
    public void ControlEvoTerminalAdded(string name) { }
    public void ControlEvoTerminalRemoved(string name) { }
    public void GetCurrentApplication(IApplication application) { }
}
