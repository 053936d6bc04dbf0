/*
 * Tests the wrapper's FormulaWorkspace and Formula classes by parsing, building elements,
 * preparing and calculating formulas. A workspace holds the variables and settings, and a Formula
 * parses text against it. After a successful parse the tests call BuildElements, Prepare,
 * Calculate or Reset. Variable values are set on the VariableDouble objects between calculations,
 * and Calculate reads them at that moment. The user function list is static on FormulaWorkspace,
 * so the test that fills it clears it again in a finally block.
 */
namespace CALVETIX.Tests.Formula
{
    using System;
    using System.Linq;
    using CALVETIX.GarleVia.Wrapper;
    using Xunit;

    /// <summary>
    /// The formula jobs through the wrapper's classes (part 034) on the formula engine stand-in (stubs/GarleViaCtc).
    /// One class, so the engine-wide user function list is not shared between parallel tests.
    /// </summary>
    public class FormulaTests
    {
        /// <summary>
        /// Runs each step and then one calculation, giving one result per step in the order passed.
        /// ToArray forces the lazy Select, so the steps run here and in sequence. Results are
        /// rounded to nine decimals so that sums such as 0.2 + 0.4, which come out as
        /// 0.6000000000000001, still equal the literal expected values.
        /// </summary>
        private static double[] Calculate(Formula formula, params Action[] before)
        {
            return before.Select(step =>
            {
                step();
                double result = 0;
                // A false return fails the test at once, so no later step runs after a failed
                // calculation.
                Assert.True(formula.Calculate(ref result));
                return Math.Round(result, 9);
            }).ToArray();
        }

        [Fact]
        public void CalculatesOverTwoVariablesReadAtCalculationTime()
        {
            var workspace = new FormulaWorkspace();
            workspace.ChangeNoValueValue(-1);
            var speed = new VariableDouble(1, "speed", "speed(Group 1)");
            var time = new VariableDouble(2, "time");
            Assert.True(workspace.SetVariableDouble(speed) && workspace.SetVariableDouble(time));
            var formula = new Formula();
            // The formula quotes the third constructor argument of speed, not the plain name
            // speed.
            Assert.True(formula.Parse(workspace, "\"speed(Group 1)\" * \"time\" + 2 ^ 3"));
            Assert.True(formula.Prepare());

            // Worked: 3 * 4 + 2^3 = 12 + 8 = 20, and 5 * 0.5 + 8 = 10.5. The third step keeps
            // speed at 5 and sets time to -1, which would give 5 * -1 + 8 = 3. Instead -1 is
            // expected, because an operand equal to the no-value value set above turns the whole
            // result into that value.
            Assert.Equal(new[] { 20.0, 10.5, -1.0 }, Calculate(formula,
                () => { speed.ActualValue = 3; time.ActualValue = 4; },
                () => { speed.ActualValue = 5; time.ActualValue = 0.5; },
                () => { time.ActualValue = -1; }));
        }

        [Fact]
        public void IntegralOverSeveralCalculationsStartsAgainAfterReset()
        {
            var workspace = new FormulaWorkspace();
            // With a system rate of 10, each calculation step is 1/10.
            workspace.ChangeSystemRate(10);
            var flow = new VariableDouble(1, "flow");
            workspace.SetVariableDouble(flow);
            var formula = new Formula();
            Assert.True(formula.Parse(workspace, "INT(\"flow\")"));
            // HistoryUsed is read after BuildElements and is expected true for INT, whose result
            // depends on earlier calculations.
            Assert.True(formula.BuildElements() && formula.HistoryUsed && formula.Prepare());

            // The expected values match a trapezoid sum: the first call gives 0, then (1 + 3) / 2
            // * 0.1 = 0.2, then 0.2 + (3 + 5) / 2 * 0.1 = 0.6.
            Assert.Equal(new[] { 0.0, 0.2, 0.6 }, Calculate(formula,
                () => flow.ActualValue = 1, () => flow.ActualValue = 3, () => flow.ActualValue = 5));
            Assert.True(formula.Reset());
            // After the reset the sum starts again while flow stays at 5: 0, then (5 + 5) / 2 *
            // 0.1 = 0.5.
            Assert.Equal(new[] { 0.0, 0.5 }, Calculate(formula, () => { }, () => { }));
        }

        /// <summary>
        /// Positions are zero-based character offsets. In "a" + * 2 the star is at 6, in IF("a"; 1)
        /// the closing bracket is at 9, and in 1,5 the comma is at 1. For the unclosed bracket the
        /// position is 8, the length of the text.
        /// </summary>
        [Theory]
        [InlineData("\"a\" + * 2", Formula.E_OPERATOR_NOT_SUITABLE_FOR_FOLLOW, 6)]
        [InlineData("(\"a\" + 1", Formula.E_TOO_MANY_BRACKETS_OPEN, 8)]
        [InlineData("\"a\" \"a\"", Formula.E_OPERAND_FOLLOWS_OPERAND, 4)]
        [InlineData("IF(\"a\"; 1)", Formula.E_OPERAND_COUNT, 9)]
        [InlineData("1,5 * \"a\"", Formula.E_THOUSANDS_SEPARATOR, 1)]
        [InlineData("2 * \"b\"", Formula.E_INVALID_VARIABLE, 4)]
        public void SyntaxErrorGivesCodeAndPosition(string text, uint code, int position)
        {
            var workspace = new FormulaWorkspace();
            var a = new VariableDouble(1, "a");
            workspace.SetVariableDouble(a);
            UInt16 errorPosition = 0;

            // With a position reference, Parse returns an error code instead of a bool.
            Assert.Equal(code, new Formula().Parse(workspace, text, ref errorPosition));
            Assert.Equal(position, errorPosition);
        }

        [Fact]
        public void UnknownVariableIsRefusedUnlessTheWorkspaceAddsIt()
        {
            var workspace = new FormulaWorkspace();
            string error = null;
            // -2 and this message are expected for a quoted name the workspace does not hold.
            Assert.Equal(-2, workspace.ParseFormula("\"missing\" * 2", ref error));
            Assert.StartsWith("There is an operand in the formula that is variable", error);

            workspace.AddUnknownVariables = true;
            var formula = new Formula();
            Assert.True(formula.Parse(workspace, "\"missing\" * 2") && formula.BuildElements());
            // Elements are stored root first: element 0 is the multiplication and element 1 is the
            // added variable.
            Assert.Equal("missing", ((VariableDouble)formula.GetElement(1)).Name);
        }

        [Fact]
        public void OperatorListHasBuiltInsAndRegisteredUserFunctionWhichCannotBeCalled()
        {
            // Read before appending, so the new function's index equals this count; user functions
            // come after the built-ins.
            uint count = FormulaWorkspace.GetAvailableOperatorTypeCount();
            var function = new UserFunction { FunctionName = "SCALE(;)", OperationName = "SCALE", Description = "Scales", DllName = "scale.dll" };
            function.AddParameter(new UserFunctionOperand { DataType = 10 });
            function.AddParameter(new UserFunctionInitParameterDouble { DataType = 10, InitValue = 2 });
            try
            {
                // 0 is the success code.
                Assert.Equal(0u, FormulaWorkspace.AppendUserFunction(function));
                Assert.Equal(count + 1, FormulaWorkspace.GetAvailableOperatorTypeCount());
                string name = null, description = null;
                FormulaWorkspace.GetAvailableOperatorTypeInfo(count, ref name, ref description);
                Assert.Equal("SCALE(;)", name);
                // Built-ins are looked up with their OperatorType value as the index.
                FormulaWorkspace.GetAvailableOperatorTypeInfo((uint)OperatorType.OPERATOR_IF, ref name, ref description);
                Assert.Equal("IF(;;)", name);
                Assert.StartsWith("If/Then/Else", description);

                var formula = new Formula();
                // A fresh workspace still knows SCALE because the list is shared by every
                // workspace. The lower-case call is accepted as well.
                Assert.True(formula.Parse(new FormulaWorkspace(), "scale(1.5; 3)") && formula.BuildElements());
                var external = Assert.IsType<OperatorExternal>(formula.GetStartElement());
                Assert.Equal("SCALE", external.OperationName);
                // Init parameter 0 is the second argument, 3, not the operand 1.5.
                Assert.Equal(3.0, external.GetInitParameterValue(0));
                double result = 0;
                // The test creates no scale.dll, and Calculate is expected to report failure
                // without throwing.
                Assert.False(formula.Calculate(ref result));
            }
            finally
            {
                // Clearing here returns the static list to built-ins only for later tests, even
                // when an assertion above fails.
                FormulaWorkspace.ClearUserFunctions();
            }
        }

        [Fact]
        public void ParsedFormulaElementsAreReadBack()
        {
            var workspace = new FormulaWorkspace();
            var oil = new VariableDouble(7, "T_öl", 50.0);
            workspace.SetVariableDouble(oil);
            var formula = new Formula();
            Assert.True(formula.Parse(workspace, "IF(\"T_öl\" > 1; -PI; SYSTEMRATE)") && formula.BuildElements());

            // Elements come in prefix order, each operator before its operands: IF, >, T_öl, 1,
            // the negation, PI, then SYSTEMRATE.
            Assert.Equal(new[] { ElementType.Operator, ElementType.Operator, ElementType.OperandVariableDouble, ElementType.OperandConstantDouble,
                                 ElementType.Operator, ElementType.OperandConstantDouble, ElementType.OperandInternalDouble },
                         Enumerable.Range(0, formula.GetElementCount()).Select(i => formula.GetElement(i).GetElementType()).ToArray());
            var root = (Operator)formula.GetStartElement();
            Assert.Equal(OperatorType.OPERATOR_IF, root.OperatorType);
            Assert.Equal(OperatorType.OPERATOR_LARGER, ((Operator)root.GetOperand(0)).OperatorType);
            Assert.Equal(OperatorType.OPERATOR_NEGATE, ((Operator)root.GetOperand(1)).OperatorType);
            var variable = (VariableDouble)formula.GetElement(2);
            Assert.Equal(new object[] { 7, "T_öl" }, new object[] { variable.Id, variable.Name });
            Assert.Equal(Math.PI, formula.GetElement(5).GetConstantValue());
            Assert.Equal(InternalDoubleType.SystemRate, ((InternalDouble)formula.GetElement(6)).InternalDoubleType);
            // The automatic rate comes out as 50, the value given to the constructor of the
            // formula's only variable.
            Assert.Equal(50.0, formula.CalcAutoSamplingRate());
        }

        [Fact]
        public void ReplaceIfPutsTheRewriteInTheNestedIfsPlace()
        {
            var formula = new Formula();
            Assert.True(formula.Parse(new FormulaWorkspace(), "2 * IF(1 > 0; 3; 4)") && formula.BuildElements());
            // The test expects an addition in place of the IF, as the multiplication's second
            // operand.
            formula.ReplaceIf();

            var root = (Operator)formula.GetStartElement();
            var add = (Operator)root.GetOperand(1);
            Assert.Equal(OperatorType.OPERATOR_ADD, add.OperatorType);
            // Both parent links are checked, so the rewritten tree can be walked upward from the
            // new node and from below it.
            Assert.Same(root, add.ParentOperator);
            Assert.Same(add, add.GetOperand(0).ParentOperator);
        }

        [Fact]
        public void UserOperationFileReadWithoutAnExtensionNamesItsLibraryAsWritten()
        {
            // A unique folder for each run; it is deleted with its contents in the finally block.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString());
            System.IO.Directory.CreateDirectory(dir);
            try
            {
                string xml = System.IO.Path.Combine(dir, "ops.xml"), library = System.IO.Path.Combine(dir, "calc.dll");
                // The file names the library only as calc.dll, with no folder.
                System.IO.File.WriteAllText(xml, "<CALVETIX-Configuration-File><ExternDllImport><ParamList><name>calc.dll</name></ParamList></ExternDllImport></CALVETIX-Configuration-File>");
                System.IO.File.WriteAllText(library, string.Empty);
                // The expected result is the library's full path, the xml's folder joined with the
                // listed name.
                Assert.Equal(library, FormulaWorkspace.ReadUserFunctions(xml, null, true));
            }
            finally
            {
                System.IO.Directory.Delete(dir, true);
            }
        }
    }
}
