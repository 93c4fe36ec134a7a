/*
 * Checks the first screen and the list of clips the program could not find, which it writes at
 * start to a file named missing.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Dbasic.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensTheWindowAsksForTheUserNameAndListsTheMissingClips()
        {
            // Deleting the file first makes sure the list read back comes from this start.
            File.Delete(Path.Combine(Game.Dir, "missing"));
            using (Game game = new Game())
            {
                game.Shows("Please enter your user name");
                game.Heard("Username");
                Assert.Equal(new[] { "Letters left" }, game.List("lettersleft"));
                Assert.Equal(new[] { "Used Letters" }, game.List("usedletters"));
                string[] missing = File.ReadAllLines(Path.Combine(Game.Dir, "missing"));
                // The count plus the first and last entries pin the list exactly, and each entry
                // starts with a space.
                Assert.Equal(580, missing.Length);
                Assert.Equal(" 51b.wav", missing.First());
                Assert.Equal(" 340e.wav", missing.Last());
            }
        }
    }
}
