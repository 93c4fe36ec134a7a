/*
 * Runs a spoken memory game played at the keyboard. Every phrase is stored as a beginning clip and
 * an ending clip, and players pick a beginning with an uppercase letter and an ending with a
 * lowercase letter, scoring when both point at the same phrase. All typing reaches
 * __main_typedkey, which uses the mode in __main_k and the sub name in __main_cb to pass on either
 * a whole line or single keys, so each step sets both before it prompts. Control runs from
 * __main_app_start through the registry check, __main_startup, the player count, the names and the
 * phrase count to __main_getphrases1. After that __main_checkanswers handles each key until all
 * pairs are matched and __main_glo2 starts a new round. __main_play and __main_say block until
 * their clip ends, so spoken prompts come out in call order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.Runtime.InteropServices;
using Dbasic.EnhancedControls;
namespace Dbasic
{
    public partial class b4p
    {
      /// <summary>
      /// Gives every game field its starting value; the constructor calls it after initialize and
      /// before __main_app_start. Counts and flags are text such as "0" and "false", because the
      /// rest of the code compares them as strings with LCompareEqual and CompareEqual. The array
      /// sizes set hard limits: ten player slots for names, scores, ranks and turns, 100 slots for
      /// hits, misses and accuracy, and 1000 for the phrase and letter tables, whose indexes run up
      /// to totalphrases inclusive.
      /// </summary>
      private string _globals()
      {
            var__main_misses = new string[100];
            var__main_hits = new string[100];
            var__main_accuracy = new string[100];
            // started stays "false" until __main_getphrases1 begins play, and __main_yourturn_tick
            // does nothing until it is "true".
            __main_started = "false";
            __main_fullgame = "false";
            // Registry path that __main_app_start and __main_getusername read and write for the
            // user name and serial number.
            __main_regkey = "software\\BelraLio\\PhraseMadness";
            var__main_buffer = new byte[0];
            __main_username = "";
            // serialnumber and usernamelength start at "0" and are replaced from the registry in
            // __main_app_start.
            __main_serialnumber = "0";
            __main_usernamelength = "0";
            // sleeping tells __main_yourturn_tick whether the current player has already been
            // named since their last key.
            __main_sleeping = "false";

            __main_randomtimer = "0";
            var__main_string = new byte[0];
            var__main_secret = new byte[0];
            __main_passphrase = "Phrase Madness Game By Northwind Studio";
            // recording is "false" between recordings; the ".", "<", ">" and "," keys in
            // __main_checkanswers flip it, so one press starts a recording and the next one saves
            // it.
            __main_recording = "false";
            __main_sc = "0";
            __main_b = "0";
            __main_e = "0";
            // chp is "true" while a clip plays on channelf1, which lets the next key in
            // __main_typedkey stop that clip.
            __main_chp = "false";
            __main_cb = "";
            // __main_k is the input mode read by __main_typedkey: "3" clears the box and then
            // waits for a line, "1" waits for Enter, "2" passes each key on, and "0" ignores keys.
            __main_k = "0";
            var__main_temp1 = new string[0];
            // matches counts the pairs found in the current round; the round ends when it equals
            // phrases.
            __main_matches = "0";
            __main_totalphrases = "0";
            // Slot i holds the clip name "ib" or "ie" once __main_app_start or __main_glo2 fills
            // them; __main_randomize swaps slots of both tables together.
            var__main_beginnings = new string[1000];
            var__main_endings = new string[1000];
            // bk and ek hold the uppercase and lowercase keys of the pair being played; on a match
            // they are added to lused and uused.
            __main_bk = "";
            __main_ek = "";
            __main_active = "false";
            __main_uused = "";
            __main_lused = "";
            // pb maps an uppercase letter's position to a phrase slot, and pe does the same for a
            // lowercase letter; __main_randomize fills and shuffles them.
            var__main_pb = new string[1000];
            var__main_pe = new string[1000];
            // players is the number of players, and player is the index of the one whose turn it
            // is.
            __main_players = "0";
            __main_player = "0";
            // Per-player tables with ten slots, matching the upper limit of 10 that
            // __main_howmanyplayers enforces.
            var__main_playername = new string[10];
            var__main_score = new string[10];
            var__main_rank = new string[10];
            var__main_turns = new string[10];
            __main_phrases = "0";
            __main_commentname = "";
            return "";
      }
        /// <summary>
        /// Prompts for the number of phrases to play. Mode "3" makes __main_typedkey clear the box
        /// on the next key and then collect a line, and cb "getphrases1" sends that line to
        /// __main_getphrases1. The value of totalphrases, the highest phrase slot available, is
        /// spoken through __main_saynumbers between the two clips.
        /// </summary>
        private string __main_getphrases()
        {
            try
            {
                __main_k = "3";
                __main_cb = "getphrases1";
                __main_cheer();
                __main_display("How many phrases do you want?");
                __main_play("TotalPhrases");
                __main_saynumbers(__main_totalphrases);
                __main_play("HowMany");
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_getphrases");
                return "";
            }
        }
        /// <summary>
        /// Takes the typed player count. A value that fails IsNumber only shows a message, and the
        /// checks below then run on the count held from before; that count starts at "0" and so
        /// leads to the re-prompt. Counts 1, 2 and 3 each have their own clip. A count of 0, an
        /// empty value or anything above 10 asks again, with cb pointing back here. Counts 4 to 10
        /// play "more". Every accepted count moves on to __main_getnames1.
        /// </summary>
        private string __main_howmanyplayers( string var__main_pl)
        {
            try
            {
                // Stops whatever channelf1 is playing, such as the intro from __main_startup,
                // before the next prompt is spoken. Playing is turned into text and lowered so it
                // can be compared with "true", a pattern used throughout this file.
                if (__main_channelf1.Playing.ToString(cul).ToLower(cul).ToLower(cul) == "true")
                {
                    __main_channelf1.StopChannel();
                }
                if (this.Other.IsNumber(var__main_pl) == "true")
                {
                    __main_players = var__main_pl;
                }
                else
                {
                    __main_display("Enter a number please.");
                }
                // cb and k are set before the branches so each accepted count leaves
                // __main_typedkey ready to send the next line to __main_getnames; the range check
                // below replaces both when it rejects.
                __main_cb = "getnames";
                __main_k = "3";
                if (LCompareEqual(__main_players, "1"))
                {
                    __main_getnames1();
                    __main_play("oneplayer");
                    return "";
                }
                if (LCompareEqual(__main_players, "2"))
                {
                    __main_getnames1();
                    __main_play("twoplayers");
                    return "";
                }
                if (LCompareEqual(__main_players, "3"))
                {
                    __main_getnames1();
                    __main_play("threeplayers");
                    return "";
                }
                // Example: "12" parses to 12, which is above 10, and asks again; "" is read as 0
                // by the ternary and "0" matches through LCompareEqual, so both ask again too.
                if ((__main_players == "" ? 0 : double.Parse(__main_players,cul)) > 10 ||LCompareEqual(__main_players, "0"))
                {
                    __main_k = "3";
                    __main_cb = "howmanyplayers";
                    __main_display("Please enter a number from 1 to 10. How many players are playing?");
                    return "";
                }
                __main_play("more");
                __main_getnames1();
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_howmanyplayers");
                return "";
            }
        }
        /// <summary>
        /// Starts a session once registration is settled or the demo is chosen. It asks for the
        /// player count, starts the intro clip on channelf1 and the looping background track on
        /// channel2, and creates channel3.
        /// </summary>
        private string __main_startup()
        {
            try
            {
                __main_k = "3";
                __main_cb = "howmanyplayers";
                __main_display("Welcome to Phrase Madness! How many players?");
                ((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound6", "main").ToLower(cul)]).load(b4pdir + "\\sound\\intro.wav");
                // chp is set before the intro starts, so the first key typed stops it in
                // __main_typedkey.
                __main_chp = "true";
                // sound6, one of the Sound2 to Sound10 objects from __main_app_start, has just
                // been loaded with the intro. playSound's result is converted to an int and passed
                // to channel. The resulting channel object is kept in channelf1 so
                // __main_howmanyplayers and __main_typedkey can stop the intro later.
                __main_channelf1.Value = __main_speaker.channel((int)(double)__main_speaker.playSound(((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound6", "main").ToLower(cul)]).Value()));
                __main_channel2.Value = __main_speaker.channel((int)(double)__main_speaker.playSound(__main_sound1.Value()));
                // The background track repeats. Volume 8 is the level restored after every
                // recording in __main_checkanswers, and digit keys in __main_typedkey change it
                // during play.
                __main_channel2.LoopChannel = bool.Parse("true".ToLower(cul));
                __main_channel2.Volume =  8;
                {
                    // Before an object is re-created, its old instance is removed from
                    // htShemotAzamim, so that table keeps no entry for the replaced object. Every
                    // runtime object in this file is created with this remove, create and store
                    // sequence.
                    if (htControls["__main_channel3"] != null) CEnhancedObject.htShemotAzamim.Remove(htControls["__main_channel3"]);
                }
                __main_channel3 = new hssNET.Channel1();
                htControls["__main_channel3"] = __main_channel3;
                CEnhancedObject.htShemotAzamim[__main_channel3] = "__main_channel3";
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_startup");
                return "";
            }
        }
        /// <summary>
        /// Tick handler of the YourTurn timer, which __main_app_start gives a 15000 ms interval; it
        /// prompts an idle player and does nothing until started is "true". The first tick after a
        /// key sets sleeping to "true" and names the current player, using their recorded name clip
        /// if one exists and "player" otherwise. It then says whether an upper or lower case letter
        /// is due. Later ticks play a random timer clip until __main_checkanswers sets sleeping
        /// back to "false".
        /// </summary>
        private string __main_yourturn_tick()
        {
            string t="";
            string t1="";
            try
            {
                if (__main_started.ToLower(cul) == "true")
                {
                    if (LCompareEqual(__main_sleeping, "false"))
                    {
                        __main_sleeping = "true";
                        // Path.Combine returns its second argument when that argument is already a
                        // full path, so this tests the file under the sound folder directly. The
                        // name clip is the one saved by the "." key in __main_checkanswers.
                        if (System.IO.File.Exists(System.IO.Path.Combine(b4pdir, b4pdir + "\\sound\\" + (t=((string[])var__main_playername)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))]) + ".wav")).ToString(cul).ToLower(cul) == "true")
                        {
                            __main_play(((string[])var__main_playername)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] );
                        }
                        else
                        {
                            __main_play("player");
                        }
                        // active is "true" while a beginning has been picked and its ending is
                        // awaited, so the prompt asks for the lower case letter.
                        if (LCompareEqual(__main_active, "true"))
                        {
                            __main_play("lower");
                        }
                        else
                        {
                            __main_play("upper");
                        }
                    }
                    else
                    {
                        // Random.Next excludes its upper bound, so this picks 1 to 24 and plays
                        // one of timer1 to timer24.
                        __main_randomtimer = (rnd.Next(1, 25)).ToString(cul);
                        __main_play("timer" + __main_randomtimer);
                    }
                }
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_yourturn_tick");
                return "";
            }
        }
        /// <summary>
        /// Checks the phrase count and starts play. Counts below 3 are refused with k back at "3"
        /// and cb unchanged, so the next typed line comes here again. Counts above 26 are refused
        /// and the prompt is repeated through __main_getphrases; the limit of 26 matches one letter
        /// of each case per phrase. An accepted count fills the Letters left list, shuffles the
        /// phrases, optionally plays them, enables the YourTurn timer, and hands player 0 the first
        /// turn.
        /// </summary>
        private string __main_getphrases1( string var__main_p)
        {
            string t = "";
            String t1="";
            string t2 = "";
            string t3 = "";
            string t4 = "";
            string t5 = "";
            string t6 = "";
            string t7 = "";
            string t8 = "";
            try
            {
                // IsNumber answers with text; only an exact "false" is treated as a rejection
                // here.
                if (this.Other.IsNumber(var__main_p) == "false")
                {
                    __main_display("Try again with a number please.");
                    __main_getphrases();
                    return "";
                }
                __main_phrases = var__main_p;
                // Example: "2" is refused here, "3" passes, and "27" passes this test but fails
                // the next one.
                if ((__main_phrases == "" ? 0 : double.Parse(__main_phrases,cul)) < 3)
                {
                    __main_play("ComeOn");
                    (System.Windows.Forms.MessageBox.Show(("Choose 3 phrases or higher please."), "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Question)).ToString(cul);
                    __main_k = "3";
                    return "";
                }
                if ((var__main_p == "" ? 0 : double.Parse(var__main_p,cul)) > 26)
                {
                    __main_play("easy");
                    (System.Windows.Forms.MessageBox.Show(("You can only have a maximum of 26 phrases."), "Out Of Range", MessageBoxButtons.OK, MessageBoxIcon.Question)).ToString(cul);
                    __main_getphrases();
                    return "";
                }
                // Adds one lowercase letter per phrase: with 5 phrases the loop runs over codes 97
                // to 101 and adds a, b, c, d and e. t8 carries the same counter as text and
                // supplies each character code.
                t8 = "97";
                double loop37 = (97 + (__main_phrases == "" ? 0 : double.Parse(__main_phrases,cul)) - 1);
                for(double iLoop8 =double.Parse(t8,cul); iLoop8 <= loop37;iLoop8++)
                {
                    __main_lettersleft.Items.Add (((char)(ushort)(t8 == "" ? 0 : double.Parse(t8,cul))).ToString(cul));
                    t8 = (iLoop8+1).ToString(cul);
                }
                // The same for uppercase: with 5 phrases, codes 65 to 69 add A to E.
                t8 = "65";
                double loop38 = (65 + (__main_phrases == "" ? 0 : double.Parse(__main_phrases,cul)) - 1);
                for(double iLoop9 =double.Parse(t8,cul); iLoop9 <= loop38;iLoop9++)
                {
                    __main_lettersleft.Items.Add (((char)(ushort)(t8 == "" ? 0 : double.Parse(t8,cul))).ToString(cul));
                    t8 = (iLoop9+1).ToString(cul);
                }
                // Shuffling happens before anyone hears the phrases, so the mapping from letters
                // to phrases is fixed for the whole round from here on.
                __main_randomize();
                __main_player = "0";
                __main_cheer();
                __main_play("HearThePhrases");
                // MessageBox returns a DialogResult; its number is compared as text, and
                // DialogResult.Yes has the value 6.
                t8 = ((int)System.Windows.Forms.MessageBox.Show(("Do you want to hear the phrases?"), "", MessageBoxButtons.YesNo, MessageBoxIcon.None)).ToString(cul);
                if (LCompareEqual(t8, "6"))
                {
                    t7 = "0";
                    double loop39 = (__main_phrases == "" ? 0 : double.Parse(__main_phrases,cul)) - 1;
                    // __main_randomize swaps beginnings and endings with the same indexes, so slot
                    // i still holds a matching pair here. Slots 0 to phrases-1 are played with a
                    // 250 ms pause between pairs.
                    for(double iLoop10 =double.Parse(t7,cul); iLoop10 <= loop39;iLoop10++)
                    {
                        __main_play(((string[])var__main_beginnings)[(int)(t7 == "" ? 0 : double.Parse(t7,cul))] );
                        __main_play(((string[])var__main_endings)[(int)(t7 == "" ? 0 : double.Parse(t7,cul))] );
                        System.Threading.Thread.Sleep(250);
                        t7 = (iLoop10+1).ToString(cul);
                    }
                }
                ((Dbasic.EnhancedControls.CEnhancedTimer)htControls["__main_yourturn"]).Enabled = bool.Parse("true".ToLower(cul));
                __main_cheer();
                __main_play("getstarted");
                // __main_yourturn_tick starts speaking only after this point.
                __main_started = "true";
                t7 = "0";
                // Ranks are set for every player, from index 0 to the player count minus one.
                double loop40 = (__main_players == "" ? 0 : double.Parse(__main_players,cul)) - 1;
                for(double iLoop11 =double.Parse(t7,cul); iLoop11 <= loop40;iLoop11++)
                {
                    ((string[])var__main_rank)[(int)(t7 == "" ? 0 : double.Parse(t7,cul))] = "1";
                    t7 = (iLoop11+1).ToString(cul);
                }
                // From here every key goes to __main_checkanswers: mode "2" passes each key on
                // without waiting for Enter. Setting __main_k here also replaces the random index
                // that __main_randomize left in it.
                __main_cb = "checkanswers";
                __main_k = "2";
                System.Threading.Thread.Sleep(500);
                // Player 0 opens the game and is named by their own clip when a file with their
                // name exists under the sound folder.
                if (System.IO.File.Exists(System.IO.Path.Combine(b4pdir, b4pdir + "\\sound\\" + (t=((string[])var__main_playername)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))]) + ".wav")).ToString(cul).ToLower(cul) == "true")
                {
                    __main_play(((string[])var__main_playername)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] );
                }
                else
                {
                    __main_play("player");
                }
                __main_play("upper");
                __main_display(((string[])var__main_playername)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] + ", enter an uppercase letter, press , to record a comment, press . to record your name, press < to record the beginning of a new phrase, and press > to record its end.");
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_getphrases1");
                return "";
            }
        }
        /// <summary>
        /// Lists each missing beginning or ending clip, from 0b.wav and 0e.wav to 340b.wav and
        /// 340e.wav, into a file named "missing" in the program folder. The writer is added to
        /// htStreams under "_main_missing" and closed and removed at the end, so the key is free if
        /// this runs again.
        /// </summary>
        private string __main_checksounds()
        {
            string t = "";
            try
            {
                htStreams.Add("_main_missing", new CStreamWriter (System.IO.Path.Combine(b4pdir, "missing"), false, System.Text.Encoding.UTF8));
                t = "0";
                double loop41 = 340;
                for(double iLoop12 =double.Parse(t,cul); iLoop12 <= loop41;iLoop12++)
                {
                    // Each missing file becomes a line with a leading space, for example "
                    // 12b.wav".
                    if (System.IO.File.Exists(System.IO.Path.Combine(b4pdir, b4pdir + "\\sound\\"+t+"b.wav")).ToString(cul).ToLower(cul) == "false")
                    {
                        ((System.IO.StreamWriter)htStreams["_main_missing"]).WriteLine(" "+t + "b.wav");
                    }
                    if (System.IO.File.Exists(System.IO.Path.Combine(b4pdir, b4pdir + "\\sound\\"+t+"e.wav")).ToString(cul).ToLower(cul) == "false")
                    {
                        
                        ((System.IO.StreamWriter)htStreams["_main_missing"]).WriteLine(" "+t + "e.wav");
                    }
                    t = (iLoop12+1).ToString(cul);
                }
                if (htStreams.Contains("_main_missing"))
                {
                    ((IStream)htStreams["_main_missing"]).Close();
                    htStreams.Remove("_main_missing");
                    GC.Collect();
                }
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_checksounds");
                return "";
            }
        }
        /// <summary>
        /// Shuffles the phrases in three passes. The first makes totalphrases + 1 random swaps of
        /// whole beginning and ending pairs across the full pool; later code reads only slots 0 to
        /// phrases-1, so this decides which phrases are in the round. Next pb and pe are set to 0,
        /// 1, ... phrases-1. The last pass shuffles each of them on its own with different random
        /// indexes, so uppercase and lowercase letters at the same position need not point to the
        /// same phrase.
        /// </summary>
        private string __main_randomize()
        {
            string t = "";
            string t1 = "";
            string t2 = "";
            string t3 = "";
            string t4 = "";
            string t5 = "";
            string t6 = "";
            string t7 = "";
            string t8 = "";
            string t9 = "";
            string t10="";
            string t11="";
            string t12="";
            string t13="";
            string t14="";
            try
            {
                t13 = "0";
                // rnd.Next excludes its upper bound, so with totalphrases "50" both indexes fall
                // in 0 to 50, the full range of filled slots.
                double loop42 = (__main_totalphrases == "" ? 0 : double.Parse(__main_totalphrases,cul));
                for(double iLoop13 =double.Parse(t13,cul); iLoop13 <= loop42;iLoop13++)
                {
                    t12 = (rnd.Next(0, (int)((__main_totalphrases == "" ? 0 : double.Parse(__main_totalphrases,cul)) + 1))).ToString(cul);
                    t11 = (rnd.Next(0, (int)((__main_totalphrases == "" ? 0 : double.Parse(__main_totalphrases,cul)) + 1))).ToString(cul);
                    // t1 and t6 hold the pair at t12 while the pair at t11 is copied over it;
                    // swapping both tables with the same indexes keeps each beginning beside its
                    // own ending.
                    t1 = ((string[])var__main_beginnings)[(int)(t12 == "" ? 0 : double.Parse(t12,cul))];
                    t6 = ((string[])var__main_endings)[(int)(t12 == "" ? 0 : double.Parse(t12,cul))];
                    ((string[])var__main_beginnings)[(int)(t12 == "" ? 0 : double.Parse(t12,cul))] = ((string[])var__main_beginnings)[(int)(t11 == "" ? 0 : double.Parse(t11,cul))];
                    ((string[])var__main_endings)[(int)(t12 == "" ? 0 : double.Parse(t12,cul))] = ((string[])var__main_endings)[(int)(t11 == "" ? 0 : double.Parse(t11,cul))];
                    ((string[])var__main_beginnings)[(int)(t11 == "" ? 0 : double.Parse(t11,cul))] = t1;
                    ((string[])var__main_endings)[(int)(t11 == "" ? 0 : double.Parse(t11,cul))] = t6;
                    t13 = (iLoop13+1).ToString(cul);
                }
                // Example with 4 phrases: pb and pe both become "0", "1", "2", "3" before they are
                // shuffled.
                t13 = "0";
                double loop43 = ((__main_phrases == "" ? 0 : double.Parse(__main_phrases,cul)) - 1);
                for(double iLoop14 =double.Parse(t13,cul); iLoop14 <= loop43;iLoop14++)
                {
                    ((string[])var__main_pb)[(int)(t13 == "" ? 0 : double.Parse(t13,cul))] = t13;
                    ((string[])var__main_pe)[(int)(t13 == "" ? 0 : double.Parse(t13,cul))] = t13;
                    t13 = (iLoop14+1).ToString(cul);
                }
                t13 = "0";
                double loop44 = ((__main_phrases == "" ? 0 : double.Parse(__main_phrases,cul)) - 1);
                for(double iLoop15 =double.Parse(t13,cul); iLoop15 <= loop44;iLoop15++)
                {
                    // Each step swaps slot t13 with a random slot, chosen by t10 for pb and by
                    // __main_k for pe. __main_k serves only as a scratch index here, and
                    // __main_getphrases1 sets it again afterwards.
                    t10 = (rnd.Next(0, (int)(__main_phrases == "" ? 0 : double.Parse(__main_phrases,cul)))).ToString(cul);
                    __main_k = (rnd.Next(0, (int)(__main_phrases == "" ? 0 : double.Parse(__main_phrases,cul)))).ToString(cul);
                    t5 = ((string[])var__main_pb)[(int)(t13 == "" ? 0 : double.Parse(t13,cul))];
                    ((string[])var__main_pb)[(int)(t13 == "" ? 0 : double.Parse(t13,cul))] = ((string[])var__main_pb)[(int)(t10 == "" ? 0 : double.Parse(t10,cul))];
                    ((string[])var__main_pb)[(int)(t10 == "" ? 0 : double.Parse(t10,cul))] = t5;
                    t = ((string[])var__main_pe)[(int)(t13 == "" ? 0 : double.Parse(t13,cul))];
                    ((string[])var__main_pe)[(int)(t13 == "" ? 0 : double.Parse(t13,cul))] = ((string[])var__main_pe)[(int)(__main_k == "" ? 0 : double.Parse(__main_k,cul))];
                    ((string[])var__main_pe)[(int)(__main_k == "" ? 0 : double.Parse(__main_k,cul))] = t;
                    t13 = (iLoop15+1).ToString(cul);
                }
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_randomize");
                return "";
            }
        }
        /// <summary>
        /// Close handler of the main form; it closes the speaker that __main_app_start opened.
        /// </summary>
        private string __main_pm_close()
        {
            try
            {
                __main_speaker.close();
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_pm_close");
                return "";
            }
        }
        /// <summary>
        /// Speaks a string of digits by playing clips from sound\numbers, reading from the left.
        /// Each length step from 8 down to 1 speaks its leading digits and adds "million",
        /// "thousand" or "hundred" where due. It then cuts those digits off, and the shorter string
        /// falls through to the next step in the same pass. From seven digits down, each step first
        /// strips leading zeros with __main_checkforzeros, so "1005" is spoken as 1, thousand, 5.
        /// An empty string returns at once, and a string longer than eight digits is not spoken.
        /// </summary>
        private string __main_saynumbers( string var__main_n)
        {
            try
            {
                while (true)
                {
                    if (var__main_n.Length.ToString(cul) == "0")
                    {
                        return "";
                    }
                    // Eight digits: the first two are spoken as a number from 10 to 99, then
                    // "million", and six digits are left. The number is either a single clip (10
                    // to 19 or a round ten) or a tens clip followed by a units clip. Example:
                    // "25000000" plays 20, 5 and million, and the all-zero rest then ends the
                    // speech.
                    if (var__main_n.Length.ToString(cul) == "8")
                    {
                        if (this.Other.SubString(var__main_n, 0, 2) == "10")
                        {
                            __main_say("number10.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "11")
                        {
                            __main_say("number11.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "12")
                        {
                            __main_say("number12.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "13")
                        {
                            __main_say("number13.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "14")
                        {
                            __main_say("number14.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "15")
                        {
                            __main_say("number15.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "16")
                        {
                            __main_say("number16.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "17")
                        {
                            __main_say("number17.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "18")
                        {
                            __main_say("number18.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "19")
                        {
                            __main_say("number19.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "20")
                        {
                            __main_say("number20.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "2")
                        {
                            // This else branch covers 21 to 29: "27" plays number20 and then
                            // number7; the same pattern follows for 30 to 99.
                            __main_say("number20.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "30")
                        {
                            __main_say("number30.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "3")
                        {
                            __main_say("number30.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "40")
                        {
                            __main_say("number40.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "4")
                        {
                            __main_say("number40.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "50")
                        {
                            __main_say("number50.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "5")
                        {
                            __main_say("number50.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "60")
                        {
                            __main_say("number60.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "6")
                        {
                            __main_say("number60.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "70")
                        {
                            __main_say("number70.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "7")
                        {
                            __main_say("number70.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "80")
                        {
                            __main_say("number80.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "8")
                        {
                            __main_say("number80.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "90")
                        {
                            __main_say("number90.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "9")
                        {
                            __main_say("number90.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        // Keeps the last six digits for the steps below.
                        var__main_n = this.Other.SubString(var__main_n, 2, (int)(var__main_n.Length - 2));
                        __main_say("numbermillion.wav");                       
                    }
                    // 7
                    if ((var__main_n.Length.ToString(cul) == "7"))
                    {
                        // Leading zeros are stripped first, and an all-zero rest comes back as "0"
                        // and ends the speech. So "5000000" plays 5 and million and then stops at
                        // the six-digit step.
                        var__main_n = __main_checkforzeros(var__main_n);
                        if (LCompareEqual(var__main_n, "0"))
                        {
                            return "";
                        }
                        // If stripping zeros shortened the string, this step is skipped and the
                        // steps below handle the new length.
                        if (!(var__main_n.Length < 7))
                        {
                            __main_say("number" + var__main_n[0].ToString(cul) + ".wav");
                            __main_say("numbermillion.wav");
                            var__main_n = this.Other.SubString(var__main_n, 1, (int)(var__main_n.Length - 1));
                        }
                    }
                    // 6
                    if ((var__main_n.Length.ToString(cul) == "6"))
                    {
                        var__main_n = __main_checkforzeros(var__main_n);
                        if (LCompareEqual(var__main_n, "0"))
                        {
                            return "";
                        }
                        if (!(var__main_n.Length < 6))
                        {
                            // Six digits: the first digit and "hundred" are spoken and five digits
                            // are kept, so the five-digit step can add the tens of thousands and
                            // "thousand".
                            __main_say("number" + var__main_n[0].ToString(cul) + ".wav");
                            __main_say("numberhundred.wav");
                            if (((var__main_n[2]).ToString(cul) != "0").ToString(cul).ToLower(cul).ToLower(cul) == "true")
                            {
                                if ((var__main_n[1]).ToString(cul) == "0")
                                {
                                    System.Threading.Thread.Sleep(300);
                                    __main_say("number" + ( var__main_n[2]).ToString(cul) + ".wav");
                                }
                            }
                            var__main_n = this.Other.SubString(var__main_n, 1, (int)(var__main_n.Length - 1));
                        }
                    }
                    // 5
                    if ((var__main_n.Length.ToString(cul) == "5"))
                    {
                        var__main_n = __main_checkforzeros(var__main_n);
                        if (LCompareEqual(var__main_n, "0"))
                        {
                            return "";
                        }
                        if (!(var__main_n.Length < 5))
                        {
                            // Five digits: the first two are spoken as 10 to 99, as in the
                            // eight-digit step, followed by "thousand", and three digits are left.
                            // Example: "42000" plays 40, 2 and thousand, and the all-zero rest
                            // then ends the speech.
                            if (this.Other.SubString(var__main_n, 0, 2) == "10")
                            {
                                __main_say("number10.wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "11")
                            {
                                __main_say("number11.wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "12")
                            {
                                __main_say("number12.wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "13")
                            {
                                __main_say("number13.wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "14")
                            {
                                __main_say("number14.wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "15")
                            {
                                __main_say("number15.wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "16")
                            {
                                __main_say("number16.wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "17")
                            {
                                __main_say("number17.wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "18")
                            {
                                __main_say("number18.wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "19")
                            {
                                __main_say("number19.wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "20")
                            {
                                __main_say("number20.wav");
                            }  else if ((var__main_n[0]).ToString(cul) == "2")
                            {
                                __main_say("number20.wav");
                                __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "30")
                            {
                                __main_say("number30.wav");
                            }  else if ((var__main_n[0]).ToString(cul) == "3")
                            {
                                __main_say("number30.wav");
                                __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "40")
                            {
                                __main_say("number40.wav");
                            }  else if ((var__main_n[0]).ToString(cul) == "4")
                            {
                                __main_say("number40.wav");
                                __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "50")
                            {
                                __main_say("number50.wav");
                            }  else if ((var__main_n[0]).ToString(cul) == "5")
                            {
                                __main_say("number50.wav");
                                __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "60")
                            {
                                __main_say("number60.wav");
                            }  else if ((var__main_n[0]).ToString(cul) == "6")
                            {
                                __main_say("number60.wav");
                                __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "70")
                            {
                                __main_say("number70.wav");
                            }  else if ((var__main_n[0]).ToString(cul) == "7")
                            {
                                __main_say("number70.wav");
                                __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "80")
                            {
                                __main_say("number80.wav");
                            }  else if ((var__main_n[0]).ToString(cul) == "8")
                            {
                                __main_say("number80.wav");
                                __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                            }
                            if (this.Other.SubString(var__main_n, 0, 2) == "90")
                            {
                                __main_say("number90.wav");
                            }  else if ((var__main_n[0]).ToString(cul) == "9")
                            {
                                __main_say("number90.wav");
                                __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                            }
                            var__main_n = this.Other.SubString(var__main_n, 2, (int)(var__main_n.Length - 2));
                            __main_say("numberthousand.wav");
                        }
                    }
                    // 4
                    if ((var__main_n.Length.ToString(cul) == "4"))
                    {
                        var__main_n = __main_checkforzeros(var__main_n);
                        if (LCompareEqual(var__main_n, "0"))
                        {
                            return "";
                        }
                        if (!(var__main_n.Length < 4))
                        {
                            // Four digits: one digit and "thousand", leaving three.
                            __main_say("number" + var__main_n[0].ToString(cul) + ".wav");
                            __main_say("numberthousand.wav");
                            var__main_n = this.Other.SubString(var__main_n, 1, (int)(var__main_n.Length - 1));
                        }
                    }
                    // 3
                    if ((var__main_n.Length.ToString(cul) == "3"))
                    {
                        var__main_n = __main_checkforzeros(var__main_n);
                        if (LCompareEqual(var__main_n, "0"))
                        {
                            return "";
                        }
                        if (!(var__main_n.Length < 3))
                        {
                            // Example: "305" plays 3 and hundred, then 5 after a 300 ms pause
                            // because the middle digit is zero; "05" is left for the two-digit
                            // step.
                            __main_say("number" + var__main_n[0].ToString(cul) + ".wav");
                            __main_say("numberhundred.wav");
                            if (((var__main_n[2]).ToString(cul) != "0").ToString(cul).ToLower(cul).ToLower(cul) == "true")
                            {
                                if ((var__main_n[1]).ToString(cul) == "0")
                                {
                                    System.Threading.Thread.Sleep(300);
                                    __main_say("number" + ( var__main_n[2]).ToString(cul) + ".wav");
                                }
                            }
                            var__main_n = this.Other.SubString(var__main_n, 1, (int)(var__main_n.Length - 1));
                        }
                    }
                    // 2
                    if ((var__main_n.Length.ToString(cul) == "2"))
                    {
                        // Last two digits: "47" plays number40 then number7, and "13" plays
                        // number13 alone. Every path through this step returns, so nothing is
                        // spoken after it.
                        var__main_n = __main_checkforzeros(var__main_n);
                        if (LCompareEqual(var__main_n, "0"))
                        {
                            return "";
                        }
                        // If stripping zeros left a single digit, the hundreds step has
                        // already spoken it.
                        if (var__main_n.Length < 2)
                        {
                            return "";
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "10")
                        {
                            __main_say("number10.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "11")
                        {
                            __main_say("number11.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "12")
                        {
                            __main_say("number12.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "13")
                        {
                            __main_say("number13.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "14")
                        {
                            __main_say("number14.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "15")
                        {
                            __main_say("number15.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "16")
                        {
                            __main_say("number16.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "17")
                        {
                            __main_say("number17.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "18")
                        {
                            __main_say("number18.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "19")
                        {
                            __main_say("number19.wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "20")
                        {
                            __main_say("number20.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "2")
                        {
                            __main_say("number20.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "30")
                        {
                            __main_say("number30.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "3")
                        {
                            __main_say("number30.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "40")
                        {
                            __main_say("number40.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "4")
                        {
                            __main_say("number40.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "50")
                        {
                            __main_say("number50.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "5")
                        {
                            __main_say("number50.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "60")
                        {
                            __main_say("number60.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "6")
                        {
                            __main_say("number60.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "70")
                        {
                            __main_say("number70.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "7")
                        {
                            __main_say("number70.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "80")
                        {
                            __main_say("number80.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "8")
                        {
                            __main_say("number80.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        if (this.Other.SubString(var__main_n, 0, 2) == "90")
                        {
                            __main_say("number90.wav");
                        }  else if ((var__main_n[0]).ToString(cul) == "9")
                        {
                            __main_say("number90.wav");
                            __main_say("number" + var__main_n[1].ToString(cul) + ".wav");
                        }
                        return "";
                    }
                    // 1
                    if ((var__main_n.Length.ToString(cul) == "1"))
                    {
                        // A lone digit is played as its own clip; an input of "0" reaches here
                        // directly and plays number0.
                        __main_say("number" + var__main_n + ".wav");
                        return "";
                    }
                    if (var__main_n.Length > 8)
                    {
                        break;
                    }
                }
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_saynumbers");
                return "";
            }

        }
        /// <summary>
        /// Checks a typed serial against a value derived from the user name. The bytes that
        /// StringToBytes returns for the name are summed and the sum is multiplied by 1973, so
        /// bytes summing to 400 expect "789200". usernamelength must already be set, which
        /// __main_getusername does before routing the next line here. On a match the value is
        /// stored as SerialNumber, the full game is unlocked and __main_startup begins. Otherwise
        /// mode "3" and cb "GetSerialNumber" ask for the serial again.
        /// </summary>
        private string __main_getserialnumber( string var__main_realserial)
        {
            string t = "";
            string t1 = "";
            string t2 = "";
            try
            {
                var__main_buffer = __main_bit.StringToBytes(__main_username, 0, (int)(__main_usernamelength == "" ? 0 : double.Parse(__main_usernamelength,cul)));
                t1 = "0";
                double loop45 = (__main_usernamelength == "" ? 0 : double.Parse(__main_usernamelength,cul)) - 1;
                for(double iLoop16 =double.Parse(t1,cul); iLoop16 <= loop45;iLoop16++)
                {
                    // t starts empty and is read as 0, so the first byte starts the sum.
                    t = ((t == "" ? 0 : double.Parse(t,cul)) + ((byte[])var__main_buffer)[(int)(t1 == "" ? 0 : double.Parse(t1,cul))]).ToString(cul);
                    t1 = (iLoop16+1).ToString(cul);
                }
                t = ((t == "" ? 0 : double.Parse(t,cul)) * 1973).ToString(cul);
                // The comparison is on text, so the typed serial must match the number's en-US
                // formatting exactly, with no spaces or separators.
                if (CompareEqual(var__main_realserial, t))
                {
                    // Stored as a DWORD value through an int cast of the parsed number;
                    // __main_app_start reads it back at the next start.
                    __main_reg.SetDWordValue(__main_regkey, "SerialNumber",  (int)(t == "" ? 0 : double.Parse(t,cul)));
                    __main_fullgame = "true";
                    __main_play("thankyou");
                    __main_startup();
                }
                else
                {
                    __main_k = "3";
                    __main_cb = "GetSerialNumber";
                    __main_display("Please enter your serial number again.");
                    __main_play("serialnumberagain");
                }
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_getserialnumber");
                return "";
            }
        }
        /// <summary>
        /// rnd.Next(3, 5) yields 3 or 4, so it plays sound3 or sound4, which were loaded at
        /// start-up with the two laugh track files. Unlike __main_play, it does not wait on a
        /// channel's Playing flag.
        /// </summary>
        private string __main_laugh()
        {
            string t="";
            try
            {
                t = (rnd.Next(3, 5)).ToString(cul);
                if (LCompareEqual(t, "3"))
                {
                    __main_speaker.playSound(((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound3", "main").ToLower(cul)]).Value());
                }
                else
                {
                    __main_speaker.playSound(((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound4", "main").ToLower(cul)]).Value());
                }
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_laugh");
                return "";
            }
        }
        /// <summary>
        /// Plays sound2, loaded with cheer.wav at start-up, without the wait loop that __main_play
        /// uses.
        /// </summary>
        private string __main_cheer()
        {
            try
            {
                __main_speaker.playSound(((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound2", "main").ToLower(cul)]).Value());
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_cheer");
                return "";
            }
        }
        /// <summary>
        /// Shows a message by switching between the two text boxes. If first is enabled, second is
        /// enabled, filled and focused, and first is disabled; otherwise the reverse happens. Both
        /// boxes start enabled, so the first call uses second. Both send keypress to the typedkey
        /// sub, so the box that gets focus is the one the player types into next.
        /// </summary>
        private string __main_display( string var__main_mext)
        {
            try
            {
                if (__main_first.Enabled.ToString(cul).ToLower(cul).ToLower(cul) == "true")
                {
                    __main_second.Enabled = bool.Parse("true".ToLower(cul));
                    __main_second.Text = var__main_mext;
                    __main_second.Focus();
                    __main_first.Enabled = bool.Parse("false".ToLower(cul));
                    return "";
                }
                __main_first.Enabled = bool.Parse("true".ToLower(cul));
                __main_first.Text = var__main_mext;
                __main_first.Focus();
                __main_second.Enabled = bool.Parse("false".ToLower(cul));
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_display");
                return "";
            }
        }
        /// <summary>
        /// Start-up sub, run last by the constructor. It creates the runtime objects (bit helper,
        /// recorder, speaker, channels, Sound2 to Sound10, sound1 and the two timers) and hooks
        /// both text boxes to the typedkey sub. It then counts the beginning clips to set
        /// totalphrases, fills the phrase tables, and checks the registry for a stored user name
        /// and serial. A stored serial that matches starts the game at once; any other result
        /// deletes the stored key. An exception after tn is set to 1 makes the catch save the
        /// locals and call this sub again, and that call takes the first-time path.
        /// </summary>
        private string __main_app_start()
        {
            string t="",t1="",t2="";
            int tn=0;
			try
			{
				// True only on the retry made from the catch below. The saved locals come back and
				// err__main_app_start is cleared, so a later failure is not taken for another
				// retry.
				if (err__main_app_start>0){
					t2=localVars[2];
					t1=localVars[1];
					t=localVars[0];
					if (err__main_app_start==1){
						err__main_app_start=0;
                        // Creates the key and asks for a user name. __main_k is already "3" from
                        // earlier in the failed call, and cb "GetUserName" sends the next line to
                        // __main_getusername.
                        __main_reg.CreateSubKey("", __main_regkey);
                        __main_cb = "GetUserName";
                        __main_display("Please enter your user name");
                        __main_play("Username");
						return "";
					}
				}
				if (htControls["__main_bit"] != null) CEnhancedObject.htShemotAzamim.Remove(htControls["__main_bit"]);
                __main_bit = new Bitwise.Bitwise();
                htControls["__main_bit"] = __main_bit;
                CEnhancedObject.htShemotAzamim[__main_bit] = "__main_bit";
                __main_usernamelength = "0";
                {
                    if (htControls["__main_record"] != null) CEnhancedObject.htShemotAzamim.Remove(htControls["__main_record"]);
                }
                __main_record = new Recorder.WaveIn();
                htControls["__main_record"] = __main_record;
                CEnhancedObject.htShemotAzamim[__main_record] = "__main_record";
                __main_scoreboard.Enabled = bool.Parse("true".ToLower(cul));
                // Both text boxes send keypress to the typedkey sub, which is how every key
                // reaches the game; __main_display moves focus between them.
                AddRuntimeEvent ("_" + Dbasic.Other.FixRuntimeControlName("second", "main"), "keypress", "_" + Dbasic.Other.FixRuntimeControlName("typedkey", "main"));
                AddRuntimeEvent ("_" + Dbasic.Other.FixRuntimeControlName("first", "main"), "keypress", "_" + Dbasic.Other.FixRuntimeControlName("typedkey", "main"));
                __main_pm.show();
                // The sound folder is searched for beginning clips matching "*b.wav" under the
                // list name "__main_files". That list's count minus one becomes totalphrases, the
                // highest slot index: 51 files give "50" and slots 0 to 50.
                Other.FileSearch ("__main_files", b4pdir + "\\sound", "*b.wav").ToString(cul);
                __main_totalphrases = (__main_files.Count - 1).ToString(cul);
                // Writes the missing-clip list before any sound object exists, so it only checks
                // files.
                __main_checksounds();
                if (htControls["__main_speaker"] != null) CEnhancedObject.htShemotAzamim.Remove(htControls["__main_speaker"]);

                __main_speaker = new hssNET.Speaker();
                htControls["__main_speaker"] = __main_speaker;
                CEnhancedObject.htShemotAzamim[__main_speaker] = "__main_speaker";
                if (htControls["__main_channelf1"] != null) CEnhancedObject.htShemotAzamim.Remove(htControls["__main_channelf1"]);

                __main_channelf1 = new hssNET.Channel1();
                htControls["__main_channelf1"] = __main_channelf1;
                CEnhancedObject.htShemotAzamim[__main_channelf1] = "__main_channelf1";
                if (htControls["__main_channel2"] != null) CEnhancedObject.htShemotAzamim.Remove(htControls["__main_channel2"]);
            
                __main_channel2 = new hssNET.Channel1();
                htControls["__main_channel2"] = __main_channel2;
                CEnhancedObject.htShemotAzamim[__main_channel2] = "__main_channel2";
                // Creates Sound2 to Sound10 under their runtime names; sound5 and sound7 are
                // replaced again on each use by __main_play, __main_say and __main_checkanswers.
                t = "2";
                double loop52 = 10;
                for(double iLoop23 =double.Parse(t,cul); iLoop23 <= loop52;iLoop23++)
                {
                    string strToTest = "_" + Dbasic.Other.FixRuntimeControlName("Sound" + t, "main").ToLower(cul);
                    if (htControls[strToTest] != null) CEnhancedObject.htShemotAzamim.Remove(htControls[strToTest]);
                    htControls[strToTest] = new hssNET.Sound();
                    CEnhancedObject.htShemotAzamim[(hssNET.Sound)htControls[strToTest]] = strToTest;
                    CEnhancedObject.AddEventsForUnknownControls ((hssNET.Sound)htControls[strToTest],strToTest);
                    t = (iLoop23+1).ToString(cul);
                }
                if (htControls["__main_sound1"] != null) CEnhancedObject.htShemotAzamim.Remove(htControls["__main_sound1"]);

                __main_sound1 = new hssNET.Sound();
                htControls["__main_sound1"] = __main_sound1;
                CEnhancedObject.htShemotAzamim[__main_sound1] = "__main_sound1";
                // sound1 holds the background track that channel2 loops and restarts after each
                // recording.
                __main_sound1.load(b4pdir + "\\sound\\dreamy sky2.wav");
                ((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound2", "main").ToLower(cul)]).load(b4pdir + "\\sound\\cheer.wav");
                ((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound3", "main").ToLower(cul)]).load(b4pdir + "\\sound\\laughtrack1.wav");
                ((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound4", "main").ToLower(cul)]).load(b4pdir + "\\sound\\laughtrack2.wav");
                // The speaker is opened after the sounds are loaded and before __main_startup or
                // any prompt plays a clip.
                __main_speaker.open((uint)44100, (uint)14, bool.Parse("true".ToLower(cul)), (uint)(0), (uint)14);
                // The YourTurn timer is created disabled with a 15000 ms interval. __main_play and
                // __main_say enable it again after each clip, and __main_getphrases1 enables it at
                // the start of play; its tick does nothing until started is "true".
                CEnhancedTimer CEnhancedTimer1=new CEnhancedTimer(this);
                CEnhancedTimer1.name="_" + Dbasic.Other.FixRuntimeControlName("YourTurn", "main").ToLower(cul);
                CEnhancedTimer1.Enabled = false;
                // Removing the name first lets Add succeed if the key is already present.
                htControls.Remove(CEnhancedTimer1.name);
                htControls.Add(CEnhancedTimer1.name, CEnhancedTimer1);
                CEnhancedTimer1.AddEvents();
                ((Dbasic.EnhancedControls.CEnhancedTimer)htControls["__main_yourturn"]).Interval = 15000;
                __main_sleeping = "false";
                ((Dbasic.EnhancedControls.CEnhancedTimer)htControls["__main_yourturn"]).Enabled = bool.Parse("false".ToLower(cul));
                // The DORMANT timer gets a 500 ms interval and starts disabled; its tick only
                // disables it again.
                CEnhancedTimer CEnhancedTimer2=new CEnhancedTimer(this);
                CEnhancedTimer2.name="_" + Dbasic.Other.FixRuntimeControlName("DORMANT", "main").ToLower(cul);
                CEnhancedTimer2.Enabled = false;
                htControls.Remove(CEnhancedTimer2.name);
                htControls.Add(CEnhancedTimer2.name, CEnhancedTimer2);
                CEnhancedTimer2.AddEvents();
                ((Dbasic.EnhancedControls.CEnhancedTimer)htControls["__main_dormant"]).Interval = 500;
                ((Dbasic.EnhancedControls.CEnhancedTimer)htControls["__main_dormant"]).Enabled = bool.Parse("false".ToLower(cul));
                // Each list starts with a header item; __main_glo2 restores it after clearing.
                __main_usedletters.Items.Add ("Used Letters");
                __main_lettersleft.Items.Add ("Letters left");
                t = "0";
                double loop53 = (__main_totalphrases == "" ? 0 : double.Parse(__main_totalphrases,cul));
                // Fills slots 0 to totalphrases with clip names: slot 7 gets "7b" and "7e",
                // matching 7b.wav and 7e.wav in the sound folder.
                for(double iLoop24 =double.Parse(t,cul); iLoop24 <= loop53;iLoop24++)
                {
                    ((string[])var__main_beginnings)[(int)(t == "" ? 0 : double.Parse(t,cul))] = t + "b";
                    ((string[])var__main_endings)[(int)(t == "" ? 0 : double.Parse(t,cul))] = t + "e";
                    t = (iLoop24+1).ToString(cul);
                }
                __main_k = "3";
                if (htControls["__main_reg"] != null) CEnhancedObject.htShemotAzamim.Remove(htControls["__main_reg"]);

                __main_reg = new Registry.Registry();
                htControls["__main_reg"] = __main_reg;
                CEnhancedObject.htShemotAzamim[__main_reg] = "__main_reg";
                // The root key is set before any read or write below.
                __main_reg.RootKey((uint)(2147483649));

                // From here an exception is handled by the retry in the catch rather than by
                // ShowError.
                tn=1;
                __main_username = Other.GetStringFromObject(__main_reg.GetValue(__main_regkey, "UserName"));
                __main_serialnumber = Other.GetStringFromObject(__main_reg.GetValue(__main_regkey, "SerialNumber"));
                __main_usernamelength = __main_username.Length.ToString();
                // The same derivation as in __main_getserialnumber: t1 starts empty and reads as
                // 0, the name's bytes are summed, and the sum is multiplied by 1973.
                var__main_buffer = __main_bit.StringToBytes(__main_username, (int)(0), (int)(__main_usernamelength == "" ? 0 : double.Parse(__main_usernamelength,cul)));
                t = "0";
                double loop54 = (__main_usernamelength == "" ? 0 : double.Parse(__main_usernamelength,cul)) - 1;
                for(double iLoop25 =double.Parse(t,cul); iLoop25 <= loop54;iLoop25++)
                {
                    t1 = ((t1 == "" ? 0 : double.Parse(t1,cul)) + ((byte[])var__main_buffer)[(int)(t == "" ? 0 : double.Parse(t,cul))]).ToString(cul);
                    t = (iLoop25+1).ToString(cul);
                }
                t1 = ((t1 == "" ? 0 : double.Parse(t1,cul)) * 1973).ToString(cul);
                // The stored serial must be above 0 and equal the derived value; an empty or "0"
                // value fails the first test.
                if ((__main_serialnumber == "" ? 0 : double.Parse(__main_serialnumber,cul)) > 0 && CompareEqual(__main_serialnumber, t1))
                {
                    __main_display("Thank you for registering, " + __main_username + "!");
                    __main_fullgame = "true";
                    __main_play("thankyou");
                    __main_startup();
                }
                else
                {
                    __main_reg.DeleteSubKey("", "Software\\BelraLio");
                }
                return "";
			}catch (Exception q){
				// Errors before tn is set go to ShowError instead.
				if (tn>0){
					lastError = q;
					err__main_app_start=tn;
					// t, t1 and t2 are saved in that order and read back from the same positions
					// at the top.
					localVars = new string[]{t,t1,t2};
					return __main_app_start();
				}
				ShowError(q,"__main_app_start");
				return "";
			}
        }
        /// <summary>
        /// Stops the DORMANT timer on its first tick, so each time it is enabled it ticks once.
        /// </summary>
        private string __main_dormant_tick()
        {
            try
            {
                ((Dbasic.EnhancedControls.CEnhancedTimer)htControls["__main_dormant"]).Enabled = bool.Parse("false".ToLower(cul));
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_dormant_tick");
                return "";
            }
        }
        /// <summary>
        /// Resets per-round state once every pair has been matched: flags, match count, pending
        /// keys, used-letter strings and both lists. It then refills the phrase tables with their
        /// unshuffled names, so the next __main_randomize starts from the full pool in order.
        /// Scores, turns, hits and misses are left as they are, so they carry over into the next
        /// round. It ends by asking for a new phrase count.
        /// </summary>
        private string __main_glo2()
        {
            string t = "";
            try
            {
                __main_chp = "false";
                __main_matches = "0";
                __main_bk = "";
                __main_ek = "";
                __main_active = "false";
                __main_uused = "";
                __main_lused = "";
                __main_b = "0";
                __main_e = "0";
                // Clearing drops the header item too, so it is added back at once.
                __main_usedletters.Items.Clear();
                __main_usedletters.Items.Add ("Used Letters");
                __main_lettersleft.Items.Clear();
                __main_lettersleft.Items.Add ("Letters left");
                t = "0";
                double loop55 = (__main_totalphrases == "" ? 0 : double.Parse(__main_totalphrases,cul));
                for(double iLoop26 =double.Parse(t,cul); iLoop26 <= loop55;iLoop26++)
                {
                    ((string[])var__main_beginnings)[(int)(t == "" ? 0 : double.Parse(t,cul))] = t + "b";
                    ((string[])var__main_endings)[(int)(t == "" ? 0 : double.Parse(t,cul))] = t + "e";
                    t = (iLoop26+1).ToString(cul);
                }
                __main_getphrases();
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_glo2");
                return "";
            }
        }
        /// <summary>
        /// Plays one clip from sound\numbers and waits for it to end. The YourTurn timer is paused,
        /// sound5 is rebuilt and loaded, and the clip starts on channelf1. Application.DoEvents
        /// then runs until the channel stops, so keys and other events are still handled during the
        /// wait. chp is "true" while the clip plays, which lets __main_typedkey stop it on the next
        /// key. A missing file is shown by name in a message box instead.
        /// </summary>
        private string __main_say( string var__main_nts)
        {
            try
            {
                if (System.IO.File.Exists(System.IO.Path.Combine(b4pdir, b4pdir + "\\sound\\numbers\\" + var__main_nts)).ToString(cul).ToLower(cul) == "true")
                {
                    ((Dbasic.EnhancedControls.CEnhancedTimer)htControls["__main_yourturn"]).Enabled = bool.Parse("false".ToLower(cul));
                    __main_chp = "true";
                    { if ((hssNET.Sound)htControls["__main_sound5"] != null && (hssNET.Sound)htControls["__main_sound5"] != null) ((System.IDisposable)(hssNET.Sound)htControls["__main_sound5"]).Dispose(); }
                    // The previous sound5, if any, has just been disposed, and a new one is stored
                    // under the same key.
                    string _CSTiN01 = "_" + Dbasic.Other.FixRuntimeControlName("sound5", "main").ToLower(cul);
                    if (htControls[_CSTiN01] != null) CEnhancedObject.htShemotAzamim.Remove(htControls[_CSTiN01]);
                    htControls[_CSTiN01] = new hssNET.Sound();
                    CEnhancedObject.htShemotAzamim[(hssNET.Sound)htControls[_CSTiN01]] = _CSTiN01;
                    CEnhancedObject.AddEventsForUnknownControls ((hssNET.Sound)htControls[_CSTiN01],_CSTiN01);

                    ((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound5", "main").ToLower(cul)]).load(b4pdir + "\\sound\\numbers\\" + var__main_nts);
                    __main_channelf1.Value = __main_speaker.channel((int)(double)__main_speaker.playSound(((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound5", "main").ToLower(cul)]).Value()));
                    // Because of this loop, each call returns only after its clip ends or is
                    // stopped, so consecutive calls to __main_say and __main_play are heard in
                    // order.
                    while (__main_channelf1.Playing.ToString(cul).ToLower(cul).ToLower(cul) == "true")
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                    __main_chp = "false";
                    ((Dbasic.EnhancedControls.CEnhancedTimer)htControls["__main_yourturn"]).Enabled = bool.Parse("true".ToLower(cul));
                }
                else
                {
                    (System.Windows.Forms.MessageBox.Show((var__main_nts), "", MessageBoxButtons.OK, MessageBoxIcon.Question)).ToString(cul);
                }
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_say");
                return "";
            }
        }
        /// <summary>
        /// Removes leading zeros. A string that starts with a nonzero digit comes back unchanged;
        /// otherwise the part from the first nonzero digit is returned. A string that is empty or
        /// all zeros gives "0". Examples: "0070" gives "70", "000" gives "0".
        /// </summary>
        private string __main_checkforzeros( string var__main_dn)
        {
            string t = "";
            try
            {
                t = "0";
                double loop46 = var__main_dn.Length - 1;
                for(double iLoop17 =double.Parse(t,cul); iLoop17 <= loop46;iLoop17++)
                {
                    if (!((var__main_dn[(int)(t == "" ? 0 : double.Parse(t,cul))]).ToString(cul) == "0"))
                    {
                        if (LCompareEqual(t, "0"))
                        {
                            return var__main_dn;
                        }
                        return this.Other.SubString(var__main_dn, (int)(t == "" ? 0 : double.Parse(t,cul)), (int)(var__main_dn.Length - (t == "" ? 0 : double.Parse(t,cul))));
                    }
                    t = (iLoop17+1).ToString(cul);
                }
                return "0";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_checkforzeros");
                return "";
            }
        }
        /// <summary>
        /// Asks player 1 for a name and routes the next line to __main_getnames, which relies on
        /// __main_player still being "0" from _globals.
        /// </summary>
        private string __main_getnames1()
        {
            try
            {
                __main_k = "3";
                __main_cb = "getnames";
                __main_display("OK, player 1 enter your name.");
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_getnames1");
                return "";
            }
        }
        /// <summary>
        /// Stores one typed name per call. With one player, the name goes to slot 0 and the phrase
        /// count is asked at once. Otherwise __main_player counts the names stored so far: it is
        /// raised first and the name goes into slot player-1. With 3 players the calls fill slots
        /// 0, 1 and 2, and the third call, where player equals players, moves on to the phrase
        /// count. Between names it prompts for player number player+1.
        /// </summary>
        private string __main_getnames( string var__main_pl)
        {
            try
            {
                // A single player only fills slot 0, the name and the score.
                if (LCompareEqual(__main_players, "1"))
                {
                    ((string[])var__main_playername)[0] = var__main_pl;
                    ((string[])var__main_score)[0] = "0";
                    __main_getphrases();
                    return "";
                }
                // On the first call "0" becomes "1" and the name goes into slot 0; scores start at
                // "0", while turns, hits and misses start unset and are read as 0.
                __main_player = ((__main_player == "" ? 0 : double.Parse(__main_player,cul)) + 1).ToString(cul);
                __main_k = "3";
                ((string[])var__main_playername)[(int)((__main_player == "" ? 0 : double.Parse(__main_player,cul)) - 1)] = var__main_pl;
                ((string[])var__main_score)[(int)((__main_player == "" ? 0 : double.Parse(__main_player,cul)) - 1)] = "0";
                // Both values are plain integer text here, so text equality works as a count test.
                if (CompareEqual(__main_player, __main_players))
                {
                    __main_getphrases();
                    return "";
                }
                __main_cheer();
                __main_play("player");
                // Example: after the first of three names, player is "1", so "player" and 2 are
                // spoken.
                __main_saynumbers(((__main_player == "" ? 0 : double.Parse(__main_player,cul)) + 1).ToString(cul));
                __main_display("Player " + ((__main_player == "" ? 0 : double.Parse(__main_player,cul)) + 1).ToString(cul) + ", please type your name.");
                __main_play("type");
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_getnames");
                return "";
            }
        }
        private string __main_play( string var__main_voice)
        {
            try
            {
                if (System.IO.File.Exists(System.IO.Path.Combine(b4pdir, b4pdir + "\\sound\\" + var__main_voice + ".wav")).ToString(cul).ToLower(cul) == "true")
                {
                    ((Dbasic.EnhancedControls.CEnhancedTimer)htControls["__main_yourturn"]).Enabled = bool.Parse("false".ToLower(cul));
                    __main_chp = "true";
                    { if ((hssNET.Sound)htControls["__main_sound5"] != null && (hssNET.Sound)htControls["__main_sound5"] != null) ((System.IDisposable)(hssNET.Sound)htControls["__main_sound5"]).Dispose(); }
                    string _CSTiN01 = "_" + Dbasic.Other.FixRuntimeControlName("sound5", "main").ToLower(cul);
                    if (htControls[_CSTiN01] != null) CEnhancedObject.htShemotAzamim.Remove(htControls[_CSTiN01]);
                    htControls[_CSTiN01] = new hssNET.Sound();
                    CEnhancedObject.htShemotAzamim[(hssNET.Sound)htControls[_CSTiN01]] = _CSTiN01;
                    CEnhancedObject.AddEventsForUnknownControls ((hssNET.Sound)htControls[_CSTiN01],_CSTiN01);
                   ((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound5", "main").ToLower(cul)]).load(b4pdir + "\\sound\\" + var__main_voice + ".wav");
                    __main_channelf1.Value = __main_speaker.channel((int)(double)__main_speaker.playSound(((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound5", "main").ToLower(cul)]).Value()));
                    while (__main_channelf1.Playing.ToString(cul).ToLower(cul).ToLower(cul) == "true")
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                    __main_chp = "false";
                    ((Dbasic.EnhancedControls.CEnhancedTimer)htControls["__main_yourturn"]).Enabled = bool.Parse("true".ToLower(cul));
                }
                else
                {
                    (System.Windows.Forms.MessageBox.Show((var__main_voice), "", MessageBoxButtons.OK, MessageBoxIcon.Question)).ToString(cul);
                }
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_play");
                return "";
            }
        }
        /// <summary>
        /// Handles the typed user name. Fewer than four characters closes the form. "demo" skips
        /// registration: totalphrases becomes "50", the highest slot __main_randomize draws from,
        /// and __main_startup runs. Any other name is saved as UserName under regkey and its length
        /// is kept for the serial check; the next line then goes to __main_getserialnumber.
        /// </summary>
        private string __main_getusername( string var__main_un)
        {
            try
            {
                __main_username = var__main_un;
                if (__main_username.Length < 4)
                {
                    __main_display("Shutting down.  Please restart and enter a user name with at least four characters!");
                    __main_play("NiceTry");
                    __main_pm.close();
                    return "";
                }
                // The test uses plain string equality, so only lower-case "demo" matches.
                if (LCompareEqual(__main_username, "demo"))
                {
                    __main_play("demo");
                    __main_display("OK, you're playing a demo of the game and will be limited to the first 50 phrases.  Have fun, and please consider registering!");
                    __main_totalphrases = "50";
                    __main_startup();
                    return "";
                }
                __main_k = "3";
                __main_cb = "GetSerialNumber";
                __main_usernamelength = __main_username.Length.ToString();
                __main_reg.SetStringValue(__main_regkey, "UserName", __main_username);
                __main_display("Now please enter your serial number.");
                __main_play("serialnumber");
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_getusername");
                return "";
            }
        }
        /// <summary>
        /// Entry point for every keypress in the two text boxes; the key arrives as a one-character
        /// string. A key first stops any clip that set chp, and then __main_k picks the mode. Mode
        /// "3" clears the box and moves to "1". Mode "1" waits for Enter (code 13), sets "0" and
        /// passes the box's text to the sub named by __main_cb. Mode "2" passes each key straight
        /// to that sub, except digits, which set the background volume. Any other mode only marks
        /// the key handled, so input is ignored while a sub runs until it sets a new mode.
        /// </summary>
        private string __main_typedkey( string var__main_key)
        {
            string t="";
            bool blnFlag;
            try
            {
                __main_scoreboard.handled = true;
                if (LCompareEqual(__main_chp, "true"))
                {
                    __main_chp = "false";
                    __main_channelf1.StopChannel();
                }
                if (LCompareEqual(__main_k, "3"))
                {
                    // The key that switches to mode "1" is consumed and the box emptied, so the
                    // line starts clean; this is why prompts set k to "3".
                    __main_k = "1";
                    ((IText)htControls[sender]).Text = "";
                    return "";
                }
                if (LCompareEqual(__main_k, "1"))
                {
                    if ((var__main_key[0]) == 13)
                    {
                        // The sub key is lower-cased, so cb values such as "GetUserName" and
                        // "getusername" reach the same entry in htSubs.
                        __main_k = "0";
                        ((del1)htSubs["_" + Dbasic.Other.FixRuntimeControlName(__main_cb,"main").ToLower(cul)])(((IText)htControls[sender]).Text);
                        return "";
                    }
                    return "";
                }
                if (LCompareEqual(__main_k, "2"))
                {
                    
                    ((CEnhancedTextBox)htControls[sender]).handled = true;
                    if (LCompareEqual(__main_chp, "true"))
                    {
                        __main_chp = "false";
                        __main_channelf1.StopChannel();
                    }
                    // Digit keys map to volumes: 1→14, 2→16, 3→20, 4→25, 5→30, 6→35, 7→40, 8→50,
                    // 9→64. "0" matches nothing and leaves t at "0", giving volume 0.
                    if ((char.IsDigit(var__main_key[0]).ToString(cul).ToLower(cul).ToLower(cul) == "true"))
                    {
                        t = "0";
                        blnFlag = false;
                        // The loop body runs once: tSel is never empty, so the break fires after
                        // the first pass.
                        for (string tSel = var__main_key;true;tSel="0")
                        {
                            if (tSel == "1")
                            {
                                t = "14";
                                blnFlag = true;
                            }
                            else if (tSel == "2")
                            {
                                t = "16";
                                blnFlag = true;
                            }
                            else if (tSel == "3")
                            {
                                t = "20";
                                blnFlag = true;
                            }
                            else if (tSel == "4")
                            {
                                t = "25";
                                blnFlag = true;
                            }
                            else if (tSel == "5")
                            {
                                t = "30";
                                blnFlag = true;
                            }
                            else if (tSel == "6")
                            {
                                t = "35";
                                blnFlag = true;
                            }
                            else if (tSel == "7")
                            {
                                t = "40";
                                blnFlag = true;
                            }
                            else if (tSel == "8")
                            {
                                t = "50";
                                blnFlag = true;
                            }
                            else if (tSel == "9")
                            {
                                t = "64";
                                blnFlag = true;
                            }
                            if (blnFlag || tSel != "") break;
                        }
                        __main_channel2.Volume =  (uint)(t == "" ? 0 : double.Parse(t,cul));
                        return "";
                    }
                    // In mode "2" the raw key, not the box text, goes to the sub, which during
                    // play is __main_checkanswers. __main_k is "0" while that sub runs, and
                    // __main_checkanswers sets it back to "2".
                    __main_k = "0";
                    ((del1)htSubs["_" + Dbasic.Other.FixRuntimeControlName(__main_cb,"main").ToLower(cul)])(var__main_key);
                    return "";
                }
                ((CEnhancedTextBox)htControls[sender]).handled = true;
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_typedkey");
                return "";
            }
        }
        /// <summary>
        /// Handles each key during play. Enter reports the current player's score, turns and
        /// accuracy, and "!" shows the current pair's clip names. "." records the player's name
        /// clip, "&lt;" and "&gt;" record a new phrase in the full game, "," records a comment on
        /// the current pair, and space replays the current pair. With more than one phrase, an
        /// unused uppercase letter in range picks a beginning through pb, and then a lowercase
        /// letter picks an ending through pe. Pointing at the same phrase slot scores a hit, a
        /// different one a miss, and either way the turn passes on.
        /// </summary>
        private string __main_checkanswers( string var__main_key)
        {
            string t = "";
            string t1 = "";
            string t2 = "";
            string t3 = "";
            string t4 = "";
            string t5 = "";
            string t6 = "";
            string t7 = "";
            string t8 = "";
            string t9 = "";
            string t10 = "";
            string t11 = "";
            string t12 = "";
            string t13 = "";
            string t14 = "";
            string t15 = "";
            string t16 = "";
            string t17 = "";
            string t18 = "";
            string t19 = "";
            string t20 = "";
            string t21 = "";
            string t22 = "";
            string t23 = "";
            string t24 = "";
            string t25 = "";
            string t26 = "";
            string t27 = "";
            string t28 = "";
            string t29 = "";
            string t30 = "";
            string t31 = "";
            string t32 = "";
            string t33 = "";
            string t34 = "";
            string t35 = "";
            string t36 = "";
            string t37 = "";
            string t38 = "";
            string t39 = "";
            string t40 = "";
            string t41 = "";
            string t42 = "";
            try
            {
                ((Dbasic.EnhancedControls.CEnhancedTimer)htControls["__main_yourturn"]).Enabled = bool.Parse("false".ToLower(cul));
                ((Dbasic.EnhancedControls.CEnhancedTimer)htControls["__main_yourturn"]).Enabled = bool.Parse("true".ToLower(cul));
                // Any key resets the idle state. The timer has just been disabled and enabled
                // again so its 15000 ms count starts over, and mode "2" is restored for the next
                // key.
                __main_sleeping = "false";
                __main_k = "2";
                if ((var__main_key[0]) == 13)
                {
                    t9 = ((string[])var__main_turns)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))];
                    // A null or empty turn count reads as 0, so a player who has not completed a
                    // turn hears "NoTurns".
                    if ((t9 == null ? 0 : double.Parse(t9 == "" ? "0" : t9,cul)) > 0)
                    {
                        __main_play("youhave");
                        t10 = ((string[])var__main_score)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))];
                        __main_saynumbers(t10 == null ? "" : t10);
                        __main_play("points");
                        __main_play("taken");
                        t11 = ((string[])var__main_turns)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))];
                        __main_saynumbers(t11 == null ? "" : t11);
                        __main_play("turns");
                        ((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] = System.Math.Floor((double)((((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul)) / ((((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul)) + (((string[])var__main_misses)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_misses)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_misses)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul))) * 100)).ToString(cul);
                        // Accuracy was just set to floor(hits / (hits + misses) × 100), so 3 hits
                        // and 1 miss give 75. Turns rise on every hit and miss, so with turns
                        // above 0 the divisor is not zero.
                        t35 = ((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))];
                        if ((t35 == null ? 0 : double.Parse(t35 == "" ? "0" : t35,cul)) < 1)
                        {
                            ((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] = "0";
                        }
                        t30 = ((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))];
                        t34 = System.Math.Floor((double)(t30 == null ? 0 : double.Parse(t30 == "" ? "0" : t30,cul))).ToString(cul);
                        __main_saynumbers(t34);
                        __main_play("percent");
                        t31 = ((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))];
                        // Thresholds: above 90 plays GreatMemory, 51 to 89 plays Notbad, and 50 or
                        // less plays a laugh; exactly 90 gets none of these, and Terrible follows
                        // in every case.
                        if ((t31 == null ? 0 : double.Parse(t31 == "" ? "0" : t31,cul)) > 90)
                        {
                            __main_play("GreatMemory");
                        }
                        t31 = ((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))];
                        if ((t31 == null ? 0 : double.Parse(t31 == "" ? "0" : t31,cul)) < 90)
                        {
                            t4 = ((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))];
                            if ((t4 == null ? 0 : double.Parse(t4 == "" ? "0" : t4,cul)) > 50)
                            {
                                __main_play("Notbad");
                            }
                        }
                        t31 = ((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))];
                        if ((t31 == null ? 0 : double.Parse(t31 == "" ? "0" : t31,cul)) <= 50)
                        {
                            __main_laugh();
                        }
                        __main_play("Terrible");
                    }
                    else
                    {
                        __main_laugh();
                        __main_play("NoTurns");
                    }
                }
                // "!" shows the clip names of the last picked pair joined together, such as
                // "7b3e".
                if (LCompareEqual(var__main_key, "!"))
                {
                    if ((t11 = ((string[])var__main_beginnings)[(int)(__main_b == "" ? 0 : double.Parse(__main_b,cul))]) == null)
                    {
                        t11 = "";
                    }
                    t21 = ((string[])var__main_endings)[(int)(__main_e == "" ? 0 : double.Parse(__main_e,cul))];
                    if (t21 == null)
                    {
                        t21 = "";
                    }
                    (System.Windows.Forms.MessageBox.Show((t11 + t21), "", MessageBoxButtons.OK, MessageBoxIcon.Question)).ToString(cul);
                }
                // "." toggles recording. The first press stops the background track and starts
                // recording with 5000 as the argument. The second saves the clip as sound\<player
                // name>.wav and restarts the background track; that file is what
                // __main_yourturn_tick and the final score report play instead of "player".
                if (LCompareEqual(var__main_key, "."))
                {
                    if (LCompareEqual(__main_recording, "false"))
                    {
                        __main_recording = "true";
                        __main_channel2.StopChannel();
                        __main_record.Start(5000);
                    }
                    else
                    {
                        __main_recording = "false";
                        __main_record.Stop();
                        __main_record.Save(b4pdir + "\\sound\\" + ((string[])var__main_playername)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] + ".wav");
                        __main_channel2.Value = __main_speaker.channel((int)(double)__main_speaker.playSound(__main_sound1.Value()));
                        __main_channel2.LoopChannel = bool.Parse("true".ToLower(cul));
                        __main_channel2.Volume =  8;
                    }
                }
                // "<" records a new beginning under the index just after the existing pool,
                // totalphrases + 1, since totalphrases is the highest index.
                if (LCompareEqual(var__main_key, "<"))
                {
                    // Only the full game may add phrases; others hear "sorry".
                    if (LCompareEqual(__main_fullgame, "true"))
                    {
                        if (LCompareEqual(__main_recording, "false"))
                        {
                            __main_recording = "true";
                            __main_channel2.StopChannel();
                            __main_record.Start(10000);
                        }
                        else
                        {
                            __main_recording = "false";
                            __main_record.Stop();
                            __main_record.Save(b4pdir + "\\sound\\" + ((__main_totalphrases == "" ? 0 : double.Parse(__main_totalphrases,cul)) + 1).ToString(cul) + "b" + ".wav");
                            System.IO.File.Copy(System.IO.Path.Combine(b4pdir, b4pdir + "\\sound\\" + ((__main_totalphrases == "" ? 0 : double.Parse(__main_totalphrases,cul)) + 1).ToString(cul) + "b" + ".wav"), System.IO.Path.Combine(b4pdir, b4pdir + "\\sound\\user\\" + (t4 = ((__main_totalphrases == "" ? 0 : double.Parse(__main_totalphrases,cul)) + 1).ToString(cul) + "b") + ".wav"), true);
                            // Each saved clip is logged to Data.dat in the program folder as its
                            // file name followed by the date and time in dateFormat and
                            // timeFormat. The writer is closed and removed at once, so
                            // "_main_gamedata" is free for the next log line.
                            htStreams.Add("_main_gamedata", new CStreamWriter (System.IO.Path.Combine(b4pdir, "Data.dat"), true, System.Text.Encoding.UTF8));
                            ((System.IO.StreamWriter)htStreams["_main_gamedata"]).WriteLine(((__main_totalphrases == "" ? 0 : double.Parse(__main_totalphrases,cul)) + 1).ToString(cul) + "b" + ".wav " + DateTime.Now.ToString(dateFormat, cul) + " " + DateTime.Now.ToString(timeFormat, cul));
                            if (htStreams.Contains("_main_gamedata"))
                            {
                                ((IStream)htStreams["_main_gamedata"]).Close();
                                htStreams.Remove("_main_gamedata");
                                GC.Collect();
                            }
                            __main_channel2.Value = __main_speaker.channel((int)(double)__main_speaker.playSound(__main_sound1.Value()));
                            __main_channel2.LoopChannel = bool.Parse("true".ToLower(cul));
                            __main_channel2.Volume =  8;
                        }
                    }
                    else
                    {
                        __main_play("sorry");
                    }
                }
                // ">" records the matching ending under the same index and then raises
                // totalphrases, so the new pair joins the pool in the next round.
                if (LCompareEqual(var__main_key, ">"))
                {
                    if (LCompareEqual(__main_fullgame, "true"))
                    {
                        if (LCompareEqual(__main_recording, "false"))
                        {
                            __main_recording = "true";
                            __main_channel2.StopChannel();
                            __main_record.Start(10000);
                        }
                        else
                        {
                            __main_recording = "false";
                            __main_record.Stop();
                            __main_record.Save(b4pdir + "\\sound\\" + ((__main_totalphrases == "" ? 0 : double.Parse(__main_totalphrases,cul)) + 1).ToString(cul) + "e" + ".wav");
                            System.IO.File.Copy(System.IO.Path.Combine(b4pdir, b4pdir + "\\sound\\" + ((__main_totalphrases == "" ? 0 : double.Parse(__main_totalphrases,cul)) + 1).ToString(cul) + "e" + ".wav"), System.IO.Path.Combine(b4pdir, b4pdir + "\\sound\\user\\" + (t3 = ((__main_totalphrases == "" ? 0 : double.Parse(__main_totalphrases,cul)) + 1).ToString(cul) + "e") + ".wav"), true);
                            htStreams.Add("_main_gamedata", new CStreamWriter (System.IO.Path.Combine(b4pdir, "Data.dat"), true, System.Text.Encoding.UTF8));
                            ((System.IO.StreamWriter)htStreams["_main_gamedata"]).WriteLine(((__main_totalphrases == "" ? 0 : double.Parse(__main_totalphrases,cul)) + 1).ToString(cul) + "e" + ".wav " + DateTime.Now.ToString(dateFormat, cul) + " " + DateTime.Now.ToString(timeFormat, cul));
                            if (htStreams.Contains("_main_gamedata"))
                            {
                                ((IStream)htStreams["_main_gamedata"]).Close();
                                htStreams.Remove("_main_gamedata");
                                GC.Collect();
                            }
                            // totalphrases rises only after the ending is saved, so "<" and ">"
                            // both write under the same index, and two "<" recordings in a row
                            // write to the same file.
                            t1 = ((__main_totalphrases == "" ? 0 : double.Parse(__main_totalphrases,cul)) + 1).ToString(cul);
                            __main_totalphrases = t1;
                            __main_channel2.Value = __main_speaker.channel((int)(double)__main_speaker.playSound(__main_sound1.Value()));
                            __main_channel2.LoopChannel = bool.Parse("true".ToLower(cul));
                            __main_channel2.Volume =  8;
                        }
                    }
                    else
                    {
                        __main_play("sorry");
                    }
                }
                if (LCompareEqual(var__main_key, ","))
                {
                    if (LCompareEqual(__main_recording, "false"))
                    {
                        ((Dbasic.EnhancedControls.CEnhancedTimer)htControls["__main_yourturn"]).Enabled = bool.Parse("false".ToLower(cul));
                        __main_recording = "true";
                        __main_channel2.StopChannel();
                        __main_record.Start(20000);
                    }
                    else
                    {
                        __main_recording = "false";
                        System.Threading.Thread.Sleep(250);
                        __main_record.Stop();
                        if ((t22 = ((string[])var__main_beginnings)[(int)(__main_b == "" ? 0 : double.Parse(__main_b,cul))]) == null)
                        {
                            t22 = "";
                        }
                        t29 = ((string[])var__main_endings)[(int)(__main_e == "" ? 0 : double.Parse(__main_e,cul))];
                        if (t29== null)
                        {
                            t29= "";
                        }
                        __main_commentname = t22 + t29 + ".wav";
                        __main_record.Save(b4pdir + "\\sound\\" + ((string[])var__main_beginnings)[(int)(__main_b == "" ? 0 : double.Parse(__main_b,cul))] + ((string[])var__main_endings)[(int)(__main_e == "" ? 0 : double.Parse(__main_e,cul))] + ".wav");
                        System.IO.File.Copy(System.IO.Path.Combine(b4pdir, b4pdir + "\\sound\\" + ((string[])var__main_beginnings)[(int)(__main_b == "" ? 0 : double.Parse(__main_b,cul))] + ((string[])var__main_endings)[(int)(__main_e == "" ? 0 : double.Parse(__main_e,cul))] + ".wav"), System.IO.Path.Combine(b4pdir, b4pdir + "\\sound\\user\\" + (t15 = ((string[])var__main_beginnings)[(int)(__main_b == "" ? 0 : double.Parse(__main_b,cul))]) + ((string[])var__main_endings)[(int)(__main_e == "" ? 0 : double.Parse(__main_e,cul))] + ".wav"), true);
                        __main_play("satisfied");
                        t16 = ((int)System.Windows.Forms.MessageBox.Show(("Are you satisfied with that comment?"), "", MessageBoxButtons.YesNo, MessageBoxIcon.None)).ToString(cul);                       
                        if (LCompareEqual(t16, "6"))
                        {
                            htStreams.Add("_main_gamedata", new CStreamWriter (System.IO.Path.Combine(b4pdir, "Data.dat"), true, System.Text.Encoding.UTF8));
                            ((System.IO.StreamWriter)htStreams["_main_gamedata"]).WriteLine(__main_commentname + " " + DateTime.Now.ToString(dateFormat, cul) + " " + DateTime.Now.ToString(timeFormat, cul));
                            if (htStreams.Contains("_main_gamedata"))
                            {
                                ((IStream)htStreams["_main_gamedata"]).Close();
                                htStreams.Remove("_main_gamedata");
                                GC.Collect();
                            }
                        }
                        __main_channel2.Value = __main_speaker.channel((int)(double)__main_speaker.playSound(__main_sound1.Value()));
                        __main_channel2.LoopChannel = bool.Parse("true".ToLower(cul));
                        __main_channel2.Volume =  8;
                        ((Dbasic.EnhancedControls.CEnhancedTimer)htControls["__main_yourturn"]).Enabled = bool.Parse("true".ToLower(cul));
                        // sleeping goes back to "false", so the first idle tick after the comment
                        // names the player again.
                        __main_sleeping = "false";
                    }
                }
                // Space replays the current beginning and ending and ends the handler, so a space
                // never reaches the letter checks.
                if (LCompareEqual(var__main_key, " "))
                {
                    if ((t12 = ((string[])var__main_beginnings)[(int)(__main_b == "" ? 0 : double.Parse(__main_b,cul))]) == null)
                    {
                        t12 = "";
                    }
                    __main_play(t12);
                    t20 = ((string[])var__main_endings)[(int)(__main_e == "" ? 0 : double.Parse(__main_e,cul))];
                    if (t20== null)
                    {
                        t20= "";
                    }
                    __main_play(t20);
                    return "";
                }
                // Letter play needs more than one phrase. The command keys above are tested with
                // separate ifs, so "!", "." and the rest also arrive here. The check at the end of
                // the uppercase branch keeps them from buzzing while a beginning is awaited.
                if ((__main_phrases == "" ? 0 : double.Parse(__main_phrases,cul)) > 1)
                {
                    // uused holds lowercase keys and lused uppercase ones, filled from ek and bk
                    // after each match; a key found in either has its phrase matched already.
                    if (__main_uused.IndexOf(var__main_key, (int)(0)) >= 0 || __main_lused.IndexOf(var__main_key,(int)(0)) >= 0)
                    {
                        __main_display("letter used.");
                        __main_play("used");
                        return "";
                    }
                    if (LCompareEqual(__main_active, "false"))
                    {
                        t29 = ((string[])var__main_playername)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))];
                        if (t29== null)
                        {
                            t29= "";
                        }
                        __main_display(t29 + ", type a lower case letter");
                        if (((!CompareEqual(var__main_key, __main_bk) || !CompareEqual(var__main_key, __main_ek))).ToString(cul).ToLower(cul).ToLower(cul) == "true")
                        {
                            // With 5 phrases, codes 65 to 69 (A to E) are accepted, and "C" maps
                            // to pb[2], the phrase slot whose beginning is played.
                            if ((var__main_key[0]) >= 65)
                            {
                                if ((var__main_key[0]) <= 65 + (__main_phrases == "" ? 0 : double.Parse(__main_phrases,cul)) - 1)
                                {
                                    __main_active = "true";
                                    t27 = ((string[])var__main_pb)[(int)((var__main_key[0]) - 65)];
                                    if (t27== null)
                                    {
                                        t27= "";
                                    }
                                    // __main_b keeps the phrase slot as text; it is read back by
                                    // the ending check, by "!", "," and space.
                                    __main_b = t27;
                                    t27 = ((string[])var__main_beginnings)[(int)(__main_b == "" ? 0 : double.Parse(__main_b,cul))];
                                    if (t27== null)
                                    {
                                        t27= "";
                                    }
                                    __main_play(t27);
                                    // bk keeps the key so it can join the used letters on a match.
                                    __main_bk = var__main_key;
                                    return "";
                                }
                            }
                            // Other keys out of range buzz, except the command keys handled above
                            // and Enter.
                            if (!LCompareEqual(var__main_key, ",") && !LCompareEqual(var__main_key, ".") && !LCompareEqual(var__main_key, "<") && !LCompareEqual(var__main_key, ">") && !LCompareEqual(var__main_key, " "))
                            {
                                if ((var__main_key[0]) != 13)
                                {
                                    __main_display("try again.");
                                    __main_play("buzz");
                                }
                            }
                            return "";
                        }
                    }
                    if (LCompareEqual(__main_active, "true"))
                    {
                        if (((!CompareEqual(var__main_key, __main_ek) || !CompareEqual(var__main_key, __main_bk))).ToString(cul).ToLower(cul).ToLower(cul) == "true")
                        {
                            // With 5 phrases, codes 97 to 101 (a to e) are accepted, and "b" maps
                            // to pe[1].
                            if ((var__main_key[0]) >= 97)
                            {
                                if ((var__main_key[0]) <= 97 + (__main_phrases == "" ? 0 : double.Parse(__main_phrases,cul)) - 1)
                                {
                                    t27 = ((string[])var__main_pe)[(int)((var__main_key[0]) - 97)];
                                    if (t27== null)
                                    {
                                        t27= "";
                                    }
                                    __main_e = t27;
                                    t27 = ((string[])var__main_endings)[(int)(__main_e == "" ? 0 : double.Parse(__main_e,cul))];
                                    if (t27== null)
                                    {
                                        t27= "";
                                    }
                                    __main_play(t27);
                                    __main_ek = var__main_key;
                                    // active returns to "false", so the next key is read as a
                                    // beginning again whether or not this pair matched.
                                    __main_active = "false";
                                    // A hit needs both letters to point at the same phrase slot: b
                                    // "4" and e "4" match, while b "4" and e "2" do not.
                                    if ((__main_b == "" ? 0 : double.Parse(__main_b,cul)) >= 0 && CompareEqual(__main_b, __main_e))
                                    {
                                        ((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] = ((((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul)) + 1).ToString(cul);
                                        ((string[])var__main_score)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] = ((((string[])var__main_score)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_score)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_score)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul)) + 1).ToString(cul);
                                        // The scoreboard is rebuilt after the score goes up, so
                                        // it shows the totals including this match.
                                        __main_scoreboard.Text = "";
                                        // Each player adds "name: score. ", so two players give
                                        // text such as "P1: 3. P2: 1. ".
                                        t23 = "0";
                                        double loop56 = (__main_players == "" ? 0 : double.Parse(__main_players,cul)) - 1;
                                        for(double iLoop27 =double.Parse(t23,cul); iLoop27 <= loop56;iLoop27++)
                                        {
                                            __main_scoreboard.Text = __main_scoreboard.Text + ((string[])var__main_playername)[(int)(t23 == "" ? 0 : double.Parse(t23,cul))] + ": " + ((string[])var__main_score)[(int)(t23 == "" ? 0 : double.Parse(t23,cul))] + ". ";
                                            t23 = (iLoop27+1).ToString(cul);
                                        }
                                        ((string[])var__main_turns)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] = ((((string[])var__main_turns)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_turns)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_turns)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul)) + 1).ToString(cul);
                                        // matches counts pairs found this round; when it equals
                                        // phrases, the round ends below.
                                        __main_matches = ((__main_matches == "" ? 0 : double.Parse(__main_matches,cul)) + 1).ToString(cul);
                                        // The turn passes on, wrapping after the last player: with
                                        // 3 players, player 2 moves to 0.
                                        __main_player = ((__main_player == "" ? 0 : double.Parse(__main_player,cul)) + 1).ToString(cul);
                                        if ((__main_player == "" ? 0 : double.Parse(__main_player,cul)) >= (__main_players == "" ? 0 : double.Parse(__main_players,cul)))
                                        {
                                            __main_player = "0";
                                        }
                                        __main_cheer();
                                        if ((__main_player == "" ? 0 : double.Parse(__main_player,cul)) >= (__main_players == "" ? 0 : double.Parse(__main_players,cul)))
                                        {
                                            __main_player = "0";
                                        }
                                        // Both values are integer text, so equality ends the round
                                        // exactly when the last pair is found.
                                        if (CompareEqual(__main_matches, __main_phrases))
                                        {
                                            __main_play("scores");
                                            System.Threading.Thread.Sleep(250);
                                            __main_player = "0";
                                            double loop57 = (__main_players == "" ? 0 : double.Parse(__main_players,cul)) - 1;
                                            // __main_player is the loop's text counter here, so
                                            // after the loop it equals players; __main_getphrases1
                                            // sets it back to "0" when the next round starts.
                                            for(double iLoop28 =double.Parse(__main_player,cul); iLoop28 <= loop57;iLoop28++)
                                            {
                                                if (System.IO.File.Exists(System.IO.Path.Combine(b4pdir, b4pdir + "\\sound\\" + (t18 = ((string[])var__main_playername)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))]) + ".wav")).ToString(cul).ToLower(cul) == "true")
                                                {
                                                    __main_play(((string[])var__main_playername)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] );
                                                }
                                                else
                                                {
                                                    // Players without a recorded name clip are spoken by
                                                    // number, counting from 1.
                                                    __main_play("player");
                                                    __main_saynumbers(((__main_player == "" ? 0 : double.Parse(__main_player,cul)) + 1).ToString(cul));
                                                }
                                                __main_play("youHave");
                                                __main_saynumbers(((string[])var__main_score)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] ?? "");
                                                __main_play("points");
                                                __main_play("in");
                                                __main_saynumbers(((string[])var__main_turns)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] ?? "");
                                                __main_play("turns");
                                                ((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] = System.Math.Floor((double)((((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul)) / ((((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_hits)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul)) + (((string[])var__main_misses)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_misses)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_misses)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul))) * 100)).ToString(cul);
                                                // The same accuracy rule and thresholds as the Enter
                                                // report above.
                                                __main_saynumbers(System.Math.Floor((double)(((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul))).ToString(cul));
                                                __main_play("percent");
                                                if ((((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul)) > 90)
                                                {
                                                    __main_play("GreatMemory");
                                                }
                                                if ((((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul)) < 90)
                                                {
                                                    if ((((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul)) > 50)
                                                    {
                                                        __main_play("Notbad");
                                                    }
                                                }
                                                // The same limit as the Enter report: 50 or less
                                                // gets the laugh.
                                                if ((((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_accuracy)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul)) <= 50)
                                                {
                                                    __main_laugh();
                                                }
                                                __main_play("Terrible");
                                                __main_player = (iLoop28+1).ToString(cul);
                                            }
                                            (System.Windows.Forms.MessageBox.Show(("You win! Here are the scores. " + __main_scoreboard.Text), "", MessageBoxButtons.OK, MessageBoxIcon.Question)).ToString(cul);
                                            // uused and lused are cleared here; __main_glo2 clears
                                            // them again together with both lists and restores the
                                            // headers.
                                            __main_uused = "";
                                            __main_lused = "";

                                            __main_usedletters.Items.Clear();
                                            __main_lettersleft.Items.Clear();
                                            __main_glo2();
                                            return "";
                                        }
                                        // After a hit that does not end the round, both keys join
                                        // the used strings and the Used Letters list and leave
                                        // Letters left, so they cannot be picked again.
                                        System.Threading.Thread.Sleep(500);
                                        t23 = ((string[])var__main_playername)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))];
                                        if (t23== null)
                                        {
                                            t23= "";
                                        }
                                        __main_display(t23 + ", type an uppercase letter");
                                        __main_uused = __main_uused + __main_ek;
                                        __main_lused = __main_lused + __main_bk;

                                        __main_usedletters.Items.Add (__main_bk);
                                        __main_usedletters.Items.Add (__main_ek);
                                        __main_lettersleft.Items.Remove (__main_bk);
                                        __main_lettersleft.Items.Remove (__main_ek);
                                        return "";
                                    }
                                    // Only a non-matching pair gets this far, since a match
                                    // returned above; sound3 plays after a 500 ms pause.
                                    System.Threading.Thread.Sleep(500);
                                    __main_speaker.playSound(((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound3", "main").ToLower(cul)]).Value());
                                    if (((!CompareEqual(__main_b, __main_e))).ToString(cul).ToLower(cul).ToLower(cul) == "true")
                                    {
                                        System.Threading.Thread.Sleep(500);
                                        // A miss adds a turn and a miss for the current player
                                        // before the turn passes on, which is what the accuracy
                                        // figure counts against.
                                        __main_laugh();
                                        ((string[])var__main_turns)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] = ((((string[])var__main_turns)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_turns)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_turns)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul)) + 1).ToString(cul);
                                        ((string[])var__main_misses)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] = ((((string[])var__main_misses)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == null ? 0 : double.Parse(((string[])var__main_misses)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] == "" ? "0" : ((string[])var__main_misses)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))],cul)) + 1).ToString(cul);
                                        __main_player = ((__main_player == "" ? 0 : double.Parse(__main_player,cul)) + 1).ToString(cul);
                                        if ((__main_player == "" ? 0 : double.Parse(__main_player,cul)) >= (__main_players == "" ? 0 : double.Parse(__main_players,cul)))
                                        {
                                            __main_player = "0";
                                        }
                                        __main_display ("Not Correct..." + ((string[])var__main_playername)[(int)(__main_player == "" ? 0 : double.Parse(__main_player,cul))] + ", please type an upper case letter.");

                                        // If a comment was recorded for this exact pair with ",",
                                        // it plays, followed by a random clip from e1 to e4.
                                        // Otherwise a random clip from c1 to c23 plays, since
                                        // Random.Next excludes its upper bound.
                                        if (System.IO.File.Exists(System.IO.Path.Combine(b4pdir, b4pdir + "\\sound\\" + ((string[])var__main_beginnings)[(int)(__main_b == "" ? 0 : double.Parse(__main_b,cul))] + ((string[])var__main_endings)[(int)(__main_e == "" ? 0 : double.Parse(__main_e,cul))] + ".wav")).ToString(cul).ToLower(cul) == "true")
                                        {
                                            if ((t5 = ((string[])var__main_beginnings)[(int)(__main_b == "" ? 0 : double.Parse(__main_b,cul))]) == null)
                                            {
                                                t5 = "";
                                            }
                                            t6 = ((string[])var__main_endings)[(int)(__main_e == "" ? 0 : double.Parse(__main_e,cul))];
                                            if (t6== null)
                                            {
                                                t6= "";
                                            }
                                            __main_play(t5 + t6);
                                            t12 = rnd.Next(1, 5).ToString(cul);
                                            t8 = t12;

                                            { if ((hssNET.Sound)htControls["__main_sound7"] != null && (hssNET.Sound)htControls["__main_sound7"] != null) ((System.IDisposable)(hssNET.Sound)htControls["__main_sound7"]).Dispose(); }
                                            // sound7 is disposed and rebuilt each time, in the
                                            // same way __main_play handles sound5.
                                            string _CSTiN10 = "__main_sound7";
                                            if (htControls[_CSTiN10] != null) CEnhancedObject.htShemotAzamim.Remove(htControls[_CSTiN10]);
                                            htControls[_CSTiN10] = new hssNET.Sound();
                                            CEnhancedObject.htShemotAzamim[(hssNET.Sound)htControls[_CSTiN10]] = _CSTiN10;
                                            CEnhancedObject.AddEventsForUnknownControls ((hssNET.Sound)htControls[_CSTiN10],_CSTiN10);

                                            ((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound7", "main").ToLower(cul)]).load(b4pdir + "\\sound\\e" + t8 + ".wav");
                                            __main_speaker.playSound(((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound7", "main").ToLower(cul)]).Value());
                                        }
                                        else
                                        {
                                            t12 = rnd.Next(1, 24).ToString(cul);
                                            t7 = t12;

                                            { if ((hssNET.Sound)htControls["__main_sound7"] != null && (hssNET.Sound)htControls["__main_sound7"] != null) ((System.IDisposable)(hssNET.Sound)htControls["__main_sound7"]).Dispose(); }
                                            string _CSTiN11 = "__main_sound7";
                                            if (htControls[_CSTiN11] != null) CEnhancedObject.htShemotAzamim.Remove(htControls[_CSTiN11]);
                                            htControls[_CSTiN11] = new hssNET.Sound();
                                            CEnhancedObject.htShemotAzamim[(hssNET.Sound)htControls[_CSTiN11]] = _CSTiN11;
                                            CEnhancedObject.AddEventsForUnknownControls ((hssNET.Sound)htControls[_CSTiN11],_CSTiN11);

                                            ((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound7", "main").ToLower(cul)]).load(b4pdir + "\\sound\\c" + t7 + ".wav");
                                            __main_speaker.playSound(((hssNET.Sound)htControls["_" + Dbasic.Other.FixRuntimeControlName("sound7", "main").ToLower(cul)]).Value());
                                        }
                                        // The keys are not added to the used letters after a miss,
                                        // so both letters stay available.
                                        __main_bk = "";
                                        __main_ek = "";
                                    }
                                    System.Threading.Thread.Sleep(500);
                                    return "";
                                }
                            }
                            // An out-of-range key buzzes unless it is Enter.
                            if ((var__main_key[0]) != 13)
                            {
                                __main_play("buzz");
                            }
                        }
                    }
                }
                // Every key that reaches the end waits 500 ms before returning.
                System.Threading.Thread.Sleep(500);
                return "";
            }
            catch(Exception ex)
            {
                ShowError(ex,"__main_checkanswers");
                return "";
            }
        }
        /// <summary>
        /// Builds the sub table, the form and its controls; it runs first from the constructor,
        /// before _globals. Each sub is stored under its field-style key so __main_typedkey can
        /// reach it from the name in __main_cb, and each control is stored in htControls under its
        /// own name. htSubs.Add throws on a duplicate key, so this must run only once per instance.
        /// </summary>
        private void initialize()
        {
            htSubs.Add("__main_checkanswers", new del1(__main_checkanswers));
            htSubs.Add("__main_typedkey", new del1(__main_typedkey));
            htSubs.Add("__main_getusername", new del1(__main_getusername));
            htSubs.Add("__main_play", new del1(__main_play));
            htSubs.Add("__main_getnames", new del1(__main_getnames));
            htSubs.Add("__main_getnames1", new del0(__main_getnames1));
            htSubs.Add("__main_checkforzeros", new del1(__main_checkforzeros));
            htSubs.Add("__main_say", new del1(__main_say));
            htSubs.Add("__main_glo2", new del0(__main_glo2));
            htSubs.Add("__main_dormant_tick", new del0(__main_dormant_tick));
            htSubs.Add("__main_app_start", new del0(__main_app_start));
            htSubs.Add("__main_display", new del1(__main_display));
            htSubs.Add("__main_cheer", new del0(__main_cheer));
            htSubs.Add("__main_laugh", new del0(__main_laugh));
            htSubs.Add("__main_getserialnumber", new del1(__main_getserialnumber));
            htSubs.Add("__main_saynumbers", new del1(__main_saynumbers));
            htSubs.Add("__main_pm_close", new del0(__main_pm_close));
            htSubs.Add("__main_randomize", new del0(__main_randomize));
            htSubs.Add("__main_checksounds", new del0(__main_checksounds));
            htSubs.Add("__main_getphrases1", new del1(__main_getphrases1));
            htSubs.Add("__main_yourturn_tick", new del0(__main_yourturn_tick));
            htSubs.Add("__main_startup", new del0(__main_startup));
            htSubs.Add("__main_howmanyplayers", new del1(__main_howmanyplayers));
            htSubs.Add("__main_getphrases", new del0(__main_getphrases));
            // The form is built before any control, because every control is added to its Controls
            // collection; the background is filled through graphics to the form's current size.
            __main_pm = new Dbasic.EnhancedControls.CEnhancedForm(this);
            __main_pm.name = "__main_pm";
            __main_pm.Text = "Phrase Madness\t\r\n\t\t\t\t\t\t";
            __main_pm.BackColor = Color.FromArgb(-2894893);
            __main_pm.graphics.FillRectangle(new SolidBrush(__main_pm.BackColor), 0, 0, __main_pm.Width, __main_pm.Height);
            __main_pm.AddEvents();
            htControls.Add("__main_pm", __main_pm);
            // The list is stored under "__main_files", the name __main_app_start passes to
            // Other.FileSearch.
            __main_files = new ArrayList();
            htControls.Add("__main_files", __main_files);
            // Letters left: __main_getphrases1 fills it with one letter of each case per phrase,
            // and each hit removes its two letters.
            __main_lettersleft = new Dbasic.EnhancedControls.CEnhancedCombo(this);
            __main_lettersleft.name = "__main_lettersleft";
            __main_lettersleft.Left = 95;
            __main_lettersleft.Top = 95;
            __main_lettersleft.Width = 40;
            __main_lettersleft.Height = 50;
            __main_lettersleft.Text = "letters left";
            __main_lettersleft.BackColor = Color.FromArgb(-1);
            __main_lettersleft.ForeColor = Color.FromArgb(-16777216);
            __main_lettersleft.Enabled = true;
            __main_lettersleft.Visible = true;
            __main_lettersleft.Font = new Font(__main_lettersleft.Font.Name, 9f, __main_lettersleft.Font.Style);
            __main_pm.Controls.Add(__main_lettersleft);
            htControls.Add("__main_lettersleft", __main_lettersleft);
            __main_lettersleft.AddEvents();
            // __main_checkanswers rewrites its Text with each player's name and score after every
            // hit, and __main_app_start enables it.
            __main_scoreboard = new Dbasic.EnhancedControls.CEnhancedTextBox(this);
            __main_scoreboard.name = "__main_scoreboard";
            __main_scoreboard.Left = 5;
            __main_scoreboard.Top = 200;
            __main_scoreboard.Width = 75;
            __main_scoreboard.Text = "TextBox2";
            __main_scoreboard.BackColor = Color.FromArgb(-1);
            __main_scoreboard.ForeColor = Color.FromArgb(-16777216);
            __main_scoreboard.Enabled = true;
            __main_scoreboard.Visible = true;
            __main_scoreboard.Height = 21;
            __main_scoreboard.Font = new Font(__main_scoreboard.Font.Name, 9f, __main_scoreboard.Font.Style);
            __main_scoreboard.multiline = false;
            __main_scoreboard.AddEvents();
            __main_pm.Controls.Add(__main_scoreboard);
            htControls.Add("__main_scoreboard", __main_scoreboard);
            // Used letters: each hit adds the two keys of the matched pair.
            __main_usedletters = new Dbasic.EnhancedControls.CEnhancedCombo(this);
            __main_usedletters.name = "__main_usedletters";
            __main_usedletters.Left = 195;
            __main_usedletters.Top = 195;
            __main_usedletters.Width = 40;
            __main_usedletters.Height = 50;
            __main_usedletters.Text = "used letters";
            __main_usedletters.BackColor = Color.FromArgb(-1);
            __main_usedletters.ForeColor = Color.FromArgb(-16777216);
            __main_usedletters.Enabled = true;
            __main_usedletters.Visible = true;
            __main_usedletters.Font = new Font(__main_usedletters.Font.Name, 9f, __main_usedletters.Font.Style);
            __main_pm.Controls.Add(__main_usedletters);
            htControls.Add("__main_usedletters", __main_usedletters);
            __main_usedletters.AddEvents();
            // first and second start enabled with a tab as text; __main_display disables one of
            // them on its first call and alternates from then on.
            __main_first = new Dbasic.EnhancedControls.CEnhancedTextBox(this);
            __main_first.name = "__main_first";
            __main_first.Left = 40;
            __main_first.Top = 130;
            __main_first.Width = 200;
            __main_first.Text = "\t";
            __main_first.BackColor = Color.FromArgb(-1);
            __main_first.ForeColor = Color.FromArgb(-16777216);
            __main_first.Enabled = true;
            __main_first.Visible = true;
            __main_first.Height = 21;
            __main_first.Font = new Font(__main_first.Font.Name, 9f, __main_first.Font.Style);
            __main_first.multiline = false;
            __main_first.AddEvents();
            __main_pm.Controls.Add(__main_first);
            htControls.Add("__main_first", __main_first);
            // second is the box __main_display fills first, since first is still enabled when it
            // is first called.
            __main_second = new Dbasic.EnhancedControls.CEnhancedTextBox(this);
            __main_second.name = "__main_second";
            __main_second.Left = 40;
            __main_second.Top = 181;
            __main_second.Width = 200;
            __main_second.Text = "\t";
            __main_second.BackColor = Color.FromArgb(-1);
            __main_second.ForeColor = Color.FromArgb(-16777216);
            __main_second.Enabled = true;
            __main_second.Visible = true;
            __main_second.Height = 21;
            __main_second.Font = new Font(__main_second.Font.Name, 9f, __main_second.Font.Style);
            __main_second.multiline = false;
            __main_second.AddEvents();
            __main_pm.Controls.Add(__main_second);
            htControls.Add("__main_second", __main_second);
        }
    }
}
