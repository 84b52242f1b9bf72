/*
 * Starts the main window on the shared UI thread and checks its initial state and the language
 * switch. The language tests depend on order: each new MainFrame reads the iLang value that the
 * previous window's Help menu wrote to App.ControlData, so English appears only after Help item 1
 * and Chinese returns after item 0.
 */
using System.Linq;
using System.Windows.Forms;
using Common;
using MainFrmt;
using Xunit;

namespace Tests
{
    public class MainFrameStartTests
    {
        [Fact]
        public void Starts_WithMenusToolbarsAndOneProgrammeInTheTree()
        {
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    // The failure text includes the message-box texts, so a start that disposed
                    // its window shows why.
                    Assert.True(mf.Visible, "disposed=" + mf.IsDisposed + " msgs=" + string.Join("|", Ui.Messages));
                    Assert.Empty(Ui.Messages);
                    Assert.Null(NowParam.rm);
                    Assert.Equal("新建工程", App.Get<ToolStripMenuItem>(mf, "menuitem_New").Text);
                    Assert.True(App.Get<MenuStrip>(mf, "menuStrip1").Items.Count >= 4);
                    Assert.True(App.Get<ToolStrip>(mf, "tool_animation").Items.Count >= 11);
                    TreeView tree = App.Get<TreeView>(mf, "treeview_jiemu");
                    Assert.Single(tree.Nodes);
                    Assert.Equal("J|0", tree.Nodes[0].Tag);
                    Assert.Single(NowParam.dicAniationList);
                }
            });
        }

        // The language chosen in the Help menu is saved to Control.data and relabels the window
        // at the next start; Chinese comes back the same way.
        [Fact]
        public void LanguageSwitch_RelabelsTheWindowInEnglishAndBack()
        {
            Ui.Run(() =>
            {
                using (MainFrame mf = App.Start())
                {
                    // This one message box gets No; Ui answers Yes by default.
                    Ui.MessageResult = DialogResult.No;
                    App.Get<ToolStripMenuItem>(mf, "menuitem_Help").DropDownItems[1].PerformClick();
                    Assert.Single(Ui.Messages);
                    Assert.Equal("1", RWXml.GetXmlNodeStringValue("//System/iLang", "0", App.ControlData));
                }
                // This window is created only after the first one is disposed, so it must pick up
                // the saved iLang value.
                using (MainFrame mf = new MainFrame())
                {
                    mf.Show();
                    Assert.NotNull(NowParam.rm);
                    Assert.Equal("New Project", App.Get<ToolStripMenuItem>(mf, "menuitem_New").Text);
                    Assert.Equal("Programmes", App.Get<TabPage>(mf, "tabPage_jiemu").Text);
                    // the canvas dialog keeps the path and size it is given
                    using (HuaBuPro h = new HuaBuPro("back.png", 200, 100))
                    {
                        // The three text boxes must hold the path, width and height in the order
                        // they were passed.
                        Assert.Equal(new[] { "back.png", "200", "100" }, new[] { "textBox1", "txt_Width", "txt_Hei" }.Select(n => App.Get<TextBox>(h, n).Text));
                    }
                    // Item 0 switches back to Chinese, which the next window relies on.
                    App.Get<ToolStripMenuItem>(mf, "menuitem_Help").DropDownItems[0].PerformClick();
                }
                using (MainFrame mf = new MainFrame())
                {
                    // No Show is called here, so construction alone must apply the saved language.
                    Assert.Null(NowParam.rm);
                    Assert.Equal("新建工程", App.Get<ToolStripMenuItem>(mf, "menuitem_New").Text);
                }
            });
        }
    }
}
