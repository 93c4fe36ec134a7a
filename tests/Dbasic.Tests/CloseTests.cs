/*
 * Checks how the program ends: closing its window ends the program's thread and disposes the form,
 * and after a failing startup sub, Yes goes on to the welcome while No ends the program.
 */
using System.IO;
using Xunit;

namespace Dbasic.Tests
{
    public class CloseTests
    {
        [Fact]
        public void ClosingTheWindowEndsTheProgram()
        {
            using (Game game = new Game())
            {
                game.Welcome();
                // Close runs through Ui, on the program's thread, and Until waits up to 20 seconds
                // for that thread to end.
                game.Ui(() => { game.Form.Close(); return 0; });
                Game.Until(() => !game.Running, () => "the program to end");
                Assert.True(game.Form.IsDisposed);
            }
        }

        [Fact]
        public void AnErrorInASubAsksWhetherToContinueYesGoesOnNoCloses()
        {
            string intro = Path.Combine(Game.Dir, "sound", "intro.wav");
            // Renamed rather than deleted, so the finally block puts it back even when an
            // assertion fails.
            File.Move(intro, intro + ".away");
            try
            {
                using (Game game = new Game())
                {
                    game.Shows("Please enter your user name");
                    game.Enter("demo");
                    // Both Dialog calls read the same open message box.
                    Assert.StartsWith("An error occurred on sub __main_startup.", game.Dialog());
                    Assert.EndsWith("Continue?", game.Dialog());
                    game.Answer("Yes");
                    game.ShowsWelcome();
                    game.Enter("2");
                    game.Shows("OK, player 1 enter your name.");
                }
                using (Game game = new Game())
                {
                    game.Shows("Please enter your user name");
                    game.Enter("demo");
                    // Answer itself waits for the box before clicking.
                    game.Answer("No");
                    Game.Until(() => !game.Running, () => "the program to end");
                }
            }
            finally
            {
                File.Move(intro + ".away", intro);
            }
        }
    }
}
