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

                addIn.Vee.OpenSolution(new Solution("Bench") { Modified = true });
                addIn.Vee.CloseSolution();

                Assert.Equal("9.3 Pro True\n" +
                    "closing Untitled\nclosed, now Untitled\nopening Untitled\nopened Bench True 1 True\n" +
                    "closing Bench\nclosed, now Untitled\n", addIn.Log);
            }
        }
    }
}
