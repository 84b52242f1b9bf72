using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Common;
using MainFrmt;

namespace Tests
{
    /// <summary>
    /// Starts the program's main window the way Program.cs does, from a clean state, and reaches
    /// its controls and handlers by the names the designer gives them.
    /// </summary>
    public static class App
    {
        public static readonly string Dir = BaseDirectoryWithSeparator();
        public static readonly string ControlData = Path.Combine(Dir, "Control.data");

        // The program joins BaseDirectory and file names directly, as it can under its own exe;
        // the test host gives the folder without the trailing separator, so it is added here.
        private static string BaseDirectoryWithSeparator()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            if (!dir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                dir += Path.DirectorySeparatorChar;
                object setup = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain, null);
                ((AppDomainSetup)setup).ApplicationBase = dir;
            }
            return dir;
        }

        public static MainFrame Start()
        {
            File.Delete(Path.Combine(Dir, "Log", "Tmp.dxf"));
            RWXml.SetXmlNodeStringValue("System", "ProPath", "", ControlData);
            RWXml.SetXmlNodeStringValue("System", "iLang", "0", ControlData);
            NowParam.dicAniationList.Clear();
            NowParam.dicControlPortLine.Clear();
            NowParam.Export1to3 = false;
            NowParam.bStopState = false;
            NowParam.bAnimationOrLine = false;
            NowParam.bPlayAnimation = false;
            NowParam.bFullColor = false;
            NowParam.isDianZhen = false;
            // Keep the pointer off the window: under Mono, a MouseEnter on panel1 while the
            // controller tree is being rebuilt in the constructor finds the tree empty.
            Cursor.Position = new System.Drawing.Point(0, 0);
            MainFrame mf = new MainFrame();
            mf.Show();
            Ui.Wait(300);
            return mf;
        }

        public static T Get<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static void Set(object owner, string name, object value)
        {
            owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(owner, value);
        }

        /// <summary>Calls a handler or method by name; handlers get (null, EventArgs.Empty) unless args are given.</summary>
        public static object Call(object owner, string method, params object[] args)
        {
            MethodInfo m = owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (args.Length == 0 && m.GetParameters().Length == 2) args = new object[] { null, EventArgs.Empty };
            return m.Invoke(owner, args);
        }

        // Chooses port `port` of controller `control` in the 控制器 tree.
        public static void Select(MainFrame mf, int control, int port)
        {
            TreeView tree = Get<TreeView>(mf, "tree_control");
            tree.SelectedNode = tree.Nodes[control - 1].Nodes[port - 1];
        }

        // Picks a controller model in FormControlSelect (light-box list when lightBox) and confirms.
        public static void Model(string type, bool lightBox = false)
        {
            Ui.Answer<FormControlSelect>(f =>
            {
                Get<CheckBox>(f, "checkBox1").Checked = lightBox;
                ListBox lb = Get<ListBox>(f, "listBox1");
                lb.SelectedIndex = lb.Items.IndexOf(type);
                Get<Button>(f, "btok").PerformClick();
            });
        }

        public static void Click(object owner, string itemName)
        {
            object item = Get<object>(owner, itemName);
            if (item is ToolStripItem) ((ToolStripItem)item).PerformClick();
            else ((Button)item).PerformClick();
            Ui.Wait(50);
        }
    }
}
