namespace CALVETIX.Tests.DataPool
{
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Types;
    using Xunit;
    using Pool = CALVETIX.IPEmotion.DataPool.DataPool;

    public class FormulaErrorTextTests
    {
        [Fact]
        public void ParseErrorNamesTheOperatorTheElementAndThePosition()
        {
            var group = new Pool().CreateGroup("Test");
            group.AddSignal("speed", 2, 0.0, 1.0, DataType.FLOAT64);

            var error = Assert.Throws<ParameterValueInvalidException>(() => group.AddFormula("bad", "\"speed\" * )"));

            Assert.Contains("The bracket ) directly after the operator * at position 10 is no valid formula element", error.Message);
        }
    }
}
