using Xunit;

namespace Shockmaster.Tests
{
    public class SmokeTest : ProgramTest
    {
        [Fact]
        public void Starts()
        {
            FormMain main = StartProgram();
            Assert.Equal(FormMain.MenuType.Treatment, main.Current_Menu);
            Assert.True(System.IO.File.Exists(Data + "/Params.xml"));
        }
    }
}
