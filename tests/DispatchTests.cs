using System;
using System.AddIn.Contract;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using Vee;
using Xunit;

namespace Agilent.Vee.AddInSideAdapter.Tests
{
    /// <summary>
    /// A view handed to a contract goes to the adapter of its most derived view; the contract
    /// handed back comes back as that very view.
    /// </summary>
    public class DispatchTests
    {
        private static void AssertDispatch(object view, IContract contract, object roundTrip, string kind)
        {
            Assert.Equal(kind + "ViewToContractAddInAdapter", contract.GetType().Name);
            Assert.Same(view, roundTrip);
        }

        [Fact]
        public void EachObjectVariableLibraryAndFunctionGoesToItsMostDerivedAdapterAndComesBackAsItself()
        {
            CodeModel codeModel = (CodeModel)new Solution("Dispatch").StartupProject.CodeModel;
            MainUserObject main = (MainUserObject)codeModel.Main;
            UserFunctionLibrary local = (UserFunctionLibrary)codeModel.LocalUserFunctionLibrary;
            UserFunction userFunction = local.AddUserFunction(new UserFunction("Scale"));
            VeeObject[] objects = { main, userFunction, main.Add(new UserObject("Filter")), main.Add(new Context("Loop")), main.Add(new VeeObject("Formula")) };
            string[] objectKinds = { "IMainUserObject", "IUserFunction", "IUserObject", "IContext", "IVeeObject" };
            for (int i = 0; i < objects.Length; i++)
            {
                VeeObjectEventArgsViewToContractAddInAdapter args = new VeeObjectEventArgsViewToContractAddInAdapter(new VeeObjectEventArgs(objects[i]));
                AssertDispatch(objects[i], args.VeeObject, new VeeObjectEventArgsContractToViewAddInAdapter(args).VeeObject, objectKinds[i]);
            }
            Variable[] variables = { local.AddVariable(new LibraryVariable("pi", VariableType.Real64, 0)),
                codeModel.AddGlobalVariable(new GlobalVariable("limit", VariableType.Real64, 0, true)), main.AddVariable(new ContextVariable("count", VariableType.Int32, 0)) };
            string[] variableKinds = { "ILibraryVariable", "IGlobalVariable", "IContextVariable" };
            for (int i = 0; i < variables.Length; i++)
            {
                VariableEventArgsViewToContractAddInAdapter args = new VariableEventArgsViewToContractAddInAdapter(new VariableEventArgs(variables[i]));
                AssertDispatch(variables[i], args.Variable, new VariableEventArgsContractToViewAddInAdapter(args).Variable, variableKinds[i]);
            }
            Library[] libraries = { new RemoteFunctionLibrary("Lab", "lab.vee"), new CompiledFunctionLibrary("Dsp", "dsp.so"), local, new Library("Plain", "plain.vee") };
            string[] libraryKinds = { "IRemoteFunctionLibrary", "ICompiledFunctionLibrary", "IUserFunctionLibrary", "ILibrary" };
            for (int i = 0; i < libraries.Length; i++)
            {
                LibraryEventArgsViewToContractAddInAdapter args = new LibraryEventArgsViewToContractAddInAdapter(new LibraryEventArgs(libraries[i]));
                AssertDispatch(libraries[i], args.Library, new LibraryEventArgsContractToViewAddInAdapter(args).Library, libraryKinds[i]);
            }
            Library functions = new Library("Mixed", "mixed.vee");
            functions.Functions.Add(userFunction);
            functions.Add(new RemoteFunction("Measure"));
            functions.Add(new CompiledFunction("fft"));
            functions.Add(new Function("f"));
            ILibraryViewToContractAddInAdapter library = new ILibraryViewToContractAddInAdapter(functions);
            string[] kinds = { "IUserFunction", "IRemoteFunction", "ICompiledFunction", "IFunction" };
            for (int i = 0; i < kinds.Length; i++)
            {
                AssertDispatch(functions.Functions[i], library.Functions.GetItem(i), new ILibraryContractToViewAddInAdapter(library).Functions[i], kinds[i]);
            }
        }
    }
}
