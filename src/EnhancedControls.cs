using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
namespace Dbasic.EnhancedControls
{
    public interface IText
    {
        string Text { get; set; }
    }
    public interface IStream
    {
        void Close();
    }
    public interface IEnhancedControl
    {
        void AddRunTimeEvent(string eventName, string subName);
    }
    /// <summary>
    /// The table of controls and objects by name. A name that is not there reads as null.
    /// </summary>
    public class CHtControls : Hashtable
    {
    }
    public class CCompareNumbers
    {
    }
    public class CStreamWriter : StreamWriter, IStream
    {
        public CStreamWriter(string path, bool append, Encoding encoding) : base(path, append, encoding)
        {
        }
    }
    /// <summary>
    /// Names every object the program creates and joins an object's events to the subs named
    /// after it.
    /// </summary>
    public class CEnhancedObject
    {
        private b4p b4p;
        public Hashtable htShemotAzamim = new Hashtable();
        public CEnhancedObject(b4p b4p)
        {
            this.b4p = b4p;
        }
        /// <summary>
        /// Joins the event to the sub: each time it fires, b4p.sender is set to the name and the
        /// sub runs.
        /// </summary>
        public void AddRunTimeEvent(object control, string name, string eventName, string subName)
        {
            EventInfo ev = control.GetType().GetEvent(eventName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            SubCall call = new SubCall(b4p, name, subName.ToLower(b4p.cul));
            ev.AddEventHandler(control, Delegate.CreateDelegate(ev.EventHandlerType, call, typeof(SubCall).GetMethod("Run")));
        }
        /// <summary>
        /// Joins every event of the object for which a sub named name + "_" + event exists.
        /// </summary>
        public void AddEventsForUnknownControls(object control, string name)
        {
            foreach (EventInfo ev in control.GetType().GetEvents())
            {
                if (b4p.htSubs.ContainsKey((name + "_" + ev.Name).ToLower(b4p.cul)))
                {
                    AddRunTimeEvent(control, name, ev.Name, name + "_" + ev.Name);
                }
            }
        }
        private class SubCall
        {
            private b4p b4p;
            private string name;
            private string subName;
            public SubCall(b4p b4p, string name, string subName)
            {
                this.b4p = b4p;
                this.name = name;
                this.subName = subName;
            }
            public void Run(object source, EventArgs e)
            {
                b4p.sender = name;
                ((b4p.del0)b4p.htSubs[subName])();
            }
        }
    }
    public class CEnhancedForm : Form
    {
        private b4p b4p;
        public string name;
        /// <summary>
        /// Draws on the form's background image, so what is drawn stays on the form.
        /// </summary>
        public Graphics graphics;
        public CEnhancedForm(b4p b4p)
        {
            this.b4p = b4p;
            BackgroundImage = new Bitmap(Width, Height);
            graphics = Graphics.FromImage(BackgroundImage);
        }
        /// <summary>
        /// Closing the form runs its close sub; closing the main form also ends the program.
        /// </summary>
        public void AddEvents()
        {
            FormClosed += delegate
            {
                ((b4p.del0)b4p.htSubs[name + "_close"])();
                if (this == b4p.mainForm)
                {
                    b4p.CloseProgram();
                }
            };
        }
        /// <summary>
        /// The first form shown is the main form, the one the message loop runs.
        /// </summary>
        public void show()
        {
            if (b4p.mainForm == null)
            {
                b4p.mainForm = this;
            }
            b4p.shownForm = this;
            Show();
        }
        public void close()
        {
            Close();
        }
    }
    public class CEnhancedCombo : ComboBox
    {
        private b4p b4p;
        public string name;
        public CEnhancedCombo(b4p b4p)
        {
            this.b4p = b4p;
        }
        public void AddEvents()
        {
            b4p.CEnhancedObject.AddEventsForUnknownControls(this, name);
        }
    }
    public class CEnhancedTextBox : TextBox, IText, IEnhancedControl
    {
        private b4p b4p;
        public string name;
        /// <summary>
        /// Set by a key sub to swallow the key it was given.
        /// </summary>
        public bool handled;
        public CEnhancedTextBox(b4p b4p)
        {
            this.b4p = b4p;
        }
        public bool multiline
        {
            set { Multiline = value; }
        }
        public void AddEvents()
        {
            b4p.CEnhancedObject.AddEventsForUnknownControls(this, name);
        }
        /// <summary>
        /// "keypress": the sub gets each key as a one-character string, with b4p.sender set to
        /// this box's name.
        /// </summary>
        public void AddRunTimeEvent(string eventName, string subName)
        {
            KeyPress += delegate(object source, KeyPressEventArgs e)
            {
                handled = false;
                b4p.sender = name;
                ((b4p.del1)b4p.htSubs[subName])(e.KeyChar.ToString());
                e.Handled = handled;
            };
        }
    }
    /// <summary>
    /// Each tick runs the sub name + "_tick".
    /// </summary>
    public class CEnhancedTimer : Timer
    {
        private b4p b4p;
        public string name;
        public CEnhancedTimer(b4p b4p)
        {
            this.b4p = b4p;
        }
        public void AddEvents()
        {
            b4p.CEnhancedObject.AddEventsForUnknownControls(this, name);
        }
    }
}
