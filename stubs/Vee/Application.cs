// Plain stand-in for Agilent VEE, the host program, which is not rebuilt here: in-memory objects
// that implement the add-in views VEE provides, each event raised by a public method that does
// what VEE would do. This file: the application, solutions, projects and the output window.
using System;
using System.Collections.Generic;
using Agilent.Vee.Extensibility;

namespace Vee
{
    public class VeeApplication : IApplication
    {
        public VeeApplication()
        {
            Solution = new Solution("Untitled");
        }

        public string InstallationDirectory { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        public string Version { get { return "9.3"; } }
        public ProductEdition ProductEdition { get { return ProductEdition.Pro; } }
        public ISolution Solution { get; private set; }
        public ICommandCollection Commands { get; } = new CommandCollection();
        public ICommandBarCollection CommandBars { get; } = new CommandBarCollection();
        public IWindowManager WindowManager { get; } = new WindowManager();
        public IOutputWindow OutputWindow { get; } = new OutputWindow();

        public event EventHandler SolutionOpening;
        public event EventHandler<SolutionEventArgs> SolutionOpened;
        public event EventHandler SolutionClosing;
        public event EventHandler SolutionClosed;

        /// <summary>VEE opens a solution: the one open before is closed first.</summary>
        public void OpenSolution(Solution solution)
        {
            CloseSolution();
            SolutionOpening?.Invoke(this, EventArgs.Empty);
            Solution = solution;
            SolutionOpened?.Invoke(this, new SolutionEventArgs(solution));
        }

        /// <summary>VEE closes the solution and is left with an empty one.</summary>
        public void CloseSolution()
        {
            SolutionClosing?.Invoke(this, EventArgs.Empty);
            Solution = new Solution("Untitled");
            SolutionClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Solution : ISolution
    {
        /// <summary>A solution with one project, its startup project.</summary>
        public Solution(string name)
        {
            Name = name;
            StartupProject = new Project(this);
            Projects.Add(StartupProject);
        }

        public bool Modified { get; set; }
        public string Name { get; private set; }
        public IList<IProject> Projects { get; } = new List<IProject>();
        public IProject StartupProject { get; set; }
    }

    public class Project : IProject
    {
        private ExecutionMode m_executionMode = ExecutionMode.Vee6;

        public Project(ISolution solution)
        {
            Solution = solution;
            CodeModel = new CodeModel(this);
        }

        public ICodeModel CodeModel { get; private set; }
        public ISolution Solution { get; private set; }
        /// <summary>The files merged into the project, in order.</summary>
        public IList<string> MergedFiles { get; } = new List<string>();
        /// <summary>The library files merged into the project, in order.</summary>
        public IList<string> MergedLibraries { get; } = new List<string>();

        public event EventHandler<ExecutionModeEventArgs> ExecutionModeChanged;

        public ExecutionMode ExecutionMode
        {
            get { return m_executionMode; }
            set
            {
                if (value != m_executionMode)
                {
                    m_executionMode = value;
                    ExecutionModeChanged?.Invoke(this, new ExecutionModeEventArgs(value));
                }
            }
        }

        public string GetExecutionModeName()
        {
            return m_executionMode.ToString().Replace("Vee", "VEE ");
        }

        public void Merge(string fileName)
        {
            MergedFiles.Add(fileName);
        }

        public void MergeLibrary(string fileName)
        {
            MergedLibraries.Add(fileName);
        }
    }

    public class OutputWindow : IOutputWindow
    {
        private readonly List<IOutputWindowPane> m_panes = new List<IOutputWindowPane>();
        private IOutputWindowPane m_activePane;

        public OutputWindow()
        {
            m_activePane = CreatePane("General");
        }

        /// <summary>The panes, in the order they were created.</summary>
        public IList<IOutputWindowPane> Panes { get { return m_panes.AsReadOnly(); } }

        public IOutputWindowPane ActivePane
        {
            get { return m_activePane; }
            set
            {
                if (!m_panes.Contains(value))
                {
                    throw new ArgumentException("The pane is not one of the output window's panes.");
                }
                m_activePane = value;
            }
        }

        /// <summary>Creates a pane, or answers the one of that name that exists.</summary>
        public IOutputWindowPane CreatePane(string name)
        {
            IOutputWindowPane pane = m_panes.Find(p => p.Name == name);
            if (pane == null)
            {
                pane = new OutputWindowPane(name);
                m_panes.Add(pane);
            }
            return pane;
        }

        public IOutputWindowPane GetPane(string name)
        {
            IOutputWindowPane pane = m_panes.Find(p => p.Name == name);
            if (pane == null)
            {
                throw new ArgumentException("The output window has no pane named '" + name + "'.");
            }
            return pane;
        }

        public void ShowPane(string name)
        {
            m_activePane = GetPane(name);
        }

        public void RemovePane(string name)
        {
            IOutputWindowPane pane = GetPane(name);
            m_panes.Remove(pane);
            if (m_activePane == pane)
            {
                m_activePane = m_panes.Count > 0 ? m_panes[0] : CreatePane("General");
            }
        }

        public void ClearAllPanes()
        {
            m_panes.ForEach(p => p.Clear());
        }
    }

    public class OutputWindowPane : IOutputWindowPane
    {
        public OutputWindowPane(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        /// <summary>What was written to the pane since it was last cleared.</summary>
        public string Text { get; private set; } = "";

        public void Clear()
        {
            Text = "";
        }

        public void Write(string text)
        {
            Text += text;
        }

        public void WriteLine(string text)
        {
            Text += text + Environment.NewLine;
        }
    }
}
