/*
 * Leaves a player idle after an uppercase letter and checks the spoken call for a lowercase letter
 * and the later nag clip.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Dbasic.Tests
{
    public class TimerTests
    {
        [Fact]
        public void AnIdlePlayerIsCalledWithTheCaseToTypeThenNagged()
        {
            using (Game game = Game.Start("3", "Ann"))
            {
                game.Letter('A');
                game.Heard("player", "lower");
                // The regex accepts only timer1 through timer24.
                Game.Until(() => game.Played.Any(c => Regex.IsMatch(c, "^timer([1-9]|1[0-9]|2[0-4])$")), () => "one of timer1 to timer24");
            }
        }
    }
}
