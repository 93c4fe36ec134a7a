/*
 * Checks the user name step at startup: the demo name, a name that is too short, and a serial
 * number that is refused.
 */
using Xunit;

namespace Dbasic.Tests
{
    public class RegistrationTests
    {
        [Fact]
        public void DemoShowsTheDemoMessageThenTheWelcome()
        {
            using (Game game = new Game())
            {
                game.Shows("Please enter your user name");
                game.Enter("demo");
                game.ShowsWelcome();
                Assert.Contains("OK, you're playing a demo of the game and will be limited to the first 50 phrases.  Have fun, and please consider registering!", new[] { game.Box("first"), game.Box("second") });
                game.Heard("demo");
            }
        }

        [Fact]
        public void AUserNameUnderFourCharactersShutsDown()
        {
            using (Game game = new Game())
            {
                game.Shows("Please enter your user name");
                // Three characters is below the four in the test name, so the program answers
                // NiceTry and exits.
                game.Enter("abc");
                game.Heard("NiceTry");
                // Polls until Running turns false.
                Game.Until(() => !game.Running, () => "the program to end");
            }
        }

        [Fact]
        public void AnotherNameAsksForTheSerialAndAWrongSerialAsksAgainAlsoAtTheNextStart()
        {
            using (Game game = new Game())
            {
                game.Shows("Please enter your user name");
                game.Enter("Carol");
                game.Shows("Now please enter your serial number.");
                game.Heard("serialnumber");
                game.Enter("12345");
                game.Shows("Please enter your serial number again.");
                game.Heard("serialnumberagain");
            }
            // clearRegistry: false keeps what the first run stored, and the next start still asks
            // for the user name.
            using (Game game = new Game(clearRegistry: false))
            {
                game.Shows("Please enter your user name");
                game.Heard("Username");
            }
        }
    }
}
