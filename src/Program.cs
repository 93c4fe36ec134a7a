/*
 * Starts the program and holds the fields and helpers shared by every part of the b4p class. The
 * constructor builds its helper objects and works out the program folder from the assembly
 * location. It then calls initialize, _globals and __main_app_start in that order, and enters the
 * message loop only if shownForm has been set. Controls, timers, sound objects and lists are kept
 * in htControls under string keys, and open file writers in htStreams, so ShowError and
 * CloseProgram can find them by walking those tables. Game values are mostly held as text, which
 * is why the three CompareEqual helpers treat an empty string and "0" as the same value.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.Globalization;
using Dbasic;
using Dbasic.EnhancedControls;
namespace Dbasic{
    public partial class b4p{
//*******************************  Entry point and constructor *************************************
        [STAThread]
        static void Main(string[] args) {
            // Everything, including the message loop, runs inside the constructor, so the new
            // object is not kept; Main returns once the constructor does.
            new b4p(args);
        }
        /// <summary>
        /// Any exception from set-up or from the message loop lands in the single catch below,
        /// which shows one message box, after which the constructor and Main both return.
        /// </summary>
        public b4p(string[] args) {
            try {
                // Both helpers receive this instance and must exist before initialize runs,
                // because initialize and the game subs call into CEnhancedObject and Other.
                CEnhancedObject = new Dbasic.EnhancedControls.CEnhancedObject(this);
                this.Other = new Other(this);
                tdRunning = System.Threading.Thread.CurrentThread;
                // CodeBase is a URI, so the directory comes back with a "file:\" prefix (under Mono,
                // "file:/") rather than as a plain path.
                b4pdir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                // cPPC is a static string, not a bool, so its "true" or "false" is shared by every
                // instance.
                cPPC = "true";
                // The prefix is six characters long ("file:" under Mono, where the path itself
                // starts with "/"). Only when it is present and the OS is not Windows CE does cPPC
                // become "false"; otherwise it stays "true".
                if (b4pdir.StartsWith("file:")) {
                    // Worked example: "file:\C:\Game" loses six characters and becomes "C:\Game",
                    // while "file:/home/game" loses five and becomes "/home/game", keeping the
                    // leading slash.
                    b4pdir = b4pdir.Remove(0, b4pdir.StartsWith("file:\\") ? 6 : 5);
                    if (Environment.OSVersion.Platform != PlatformID.WinCE) {
                        cPPC = "false";
                    }
                }
                var__main_args = args;
                // The order matters: initialize registers the subs and builds the form and its
                // controls, and _globals sets the game's starting values. __main_app_start needs
                // both, since it uses the text boxes, lists and phrase arrays they create.
                initialize();
                _globals();
                __main_app_start();
                // When nothing has set shownForm, the constructor returns without a message loop
                // and the program ends.
                if (shownForm != null) {
                    Application.Run((Form)shownForm);
                }
            } catch (Exception ex) {
                // Only the exception's message is shown; the stack trace is not.
                MessageBox.Show("Error loading program.\n" + ex.Message, "Basic4ppc", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }
//************************* Helper Functions ****************************************

        private void AddRuntimeEvent (string name, string eventName, string subName) {
            // Controls that implement IEnhancedControl wire the event themselves; any other object
            // in htControls is handed to CEnhancedObject together with its key. __main_app_start
            // uses this to point keypress on both text boxes at the typedkey sub.
            if (htControls[name] is IEnhancedControl) {
                ((IEnhancedControl)htControls[name]).AddRunTimeEvent (eventName, subName);
            }else {
                CEnhancedObject.AddRunTimeEvent (htControls[name], name, eventName, subName);
            }
        }
        /// <summary>
        /// "" and "0" count as equal in either order; everything else is plain ordinal string
        /// equality. Example: ("", "0") and ("0", "") give true, but ("0", "00") and ("1", "1.0")
        /// give false.
        /// </summary>
        public bool CompareEqual(string lSide, string rSide)
        {
            if (lSide == "" && rSide == "0") return true;
            if (lSide == "0" && rSide == "") return true;
            return (lSide == rSide);
        }
        /// <summary>
        /// One-sided form: only an empty left side matches "0" on the right, so ("", "0") is true
        /// and ("0", "") is false. The game uses it to test flags and counts that may still be
        /// empty.
        /// </summary>
        public bool LCompareEqual(string lSide, string rSide)
        {
            if (lSide == "" && rSide == "0") return true;
            return (lSide == rSide);
        }
        /// <summary>
        /// Mirror of LCompareEqual: ("0", "") is true and ("", "0") is false.
        /// </summary>
        public bool RCompareEqual(string lSide, string rSide)
        {
            if (lSide == "0" && rSide == "") return true;
            return (lSide == rSide);
        }
        /// <summary>
        /// Returns true when the program is ending, either because quitFlag was already set or
        /// because the user answers No. It returns false when the user chooses to continue. Only
        /// the timers that were running are collected. They are stopped while the dialog is open so
        /// their ticks cannot raise further errors on top of it, and restarted afterwards; timers
        /// that were off stay off.
        /// </summary>
        public bool ShowError(Exception ex, string subName){
            Cursor.Current=Cursors.Default;
            // Once quitting has begun, later errors return at once without a dialog.
            if (quitFlag) return true;
            ArrayList al = new ArrayList();
            foreach (DictionaryEntry de in htControls){
                object ctrl = de.Value;
                if (ctrl is Timer &&((Timer)ctrl).Enabled){
                    ((Timer)ctrl).Enabled=false;
                    al.Add(ctrl);
                }
            }
            // quitFlag is set before the main form closes, so any error raised during closing
            // returns through the check above instead of opening another dialog.
            if (MessageBox.Show("An error occurred on sub "+subName+".\r\n\r\n"+ex.Message+"\r\nContinue?","Basic4ppc",MessageBoxButtons.YesNo,MessageBoxIcon.Hand,MessageBoxDefaultButton.Button1)==DialogResult.No){
                quitFlag=true;
                if (mainForm != null) mainForm.Close();
                return true;
            }
            foreach (Timer tim in al){
                tim.Enabled=true;
            }
            return false;
        }
        /// <summary>
        /// Tears down what the program registered. quitFlag is set first so ShowError stays silent
        /// during teardown. Then every stream is closed, forms other than mainForm are closed,
        /// timers are stopped, every IDisposable entry is disposed, and both tables are emptied.
        /// </summary>
        public void CloseProgram(){
            quitFlag = true;
            shownForm = null;
            if (CEnhancedObject.htShemotAzamim != null) CEnhancedObject.htShemotAzamim.Clear();
            foreach (DictionaryEntry de in htStreams){
                ((IStream)de.Value).Close();
            }
            htStreams.Clear();
            foreach (DictionaryEntry de in htControls){
                object ctrl = de.Value;
                // A form equal to mainForm skips Close here, though the disposal step below still
                // applies to it if it is in the table.
                if (ctrl is Dbasic.EnhancedControls.CEnhancedForm && ctrl != mainForm){
                    ((Dbasic.EnhancedControls.CEnhancedForm)ctrl).Close();
                }else if (ctrl is Timer){
                    ((Timer)ctrl).Enabled = false;
                }
                // A failing Dispose is ignored, so one entry cannot stop the rest of the table
                // from being released.
                try{
                    if (ctrl != null && ctrl is IDisposable) ((IDisposable)ctrl).Dispose();
                }catch{                    
                }
            }
            htControls.Clear();
            GC.Collect();
            Cursor.Current=Cursors.Default;
        }
        /// <summary>
        /// All parsing and formatting of numbers and dates goes through this fixed en-US culture
        /// with user overrides turned off, so "1.5" parses the same on any machine.
        /// </summary>
        public static CultureInfo cul = new CultureInfo("en-US",false);
        public static double scaleX = 1;
        public static double scaleY = 1;
        public static bool autoScale = false;
//-------------------- controls and commonly used objects ------------------
        public Dbasic.EnhancedControls.CEnhancedForm mainForm=null;
        public Dbasic.EnhancedControls.CEnhancedForm shownForm=null;
        public Dbasic.EnhancedControls.CEnhancedObject CEnhancedObject=null;
        public Color transColor=Color.Violet;
        public SolidBrush foreBrush=new SolidBrush(Color.Violet);
        /// <summary>
        /// Maps lower-case sub keys such as "__main_checkanswers" to delegates; __main_typedkey
        /// looks up the sub named by __main_cb here to route typed input.
        /// </summary>
        public Hashtable htSubs=new Hashtable();
        /// <summary>
        /// Holds every control, timer, sound object and list by key, for example "__main_first" or
        /// "__main_yourturn".
        /// </summary>
        public CHtControls htControls=new CHtControls();
        public System.Collections.CaseInsensitiveComparer caseNotCompare;
        public Comparer caseCompare;
        public CCompareNumbers numbersCompare;
//-------------------- commonly used --------------------------
        public const double fixX=1d;
        public const double fixY=1d;
        /// <summary>
        /// Set by ShowError or CloseProgram; once true, ShowError returns without showing anything.
        /// </summary>
        public bool quitFlag = false;
        private Other Other;
        System.Random rnd = new Random();
        public ASCIIEncoding ae=new ASCIIEncoding();
        string[] localVars=null;
        public string dateFormat="MM/dd/yyyy";
        public string timeFormat="HH:mm";
        /// <summary>
        /// Key in htControls of the control that raised the current event; __main_typedkey reads
        /// that control's text and sets its handled flag.
        /// </summary>
        public string sender="";
        //-------streams and file controllers-----------------
        public Hashtable htStreams = new Hashtable();
        public string b4pdir;
        public static string cPPC;
        public System.Threading.Thread tdRunning;
        /// <summary>
        /// Holds the exception that made __main_app_start retry itself.
        /// </summary>
        public Exception lastError=null;
        private string __main_started = "";
        private string[] var__main_args = null;
        private string __main_phrases = "";
        private object var__main_misses= null;
        private object var__main_hits= null;
        private object var__main_accuracy= null;
        private string __main_commentname = "";
        private string __main_regkey = "";
        private string __main_passphrase = "";
        private Dbasic.EnhancedControls.CEnhancedForm __main_pm;
        private ArrayList __main_files = null;
        private object var__main_buffer= null;
        private object var__main_string= null;
        private object var__main_secret= null;
        private object var__main_temp1= null;
        private string __main_uused = "";
        private string __main_bk = "";
        private string __main_fullgame = "";
        private object var__main_beginnings= null;
        private object var__main_endings= null;
        private Dbasic.EnhancedControls.CEnhancedCombo __main_lettersleft;
        private Dbasic.EnhancedControls.CEnhancedTextBox __main_scoreboard;
        private object var__main_pb= null;
        private object var__main_pe= null;
        private object var__main_playername= null;
        private object var__main_score= null;
        private object var__main_rank= null;
        private object var__main_turns= null;
        private string __main_active = "";
        private Dbasic.EnhancedControls.CEnhancedCombo __main_usedletters;
        private string __main_lused = "";
        private string __main_totalphrases = "";
        private string __main_player = "";
        private string __main_ek = "";
        private string __main_usernamelength = "";
        private string __main_sleeping = "";
        private string __main_players = "";
        private string __main_cb = "";
        private string __main_k = "";
        private string __main_sc = "";
        private string __main_recording = "";
        private string __main_b = "";
        private string __main_randomtimer = "";
        private Dbasic.EnhancedControls.CEnhancedTextBox __main_first;
        private Dbasic.EnhancedControls.CEnhancedTextBox __main_second;
        private string var__main_temp = "";
        private string __main_username = "";
        private string __main_matches = "";
        private hssNET.Channel1 __main_channel3;
        private string __main_chp = "";
        private string __main_e = "";
        private string __main_serialnumber = "";
        private hssNET.Channel1 __main_channel2;
        private hssNET.Channel1 __main_channelf1;
        private hssNET.Sound __main_sound1;
        private hssNET.Speaker __main_speaker;
        private Recorder.WaveIn __main_record;
        private Common.Crypto __main_crypto;
        private Bitwise.Bitwise __main_bit;
        private Registry.Registry __main_reg;
		/// <summary>
		/// Non-zero only while __main_app_start retries after an error in its registry step; it
		/// tells the retry which path to take.
		/// </summary>
		private int err__main_app_start=0;

        /// <summary>
        /// Every sub takes up to three strings and returns a string, so htSubs can hold any of them
        /// under one of these four delegate types.
        /// </summary>
        public delegate string del0();
        public delegate string del1(string a);
        public delegate string del2(string a, string b);
        public delegate string del3(string a, string b, string c);
    }
}
