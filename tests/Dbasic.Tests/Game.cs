using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic.Tests
{
    /// <summary>
    /// One run of the program, started as Main starts it (new b4p(args) on an STA thread), played
    /// through its window with xdotool and read through its boxes, lists, message boxes and the
    /// sound stand-in's "play" lines.
    /// </summary>
    public sealed class Game : IDisposable
    {
        public static readonly string Dir = Path.GetDirectoryName(typeof(b4p).Assembly.Location);
        /// <summary>The registry key the program keeps its user name in, as its _globals sets it.</summary>
        private static readonly string RegKey = ReadRegKey();
        private static readonly Output output = new Output();
        private readonly Thread thread;
        private readonly long window;
        private int mark;
        public readonly Form Form;
        /// <summary>The phrase number each letter played so far leads to.</summary>
        public readonly Dictionary<char, string> Phrase = new Dictionary<char, string>();
        /// <summary>The letters of the pairs found.</summary>
        public readonly HashSet<char> Used = new HashSet<char>();
        /// <summary>The turns judged so far; the player whose turn it is is Names[Turns % count].</summary>
        public int Turns;
        public string[] Names;
        public int[] Score;

        static Game()
        {
            Console.SetOut(output);
        }

        private static string ReadRegKey()
        {
            object program = FormatterServices.GetUninitializedObject(typeof(b4p));
            typeof(b4p).GetMethod("_globals", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(program, null);
            return (string)typeof(b4p).GetField("__main_regkey", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program);
        }

        public Game(bool clearRegistry = true)
        {
            if (clearRegistry)
            {
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(RegKey, false);
            }
            mark = output.Count;
            thread = new Thread(() => new b4p(new string[0]));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Form = Until(() => Application.OpenForms.OfType<CEnhancedForm>().FirstOrDefault(f => !f.IsDisposed), () => "the window");
            window = Ui(() => Form.Handle.ToInt64());
        }

        public bool Running
        {
            get { return thread.IsAlive; }
        }

        public static T Until<T>(Func<T> probe, Func<string> what)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (true)
            {
                try
                {
                    T value = probe();
                    if (value != null && !value.Equals(false))
                    {
                        return value;
                    }
                }
                catch (Exception) when (DateTime.Now < end)
                {
                }
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("Waited in vain for " + what());
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>Runs f on the program's thread, the only one that may touch its controls.</summary>
        public T Ui<T>(Func<T> f)
        {
            IAsyncResult call = Form.BeginInvoke(f);
            if (!call.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(30)))
            {
                throw new TimeoutException("The program's thread is not answering.");
            }
            return (T)Form.EndInvoke(call);
        }

        // ---- keys, as a player types them ----

        public void Type(string text)
        {
            mark = output.Count;
            Xdotool("type --delay 30 -- \"" + text + "\"");
        }

        /// <summary>Types the text into the focused box, waits until it shows there, then Enter.</summary>
        public void Enter(string text)
        {
            Type(text);
            Until(() => Prompt == text, () => "\"" + text + "\" typed; the box shows \"" + Prompt + "\"");
            Xdotool("key Return");
        }

        /// <summary>Presses one key by its X name, such as Return.</summary>
        public void Press(string key)
        {
            mark = output.Count;
            Xdotool("key " + key);
        }

        private void Xdotool(string args)
        {
            ProcessStartInfo info = new ProcessStartInfo("xdotool", "windowfocus --sync " + window + " " + args);
            info.UseShellExecute = false;
            Process.Start(info).WaitForExit();
        }

        // ---- what the window shows ----

        /// <summary>The text of the focused input box.</summary>
        public string Prompt
        {
            get { return Ui(() => Form.Controls.OfType<TextBox>().Where(b => b.Focused).Select(b => b.Text).FirstOrDefault()); }
        }

        public void Shows(string prompt)
        {
            Until(() => Prompt == prompt, () => "the prompt \"" + prompt + "\"; it shows \"" + Prompt + "\"");
        }

        /// <summary>Waits for the welcome, known by its end: no other prompt ends so.</summary>
        public void ShowsWelcome()
        {
            Until(() => (Prompt ?? "").EndsWith("! How many players?"), () => "the welcome; it shows \"" + Prompt + "\"");
        }

        public string Box(string name)
        {
            return Ui(() => Form.Controls.OfType<CEnhancedTextBox>().First(b => b.name == "__main_" + name).Text);
        }

        public string[] List(string name)
        {
            return Ui(() => Form.Controls.OfType<CEnhancedCombo>().First(c => c.name == "__main_" + name).Items.Cast<object>().Select(o => o.ToString()).ToArray());
        }

        // ---- message boxes ----

        private static Form DialogForm()
        {
            return Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
        }

        /// <summary>Waits for a message box and returns its text.</summary>
        public string Dialog()
        {
            return Until(() => Ui(() => DialogForm() == null ? null : (string)DialogForm().GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DialogForm())), () => "a message box");
        }

        /// <summary>Clicks a button of the open message box.</summary>
        public void Answer(string button)
        {
            Dialog();
            mark = output.Count;
            Ui(() => { DialogForm().Controls.OfType<Button>().First(b => b.Text == button).PerformClick(); return 0; });
            Until(() => !Running || Ui(() => DialogForm() == null), () => "the message box to close");
            // The window manager gives the keyboard back to the window; now and then Mono misses
            // that here, and a player then clicks into the input box, as this does.
            DateTime end = DateTime.Now.AddSeconds(2);
            while (Unfocused() && DateTime.Now < end)
            {
                Thread.Sleep(50);
            }
            if (Unfocused())
            {
                System.Drawing.Point at = Ui(() => Form.Controls.OfType<CEnhancedTextBox>().Where(b => b.Enabled && b.name != "__main_scoreboard").Select(b => b.PointToScreen(new System.Drawing.Point(b.Width / 2, b.Height / 2))).First());
                Xdotool("mousemove " + at.X + " " + at.Y + " click 1");
            }
        }

        /// <summary>Whether the window runs, with no message box open and no input box focused.</summary>
        private bool Unfocused()
        {
            try
            {
                return Ui(() => DialogForm() == null && !Form.Controls.OfType<TextBox>().Any(b => b.Focused));
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        // ---- what the sound stand-in plays ----

        /// <summary>The clips played since the last key or click, by file name.</summary>
        public string[] Played
        {
            get { return output.Since(mark).Where(l => l.StartsWith("play ")).Select(l => Path.GetFileNameWithoutExtension(l.Substring(l.LastIndexOf('\\') + 1))).ToArray(); }
        }

        public void Heard(params string[] clips)
        {
            Until(() => Contains(Played, clips), () => "the clips " + string.Join(" ", clips) + "; played: " + string.Join(" ", Played));
        }

        private static bool Contains(string[] played, string[] clips)
        {
            for (int i = 0; i + clips.Length <= played.Length; i++)
            {
                if (played.Skip(i).Take(clips.Length).SequenceEqual(clips))
                {
                    return true;
                }
            }
            return false;
        }

        // ---- setting up a game ----

        public const string FirstPrompt = ", enter an uppercase letter, press , to record a comment, press . to record your name, press < to record the beginning of a new phrase, and press > to record its end.";

        /// <summary>Registers as demo, up to the question how many players.</summary>
        public void Welcome()
        {
            Shows("Please enter your user name");
            Enter("demo");
            ShowsWelcome();
        }

        /// <summary>Registers as demo, names the players and chooses the phrase count.</summary>
        public void Demo(string phrases, params string[] names)
        {
            Names = names;
            Score = new int[names.Length];
            Welcome();
            Enter(names.Length.ToString());
            for (int i = 0; i < names.Length; i++)
            {
                Shows(i == 0 ? "OK, player 1 enter your name." : "Player " + (i + 1) + ", please type your name.");
                Enter(names[i]);
            }
            Shows("How many phrases do you want?");
            Enter(phrases);
        }

        /// <summary>Types a letter and returns the phrase number its clip names.</summary>
        public string Letter(char letter)
        {
            Type(letter.ToString());
            string clip = Until(() => Played.FirstOrDefault(c => c.EndsWith(char.IsUpper(letter) ? "b" : "e") && char.IsDigit(c[0])), () => "the clip of " + letter);
            return Phrase[letter] = clip.Substring(0, clip.Length - 1);
        }

        /// <summary>
        /// Plays one turn: the uppercase letter, then the lowercase letter chosen from the phrase
        /// number the uppercase one played. Waits until the turn is judged and returns whether
        /// the pair matched.
        /// </summary>
        public bool Turn(char upper, Func<string, char> choose)
        {
            string n = Letter(upper);
            char lower = choose(n);
            bool hit = Letter(lower) == n;
            Until(() => Ui(() => DialogForm() != null) || Prompt.StartsWith("Not Correct...") || Prompt.EndsWith(", type an uppercase letter"), () => "the turn to end");
            if (hit)
            {
                Used.Add(upper);
                Used.Add(lower);
                Score[Turns % Names.Length]++;
            }
            Turns++;
            return hit;
        }

        public bool Judge(char upper, char lower)
        {
            return Turn(upper, n => lower);
        }

        /// <summary>
        /// An unused lowercase letter: one known to lead to phrase n (or else to another phrase)
        /// first, then one not yet heard.
        /// </summary>
        private char Choose(int phrases, string n, bool same)
        {
            return Enumerable.Range('a', phrases).Select(c => (char)c).Where(c => !Used.Contains(c)).OrderBy(c => !Phrase.ContainsKey(c) ? 1 : (Phrase[c] == n) == same ? 0 : 2).First();
        }

        /// <summary>Plays turns with the uppercase letter until its pair is found; returns it.</summary>
        public char Match(char upper, int phrases)
        {
            char lower = ' ';
            while (!Turn(upper, n => lower = Choose(phrases, n, true)))
            {
            }
            return lower;
        }

        /// <summary>Plays a turn meant to miss; returns whether it missed.</summary>
        public bool Miss(char upper, int phrases)
        {
            return !Turn(upper, n => Choose(phrases, n, false));
        }

        /// <summary>The scoreboard as the scores stand.</summary>
        public string Scores
        {
            get { return string.Concat(Names.Select((name, i) => name + ": " + Score[i] + ". ")); }
        }

        /// <summary>Starts a demo for the players, No to hearing the phrases, up to the first turn.</summary>
        public static Game Start(string phrases, params string[] names)
        {
            Game game = new Game();
            game.Demo(phrases, names);
            game.Answer("No");
            game.Shows(names[0] + FirstPrompt);
            return game;
        }

        /// <summary>
        /// Starts a demo of 3 phrases for the players, No to hearing them, until the first turn,
        /// A and a, comes out as wanted (the letters' pairs are shuffled anew each time).
        /// </summary>
        public static Game FirstTurn(bool hit, params string[] names)
        {
            for (int i = 0; ; i++)
            {
                Game game = Start("3", names);
                if (game.Judge('A', 'a') == hit || i == 40)
                {
                    return game;
                }
                game.Dispose();
            }
        }

        /// <summary>Closes what message box is open, then the window, and waits for the program to end.</summary>
        public void Dispose()
        {
            for (int i = 0; i < 50 && thread.IsAlive; i++)
            {
                try
                {
                    Ui(() => { Form dialog = DialogForm(); if (dialog != null) dialog.Close(); else Form.Close(); return 0; });
                }
                catch (Exception)
                {
                }
                thread.Join(200);
            }
            if (thread.IsAlive)
            {
                throw new TimeoutException("The program did not end when its window closed.");
            }
        }

        private sealed class Output : TextWriter
        {
            private readonly List<string> lines = new List<string>();
            private readonly StringBuilder line = new StringBuilder();

            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }

            public override void Write(char c)
            {
                lock (lines)
                {
                    if (c == '\n')
                    {
                        lines.Add(line.ToString().TrimEnd('\r'));
                        line.Clear();
                    }
                    else
                    {
                        line.Append(c);
                    }
                }
            }

            public int Count
            {
                get { lock (lines) return lines.Count; }
            }

            public string[] Since(int n)
            {
                lock (lines) return lines.Skip(n).ToArray();
            }
        }
    }
}
