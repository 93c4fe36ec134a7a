/*
 * Walks the setup dialogs from the welcome to the first turn: the player count, each name, the
 * phrase count, and whether to hear the phrases. Each test reaches its step through Game.Welcome
 * or Game.Demo before acting. An invalid answer must repeat the question and leave the letter
 * boxes unfilled.
 */
using System.Linq;
using Xunit;

namespace Dbasic.Tests
{
    /// <summary>The player count, the names and the phrase count, up to the first turn.</summary>
    public class SetupTests
    {
        [Fact]
        public void StartupPlaysTheIntroAndMusicAndTheCountAsksForTheFirstName()
        {
            using (Game game = new Game())
            {
                game.Welcome();
                game.Heard("intro", "dreamy sky2");
                game.Enter("2");
                game.Shows("OK, player 1 enter your name.");
                game.Heard("twoplayers");
            }
        }

        [Fact]
        public void APlayerCountThatIsNotANumberOrOutsideOneToTenIsAskedAgain()
        {
            using (Game game = new Game())
            {
                game.Welcome();
                game.Enter("abc");
                game.Shows("Please enter a number from 1 to 10. How many players are playing?");
                // The error text may appear in either message box, so both boxes are checked.
                Assert.Contains("Enter a number please.", new[] { game.Box("first"), game.Box("second") });
                // 11 is above the 1 to 10 range, so it is asked again just like text.
                game.Enter("11");
                game.Shows("Please enter a number from 1 to 10. How many players are playing?");
            }
        }

        [Fact]
        public void NamesAreAskedOneByOneThenThePhraseCount()
        {
            using (Game game = new Game())
            {
                game.Welcome();
                game.Enter("2");
                game.Shows("OK, player 1 enter your name.");
                game.Enter("Ann");
                game.Shows("Player 2, please type your name.");
                // The prompt for player 2 is spoken as three clips, with the number as number2.
                game.Heard("player", "number2", "type");
                game.Enter("Bob");
                game.Shows("How many phrases do you want?");
                // The phrase question speaks the total available as number50.
                game.Heard("TotalPhrases", "number50", "HowMany");
            }
        }

        [Fact]
        public void TenPlayersPlayMoreAndReachTheFirstTurn()
        {
            using (Game game = new Game())
            {
                game.Welcome();
                game.Enter("10");
                game.Heard("more");
                game.Shows("OK, player 1 enter your name.");
                // P1 to P9 are entered in the loop, and each one prompts the next player by
                // number. P10 follows the spoken number10.
                for (int i = 1; i < 10; i++)
                {
                    game.Enter("P" + i);
                    game.Shows("Player " + (i + 1) + ", please type your name.");
                }
                game.Heard("player", "number10", "type");
                game.Enter("P10");
                game.Shows("How many phrases do you want?");
                game.Enter("3");
                // Answering No skips hearing the phrases, so the first turn prompt follows at
                // once.
                game.Answer("No");
                game.Shows("P1" + Game.FirstPrompt);
            }
        }

        [Fact]
        public void APhraseCountInRangeFillsTheLettersAndStartsTheFirstTurn()
        {
            using (Game game = new Game())
            {
                game.Demo("3", "Ann");
                Assert.Equal("Do you want to hear the phrases?", game.Dialog());
                // Three phrases give the heading, then three lowercase letters, then three
                // uppercase letters.
                Assert.Equal(new[] { "Letters left", "a", "b", "c", "A", "B", "C" }, game.List("lettersleft"));
                game.Answer("Yes");
                game.Heard("getstarted", "player", "upper");
                // The first six clips must be three pairs, each numbered b clip followed by the e
                // clip with the same number.
                string[] pairs = game.Played.Take(6).ToArray();
                for (int i = 0; i < 6; i += 2)
                {
                    Assert.Matches("^[0-9]+b$", pairs[i]);
                    Assert.Equal(pairs[i].TrimEnd('b') + "e", pairs[i + 1]);
                }
                game.Shows("Ann" + Game.FirstPrompt);
            }
        }

        [Fact]
        public void APhraseCountThatIsNotANumberUnderThreeOrOverTwentySixIsRefused()
        {
            using (Game game = new Game())
            {
                game.Demo("many", "Ann");
                game.Heard("HowMany");
                Assert.Contains("Try again with a number please.", new[] { game.Box("first"), game.Box("second") });
                game.Shows("How many phrases do you want?");
                // The accepted range is 3 to 26. Both 2 and 27 get their own dialog, and the
                // letters box keeps only its heading.
                game.Enter("2");
                Assert.Equal("Choose 3 phrases or higher please.", game.Dialog());
                game.Answer("OK");
                game.Enter("27");
                Assert.Equal("You can only have a maximum of 26 phrases.", game.Dialog());
                game.Answer("OK");
                game.Shows("How many phrases do you want?");
                Assert.Equal(new[] { "Letters left" }, game.List("lettersleft"));
            }
        }
    }
}
