// Stand-in for the Alphacam host application (its AlphaCAMMill interop), which cannot be had here.
// Only the members the add-in calls, plus what a host driver needs: an in-memory drawing, tools saved
// to and read from a small XML file, message boxes that a handler can answer, and the add-in start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace AlphaCAMMill
{
    public enum AcamOnUpdateReturn { acamOnUpdateEnable, acamOnUpdateDisable }

    public class App
    {
        public App(string moduleName, string projectToolsPath)
        {
            ModuleName = moduleName;
            ProjectToolsPath = projectToolsPath;
            Frame = new Frame(this);
            ActiveDrawing = new Drawing("Drawing1");
        }

        /// <summary>The licensed module (Mill, Router, Stone).</summary>
        public string ModuleName { get; }
        /// <summary>The tool folder of the current project.</summary>
        public string ProjectToolsPath { get; set; }
        public Frame Frame { get; }
        public Drawing ActiveDrawing { get; set; }
        public MillTool SelectedTool { get; internal set; }

        /// <summary>Answers each message box (text, caption, buttons, icon); null shows it on screen.</summary>
        public Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> MessageBoxHandler { get; set; }

        /// <summary>Whether the named licence option with this access code is licensed. No licence
        /// source is had here, so the stand-in always answers no.</summary>
        public bool IsOptionLicensed(short accessCode, string optionName) => false;

        public MillTool CreateTool() => new MillTool(this);
        public MillTool OpenTool(string fileName) => MillTool.Load(this, fileName);
        public Drawing CreateTempDrawing() => new Drawing("Temp");

        public DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            MessageBoxHandler != null ? MessageBoxHandler(text, caption, buttons, icon) : MessageBox.Show(text, caption, buttons, icon);
    }

    /// <summary>The main window: add-ins, menus, buttons, text files and the progress box.</summary>
    public class Frame
    {
        private readonly App app;
        internal Frame(App app) { this.app = app; }

        public List<AddInInterface> AddIns { get; } = new List<AddInInterface>();
        public List<MenuItem> MenuItems { get; } = new List<MenuItem>();
        public List<MenuItem> Buttons { get; } = new List<MenuItem>();
        public int LastMenuCommandID { get; private set; }
        /// <summary>The open progress box's text; null when none is open.</summary>
        public string ProgressText { get; private set; }

        public AddInInterface CreateAddInInterface()
        {
            var addIn = new AddInInterface();
            AddIns.Add(addIn);
            return addIn;
        }

        /// <summary>Raises the start of every add-in; returns the return codes they set.</summary>
        public List<int> StartAddIns()
        {
            var codes = new List<int>();
            foreach (AddInInterface addIn in AddIns)
            {
                var data = new EventData();
                addIn.RaiseInit(data);
                codes.Add(data.ReturnCode);
            }
            return codes;
        }

        public CommandItem CreateCommandItem() => new CommandItem();

        public void AddMenuItem(string caption, CommandItem item, string menuName)
        {
            LastMenuCommandID++;
            MenuItems.Add(new MenuItem(LastMenuCommandID, caption, menuName, item));
        }

        public void AddButton(string barName, string imageFile, CommandItem item, string tip)
        {
            if (!File.Exists(imageFile))
            {
                throw new FileNotFoundException("Button image not found", imageFile);
            }
            Buttons.Add(new MenuItem(0, tip, barName, item) { ImageFile = imageFile });
        }

        /// <summary>Reads line <paramref name="line"/> of section <paramref name="section"/> from a
        /// text file made of "[section]" headers and "line=text" rows; "\n" in a text is a new line.</summary>
        public string ReadTextFile(string fileName, int section, int line)
        {
            int current = -1;
            foreach (string row in File.ReadAllLines(fileName))
            {
                string r = row.Trim();
                if (r.StartsWith("[") && r.EndsWith("]"))
                {
                    current = int.TryParse(r.Substring(1, r.Length - 2), out int s) ? s : -1;
                }
                else if (current == section && r.IndexOf('=') > 0 && r.Substring(0, r.IndexOf('=')).Trim() == line.ToString())
                {
                    return r.Substring(r.IndexOf('=') + 1).Replace("\\n", Environment.NewLine);
                }
            }
            return $"[text {section},{line} missing]";
        }

        public void ShowProgressBox(string title, string text) => ProgressText = text;
        public void CloseProgressBox() => ProgressText = null;
    }

    public class EventData
    {
        public int ReturnCode { get; set; }
    }

    /// <summary>An add-in's link to the host; the host raises InitAlphacamAddIn when it starts the add-in.</summary>
    public class AddInInterface
    {
        public event Action<EventData> InitAlphacamAddIn;
        internal void RaiseInit(EventData data) => InitAlphacamAddIn?.Invoke(data);
    }

    public class CommandItem
    {
        public event Action OnCommand;
        public event Func<AcamOnUpdateReturn> OnUpdate;

        /// <summary>What the host does when the user picks the item.</summary>
        public void Fire() => OnCommand?.Invoke();
        /// <summary>What the host asks before it draws the item.</summary>
        public bool IsEnabled => OnUpdate == null || OnUpdate() == AcamOnUpdateReturn.acamOnUpdateEnable;
    }

    public class MenuItem
    {
        internal MenuItem(int id, string caption, string menu, CommandItem command)
        {
            ID = id; Caption = caption; Menu = menu; Command = command;
        }
        public int ID { get; }
        public string Caption { get; }
        public string Menu { get; }
        public CommandItem Command { get; }
        public string ImageFile { get; internal set; }
    }
}
