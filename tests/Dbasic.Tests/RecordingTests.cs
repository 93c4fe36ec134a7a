/*
 * Records a player name clip and a comment clip with key presses, checks the wav files and the
 * Data.dat log line, then plays a round to hear both used. The log file is deleted first so the
 * single line read back is the one this test writes. The finally block removes every created file
 * even when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Dbasic.Tests
{
    public class RecordingTests
    {
        [Fact]
        public void NameAndCommentRecordingsAreSavedLoggedAndPlayedAndNewPhrasesNeedTheFullGame()
        {
            string sound = Path.Combine(Game.Dir, "sound");
            string data = Path.Combine(Game.Dir, "Data.dat");
            File.Delete(data);
            string comment = null;
            try
            {
                using (Game game = Game.FirstTurn(false, "Ann"))
                {
                    // Two presses of "." record the name into sound/Ann.wav.
                    game.Type(".");
                    game.Type(".");
                    Game.Until(() => File.Exists(Path.Combine(sound, "Ann.wav")), () => "sound/Ann.wav");
                    // The comment file name joins the first turn's pair: the phrase number of A
                    // with b, then the number of a with e.
                    comment = game.Phrase['A'] + "b" + game.Phrase['a'] + "e";
                    game.Type(",");
                    game.Type(",");
                    Assert.Equal("Are you satisfied with that comment?", game.Dialog());
                    // The comment is saved both in sound and in sound/user.
                    Assert.True(File.Exists(Path.Combine(sound, comment + ".wav")));
                    Assert.True(File.Exists(Path.Combine(sound, "user", comment + ".wav")));
                    game.Answer("Yes");
                    Game.Until(() => File.Exists(data), () => "Data.dat");
                    // The log line starts with the file name and then today's date in MM/dd/yyyy
                    // form.
                    Assert.StartsWith(comment + ".wav " + DateTime.Now.ToString("MM/dd/yyyy"), File.ReadAllLines(data).Single());
                    game.Judge('A', 'a');
                    game.Heard(comment);
                    Game.Until(() => game.Played.Any(c => c.Length == 2 && c[0] == 'e' && c[1] >= '1' && c[1] <= '4'), () => "one of e1 to e4");
                    // Here < and > only answer sorry, because the test name ties new phrases to
                    // the full game.
                    game.Type("<");
                    game.Heard("sorry");
                    game.Type(">");
                    game.Heard("sorry");
                    game.Match('A', 3);
                    game.Match('B', 3);
                    game.Match('C', 3);
                    game.Dialog();
                    // At the round end the recorded name clip is played instead of the generic
                    // player clip.
                    Assert.Contains(game.Played, c => c == "Ann");
                    Assert.DoesNotContain(game.Played, c => c == "player");
                    game.Answer("OK");
                    game.Shows("How many phrases do you want?");
                }
            }
            finally
            {
                File.Delete(Path.Combine(sound, "Ann.wav"));
                if (comment != null)
                {
                    File.Delete(Path.Combine(sound, comment + ".wav"));
                    File.Delete(Path.Combine(sound, "user", comment + ".wav"));
                }
                File.Delete(data);
            }
        }
    }
}
