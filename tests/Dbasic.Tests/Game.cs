using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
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
        public const string RegKey = "software\\BelraLio\\PhraseMadness";
        private static readonly Output output = new Output();
        private readonly Thread thread;
        private readonly long window;
        private int mark;
        public readonly Form Form;
        /// <summary>The phrase number each letter played so far leads to.</summary>
        public readonly Dictionary<char, string> Phrase = new Dictionary<char, string>();

        static Game()
        {
            Console.SetOut(output);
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
            Form = Until(() => Application.OpenForms.OfType<CEnhancedForm>().FirstOrDefault(), () => "the window");
            window = Ui(() => Form.Handle.ToInt64());
        }

        public bool Running
        {
            get { return thread.IsAlive; }
        }

        public static T Until<T>(Func<T> probe, Func<string> what, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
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

        public T Ui<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        // ---- keys, as a player types them ----

        public void Type(string text)
        {
            mark = output.Count;
            Xdotool("type --delay 30 -- \"" + text + "\"");
        }

        public void Enter(string text)
        {
            Type(text);
            Xdotool("key Return");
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

        /// <summary>Registers as demo, names the players and chooses the phrase count.</summary>
        public void Demo(string phrases, params string[] names)
        {
            Shows("Please enter your user name");
            Enter("demo");
            Shows("Welcome to Phrase Madness! How many players?");
            Enter(names.Length.ToString());
            foreach (string name in names)
            {
                Until(() => Prompt != null && Prompt.EndsWith("name."), () => "the name prompt");
                Enter(name);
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
        /// Types the uppercase letter and then lowercase letters until one matches it, learning the
        /// pairs from the clips played. Returns the matching lowercase letter.
        /// </summary>
        public char Match(char upper, int phrases)
        {
            while (true)
            {
                string n = Letter(upper);
                char lower = Enumerable.Range('a', phrases).Select(c => (char)c).Where(c => !Phrase.ContainsKey(c) || Phrase[c] == n).OrderBy(c => Phrase.ContainsKey(c) ? 0 : 1).First();
                if (Letter(lower) == n)
                {
                    return lower;
                }
                Until(() => Prompt != null && Prompt.StartsWith("Not Correct..."), () => "the miss");
            }
        }

        public void Dispose()
        {
            for (int i = 0; i < 100 && thread.IsAlive; i++)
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
