/*
 * Drives a started game through turns and checks what each key does, using the Game helper to
 * type, wait for shown text and look at the played clips. Each test starts either from a phrase
 * count with Game.Start or from a judged first turn with Game.FirstTurn. It then asserts on
 * prompts, list boxes, the scoreboard and the ordered Played clip names. Spoken numbers are
 * checked as clip sequences, so a percentage appears as a tens clip followed by a unit clip.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Dbasic.Tests
{
    /// <summary>Turns, keys during play, the spoken numbers and the round end.</summary>
    public class PlayTests
    {
        [Fact]
        public void AMissLaughsAndPassesTheTurnAMatchScoresMovesTheLettersAndPassesIt()
        {
            using (Game game = Game.Start("10", "Ann", "Bob"))
            {
                char upper = 'A';
                // Tries uppercase letters from A onward until Miss returns true, so the test does
                // not need to know which letter gives a miss.
                while (!game.Miss(upper, 10))
                {
                    upper++;
                }
                // With two players, Turns % 2 picks the name index, so an odd turn count names the
                // second player.
                game.Shows("Not Correct..." + game.Names[game.Turns % 2] + ", please type an upper case letter.");
                Assert.Contains(game.Played, c => c.StartsWith("laughtrack"));
                // The regex accepts only c1 through c23, and Until polls for it instead of
                // asserting at once.
                Game.Until(() => game.Played.Any(c => Regex.IsMatch(c, "^c([1-9]|1[0-9]|2[0-3])$")), () => "one of c1 to c23");
                // The used letters box holds a heading row, so it is one entry longer than Used.
                Assert.Equal(game.Used.Count + 1, game.List("usedletters").Length);
                char lower = game.Match(upper, 10);
                game.Shows(game.Names[game.Turns % 2] + ", type an uppercase letter");
                game.Heard("cheer");
                Assert.Equal(game.Scores, game.Box("scoreboard"));
                Assert.Contains(upper.ToString(), game.List("usedletters"));
                Assert.Contains(lower.ToString(), game.List("usedletters"));
                // A matched pair must leave the letters left box in both cases.
                Assert.DoesNotContain(upper.ToString(), game.List("lettersleft"));
                Assert.DoesNotContain(lower.ToString(), game.List("lettersleft"));
            }
        }

        [Fact]
        public void UsedOutOfRangeAndUppercaseLettersWhileAnEndingIsAwaitedAreRefused()
        {
            using (Game game = Game.Start("3", "Ann"))
            {
                // With three phrases only A to C and a to c exist, so after this match A counts as
                // used and Z is out of range.
                game.Match('A', 3);
                game.Type("A");
                game.Shows("letter used.");
                game.Heard("used");
                game.Type("Z");
                game.Shows("try again.");
                game.Heard("buzz");
                // After an uppercase letter the game waits for its lowercase ending, so an
                // uppercase C only buzzes and the lower case prompt stays.
                game.Letter('B');
                game.Type("C");
                game.Heard("buzz");
                Assert.Equal("Ann, type a lower case letter", game.Prompt);
            }
        }

        [Fact]
        public void EnterReportsNoTurnsBangShowsThePairSpaceReplaysItAndDigitsAreKeptFromPlay()
        {
            using (Game game = Game.Start("3", "Ann"))
            {
                // Return before any turn reports that there are no turns and plays a laugh.
                game.Press("Return");
                game.Heard("NoTurns");
                Assert.Contains(game.Played, c => c.StartsWith("laughtrack"));
                string n = game.Letter('A');
                // The "!" key opens a dialog naming the pair as n, then b, digits and e.
                game.Type("!");
                Assert.Matches("^" + n + "b[0-9]+e$", game.Dialog());
                game.Answer("OK");
                game.Heard("buzz");
                // The digit is ignored and the space replays the b clip, so no buzz may be played.
                game.Type("5 ");
                game.Heard(n + "b");
                Assert.DoesNotContain("buzz", game.Played);
                Assert.Equal("Ann, type a lower case letter", game.Prompt);
            }
        }

        [Fact]
        public void EnterAfterAFirstMatchReportsAHundredPercent()
        {
            using (Game game = Game.FirstTurn(true, "Ann"))
            {
                game.Press("Return");
                // One point in one turn is 100 percent, spoken as number1 then numberhundred and
                // followed by the verdict clips.
                game.Heard("youhave", "number1", "points", "taken", "number1", "turns", "number1", "numberhundred", "percent", "GreatMemory", "Terrible");
            }
        }

        [Fact]
        public void NumbersAreSpokenDigitByDigitAndTensWithTheirUnit()
        {
            using (Game game = Game.FirstTurn(false, "Ann"))
            {
                game.Press("Return");
                // The first turn was not a match, so 0 points in 1 turn is 0 percent, spoken as
                // the single clip number0.
                game.Heard("youhave", "number0", "points", "taken", "number1", "turns", "number0", "percent");
                game.Judge('A', 'a');
                game.Match('A', 3);
                game.Press("Return");
                // With one point, three turns give 33 percent, spoken as number30 then number3,
                // and four turns give 25 percent, spoken as number20 then number5.
                string[] percent = game.Turns == 3 ? new[] { "number30", "number3" } : new[] { "number20", "number5" };
                game.Heard(new[] { "youhave", "number1", "points", "taken", "number" + game.Turns, "turns" }.Concat(percent).Concat(new[] { "percent" }).ToArray());
            }
        }

        [Fact]
        public void TheRoundEndsWithTheFinalScoresAndANewRoundKeepsThePlayers()
        {
            using (Game game = Game.Start("3", "Ann", "Bob"))
            {
                game.Match('A', 3);
                game.Match('B', 3);
                game.Match('C', 3);
                Assert.Equal("You win! Here are the scores. " + game.Scores, game.Dialog());
                Assert.Equal(game.Scores, game.Box("scoreboard"));
                Assert.Contains(game.Played, c => c == "scores");
                game.Answer("OK");
                game.Shows("How many phrases do you want?");
                Assert.Equal(new[] { "Letters left" }, game.List("lettersleft"));
                Assert.Equal(new[] { "Used Letters" }, game.List("usedletters"));
                game.Enter("3");
                game.Answer("No");
                game.Shows("Ann" + Game.FirstPrompt);
            }
        }

        [Fact]
        public void AtTheRoundEndHalfAccuracyGetsTheLaugh()
        {
            using (Game game = Game.FirstTurn(false, "Ann"))
            {
                game.Match('A', 3);
                // Each match puts its upper and lower letter into Used, so Used.Count / 2 counts
                // matches, and misses are added until turns exceed matches by three. After two
                // more matches, 3 points in 6 turns gives the 50 percent checked below.
                while (game.Turns - game.Used.Count / 2 < 3)
                {
                    Assert.True(game.Miss('B', 3));
                }
                game.Match('B', 3);
                game.Match('C', 3);
                Assert.Equal("You win! Here are the scores. Ann: 3. ", game.Dialog());
                string[] played = game.Played;
                // Finds the last number50 that is directly followed by percent, so at + 2 is the
                // first clip after the percentage.
                int at = Enumerable.Range(0, played.Length - 1).Last(i => played[i] == "number50" && played[i + 1] == "percent");
                Assert.StartsWith("laughtrack", played[at + 2]);
                Assert.Equal("Terrible", played[at + 3]);
                game.Answer("OK");
                game.Shows("How many phrases do you want?");
            }
        }
    }
}
