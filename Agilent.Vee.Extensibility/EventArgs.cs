/*
 * Declares EventArgs subclasses that each hold one readonly value, set by a public constructor and
 * returned by a virtual getter, plus EvoTerminal, the mutable terminal that an extensible object
 * exposes. The protected parameterless constructors leave the field at its default. A subclass
 * built through one of them returns null, Guid.Empty or ExecutionMode.Vee3 unless it overrides the
 * getter. ToolWindowCancelEventArgs extends ToolWindowEventArgs with a settable Cancel.
 */
using System;

namespace Agilent.Vee.Extensibility
{
    // The arguments of VEE's events. VEE creates them with their values; the add-in side
    // adapters derive from them and override each property to read it from the contract.

    public class ExecutionModeEventArgs : EventArgs
    {
        private readonly ExecutionMode m_executionMode;
        /// <summary>
        /// Through this constructor m_executionMode stays 0, which is Vee3, until a derived class
        /// overrides ExecutionMode.
        /// </summary>
        protected ExecutionModeEventArgs() { }
        public ExecutionModeEventArgs(ExecutionMode executionMode) { m_executionMode = executionMode; }
        public virtual ExecutionMode ExecutionMode { get { return m_executionMode; } }
    }

    public class LibraryEventArgs : EventArgs
    {
        private readonly ILibrary m_library;
        protected LibraryEventArgs() { }
        public LibraryEventArgs(ILibrary library) { m_library = library; }
        public virtual ILibrary Library { get { return m_library; } }
    }

    public class SolutionEventArgs : EventArgs
    {
        private readonly ISolution m_solution;
        protected SolutionEventArgs() { }
        public SolutionEventArgs(ISolution solution) { m_solution = solution; }
        public virtual ISolution Solution { get { return m_solution; } }
    }

    public class UserFunctionEventArgs : EventArgs
    {
        private readonly IUserFunction m_userFunction;
        protected UserFunctionEventArgs() { }
        public UserFunctionEventArgs(IUserFunction userFunction) { m_userFunction = userFunction; }
        public virtual IUserFunction UserFunction { get { return m_userFunction; } }
    }

    public class VariableEventArgs : EventArgs
    {
        private readonly IVariable m_variable;
        protected VariableEventArgs() { }
        public VariableEventArgs(IVariable variable) { m_variable = variable; }
        public virtual IVariable Variable { get { return m_variable; } }
    }

    public class VeeObjectEventArgs : EventArgs
    {
        private readonly IVeeObject m_veeObject;
        protected VeeObjectEventArgs() { }
        public VeeObjectEventArgs(IVeeObject veeObject) { m_veeObject = veeObject; }
        public virtual IVeeObject VeeObject { get { return m_veeObject; } }
    }

    public class ToolWindowEventArgs : EventArgs
    {
        private readonly Guid m_toolWindowId;
        /// <summary>
        /// Through this constructor the id stays Guid.Empty unless ToolWindowId is overridden.
        /// </summary>
        protected ToolWindowEventArgs() { }
        public ToolWindowEventArgs(Guid toolWindowId) { m_toolWindowId = toolWindowId; }
        public virtual Guid ToolWindowId { get { return m_toolWindowId; } }
    }

    public class ToolWindowCancelEventArgs : ToolWindowEventArgs
    {
        protected ToolWindowCancelEventArgs() { }
        /// <summary>
        /// The id goes to the base constructor. Cancel starts at false.
        /// </summary>
        public ToolWindowCancelEventArgs(Guid toolWindowId) : base(toolWindowId) { }
        /// <summary>
        /// Cancel is a virtual auto-property, so an override can send both get and set elsewhere.
        /// </summary>
        public virtual bool Cancel { get; set; }
    }

    /// <summary>
    /// A terminal of an extensible VEE object: VEE sets an input's value before the object
    /// executes and reads an output's value after.
    /// </summary>
    public class EvoTerminal
    {
        /// <summary>
        /// Nothing checks Value against RequiredDataType. Adder declares typeof(double), but only
        /// its unboxing cast in Execute rejects a value that is not a double.
        /// </summary>
        public string Name { get; set; }
        public Type RequiredDataType { get; set; }
        public object Value { get; set; }
    }
}
