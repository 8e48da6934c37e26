/*
 * Declares the view interfaces that an add-in codes against: the add-in lifecycle, the application
 * with its solution, projects and windows, and the extensible object that VEE runs. They mirror
 * ApplicationContracts.cs but use .NET events with EventArgs subclasses, IList<T> and a WinForms
 * Control in place of Add/Remove handler pairs, IListContract and INativeHandleContract. An add-in
 * receives IApplication in OnConnection and reaches the solution, projects and windows from it.
 */
using System;
using System.Collections.Generic;

namespace Agilent.Vee.Extensibility
{
    // What an add-in implements, and the application, solution and projects VEE hands it.

    /// <summary>
    /// Implemented by a VEE add-in: VEE connects it, tells it when startup is complete, and
    /// disconnects it at shutdown.
    /// </summary>
    public interface IVeeExtensibility
    {
        /// <summary>
        /// HelloAddIn creates its output pane here and writes to it in the later lifecycle calls,
        /// so it depends on OnConnection coming first.
        /// </summary>
        void OnConnection(IApplication application, IVeeExtensibility addin);
        void OnStartupComplete();
        void OnBeginShutdown();
        void OnDisconnection();
    }

    public interface IApplication
    {
        string InstallationDirectory { get; }
        string Version { get; }
        ProductEdition ProductEdition { get; }
        ISolution Solution { get; }
        ICommandCollection Commands { get; }
        ICommandBarCollection CommandBars { get; }
        IWindowManager WindowManager { get; }
        IOutputWindow OutputWindow { get; }
        /// <summary>
        /// Only SolutionOpened carries the solution, as SolutionEventArgs. The other three use the
        /// plain EventHandler.
        /// </summary>
        event EventHandler SolutionOpening;
        event EventHandler<SolutionEventArgs> SolutionOpened;
        event EventHandler SolutionClosing;
        event EventHandler SolutionClosed;
    }

    public interface ISolution
    {
        bool Modified { get; }
        string Name { get; }
        IList<IProject> Projects { get; }
        IProject StartupProject { get; }
    }

    public interface IProject
    {
        ICodeModel CodeModel { get; }
        /// <summary>
        /// ExecutionMode is the one writable property. ExecutionModeChanged hands the new value
        /// over as ExecutionModeEventArgs.ExecutionMode.
        /// </summary>
        ExecutionMode ExecutionMode { get; set; }
        ISolution Solution { get; }
        string GetExecutionModeName();
        void Merge(string fileName);
        void MergeLibrary(string fileName);
        event EventHandler<ExecutionModeEventArgs> ExecutionModeChanged;
    }

    /// <summary>
    /// Implemented by an add-in object that VEE places in a program and runs.
    /// </summary>
    public interface IExtensibleVeeObject
    {
        string Title { get; }
        /// <summary>
        /// The object owns these lists. Adder returns the same input and output list instances on
        /// every read, so values written into them are the ones Execute sees.
        /// </summary>
        IList<EvoTerminal> DataInputs { get; }
        IList<EvoTerminal> DataOutputs { get; }
        IList<EvoTerminal> ControlInputs { get; }
        /// <summary>
        /// ErrorOutput is a read-write string. Adder sets it to "" in PreRun and to a message in
        /// Execute.
        /// </summary>
        string ErrorOutput { get; set; }
        int DefaultWidth { get; }
        int DefaultHeight { get; }
        /// <summary>
        /// The object's state is exchanged as a single string. Adder returns "" and ignores what it
        /// is given.
        /// </summary>
        string GetObjectData();
        void SetObjectData(string data);
        void ShowHelp();
        void PreRun();
        void Execute();
        void PostRun();
        /// <summary>
        /// The view returns a WinForms Control here, where the contract returns an
        /// INativeHandleContract. Adder returns null.
        /// </summary>
        System.Windows.Forms.Control GetControl();
        void InputEvoTerminalAdded(string name);
        void InputEvoTerminalRemoved(string name);
        void ControlEvoTerminalAdded(string name);
        void ControlEvoTerminalRemoved(string name);
        /// <summary>
        /// The application is passed in as a parameter, and nothing is returned.
        /// </summary>
        void GetCurrentApplication(IApplication application);
        event EventHandler ModifiedSet;
        event EventHandler TerminalChanged;
    }
}
