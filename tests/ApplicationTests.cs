/*
 * Checks through xUnit what an add-in sees of the VEE application. Each test makes a TestAddIn and
 * runs code inside the add-in with InAddIn, where that code reads views and subscribes handlers
 * that write to RecordingAddIn.Log. The test then drives the host-side Vee objects and compares
 * the collected log with one expected string. The handlers run during those host calls, so the log
 * order is the order of the host's events.
 */
using System;
using Agilent.Vee.Extensibility;
using Vee;
using Xunit;

namespace Agilent.Vee.AddInSideAdapter.Tests
{
    public class ApplicationTests
    {
        [Fact]
        public void AnAddInReadsTheApplicationAndSeesVeeOpenAndCloseASolution()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                addIn.InAddIn(() =>
                {
                    IApplication application = RecordingAddIn.Application;
                    RecordingAddIn.Log(application.Version + " " + application.ProductEdition + " " + (application.InstallationDirectory == AppDomain.CurrentDomain.BaseDirectory));
                    application.SolutionOpening += (s, e) => RecordingAddIn.Log("opening " + application.Solution.Name);
                    application.SolutionOpened += (s, e) =>
                    {
                        ISolution solution = e.Solution;
                        RecordingAddIn.Log("opened " + solution.Name + " " + solution.Modified + " " + solution.Projects.Count + " " + (solution.StartupProject.Solution.Name == solution.Name));
                    };
                    application.SolutionClosing += (s, e) => RecordingAddIn.Log("closing " + application.Solution.Name);
                    application.SolutionClosed += (s, e) => RecordingAddIn.Log("closed, now " + application.Solution.Name);
                });

                // Opening Bench while the Untitled solution is open first closes Untitled, which
                // gives the first closing/closed pair. In SolutionOpening the application still
                // reports Untitled, and only SolutionOpened's event arguments carry Bench.
                addIn.Vee.OpenSolution(new Solution("Bench") { Modified = true });
                // After the close, the application's solution is Untitled again, as the last log
                // line shows.
                addIn.Vee.CloseSolution();

                Assert.Equal("9.3 Pro True\n" +
                    "closing Untitled\nclosed, now Untitled\nopening Untitled\nopened Bench True 1 True\n" +
                    "closing Bench\nclosed, now Untitled\n", addIn.Log);
            }
        }

        [Fact]
        public void AnAddInReadsAndSetsTheStartupProjectsExecutionModeAndMergesFiles()
        {
            using (TestAddIn addIn = new TestAddIn())
            {
                addIn.InAddIn(() =>
                {
                    IProject project = RecordingAddIn.Application.Solution.StartupProject;
                    project.ExecutionModeChanged += (s, e) => RecordingAddIn.Log("changed to " + e.ExecutionMode);
                    RecordingAddIn.Log(project.Solution.Name + " " + project.ExecutionMode + " " + project.CodeModel.Project.GetExecutionModeName());
                    project.ExecutionMode = ExecutionMode.Vee4;
                    RecordingAddIn.Log(project.GetExecutionModeName());
                    project.Merge("filter.vee");
                    project.MergeLibrary("math.vee");
                });
                Project veeProject = (Project)addIn.Vee.Solution.StartupProject;
                // A change made on the VEE side also reaches the add-in's ExecutionModeChanged
                // handler, which gives the last "changed to Vee5" line.
                veeProject.ExecutionMode = ExecutionMode.Vee5;

                // Vee6, named "VEE 6", is the startup project's starting mode, and the project and
                // its code model's project give the same name for it.
                Assert.Equal("Untitled Vee6 VEE 6\nchanged to Vee4\nVEE 4\nchanged to Vee5\n", addIn.Log);
                Assert.Equal(new[] { "filter.vee" }, veeProject.MergedFiles);
                Assert.Equal(new[] { "math.vee" }, veeProject.MergedLibraries);
            }
        }
    }
}
